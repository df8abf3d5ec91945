/*
 * A contract with one method that takes SQL text, a parameter table and a record limit, and
 * returns a DataTable.
 */
using System.Data;

using Selvirio.Common;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    public interface IQuerySource
    {
        DataTable QueryErpData(string sql, IgnoreCaseHashtable sqlParams, int limitRecord);
    }
}
