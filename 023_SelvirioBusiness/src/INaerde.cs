/*
 * Declares account and session calls for an anti-fake app user. After Login, most calls take a
 * sessionId, and results come back as IgnoreCaseHashtable, except history pages, which are
 * DataTables.
 */
using System.Data;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 防伪应用用户服务
    /// </summary>
    public interface INaerde
    {
        IgnoreCaseHashtable Regist(string smsCode, IgnoreCaseHashtable userIgnoreCaseHashtable);

        IgnoreCaseHashtable AddSmsCode(string userName, string smsCode);

        /// <summary>
        /// machineType and machineCode describe the device; the history calls take machineCode
        /// again.
        /// </summary>
        IgnoreCaseHashtable Login(string userName, string password, string machineType, string machineCode);

        IgnoreCaseHashtable LogOut(string sessionId);

        IgnoreCaseHashtable GetPasswordQuestion(string userName);

        /// <summary>
        /// Keyed by user name rather than session, so it can run without a login, and it takes the
        /// new password in the same call.
        /// </summary>
        IgnoreCaseHashtable JudgePasswordAnswer(string userName, string passwordAnswer, string newPassword);

        IgnoreCaseHashtable UpdateUserInfo(string sessionId, IgnoreCaseHashtable userIgnoreCaseHashtable);

        IgnoreCaseHashtable ChangePassword(string sessionId, string oldPassword, string newPassword);

        IgnoreCaseHashtable Report(string sessionId, IgnoreCaseHashtable reportIgnoreCaseHashtable);

        /// <summary>
        /// Each history has a count call and a page call that take the same machineCode and filter,
        /// with pageSize and pageNum for paging.
        /// </summary>
        IgnoreCaseHashtable ReportHistoryCount(string sessionId, string machineCode, string filter);

        DataTable ReportHistory(string sessionId, string machineCode, int pageSize, int pageNum, string filter);

        IgnoreCaseHashtable Feedback(string sessionId, IgnoreCaseHashtable feedbackIgnoreCaseHashtable);

        IgnoreCaseHashtable BusinessApplication(string sessionId, IgnoreCaseHashtable businessIgnoreCaseHashtable);

        IgnoreCaseHashtable BusinessApplicationHistoryCount(string sessionId, string machineCode, string filter);

        DataTable BusinessApplicationHistory(string sessionId, string machineCode, int pageSize, int pageNum, string filter);
    }
}
