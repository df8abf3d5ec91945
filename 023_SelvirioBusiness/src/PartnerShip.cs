/*
 * Reads and changes partner links between tenant domains in the shared account-list database, on
 * behalf of the calling domain. The supplier and client lists join T_DomainRelationship to
 * T_Domains and add a per-row charter flag taken from the domain service. Invitations are stored
 * as T_DomainRelationshipRequest rows, either created fresh or re-sent from checked rows. A
 * thread-pool work item then mails them through a web API, so sending returns before delivery.
 * Freezing and unfreezing first pass CheckPartnerShip, then flip the flag on both directions of a
 * link. The caller's domain always comes from CallerPassport, which is resolved anew on every
 * access.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Selvirio.Data;
using Selvirio.Common;
using Selvirio.Communication;
using Microsoft.Practices.Unity;
using log4net;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Data.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 商业伙伴
    /// </summary>
    public class PartnerShip : IPartnerShip
    {
        protected ILog Logger = LogManager.GetLogger(typeof(PartnerShip));
        /// <summary>
        /// 当前方法调用的身份
        /// </summary>
        protected Authentication.Passport CallerPassport
        {
            get
            {
                // The session id is taken from the current request's context and unboxed; a
                // missing entry makes the unbox throw, so every member that reads the caller's
                // domain needs an active request.
                Guid sessionId = (Guid)ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                // Nothing is cached: each read of this property resolves the session manager and
                // looks the passport up again, so a method that reads several properties repeats
                // the lookup.
                Authentication.Passport passport = Global.Instance.Container.Resolve<Authentication.ISessionManager>("ServerObj").GetPassport(sessionId);
                return passport;
            }
        }

        private ISingleDbAccess AcountListDbAccess
        {
            // All relationship and invitation tables read here live in this account-list database;
            // a tenant's instance database is used only by GetPartnerLinkmans.
            get { return Global.Instance.GetAcountListDbAccess(); }
        }

        private ISingleDbAccess GetInstanceAccess(string domainNumber)
        {
            return Global.Instance.GetInstanceAccess(domainNumber);
        }

        /// <summary>
        /// 获取供应商列表
        /// </summary>
        /// <param name="showFreezing">是否包含已冻结的关系</param>
        /// <param name="keyword">查询关键字</param>
        /// <returns>已关联供应商信息</returns>
        public DataTable GetMySuppliers(bool showFreezing, string keyword)
        {
            // The caller's domain number limits the query to links the caller owns; type 16 is
            // also the type CheckPartnerShip tests.
            string myNumber = CallerPassport.Properties["DomainNumber"].ToString();
            var dic3 = new IgnoreCaseHashtable();
            dic3["@myNumber"] = myNumber;
            dic3["@PartnerType"] = 16;
            // The keyword is wrapped for a contains match on the partner's number or name, e.g.
            // "abc" becomes "%abc%". A null or empty keyword becomes "%%", which keeps every row
            // whose number or name is not NULL.
            dic3["@Keyword"] = "%" + keyword + "%";
            // The two statements differ only in the extra dr.FIsFreezing = 0 filter, so with
            // showFreezing false, frozen links are left out.
            var sql3 = showFreezing ? @"SELECT  dr.FRowID ,
        dr.FOwnerID ,
        dr.FPartnerid ,
        dr.FIsFreezing ,
        dr.FFreezingTime ,
        dr.FPartnerType ,
        dr.FCreateTime ,
        d.FNumber ,
        d.FName
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains o ON o.FRowID = dr.FOwnerID
        LEFT JOIN T_Domains d ON d.FRowID = dr.FPartnerID
WHERE   o.FNumber = @myNumber
        AND FPartnerType = @PartnerType
        AND ( d.FNumber LIKE @Keyword OR d.FName LIKE @Keyword )" : @"SELECT  dr.FRowID ,
        dr.FOwnerID ,
        dr.FPartnerid ,
        dr.FIsFreezing ,
        dr.FFreezingTime ,
        dr.FPartnerType ,
        dr.FCreateTime ,
        d.FNumber ,
        d.FName
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains o ON o.FRowID = dr.FOwnerID
        LEFT JOIN T_Domains d ON d.FRowID = dr.FPartnerID
WHERE   o.FNumber = @myNumber
        AND FPartnerType = @PartnerType
        AND dr.FIsFreezing = 0
        AND ( d.FNumber LIKE @Keyword OR d.FName LIKE @Keyword )";
            DataTable relists = AcountListDbAccess.ExecuteTable(sql3, dic3);
            // A null result yields an empty table with the same name but no columns, so callers
            // must not rely on the columns being present.
            if (relists == null) return new DataTable("T_DomainRelationship");
            relists.TableName = "T_DomainRelationship";
            // FIsCharts is not stored in the database; the loop below fills it per row.
            relists.AddColumn("FIsCharts", typeof(bool), "");
            IDomainService service = Global.Instance.Container.Resolve<IDomainService>("ServerObj");
            foreach (DataRow row in relists.Rows)
            {
                string pDomainNumber = row.GetValue<string>("FNumber");
                // One domain-service call is made per row; a row is flagged true only when its
                // partner's honor list contains "charter".
                System.Collections.Generic.IList<string> list = service.GetDomainHonor(pDomainNumber);
                row["FIsCharts"] = list.Contains("charter");
                row.EndEdit();
            }
            // AcceptChanges marks the filled-in flags as unchanged, so a later GetChanges on this
            // table will not treat them as edits to save.
            relists.AcceptChanges();
            return relists;
        }

        /// <summary>
        /// 获取商户列表
        /// </summary>
        /// <param name="showFreezing">是否包含已冻结的关系</param>
        /// <param name="keyword">查询关键字</param>
        /// <returns>已关联商户信息</returns>
        public DataTable GetMyClients(bool showFreezing, string keyword)
        {
            // Mirrors GetMySuppliers with partner type 1, the type FreezingShip expects on the
            // supplier-owned row that points at a client.
            string myNumber = CallerPassport.Properties["DomainNumber"].ToString();
            var dic3 = new IgnoreCaseHashtable();
            dic3["@myNumber"] = myNumber;
            dic3["@PartnerType"] = 1;
            dic3["@Keyword"] = "%" + keyword + "%"; ;
            var sql3 = showFreezing ? @"SELECT  dr.FRowID ,
        dr.FOwnerID ,
        dr.FPartnerid ,
        dr.FIsFreezing ,
        dr.FFreezingTime ,
        dr.FPartnerType ,
        dr.FCreateTime ,
        d.FNumber ,
        d.FName
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains o ON o.FRowID = dr.FOwnerID
        LEFT JOIN T_Domains d ON d.FRowID = dr.FPartnerID
WHERE   o.FNumber = @myNumber
        AND FPartnerType = @PartnerType
        AND ( d.FNumber LIKE @Keyword OR d.FName LIKE @Keyword )" : @"SELECT  dr.FRowID ,
        dr.FOwnerID ,
        dr.FPartnerid ,
        dr.FIsFreezing ,
        dr.FFreezingTime ,
        dr.FPartnerType ,
        dr.FCreateTime ,
        d.FNumber ,
        d.FName
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains o ON o.FRowID = dr.FOwnerID
        LEFT JOIN T_Domains d ON d.FRowID = dr.FPartnerID
WHERE   o.FNumber = @myNumber
        AND FPartnerType = @PartnerType
        AND dr.FIsFreezing = 0
        AND ( d.FNumber LIKE @Keyword OR d.FName LIKE @Keyword )";
            DataTable relists = AcountListDbAccess.ExecuteTable(sql3, dic3);
            // Unlike the supplier list, a null result gives an unnamed empty table, and a non-null
            // result keeps whatever name ExecuteTable gave it.
            if (relists == null) return new DataTable();
            relists.AddColumn("FIsCharts", typeof(bool), "");
            IDomainService service = Global.Instance.Container.Resolve<IDomainService>("ServerObj");
            foreach (DataRow row in relists.Rows)
            {
                string pDomainNumber = row.GetValue<string>("FNumber");
                System.Collections.Generic.IList<string> list = service.GetDomainHonor(pDomainNumber);
                row["FIsCharts"] = list.Contains("charter");
                row.EndEdit();
            }
            relists.AcceptChanges();
            return relists;
        }

        /// <summary>
        /// 获取指定租户的短信接收人
        /// </summary>
        /// <param name="partnerDomainNum"></param>
        /// <returns></returns>
        public DataTable GetPartnerLinkmans(string partnerDomainNum)
        {
            // Runs against the partner's own instance database rather than the account list and
            // returns its enabled admin users; a null result becomes an empty table.
            var dt = GetInstanceAccess(partnerDomainNum).ExecuteTable("SELECT * FROM T_Users WHERE FIsAdmin = 1 AND FEnable = 1") ??
                   new DataTable();

            return dt;
        }

        /// <summary>
        /// 发送邀请
        /// </summary>
        /// <param name="partnerList"></param>
        public void SendInvitation(DataTable partnerList)
        {
            // Null or empty input does nothing: no rows are saved and no mail is queued.
            if (partnerList == null || partnerList.Rows.Count == 0)
                return;
            
            JArray jarr = null;
            //存在FCheck列时仅发送选中的邀请
            if (partnerList.Columns["FCheck"] == null)
            {
                // Without FCheck, the rows are taken as new invitation data (FName, FLinkMan,
                // FPhone, FEmail), and CreateInvitation inserts one request per row.
                jarr = this.CreateInvitation(partnerList);
            }
            else
            {
                // With FCheck, the rows must already carry the request columns read below, such as
                // FPartnerDomainName and FCheckCode; only checked rows are re-sent.
                jarr = new JArray();
                foreach (DataRow row in partnerList.Rows)
                {
                    if (row.GetValue<bool>("FCheck"))
                    {
                        // Stamping FSendTime restarts the validity window, which ViewInvitaion
                        // measures from FSendTime.
                        row["FSendTime"] = DateTime.Now;
                        row.EndEdit();
                        jarr.Add(new JObject
                        {
                            {"coName", row["FPartnerDomainName"].ToString()},
                            {"LinkMan", row["FLinkmanName"].ToString()},
                            {"Tel", row["FLinkmanTel"].ToString()},
                            {"email", row["FLinkmanMail"].ToString()},
                            {"inviteCode", row["FCheckCode"].ToString()}
                        });
                    }
                }

                // GetChanges picks up the stamped rows plus any other edits already pending in
                // this table; if nothing changed, it returns null and no save is made.
                var partnerListChanges = partnerList.GetChanges();
                if (partnerListChanges != null)
                {
                    AcountListDbAccess.SaveAndUpdate(partnerListChanges, "T_DomainRelationshipRequest");
                }
            }

            // Nothing to mail, for example when no row is checked, ends the call here.
            if (jarr == null || jarr.Count == 0)
                return;
            // The caller's domain values are read here, on the calling thread, and captured by the
            // closure rather than read inside the work item.
            var pastArgs = new IgnoreCaseHashtable
                {
                    {"domainNumber", CallerPassport.Properties.GetString("DomainNumber")},
                    {"domainName", CallerPassport.Properties.GetString("DomainName")},
                    {"invitationList", jarr.ToString(Newtonsoft.Json.Formatting.None)}
                };
            // The method returns as soon as the item is queued; delivery results reach only the
            // log, never the caller.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    var post = new HttpHelper();
                    // The endpoint's base address comes from the LabelCloudWeb_WebAPI setting.
                    var result = post.PostWebData(GlobalSetting.GetParamValue("LabelCloudWeb_WebAPI") + "/Invitation/sendInvitationMail", pastArgs);
                    var joresult = JObject.Parse(result);
                    // Any state other than "true", compared without regard to case, logs the whole
                    // response text.
                    if (!"true".Equals(joresult["state"].Value<string>(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Error(result);
                    }
                }
                catch (Exception e)
                {
                    // Catching here keeps a failed post or an unparsable reply from escaping the
                    // pool thread, where an unhandled exception would end the process.
                    Logger.Error(e);
                }
            });
        }

        /// <summary>
        /// 创建合作伙伴邀请
        /// </summary>
        /// <param name="partnerList"></param>
        /// <returns></returns>
        private JArray CreateInvitation(DataTable partnerList)
        {
            var infoArr = new JArray();
            // Only the schema is loaded, giving an empty table shaped like
            // T_DomainRelationshipRequest to hold the new rows.
            var d = AcountListDbAccess.ExecuteTableSchema("SELECT * FROM T_DomainRelationshipRequest");

            foreach (DataRow row in partnerList.Rows)
            {
                DataRow invitRow = d.NewRow();
                invitRow["FRowID"] = Guid.NewGuid();
                // The owner comes from the caller's DomainId property; a value that is not a GUID
                // makes the Guid constructor throw before anything is saved.
                invitRow["FOwnerID"] = new Guid(CallerPassport.Properties.GetString("DomainId"));
                invitRow["FPartnerDomainName"] = row["FName"];
                invitRow["FLinkmanName"] = row["FLinkMan"];
                invitRow["FLinkmanTel"] = row["FPhone"];
                invitRow["FLinkmanMail"] = row["FEmail"];
                invitRow["FSendTime"] = System.DateTime.Now;
                // New requests start in state 0, which ViewInvitaion lists as waiting until the
                // timeout passes.
                invitRow["FState"] = 0;
                // The invite code is the first six hex digits of a fresh GUID, e.g. "3f2a9c10-..."
                // gives "3f2a9c".
                invitRow["FCheckCode"] = Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(0, 6);
                d.Rows.Add(invitRow);
                invitRow.EndEdit();

                //Email,SMS
                infoArr.Add(new JObject
                {
                    {"coName", invitRow["FPartnerDomainName"].ToString()},
                    {"LinkMan", invitRow["FLinkmanName"].ToString()},
                    {"Tel", invitRow["FLinkmanTel"].ToString()},
                    {"email", invitRow["FLinkmanMail"].ToString()},
                    {"inviteCode", invitRow["FCheckCode"].ToString()}
                });
            }

            // All rows are inserted in one save after the loop, so the returned array matches the
            // saved rows one to one; if the save throws, SendInvitation queues no mail.
            AcountListDbAccess.SaveAndUpdate(d, "T_DomainRelationshipRequest");

            return infoArr;
        }

        /// <summary>
        /// 查看邀请
        /// </summary>
        public DataTable ViewInvitaion(string keyword, int invitType)
        {
            string sqlWhere = string.Empty;

            // The timeout, in hours, comes from the PartnerShip_Validation_Timeout setting;
            // int.Parse throws if the setting is missing or not an integer.
            int exprCondi = int.Parse(GlobalSetting.GetParamValue("PartnerShip_Validation_Timeout"));

            var args = new IgnoreCaseHashtable
                {
                    {"@pid", new Guid(CallerPassport.Properties.GetString("DomainID"))},
                    {"@keyword", string.Format("%{0}%", keyword)}
                };

            // Waiting and expired are both state 0 and are split by send time. With a 48-hour
            // timeout, a request sent 47 hours ago is waiting and one sent 49 hours ago is
            // expired. A request older than one month appears in neither list.
            switch (invitType)
            {
                case 0:
                    {//waiting
                        sqlWhere = "(FState=0 AND FSendTime>=@exprTime)";
                        args.Add("@exprTime", System.DateTime.Now.AddHours(exprCondi * -1));
                        break;
                    }
                case 1:
                    {//confirmed
                        sqlWhere = "FState=1";
                        break;
                    }
                case 2:
                    {//expired
                        sqlWhere = "(FState=0 AND FSendTime<@exprTime AND FSendTime>=@exprTime2)";
                        args.Add("@exprTime", System.DateTime.Now.AddHours(exprCondi * -1));
                        args.Add("@exprTime2", System.DateTime.Now.AddMonths(-1));
                        break;
                    }
                default:
                    // Any other type throws, so callers must pass 0, 1 or 2.
                    throw new IndexOutOfRangeException("invitType");
            }

            var sqlFormat = @"SELECT * FROM T_DomainRelationshipRequest WHERE FOwnerID=@pid AND {0} 
AND (FPartnerDomainName LIKE @keyword OR FLinkmanName LIKE @keyword 
    OR FLinkmanTel LIKE @keyword OR FLinkmanMail LIKE @keyword)
ORDER BY FStateTime DESC, FSendTime";
            // Only one of the fixed clauses above is spliced into the text; the keyword stays a
            // parameter.
            var sql = string.Format(sqlFormat, sqlWhere);

            var d = AcountListDbAccess.ExecuteTable(sql, args);

            // Confirmed requests get no expiry column. For the others, FExprTime is computed but
            // not stored; e.g. a request sent at 09:00 with a 24-hour timeout gives 09:00 the next
            // day.
            if (invitType != 1)//confirmed
            {
                d.Columns.Add("FExprTime", typeof(DateTime)).ReadOnly = false;
                foreach (DataRow r in d.Rows)
                {
                    r["FExprTime"] = r.GetValue<DateTime>("FSendTime").AddHours(exprCondi);
                    r.EndEdit();
                }
            }

            return d;
        }

        /// <summary>
        /// 冻结两方伙伴关系
        /// </summary>
        /// <param name="clientDomainNum"></param>
        /// <param name="supplierDomainNum"></param>
        public void FreezingShip(string clientDomainNum, string supplierDomainNum)
        {
            // Nothing happens unless the client owns a type-16 link to the supplier.
            if (!this.CheckPartnerShip(clientDomainNum, supplierDomainNum))
                return;

            // Both directions are loaded: the supplier's type-1 row pointing at the client and the
            // client's type-16 row pointing at the supplier.
            var sqlSearchRelationship = @"SELECT  dr.*
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains od ON dr.FOwnerID = od.FRowID
        LEFT JOIN T_Domains pd ON dr.FPartnerID = pd.FRowID
WHERE   ( od.FNumber = @supplierDomainNum
          AND pd.FNumber = @clientDomainNum
          AND dr.FPartnerType = @cType
        )
        OR ( od.FNumber = @clientDomainNum
             AND pd.FNumber = @supplierDomainNum
             AND dr.FPartnerType = @sType
           )";

            var dbAccess = AcountListDbAccess;

            var dic = new IgnoreCaseHashtable();
            dic["@supplierDomainNum"] = supplierDomainNum;
            dic["@clientDomainNum"] = clientDomainNum;
            dic["@sType"] = 16;
            dic["@cType"] = 1;

            var d = dbAccess.ExecuteTable(sqlSearchRelationship, dic);

            foreach (DataRow r in d.Rows)
            {
                // Rows that are already frozen are left alone, so their original freezing time is
                // kept.
                if (r.GetValue<bool>("FIsFreezing") == false)
                {
                    r["FIsFreezing"] = true;
                    r["FFreezingTime"] = DateTime.Now;
                    r.EndEdit();
                }
            }
            // When every row was already frozen, GetChanges returns null and no save is made.
            var c = d.GetChanges();
            if (c == null)
                return;
            AcountListDbAccess.SaveAndUpdate(c, "T_DomainRelationship");
        }

        /// <summary>
        /// 解冻两方伙伴关系
        /// </summary>
        /// <param name="clientDomainNum"></param>
        /// <param name="supplierDomainNum"></param>
        public void UnFreezingShip(string clientDomainNum, string supplierDomainNum)
        {
            // Uses the same guard and the same two-direction query as FreezingShip.
            if (!this.CheckPartnerShip(clientDomainNum, supplierDomainNum))
                return;

            var sqlSearchRelationship = @"SELECT  dr.*
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains od ON dr.FOwnerID = od.FRowID
        LEFT JOIN T_Domains pd ON dr.FPartnerID = pd.FRowID
WHERE   ( od.FNumber = @supplierDomainNum
          AND pd.FNumber = @clientDomainNum
          AND dr.FPartnerType = @cType
        )
        OR ( od.FNumber = @clientDomainNum
             AND pd.FNumber = @supplierDomainNum
             AND dr.FPartnerType = @sType
           )";

            var dbAccess = AcountListDbAccess;

            var dic = new IgnoreCaseHashtable();
            dic["@supplierDomainNum"] = supplierDomainNum;
            dic["@clientDomainNum"] = clientDomainNum;
            dic["@sType"] = 16;
            dic["@cType"] = 1;

            var d = dbAccess.ExecuteTable(sqlSearchRelationship, dic);

            foreach (DataRow r in d.Rows)
            {
                if (r.GetValue<bool>("FIsFreezing"))
                {
                    r["FIsFreezing"] = false;
                    // The freezing time is set back to NULL so that an unfrozen row carries no old
                    // timestamp.
                    r["FFreezingTime"] = DBNull.Value;
                    r.EndEdit();
                }
            }

            var c = d.GetChanges();
            if (c == null)
                return;
            AcountListDbAccess.SaveAndUpdate(c, "T_DomainRelationship");
        }

        /// <summary>
        /// 检查租户之间的伙伴关系
        /// </summary>
        /// <param name="clientDomainNum"></param>
        /// <param name="supplierDomainNum"></param>
        /// <returns></returns>
        public bool CheckPartnerShip(string clientDomainNum, string supplierDomainNum)
        {
            // Only the client-owned type-16 direction is checked; the supplier's reverse row is
            // not consulted.
            var sql = @"SELECT  1
FROM    T_DomainRelationship dr
        LEFT JOIN T_Domains od ON dr.FOwnerID = od.FRowID
        LEFT JOIN T_Domains pd ON dr.FPartnerID = pd.FRowID
WHERE   od.FNumber = @clientDomainNum
        AND pd.FNumber = @supplierDomainNum
        AND dr.FPartnerType = @PartnerType";

            var dbAccess = AcountListDbAccess;

            var dic = new IgnoreCaseHashtable();
            dic["@clientDomainNum"] = clientDomainNum;
            dic["@supplierDomainNum"] = supplierDomainNum;
            dic["@PartnerType"] = 16;

            // SELECT 1 yields a value only when a matching row exists, so a non-null scalar means
            // the link is present.
            return dbAccess.ExecuteScalar(sql, dic) != null;
        }

        /// <summary>
        /// 获取伙伴关系信息
        /// </summary>
        /// <param name="clientDomainNum"></param>
        /// <param name="supplierDomainNum"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetPartnerShipInfo(string clientDomainNum, string supplierDomainNum)
        {
            // The scalar subqueries need each domain number to match at most one T_Domains row;
            // t2.FName is the owner's, that is the client's, name.
            var sql = @"SELECT t1.*,t2.FName FROM T_DomainRelationship t1
left join t_domains t2 on (t1.FOwnerId=t2.FRowID)
WHERE FOwnerID=(SELECT FRowID FROM T_Domains WHERE FNumber=@myNumber)
AND FPartnerID=(SELECT FRowID FROM T_Domains WHERE FNumber=@parNumber) AND FPartnerType=@sType";

            var dbAccess = AcountListDbAccess;

            var dic = new IgnoreCaseHashtable();
            dic["@myNumber"] = clientDomainNum;
            dic["@parNumber"] = supplierDomainNum;
            dic["@sType"] = 16;

            var info = dbAccess.ExecuteDbRecord(sql, dic);
            // The client's number is added to the returned record next to the relationship columns
            // and the owner's name.
            info["FNumber"] = clientDomainNum;
            return info;
        }
    }
}
