/*
 * Extension methods on Global that pair a connection string with the IDbAccess resolved from the
 * Unity container to make an ISingleDbAccess. The account-list access is created lazily once and
 * then shared by every caller. Per-domain access is built fresh on each call by rewriting the
 * configured template so it points at that domain's own database. Templates are recognised by
 * their SQL Server "database=" or SQLite "Data Source=" part.
 */
using System;

using Selvirio.Common;
using Microsoft.Practices.Unity;
using Selvirio.Data;

namespace LabelCloud.Business
{
    internal static class GlobalExtensions
    {
        //================================================================GetAcountListDbAccess扩展方法
        static ISingleDbAccess db;
        /// <summary>
        /// Returns the shared account-list access held in the static db field, creating it on first
        /// use from the AccountListConnstr parameter with double-checked locking.
        /// </summary>
        internal static ISingleDbAccess GetAcountListDbAccess(this Global target)
        {
            if (db == null)
            {
                lock (LOCK_OBJ)
                {
                    // The second check stops two threads that both passed the outer check from
                    // each building their own instance.
                    if (db == null)
                    {
                        string connectionString = Selvirio.Business.GlobalSetting.GetParamValue("AccountListConnstr");
                        var dbAccess = Global.Instance.Container.Resolve<IDbAccess>();

                        db = new SingleDbAccess(connectionString, dbAccess);
                    }
                }
            }

            return db;
        }

        /// <summary>
        /// Example: with a SQL Server template containing "database=main;" and domainNumber "D01",
        /// the result has "database=D01;". With a SQLite template the Data Source becomes
        /// CurrentDirectory/Domains/D01/config/db/D01.db3.
        /// </summary>
        internal static ISingleDbAccess GetInstanceAccess(this Global target, string domainNumber)
        {
            var connectionStringTemplate = Selvirio.Business.GlobalSetting.GetParamValue("DomainConnstrTemplate");
            var regSQLServer = new System.Text.RegularExpressions.Regex(@"database=(\w+);");
            var regSQLite = new System.Text.RegularExpressions.Regex(@"Data Source=(.+?);");
            var connectionString = "";
            // The SQL Server pattern is tried first, and both patterns need a trailing semicolon.
            // A template matching neither pattern throws.
            if (regSQLServer.IsMatch(connectionStringTemplate))
            {
                connectionString = regSQLServer.Replace(connectionStringTemplate, "database=" + domainNumber + ";");
            }
            else if (regSQLite.IsMatch(connectionStringTemplate))
            {
                var localFilePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(Global.CurrentDirectory, "Domains", domainNumber), "config", "db"), domainNumber + ".db3");
                connectionString = regSQLite.Replace(connectionStringTemplate, "Data Source=" + localFilePath + ";");
            }
            else
            {
                throw new SelvirioException("unknow dbFactory!!");
            }
            var dbAccess = Global.Instance.Container.Resolve<IDbAccess>();

            return new SingleDbAccess(connectionString, dbAccess);
        }
        private readonly static object LOCK_OBJ = new object();
    }
}
