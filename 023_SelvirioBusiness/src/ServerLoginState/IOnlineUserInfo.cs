/*
 * Session-scoped server calls: list online users as a DataTable and run, import or cancel imports
 * for an account number.
 */
using System.Collections.Generic;
using Furious.Common;
using Furious.Authentication;
using System.Data;

namespace Selvirio.Business.ServerLoginState
{
    [SessionContextFactory]
    public interface IOnlineUserInfo
    {
        DataTable GetOnlineUsers();

        /// <summary>
        /// Takes and returns a Dictionary&lt;int, string&gt;; CancelImportData accepts a
        /// historyList of the same type.
        /// </summary>
        Dictionary<int, string> ExecImportData(Dictionary<int, string> sqls, string accNumber);

        DataTable ImportXlsData(DataTable table, string accNumber, string loginName);

        string CancelImportData(Dictionary<int, string> historyList, string accNumber);
    }
}
