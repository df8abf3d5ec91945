/*
 * Declares two reads, each limited by a row count, for a function key in a domain: a table from
 * query parameters, and a lookup table from a lookup instance name, a keyword and the current
 * record.
 */
namespace LabelCloud.Business.DataServices
{
    using Selvirio.Common;

    using System.Data;

    public interface IQueryDataProvider
    {
        DataTable GetQueryTable(string domainNumber,
                                string funcKey,
                                IgnoreCaseHashtable queryParams,
                                int limitRecordCount);

        DataTable GetQueryLookup(string domainNumber,
                                 string funcKey,
                                 string lookupInstanceName,
                                 string keyword,
                                 IgnoreCaseHashtable currRecord,
                                 int limitRecordCount);
    }
}
