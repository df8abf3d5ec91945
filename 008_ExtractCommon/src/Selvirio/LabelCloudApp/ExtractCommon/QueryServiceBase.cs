/*
 * Runs SQL against an ERP database through a data-access object that each query service builds
 * once from its connection string. Derived classes only provide the connection string. GetErpData
 * creates the access object on first use and reuses it for later calls.
 */
using System.Data;
using Selvirio.Common;
using Selvirio.Data;
using log4net;

namespace Selvirio.LabelCloudApp.ExtractCommon
{
    public interface IQueryService
    {
        DataTable GetErpData(string sqlCommand, IgnoreCaseHashtable sqlParams, int limitRecord);
    }

    public abstract class QueryServiceBase : IQueryService
    {
        protected ILog Logger
        {
            get
            {
                return LogManager.GetLogger(GetType());
            }
        }

        private ISingleDbAccess _dbAccess;
        public DataTable GetErpData(string sqlCommand, IgnoreCaseHashtable sqlParams, int limitRecord)
        {
            DataTable result;
            // Created on the first call, so GetConnectionString is read once per service instance.
            if (_dbAccess == null)
            {
                _dbAccess = CreateDbAccess();
            }
            result = _dbAccess.ExecuteTable(limitRecord, sqlCommand, sqlParams);
            return result;
        }

        protected abstract string GetConnectionString();

        protected ISingleDbAccess CreateDbAccess()
        {
            // Wraps a DbAccess backed by SqlDbFactory in a SingleDbAccess bound to the derived
            // class's connection string.
            var result = new SingleDbAccess(GetConnectionString(),
                new DbAccess(new SqlDbFactory()));
            return result;
        }
    }

}
