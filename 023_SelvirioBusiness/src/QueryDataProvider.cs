using System.Data;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// Class QueryDataProvider.
    /// </summary>
    public abstract class QueryDataProvider : DataProviderBase
    {
        /// <summary>
        /// Gets the query table.
        /// </summary>
        /// <param name="domainNumber">The domain number.</param>
        /// <param name="funcKey">The function key.</param>
        /// <param name="queryParams">The query parameters.</param>
        /// <param name="limitRecordCount">The limit record count.</param>
        /// <returns>DataTable.</returns>
        public abstract DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount);
        /// <summary>
        /// Gets the query lookup.
        /// </summary>
        /// <param name="domainNumber">The domain number.</param>
        /// <param name="funcKey">The function key.</param>
        /// <param name="lookupInstanceName">Name of the lookup instance.</param>
        /// <param name="keyword">The keyword.</param>
        /// <param name="currRecord">The curr record.</param>
        /// <param name="limitRecordCount">The limit record count.</param>
        /// <returns>DataTable.</returns>
        public abstract DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, int limitRecordCount);
    }
}
