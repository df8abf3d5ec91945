// Stand-in for the LabelCloud server's log store (ILogWriter, which 003's MongoAppender writes through): each
// log entry becomes a document of the named collection in the document store's system database.
using LabelCloud.Business;
using LabelCloud.Business.Logger;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class LogWriter : ILogWriter
    {
        private readonly MongoAccessBase store;

        public LogWriter(MongoAccessBase store)
        {
            this.store = store;
        }

        public void Write(string docName, IgnoreCaseHashtable logInfo)
        {
            store.SaveDocument(Constant.SystemKey, docName, logInfo);
        }
    }
}
