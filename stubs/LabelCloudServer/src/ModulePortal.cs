// Stand-in for the LabelCloud server's module licences (IModulePortal): a domain's modules are documents of its
// "Modules" collection (FModuleKey, FAppInstanceKey, FExpDate, ...), the users a module is granted to documents
// of "ModuleUserAuth" ({FModuleKey, FLoginMail}). The module list has
// the fields and types its readers read (014 Program after sign-in, 030's licence checks).
using System;
using System.Collections.Generic;
using System.Data;
using LabelCloud.Business.Authentication;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class ModulePortal : IModulePortal
    {
        private readonly MongoAccessBase store;

        private static readonly DataTable Schema = new DataTable("Modules")
        {
            Columns = { { "FModuleId", typeof(Guid) }, { "FModuleKey", typeof(string) }, { "FCaption", typeof(string) },
                { "FExpDate", typeof(DateTime) }, { "FAuthExpDate", typeof(DateTime) } }
        };

        public ModulePortal(MongoAccessBase store)
        {
            this.store = store;
        }

        public DataTable GetModuleInfos(string domainNumber, IgnoreCaseHashtable filter)
        {
            return store.GetTableBySchema(domainNumber, "Modules", Schema, filter, int.MaxValue);
        }

        public IList<IgnoreCaseHashtable> GetModuleListByApp(string domainNumber, string appInstanceKey)
        {
            return store.GetDocuments(domainNumber, "Modules", new IgnoreCaseHashtable { { "FAppInstanceKey", appInstanceKey } });
        }

        public void AddUserAuth(string domainNumber, string moduleKey, string loginMail)
        {
            store.SaveDocument(domainNumber, "ModuleUserAuth", new IgnoreCaseHashtable { { "_id", moduleKey + "/" + loginMail }, { "FModuleKey", moduleKey }, { "FLoginMail", loginMail } });
        }

        public void RemoveUserAuth(string domainNumber, string moduleKey, string loginMail)
        {
            store.DeleteDocuments(domainNumber, "ModuleUserAuth", new IgnoreCaseHashtable { { "FModuleKey", moduleKey }, { "FLoginMail", loginMail } });
        }

        public void RefreshModuleStates(string domainNumber) { throw new NotSupportedException(); }
        public void AddModuleAuth(string domainNumber, string batchMark, IList<IgnoreCaseHashtable> moduleInfos) { throw new NotSupportedException(); }
        public void RemoveModuleAuth(string domainNumber, string batchMark) { throw new NotSupportedException(); }
    }
}
