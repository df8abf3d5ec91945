// Stand-in for the LabelCloud server's domain service (IDomainService): domains are rows of t_domains (FNumber,
// FName, FHonors: comma-separated honours, FLog*: what the domain log keeps), a domain's settings a JSON file
// Domains/<domain>/domainConfig.json in the data folder, its label count the documents of its "LabelDocs"
// collection (003's label stores).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class DomainService : IDomainService
    {
        private readonly ServerData data;
        private readonly MongoAccessBase store;

        public DomainService(ServerData data, MongoAccessBase store)
        {
            this.data = data;
            this.store = store;
        }

        public IgnoreCaseHashtable GetDomainDetailByNumber(string domainNumber)
        {
            return data.Db.ExecuteDbRecord("select * from t_domains where FNumber = @domain", new IgnoreCaseHashtable { { "@domain", domainNumber } })
                ?? throw new SelvirioException("企业域 " + domainNumber + " 不存在");
        }

        public IList<string> GetDomainHonor(string domainNumber)
        {
            var honors = data.Db.ExecuteScalar("select FHonors from t_domains where FNumber = @domain", new IgnoreCaseHashtable { { "@domain", domainNumber } }) as string;
            return (honors ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Trim()).ToList();
        }

        public long GetDomainLabelCount(string domainNumber)
        {
            return store.GetDocumentCount(domainNumber, "LabelDocs", null);
        }

        private string ConfigFile(string domainNumber)
        {
            return Path.Combine(data.Folder, "Domains", domainNumber, "domainConfig.json");
        }

        public IgnoreCaseHashtable GetDomainConfig(string domainNumber)
        {
            return ServerData.LoadJson(ConfigFile(domainNumber));
        }

        public void SaveDomainConfig(string domainNumber, IgnoreCaseHashtable config)
        {
            ServerData.SaveJson(ConfigFile(domainNumber), config);
        }

        /// <summary>The key the user's remembered password was encoded with at its sign-in (SessionManager), none before.</summary>
        public byte[] GetRsaPrivateKey(string loginMail)
        {
            return data.Db.ExecuteScalar("select FKey from t_rsakeys where FUserId = @user", new IgnoreCaseHashtable { { "@user", loginMail } }) as byte[];
        }

        public void ConfirmInvitation(string invitationCode, string domainNumber) { throw new NotSupportedException(); }
        public string CreateDomain(IgnoreCaseHashtable domainProperty) { throw new NotSupportedException(); }
        public void PostFreeback(string freebackInfo) { throw new NotSupportedException(); }
    }
}
