/*
 * Serializable description of one ERP account: its id, display name, database connection string,
 * connection parameter and extra properties.
 */
using System;
using Furious.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// ERP帐套信息
    /// </summary>
    [Serializable]
    public class ErpAccountInfo
    {
        /// <summary>
        /// 账套ID
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// 账套名
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// ERP连接参数
        /// </summary>
        public string ErpConnectParam { get; set; }

        public IgnoreCaseHashtable AccountProperts { get { return accountProperts; } }

        private readonly IgnoreCaseHashtable accountProperts = new IgnoreCaseHashtable();

        /// <summary>
        /// Joins id and name with a bar; for example, id "001" and name "Main" give "001|Main", and
        /// a null part becomes empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}|{1}", AccountId, AccountName);
        }
    }
}
