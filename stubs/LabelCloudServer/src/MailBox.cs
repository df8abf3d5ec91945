// Stand-in for the LabelCloud server's mailbox (IMailBox): a mail is a document of the target domain's
// "MailBox" collection in the document store, one per receiver (all the domain's users when none are named), keyed
// by __ROWID__ and marked FIsReaded as the client's mail list reads them (010 MessageState, MessageButtonCommand).
using System;
using System.Collections.Generic;
using System.Linq;
using LabelCloud.Business;
using LabelCloud.Business.Messages;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Server
{
    public class MailBox : IMailBox
    {
        private const string Collection = "MailBox";
        private readonly ServerData data;
        private readonly MongoAccessBase store;

        public MailBox(ServerData data, MongoAccessBase store)
        {
            this.data = data;
            this.store = store;
        }

        public void PostMail(string domainNumber, string loginMail, string targetDomain, IList<string> receiver, string title, string message)
        {
            foreach (var to in receiver)
                store.SaveDocument(targetDomain, Collection, new IgnoreCaseHashtable
                {
                    { Constant.FieldLogicKey, Guid.NewGuid() }, { "FSenderDomain", domainNumber }, { "FSender", loginMail }, { "FReceiver", to },
                    { "FTitle", title }, { "FMessage", message }, { "FSendTime", DateTime.Now }, { "FIsReaded", false }
                });
        }

        public void PostMail(string domainNumber, string loginMail, string targetDomain, string title, string message)
        {
            var users = data.Db.ExecuteDbRecords("select FUserId from t_users where FDomainNumber = @domain", new IgnoreCaseHashtable { { "@domain", targetDomain } });
            PostMail(domainNumber, loginMail, targetDomain, users.Select(u => u.GetString("FUserId")).ToList(), title, message);
        }

        public void SetMailReaded(string domainNumber, string loginMail, Guid mailId)
        {
            var mail = store.GetDocument(domainNumber, Collection, new IgnoreCaseHashtable { { Constant.FieldLogicKey, mailId }, { "FReceiver", loginMail } })
                ?? throw new SelvirioException("邮件不存在");
            mail["FIsReaded"] = true;
            store.SaveDocument(domainNumber, Collection, mail);
        }

        /// <summary>The receiver's newest mails (014 MessageController at the client's start).</summary>
        public IList<IgnoreCaseHashtable> GetTopMails(string domainNumber, string loginMail, int topCount)
        {
            return store.GetDocuments(domainNumber, Collection, new IgnoreCaseHashtable { { "FReceiver", loginMail } }, new IgnoreCaseHashtable { { "FSendTime", -1 } }, topCount);
        }

        public long GetMailCount(string domainNumber, string loginMail, bool isNew, string keyword) { throw new NotSupportedException(); }
        public void DeleteMail(string domainNumber, string loginMail, Guid mailId) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetMailList(string domainNumber, string loginMail, bool isNew, string keyword, int pageIndex, int pageSize) { throw new NotSupportedException(); }
    }
}
