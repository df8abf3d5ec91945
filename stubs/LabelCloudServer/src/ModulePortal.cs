// Stand-in for the LabelCloud server's module licences (IModulePortal): a domain's modules are documents of its
// "Modules" collection (FModuleKey, FAppInstanceKey, FExpDate, ...), the users a module is granted to documents
// of "ModuleUserAuth" ({FModuleKey, FLoginMail}).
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

        public ModulePortal(MongoAccessBase store)
        {
            this.store = store;
        }

        public DataTable GetModuleInfos(string domainNumber, IgnoreCaseHashtable filter)
        {
            return store.GetTable(domainNumber, "Modules", filter, int.MaxValue);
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
