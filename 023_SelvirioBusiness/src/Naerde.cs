/*
 * Manages user accounts and user submissions through one database connection and an in-process
 * session table. Registration needs an SMS code: AddSmsCode sends it through an HTTP gateway and
 * stores it, and Regist then checks it against the stored row and its send time. Regist and Login
 * open a session keyed by a new Guid in a static dictionary shared by every instance. LogOut and
 * the other sessionId-based methods look the caller up there to get the user's tag or name.
 * Reports, feedback and business applications are inserted as rows stamped with that tag, and the
 * history methods count or page them by tag or machine code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using log4net;
using System.IO;
using System.Net;

namespace Selvirio.Business
{
    /// <summary>
    /// Its own state is the lazily created data access object and the static session table; each
    /// method otherwise works from its arguments and the database.
    /// </summary>
    public class Naerde : INaerde
    {
        /// <summary>
        /// Used only by GetHtmlFromUrl, which logs the message of a failed HTTP request here.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(typeof(Naerde));
        /// <summary>
        /// 用户数据操作
        /// </summary>
        private ISingleDbAccess dbAccess;

        /// <summary>
        /// Creates the data access object on first read and caches it in dbAccess, so later reads
        /// on the same instance reuse it. The connection string comes from the AntiFakeConnstr
        /// setting, and the underlying IDbAccess is resolved from the Unity container held by
        /// Global.Instance.
        /// </summary>
        private ISingleDbAccess DbAccess
        {
            get
            {
                if (dbAccess == null)
                {
                    string connstr = GlobalSetting.GetParamValue("AntiFakeConnstr");
                    var idbAccess = Global.Instance.Container.Resolve<IDbAccess>();
                    dbAccess = new SingleDbAccess(connstr, idbAccess);
                }
                return dbAccess;
            }
        }

        /// <summary>
        /// Session table shared by all instances in the process, keyed by Session.SessionId. Regist
        /// and Login add entries. LogOut removes them, and so does a session check that finds an
        /// entry whose Properties are empty. Every access is inside lock (dictionary).
        /// </summary>
        private static readonly Dictionary<Guid, Session> dictionary = new Dictionary<Guid, Session>();

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="smsCode"></param>
        /// <param name="userIgnoreCaseHashtable"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable Regist(string smsCode, IgnoreCaseHashtable userIgnoreCaseHashtable)
        {
            // Refuses a second account for the same FUserName. The result is kept even when it is
            // empty, because its columns supply the T_User schema that the new row is built from
            // further down.
            DataTable userDataTable = DbAccess.ExecuteTable(@"select * from T_User where FUserName like @userName", new IgnoreCaseHashtable() { { "@userName", userIgnoreCaseHashtable["FUserName"] } });
            if (userDataTable != null && userDataTable.Rows.Count > 0)
            {
                throw new SelvirioException("用户已存在");
            }

            // Looks for a stored code that was sent to this user name and matches smsCode.
            // AddSmsCode writes these rows, so it must have been called first.
            DataTable smsCodeDataTable = DbAccess.ExecuteTable(@"select * from T_SmsCode where FUserName like @userName and FSmsCode like @smsCode", new IgnoreCaseHashtable() { { "@userName", userIgnoreCaseHashtable["FUserName"] }, { "@smsCode", smsCode } });
            if (smsCodeDataTable != null && smsCodeDataTable.Rows.Count == 0)
            {
                throw new SelvirioException("验证码不正确");
            }
            var currentTime = DateTime.Now;
            // Only the first matching row is checked. If several rows match, which one comes first
            // depends on the order in which the database returns them.
            var beforeTime = (DateTime)smsCodeDataTable.Rows[0]["FSendTime"];

            var tsNow = new TimeSpan(currentTime.Ticks);
            var tsBefore = new TimeSpan(beforeTime.Ticks);
            // Duration makes the difference absolute, so a send time in the future is measured the
            // same way as one in the past.
            var ts = tsNow.Subtract(tsBefore).Duration();

            // Accepts a code that is younger than ten minutes. A code sent 9 min 59 s ago gives
            // Days 0, Hours 0, Minutes 9 and passes. One sent 10 min 0 s ago gives Minutes 10 and
            // fails, and so does any difference of an hour or more, whatever Minutes holds.
            if (ts.Days == 0 && ts.Hours == 0 && ts.Minutes < 10)
            {
                //验证通过
            }
            else
            {
                throw new SelvirioException("验证码已超出时效，请重新获取");
            }
            //添加注册信息
            var userTag = Guid.NewGuid().ToString();
            // The new row is added to the table returned by the existence check, which supplies
            // the T_User columns.
            var userRow = userDataTable.NewRow();
            userRow["FRowID"] = Guid.NewGuid().ToString();
            userRow["FUserTag"] = userTag;
            // Every key in the caller's table must name a T_User column, or the indexer throws;
            // values are stored as strings. FRowID and FUserTag are set before this loop, so a
            // caller key with either name replaces them. FRegistTime is set after the loop and
            // always keeps the server's current time.
            foreach (string key in userIgnoreCaseHashtable.Keys)
            {
                userRow[key] = userIgnoreCaseHashtable[key].ToString();
            }
            userRow["FRegistTime"] = DateTime.Now;
            userDataTable.Rows.Add(userRow);
            userRow.EndEdit();
            DbAccess.SaveAndUpdate(userDataTable, "T_User");
            var session = new Session();
            // The session stores the tag read back from the row, which is the caller's value if
            // the caller replaced the generated tag.
            session.Properties.Add("userTag", userRow["FUserTag"]);
            session.Properties.Add("userName", userIgnoreCaseHashtable["FUserName"]);
            // Dictionary.Add throws on a duplicate key, so each SessionId must be new to the
            // table.
            lock (dictionary) dictionary.Add(session.SessionId, session);
            // Returns the new session id, the user tag and the registration time as text.
            var ignorecasehashtable = new IgnoreCaseHashtable();
            ignorecasehashtable.Add("sessionId", session.SessionId);
            ignorecasehashtable.Add("userTag", userRow["FUserTag"].ToString());
            ignorecasehashtable.Add("registTime", userRow["FRegistTime"].ToString());
            return ignorecasehashtable;
        }
        /// <summary>
        /// 重新发送短信验证码
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable AddSmsCode(string userName, string smsCode)
        {
            // Counts the codes already sent to this user name today. TO_DAYS turns both timestamps
            // into day numbers, so the difference is 0 for any send made earlier today. The same
            // table later supplies the T_SmsCode schema for the new row.
            DataTable dataTable = DbAccess.ExecuteTable(@"select * from T_SmsCode where FUserName like @userName  and  TO_DAYS(NOW()) - TO_DAYS(FSendTime) <= 0",
          new IgnoreCaseHashtable() { { "@userName", userName } });

            // Three or more sends today block another one. The limit is checked before any message
            // goes out.
            if (dataTable.Rows.Count >= 3)
            {
                throw new SelvirioException("由于短信平台限制，每号码每天最多获取3条注册短信，您今天已获取3条，请明天重试，谢谢");
            }

            // A caller may supply its own code. Only a null or empty code is replaced by a random
            // six-digit one.
            if (string.IsNullOrEmpty(smsCode))
            {
                using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    byte[] randomBytes = new byte[4];
                    rng.GetBytes(randomBytes);
                    // The remainder is 0..899998, and adding 100000 gives 100000..999998. For
                    // example, a random value of 1,000,000 gives 1,000,000 % 899999 = 100001, and
                    // then 200001.
                    smsCode = ((BitConverter.ToUInt32(randomBytes, 0) % 899999) + 100000).ToString();
                }
            }

            // The gateway's reply must contain the exact fragment "respCode":"000000". Anything
            // else, including null from a failed request, aborts with the reply text as the
            // message, and no row is stored.
            string result = SendSms(userName, smsCode);
            if (result == null || !result.Contains(@"""respCode"":""000000"""))
            {
                throw new SelvirioException(result);
            }

            // The code is stored only after the gateway accepted it. Its send time is the current
            // time, which Regist later uses for its ten-minute window.
            var smsCodeRow = dataTable.NewRow();
            smsCodeRow["FRowID"] = Guid.NewGuid().ToString();
            smsCodeRow["FUserName"] = userName;
            smsCodeRow["FSmsCode"] = smsCode;
            smsCodeRow["FSendTime"] = DateTime.Now;
            dataTable.Rows.Add(smsCodeRow);
            smsCodeRow.EndEdit();
            DbAccess.SaveAndUpdate(dataTable, "T_SmsCode");
            return new IgnoreCaseHashtable();
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="machineType"></param>
        /// <param name="machineCode"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable Login(string userName, string password, string machineType, string machineCode)
        {
            // Matches the user name and the password exactly. A null table or no rows means the
            // login fails before anything is written.
            DataTable dataTable = DbAccess.ExecuteTable(@"select * from T_User where FUserName = @userName and FPassword = @password",
                new IgnoreCaseHashtable() { { "@userName", userName }, { "@password", password } });
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                throw new SelvirioException("用户不存在或密码不正确，请检查");
            }

            // Profile fields from the first matching row are copied into the result under
            // lower-camel keys; only registTime is converted to text.
            var ignorecasehashtable = new IgnoreCaseHashtable();
            ignorecasehashtable.Add("userTag", dataTable.Rows[0]["FUserTag"]);
            ignorecasehashtable.Add("userName", dataTable.Rows[0]["FUserName"]);
            ignorecasehashtable.Add("email", dataTable.Rows[0]["FEmail"]);
            ignorecasehashtable.Add("nickName", dataTable.Rows[0]["FNickName"]);
            ignorecasehashtable.Add("coin", dataTable.Rows[0]["FCoin"]);
            ignorecasehashtable.Add("name", dataTable.Rows[0]["FName"]);
            ignorecasehashtable.Add("sex", dataTable.Rows[0]["FSex"]);
            ignorecasehashtable.Add("age", dataTable.Rows[0]["FAge"]);
            ignorecasehashtable.Add("address", dataTable.Rows[0]["FAddress"]);
            ignorecasehashtable.Add("passwordQuestion", dataTable.Rows[0]["FPasswordQuestion"]);
            ignorecasehashtable.Add("passwordAnswer", dataTable.Rows[0]["FPasswordAnswer"]);
            ignorecasehashtable.Add("registTime", dataTable.Rows[0]["FRegistTime"].ToString());

            // Clone copies only the schema of T_UserLoginRecord, so the table saved below holds
            // just the one new login row.
            var userLoginRecordDataTable = DbAccess.ExecuteTable(1, "select * from T_UserLoginRecord", new object[] { }).Clone();
            var userLoginRecordRow = userLoginRecordDataTable.NewRow();
            userLoginRecordRow["FRowID"] = Guid.NewGuid().ToString();
            userLoginRecordRow["FUserTag"] = dataTable.Rows[0]["FUserTag"];
            userLoginRecordRow["FMachineType"] = machineType;
            userLoginRecordRow["FMachineCode"] = machineCode;
            userLoginRecordRow["FLoginTime"] = DateTime.Now;
            userLoginRecordDataTable.Rows.Add(userLoginRecordRow);
            userLoginRecordRow.EndEdit();
            DbAccess.SaveAndUpdate(userLoginRecordDataTable, "T_UserLoginRecord");
            // Each successful login opens a new session, even if the same user already has one.
            // Its id is the last entry added to the result.
            var session = new Session();
            session.Properties.Add("userTag", dataTable.Rows[0]["FUserTag"]);
            session.Properties.Add("userName", userName);
            lock (dictionary) dictionary.Add(session.SessionId, session);
            ignorecasehashtable.Add("sessionId", session.SessionId);
            return ignorecasehashtable;
        }


        /// <summary>
        /// 用户退出
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable LogOut(string sessionId)
        {
            // The lock covers the whole if/else. Guid.Parse throws FormatException for a string
            // that is not a Guid, and an unknown id raises an error rather than returning
            // normally.
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                dictionary.Remove(Guid.Parse(sessionId));
                return new IgnoreCaseHashtable();
            }
            else
            {
                throw new SelvirioException("不存在该sessionId");
            }
        }
        /// <summary>
        /// 获取忘记密码的密码问题
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetPasswordQuestion(string userName)
        {
            // Looks the user up with LIKE and returns the password question from the first row
            // found.
            DataTable dataTable = DbAccess.ExecuteTable(@"select * from T_User where FUserName like @userName",
                new IgnoreCaseHashtable() { { "@userName", userName } });
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                throw new SelvirioException("用户不存在请检查");
            }
            var ignorecasehashtable = new IgnoreCaseHashtable();
            ignorecasehashtable.Add("passwordQuestion", dataTable.Rows[0]["FPasswordQuestion"]);
            return ignorecasehashtable;
        }
        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="passwordAnswer"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable JudgePasswordAnswer(string userName, string passwordAnswer, string newPassword)
        {
            // Unlike GetPasswordQuestion, this lookup matches the user name exactly.
            DataTable dataTable = DbAccess.ExecuteTable(@"select * from T_User where FUserName = @userName",
               new IgnoreCaseHashtable() { { "@userName", userName } });
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                throw new SelvirioException("用户不存在请检查");
            }
            // string.Equals(object) is true only when the stored value is a string with the same
            // characters, so a DBNull answer never matches.
            if (!passwordAnswer.Equals(dataTable.Rows[0]["FPasswordAnswer"]))
            {
                throw new SelvirioException("忘记密码答案不正确");
            }

            // The new password is written to the row read above and saved back to T_User; no
            // session is required.
            dataTable.Rows[0]["FPassword"] = newPassword;
            DbAccess.SaveAndUpdate(dataTable, "T_User");
            return new IgnoreCaseHashtable();
        }


        /// <summary>
        /// 修改个人信息
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="userIgnoreCaseHashtable"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable UpdateUserInfo(string sessionId, IgnoreCaseHashtable userIgnoreCaseHashtable)
        {
            // Every sessionId-based method from here on repeats this check. An unknown id leaves
            // userTag empty and fails just below. A known id with no properties is removed from
            // the table and fails at once. Otherwise the tag that Regist or Login stored is used.
            string userTag = String.Empty;
            // The lock statement covers only the following if, so the empty-tag check and the
            // database work run outside the lock.
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                // A session entry with no properties is treated as expired: it is removed, and the
                // call fails even though the id was known.
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                // The tag is read inside the lock, so a concurrent LogOut cannot remove the entry
                // between the check and the read.
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (String.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("更新失败，登录超时,请重新登录");
            }
            // Finds the account by the session's tag; only the first row is updated.
            DataTable dataTable = DbAccess.ExecuteTable(@"select * from T_User where FUserTag like @userTag", new IgnoreCaseHashtable() { { "@userTag", userTag } });
            if (dataTable != null && dataTable.Rows.Count == 0)
            {
                throw new SelvirioException("用户不存在");
            }
            // Each key must be a T_User column. Values are assigned as given, not converted to
            // strings as they are in Regist.
            foreach (string key in userIgnoreCaseHashtable.Keys)
            {
                dataTable.Rows[0][key] = userIgnoreCaseHashtable[key];
            }
            dataTable.Rows[0].EndEdit();
            DbAccess.SaveAndUpdate(dataTable, "T_User");
            return new IgnoreCaseHashtable();
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable ChangePassword(string sessionId, string oldPassword, string newPassword)
        {
            // This method reads the session's user name rather than its tag, because the password
            // check below selects by FUserName.
            string userName = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userName = dictionary[Guid.Parse(sessionId)].Properties["userName"].ToString();
            }
            if (string.IsNullOrEmpty(userName))
            {
                throw new SelvirioException("修改失败，登录超时,请重新登录");
            }

            // The old password must match the one stored for that user name before the new one is
            // written.
            DataTable dataTable = DbAccess.ExecuteTable(@"select * from T_User where FUserName like @userName and FPassword = @password",
                new IgnoreCaseHashtable() { { "@userName", userName }, { "@password", oldPassword } });
            if (dataTable != null && dataTable.Rows.Count == 0)
            {
                throw new SelvirioException("用户不存在或密码不正确，请检查");
            }

            // Only the first matching row's password changes, and the new value is stored as
            // given.
            dataTable.Rows[0]["FPassword"] = newPassword;
            dataTable.Rows[0].EndEdit();
            DbAccess.SaveAndUpdate(dataTable, "T_User");
            return new IgnoreCaseHashtable();
        }
        /// <summary>
        /// 举报
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="reportIgnoreCaseHashtable"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable Report(string sessionId, IgnoreCaseHashtable reportIgnoreCaseHashtable)
        {
            // Same session check as in UpdateUserInfo; it yields the caller's tag.
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("登录超时,请重新登录");
            }
            // The T_Report query supplies the schema for the new row. Caller keys must be T_Report
            // column names.
            DataTable dataTable = DbAccess.ExecuteTable(1, "select * from T_Report", new object[] { });
            var reportRow = dataTable.NewRow();
            reportRow["FRowID"] = Guid.NewGuid().ToString();
            reportRow["FUserTag"] = userTag;
            // Caller keys are applied after FRowID and FUserTag, so a key with either name
            // replaces them. FReportTime is set afterwards, so it cannot be overridden.
            foreach (string key in reportIgnoreCaseHashtable.Keys)
            {
                reportRow[key] = reportIgnoreCaseHashtable[key];
            }
            reportRow["FReportTime"] = DateTime.Now;
            dataTable.Rows.Add(reportRow);
            reportRow.EndEdit();
            DbAccess.SaveAndUpdate(dataTable, "T_Report");
            return new IgnoreCaseHashtable();
        }
        /// <summary>
        /// 获取举报记录总数
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="machineCode"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable ReportHistoryCount(string sessionId, string machineCode, string filter)
        {
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
            }
            DataTable dataTable;
            // Without a filter, this counts reports that match this user's tag or the given
            // machine code, so reports from the same device under another account are included.
            // With a filter, the filter string is passed as the value of @filter and ANDed with
            // that condition.
            if (String.IsNullOrEmpty(filter))
            {
                dataTable = DbAccess.ExecuteTable(@"select count(*) from T_Report where FUserTag like @userTag or FMachineCode like @machineCode",
                new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode } });
            }
            else
            {
                dataTable = DbAccess.ExecuteTable(@"select count(*) from T_Report where (FUserTag like @userTag or FMachineCode like @machineCode) and @filter",
               new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode }, { "@filter", filter } });
            }
            // count(*) yields one row with one cell. The cell is parsed from its text, so the
            // database's numeric type for the count does not matter.
            var count = int.Parse(dataTable.Rows[0][0].ToString());
            return new IgnoreCaseHashtable() { { "count", count } };
        }
        /// <summary>
        /// 查看举报历史
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="machineCode"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageNum"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public DataTable ReportHistory(string sessionId, string machineCode, int pageSize, int pageNum, string filter)
        {
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("登录超时,请重新登录");
            }
            // Rows are paged in the order the query returns them. No sort is applied here, unlike
            // in BusinessApplicationHistory.
            DataTable dataTable;
            if (String.IsNullOrEmpty(filter))
            {
                dataTable = DbAccess.ExecuteTable(@"select * from T_Report where FUserTag like @userTag or FMachineCode like @machineCode",
                new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode } });
            }
            else
            {
                dataTable = DbAccess.ExecuteTable(@"select * from T_Report where (FUserTag like @userTag  or FMachineCode like @machineCode) AND @filter",
                new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode }, { "@filter", filter } });
            }

            // pageNum counts from 1. With pageSize 10, pageNum 3 and 25 rows, start is 20 and end
            // 30 is clamped to 25, so rows 20 to 24 are returned. A start equal to the row count,
            // such as pageNum 3 with 20 rows, is allowed and returns an empty table; only a start
            // beyond it throws.
            int start = (pageNum - 1) * pageSize;
            if (start > dataTable.Rows.Count)
            {
                throw new SelvirioException("起始位置超出范围");
            }
            int end = pageNum * pageSize;
            if (end > dataTable.Rows.Count)
            {
                end = dataTable.Rows.Count;
            }
            // Clone gives an empty table with the same columns. The selected rows are copied cell
            // by cell, because a DataRow cannot belong to two tables.
            DataTable resultDataTable = dataTable.Clone();
            for (int i = start; i < end; i++)
            {
                var resultRow = resultDataTable.NewRow();
                foreach (DataColumn column in dataTable.Columns)
                {
                    resultRow[column.ColumnName] = dataTable.Rows[i][column.ColumnName];
                }
                resultDataTable.Rows.Add(resultRow);
                resultRow.EndEdit();
            }
            return resultDataTable;
        }
        /// <summary>
        /// Stores one T_Feedback row for the session's user, the same way Report stores a T_Report
        /// row, with FSuggestTime as the timestamp.
        /// </summary>
        public IgnoreCaseHashtable Feedback(string sessionId, IgnoreCaseHashtable feedbackIgnoreCaseHashtable)
        {
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("登录超时,请重新登录");
            }
            DataTable dataTable = DbAccess.ExecuteTable(1, "select * from T_Feedback", new object[] { });
            var feedbackRow = dataTable.NewRow();
            feedbackRow["FRowID"] = Guid.NewGuid().ToString();
            feedbackRow["FUserTag"] = userTag;
            foreach (string key in feedbackIgnoreCaseHashtable.Keys)
            {
                feedbackRow[key] = feedbackIgnoreCaseHashtable[key];
            }
            feedbackRow["FSuggestTime"] = DateTime.Now;
            dataTable.Rows.Add(feedbackRow);
            feedbackRow.EndEdit();
            DbAccess.SaveAndUpdate(dataTable, "T_Feedback");
            return new IgnoreCaseHashtable();
        }
        /// <summary>
        /// Stores one T_BusinessApplication row for the session's user in the same way, stamped
        /// with FApplicationTime.
        /// </summary>
        public IgnoreCaseHashtable BusinessApplication(string sessionId, IgnoreCaseHashtable businessIgnoreCaseHashtable)
        {
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("登录超时,请重新登录");
            }
            DataTable dataTable = DbAccess.ExecuteTable(1, "select * from T_BusinessApplication", new object[] { });
            var businessApplicationRow = dataTable.NewRow();
            businessApplicationRow["FRowID"] = Guid.NewGuid().ToString();
            businessApplicationRow["FUserTag"] = userTag;
            foreach (string key in businessIgnoreCaseHashtable.Keys)
            {
                businessApplicationRow[key] = businessIgnoreCaseHashtable[key];
            }
            businessApplicationRow["FApplicationTime"] = DateTime.Now;
            dataTable.Rows.Add(businessApplicationRow);
            businessApplicationRow.EndEdit();
            DbAccess.SaveAndUpdate(dataTable, "T_BusinessApplication");
            return new IgnoreCaseHashtable();
        }
        /// <summary>
        /// 获取成为小查商家记录总数
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="machineCode"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable BusinessApplicationHistoryCount(string sessionId, string machineCode, string filter)
        {
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
            }
            DataTable dataTable;
            if (String.IsNullOrEmpty(filter))
            {
                // Same counting rule as ReportHistoryCount, applied to T_BusinessApplication.
                dataTable = DbAccess.ExecuteTable(@"select count(*) from T_BusinessApplication where FUserTag like @userTag or FMachineCode like @machineCode",
                new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode } });
            }
            else
            {
                dataTable = DbAccess.ExecuteTable(@"select count(*) from T_BusinessApplication where (FUserTag like @userTag or FMachineCode like @machineCode) and @filter",
               new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode }, { "@filter", filter } });
            }
            var count = int.Parse(dataTable.Rows[0][0].ToString());
            return new IgnoreCaseHashtable() { { "count", count } };
        }
        /// <summary>
        /// 获取成为小查商家历史记录
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="machineCode"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageNum"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public DataTable BusinessApplicationHistory(string sessionId, string machineCode, int pageSize, int pageNum, string filter)
        {
            string userTag = string.Empty;
            lock (dictionary)
            if (dictionary.ContainsKey(Guid.Parse(sessionId)))
            {
                if (dictionary[Guid.Parse(sessionId)].Properties.Count == 0)
                {
                    dictionary.Remove(Guid.Parse(sessionId));
                    throw new SelvirioException("查询举报历史失败，登录超时,请重新登录");
                }
                userTag = dictionary[Guid.Parse(sessionId)].Properties["userTag"].ToString();
            }
            if (string.IsNullOrEmpty(userTag))
            {
                throw new SelvirioException("登录超时,请重新登录");
            }
            DataTable dataTable;
            if (String.IsNullOrEmpty(filter))
            {
                dataTable = DbAccess.ExecuteTable(@"select * from T_BusinessApplication where FUserTag like @userTag or FMachineCode like @machineCode",
                new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode } });
            }
            else
            {
                dataTable = DbAccess.ExecuteTable(@"select * from T_BusinessApplication where (FUserTag like @userTag  or FMachineCode like @machineCode) AND @filter",
                new IgnoreCaseHashtable() { { "@userTag", userTag }, { "@machineCode", machineCode }, { "@filter", filter } });
            }
            // Sorting goes through DefaultView, and ToTable builds a new table in FApplicationTime
            // order, newest first. The page is cut from that sorted copy, so page 1 holds the most
            // recent applications.
            dataTable.DefaultView.Sort = "FApplicationTime DESC";//降序
            var sortDataTable = dataTable.DefaultView.ToTable();
            // The page bounds follow the same rule as in ReportHistory.
            int start = (pageNum - 1) * pageSize;
            if (start > sortDataTable.Rows.Count)
            {
                throw new SelvirioException("起始位置超出范围");
            }
            int end = pageNum * pageSize;
            if (end > sortDataTable.Rows.Count)
            {
                end = sortDataTable.Rows.Count;
            }
            DataTable resultDataTable = sortDataTable.Clone();
            for (int i = start; i < end; i++)
            {
                var resultRow = resultDataTable.NewRow();
                foreach (DataColumn column in sortDataTable.Columns)
                {
                    resultRow[column.ColumnName] = sortDataTable.Rows[i][column.ColumnName];
                }
                resultDataTable.Rows.Add(resultRow);
                resultRow.EndEdit();
            }
            return resultDataTable;
        }
        /// <summary>
        /// Sends the code as a single GET request and returns the reply text to AddSmsCode, or null
        /// on failure. The SmsUrl, SmsSid, SmsAddId, SmsAuth and SmsTemplateId settings are read on
        /// every call.
        /// </summary>
        private string SendSms(string userName, string smsCode)
        {
            //1.时间戳,timestamp
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            //获取配置
            string url = GlobalSetting.GetParamValue("SmsUrl");
            string sid = GlobalSetting.GetParamValue("SmsSid");
            //1号码列表sid
            StringBuilder strSid = new StringBuilder();
            strSid.Append("sid=");
            strSid.Append(sid);
            strSid.Append("&");
            //2应用编号,appId
            string appId = GlobalSetting.GetParamValue("SmsAddId");
            StringBuilder strAppId = new StringBuilder();
            strAppId.Append("appId=");
            strAppId.Append(appId);
            strAppId.Append("&");
            //3时间戳,timestamp
            StringBuilder strTimestamp = new StringBuilder();
            strTimestamp.Append("time=");
            strTimestamp.Append(timestamp);
            strTimestamp.Append("&");
            //4签名
            string auth = GlobalSetting.GetParamValue("SmsAuth");
            StringBuilder strSign = new StringBuilder();
            strSign.Append(sid);
            strSign.Append(timestamp);
            strSign.Append(auth);
            // The signature is the MD5 of sid, timestamp and auth concatenated in that order, as
            // lowercase hex. The same timestamp string is sent as time=, so both must come from
            // the single value taken at the start.
            string md5 = MD5Encrypt(strSign.ToString());
            StringBuilder strMd5 = new StringBuilder();
            strMd5.Append("sign=");
            strMd5.Append(md5.ToLower());
            strMd5.Append("&");
            //5号码
            string to = userName;
            StringBuilder strTo = new StringBuilder();
            strTo.Append("to=");
            strTo.Append(to);
            strTo.Append("&");
            //6模板
            string templateId = GlobalSetting.GetParamValue("SmsTemplateId");
            StringBuilder strTemplateId = new StringBuilder();
            strTemplateId.Append("templateId=");
            strTemplateId.Append(templateId);
            strTemplateId.Append("&");
            //7参数,如果是多参数,参数之间用分号隔开
            StringBuilder params1 = new StringBuilder();
            // The template parameter is the code followed by a comma and the fixed value 10.
            params1.Append(smsCode);
            params1.Append(",10");
            StringBuilder strParams = new StringBuilder();
            strParams.Append("param=");
            strParams.Append(params1);
            StringBuilder strUrl = new StringBuilder();
            // The segments are appended in this order directly after SmsUrl, with no separator of
            // their own, so the configured URL must already end where the query string begins.
            // Every segment except the last ends with &.
            strUrl.Append(url);
            strUrl.Append(strSid);
            strUrl.Append(strAppId);
            strUrl.Append(strTimestamp);
            strUrl.Append(strMd5);
            strUrl.Append(strTo);
            strUrl.Append(strTemplateId);
            strUrl.Append(strParams);
            return GetHtmlFromUrl(strUrl.ToString());
        }
        /// <summary>
        /// Returns null instead of throwing, both for a null or blank URL and for any exception
        /// during the request or the read; the exception's message is logged.
        /// </summary>
        private string GetHtmlFromUrl(string url)
        {
            string strRet = null;
            if (url == null || url.Trim().ToString() == "")
            {
                return strRet;
            }
            string targeturl = url.Trim().ToString();
            try
            {
                HttpWebRequest hr = (HttpWebRequest)WebRequest.Create(targeturl);
                hr.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
                hr.Method = "GET";
                // 30 * 60 * 1000 = 1,800,000 ms, a thirty-minute limit, which is how long
                // AddSmsCode can wait for the gateway.
                hr.Timeout = 30 * 60 * 1000;
                Stream myStream = hr.GetResponse().GetResponseStream();
                // The body is decoded with Encoding.Default. AddSmsCode only searches it for the
                // ASCII success fragment.
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                strRet = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
                strRet = null;
            }
            return strRet;
        }
        /// <summary>
        /// Returns the MD5 of the string's Encoding.Default bytes as 32 uppercase hex characters,
        /// two per byte, so byte 10 becomes 0A. SendSms lowercases the result.
        /// </summary>
        private static string MD5Encrypt(string source)
        {
            byte[] Result;
            Encoding enc = Encoding.Default;
            Result = System.Security.Cryptography.MD5.Create().ComputeHash(enc.GetBytes(source));

            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < Result.Length; i++)
            {
                strBuilder.Append(Result[i].ToString("X2"));
            }
            return strBuilder.ToString();
        }
    }
}
