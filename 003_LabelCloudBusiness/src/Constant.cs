/*
 * Gathers string keys shared across the business layer: a system key, field names for stored
 * documents, the global property name of the passport, names for the query-source edit document,
 * and the keys read from passport and session hashtables.
 */
namespace LabelCloud.Business
{
    public static class Constant
    {
        public const string SystemKey   = "LabelCloud_System";
        /// <summary>
        /// The field name MongoDB uses for a document's primary key.
        /// </summary>
        public const string FieldMongoPk   = "_id";
        public const string FieldLogicKey  = "__ROWID__";
        /// <summary>
        /// Matches the literal key AppExpendLoader uses to read the passport from
        /// Global.Instance.Properties; the two must be changed together.
        /// </summary>
        public const string KeyPassport = "Passport";

        /// <summary>
        /// The nested structs only group constants; they hold no instance data.
        /// </summary>
        public struct EditSourceDoc
        {
            public const string StoreName  = "QuerySourceEditService_Doc";
            public const string FieldName  = "FieldName";
            public const string FieldType  = "FieldType";
            public const string Order      = "FOrder";
            public const string Functional = "FuncKey";
            public const string UpdateType = "__sourceEditType__";
        }

        /// <summary>
        /// TokenControllerBase reads DomainNumber, TokenID and LoginMail from cached sessions, and
        /// AppExpendLoader reads DomainNumber from the passport, so changing a value breaks lookups
        /// of data written under the old key.
        /// </summary>
        public struct Passport
        {
            /// <summary>
            /// HashCode
            /// </summary>
            public const string TokenID = "TokenId";

            /// <summary>
            /// 检测超时秒数
            /// </summary>				
            public const string CheckTimeout = "CheckTimeout";

            /// <summary>
            /// 回收超时秒数
            /// </summary>				
            public const string TokenTimeout = "TokenTimeout";

            /// <summary>
            /// 域ID
            /// </summary>
            public const string DomainID = "DomainID";

            /// <summary>
            /// 企业编号
            /// </summary>
            public const string DomainNumber = "DomainNumber";

            /// <summary>
            /// 域名
            /// </summary>
            public const string DomainName = "DomainName";

            /// <summary>
            /// 用户ID
            /// </summary>				
            public const string UserID = "UserID";

            /// <summary>
            /// 用户名称
            /// </summary>
            public const string UserName = "UserName";

            /// <summary>
            /// 用户登录账号
            /// </summary>
            public const string LoginMail = "LoginMail";

            /// <summary>
            /// 是否管理员
            /// </summary>				
            public const string IsAdmin = "IsAdmin";

            /// <summary>
            /// 是否超级管理员
            /// </summary>
            public const string IsMasterAdmin = "IsMasterAdmin";

            /// <summary>
            /// 登录客户端IP
            /// </summary>
            public const string ClientIP = "ClientIp";

            /// <summary>
            /// 登录客户端ID
            /// </summary>
            public const string ClientID = "ClientId";

            /// <summary>
            /// 当前用户语言
            /// </summary>
            public const string Language = "Language";

            /// <summary>
            /// Rsa编译后的密文
            /// </summary>
            public const string PasswordRsaValue = "RsaPassword";
        }
    }
}
