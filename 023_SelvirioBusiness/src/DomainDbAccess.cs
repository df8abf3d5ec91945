/*
 * Chooses the database for each data request from the DomainNumber in the calling thread's request
 * context. The ConnectionString override reads that number on every access and builds the
 * connection string by rewriting the DomainConnstrTemplate setting. All other data access is left
 * to SingleDbAccess. It works only on a thread that has a current request carrying ContextInfo.
 */
using System.Text.RegularExpressions;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 当前数据请求将访问哪个租户？由ContextInfo里的DomainNumber定义
    /// </summary>
    public class DomainDbAccess : SingleDbAccess
    {
        private IgnoreCaseHashtable CurrentContextInfo
        {
            get
            {
                Request request = ServicePortal.GetCurrentThreadRequest();
                if (request == null)
                {
                    throw new SelvirioException("Request is Null");
                }
                if (request.ContextInfo == null)
                {
                    throw new SelvirioException("ContextInfo is Null");
                }

                return request.ContextInfo;
            }
        }

        private string GetDomainConnectionString(string domainNumber)
        {
            // An empty or null number is rejected; a
            // non-empty one must be letters, digits or underscores only, so it cannot inject extra
            // connection-string keys or path segments.
            if (string.IsNullOrEmpty(domainNumber) || !Regex.IsMatch(domainNumber, @"^\w+\z"))
            {
                throw new SelvirioException("DomainNumber is invalid.");
            }
            string connTemp = GlobalSetting.GetParamValue("DomainConnstrTemplate");
            // In the server form, the text after "database=" up to the first ';' is replaced by
            // the domain number. For example, "Data Source=srv;database=Main;" with D01 gives
            // "Data Source=srv;database=D01;". The match is case-sensitive and needs the trailing
            // ';'.
            Regex networkConTemp = new Regex(@"database=(\w+);");//数据库连接字符串模板 ex:Data Source=10.12.211.13;database=ErpTrade
            Regex fileConTemp = new Regex(@"Data Source=(.+?);");//数据库连接字符串模板 ex:Data Source=database\ErpTrade.db3;
            // The server form is tested first, so a template matching both forms is treated as a
            // server one. An empty or missing setting matches neither form and throws below.
            if (networkConTemp.IsMatch(connTemp))
            {
                return networkConTemp.Replace(connTemp, "database=" + domainNumber + ";");
            }

            // In the file form, Data Source becomes <current
            // directory>\Domains\D01\config\db\D01.db3 for domain D01.
            if (fileConTemp.IsMatch(connTemp))
            {
                return
                    fileConTemp.Replace(connTemp,
                                        "Data Source=" + Common.Global.CurrentDirectory + "\\Domains\\" + domainNumber +
                                        "\\config\\db\\" + domainNumber + ".db3;");
            }

            throw new SelvirioException("DomainSingleDbAccess unknow database type.");
        }

        protected override string ConnectionString
        {
            get
            {
                // Read on every access, so one instance follows whichever domain the current
                // request names.
                string domainNumber = CurrentContextInfo.GetValue<string>("DomainNumber");
                return GetDomainConnectionString(domainNumber);
            }
        }

        public DomainDbAccess(IDbAccess dbAccess)
            : base(dbAccess)
        {

        }

    }
}
