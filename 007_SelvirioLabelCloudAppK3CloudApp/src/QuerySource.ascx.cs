/*
 * Declares ERP and lookup queries, each taking a function key, case-insensitive parameters and a
 * record-count limit, and returning a DataTable.
 */
using System.Data;
using Selvirio.Common;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public interface IQuerySource
    {
        DataTable GetErpData(string funcKey, Selvirio.Common.IgnoreCaseHashtable queryParams, int limitRecordCount);

        DataTable GetLookupData(string funcKey, Selvirio.Common.IgnoreCaseHashtable queryParams, int limitRecordCount);
    }
}
