// Stand-in for the ERP's login COM object (ProgId "KDLogin.clsLogin"), reached by late binding. The ERP is not
// here: GetAccountList lists the accounts named in the program's appSettings, one key per account:
//   <add key="KDLogin.Account.{FAcctID}" value="{FAcctNumber}|{FAcctName}|{FConnectString}" />
// in the order of FAcctID (an int). The users an account holds, one key each:
//   <add key="KDLogin.User.{n}" value="{FAcctNumber}|{user name}|{password}" />
// An account database named under |DataDirectory| is this program's data directory (its AppDomain's "DataDirectory",
// else its folder), written out in FConnectString, so that every program given the string opens the same file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Runtime.InteropServices;
using ADODB;

namespace KDLogin
{
    [ComVisible(true)]
    [ProgId("KDLogin.clsLogin")]
    public class clsLogin
    {
        private const string KeyPrefix = "KDLogin.Account.";
        private const string UserKeyPrefix = "KDLogin.User.";

        /// <summary>True when the account holds the user with this password (user names ignore case).</summary>
        public bool Login(string accountNumber, string userName, string password)
        {
            foreach (string[] user in Users(accountNumber))
            {
                if (string.Equals(user[1], userName, StringComparison.OrdinalIgnoreCase))
                    return user[2] == (password ?? string.Empty);
            }
            return false;
        }

        /// <summary>The account's user settings, each as account number, user name and password.</summary>
        private static IEnumerable<string[]> Users(string accountNumber)
        {
            ConfigurationManager.RefreshSection("appSettings");
            var settings = ConfigurationManager.AppSettings;
            foreach (string key in settings.AllKeys)
            {
                if (!key.StartsWith(UserKeyPrefix, StringComparison.OrdinalIgnoreCase))
                    continue;
                string[] parts = settings[key].Split(new[] { '|' }, 3);
                if (parts.Length != 3)
                    throw new ConfigurationErrorsException("Setting " + key + " must read FAcctNumber|user name|password.");
                if (parts[0] == accountNumber)
                    yield return parts;
            }
        }

        /// <summary>The accounts as a recordset of FAcctID, FAcctNumber, FAcctName and FConnectString.</summary>
        public Recordset GetAccountList()
        {
            var table = new DataTable("Accounts");
            table.Columns.Add("FAcctID", typeof(int));
            table.Columns.Add("FAcctNumber", typeof(string));
            table.Columns.Add("FAcctName", typeof(string));
            table.Columns.Add("FConnectString", typeof(string));

            ConfigurationManager.RefreshSection("appSettings");
            var settings = ConfigurationManager.AppSettings;
            var accounts = new SortedDictionary<int, string[]>();
            foreach (string key in settings.AllKeys)
            {
                if (!key.StartsWith(KeyPrefix, StringComparison.OrdinalIgnoreCase))
                    continue;
                int accountId = int.Parse(key.Substring(KeyPrefix.Length));
                string[] parts = settings[key].Split(new[] { '|' }, 3);
                if (parts.Length != 3)
                    throw new ConfigurationErrorsException("Setting " + key + " must read FAcctNumber|FAcctName|FConnectString.");
                accounts.Add(accountId, parts);
            }
            string dataDirectory = (AppDomain.CurrentDomain.GetData("DataDirectory") as string) ?? AppDomain.CurrentDomain.BaseDirectory;
            dataDirectory = dataDirectory.TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
            foreach (KeyValuePair<int, string[]> account in accounts)
                table.Rows.Add(account.Key, account.Value[0], account.Value[1],
                    account.Value[2].Replace("|DataDirectory|", dataDirectory));
            return new Recordset(table);
        }

        /// <summary>The users the account holds, as a recordset of FName.</summary>
        public Recordset GetUserList(string accountNumber)
        {
            var table = new DataTable("Users");
            table.Columns.Add("FName", typeof(string));
            foreach (string[] user in Users(accountNumber))
                table.Rows.Add(user[1]);
            return new Recordset(table);
        }
    }
}
