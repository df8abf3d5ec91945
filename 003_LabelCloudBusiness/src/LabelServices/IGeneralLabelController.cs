/*
 * Declares two reads by domain and function number: the function's settings hashtable and a query
 * table limited by a record count.
 */
namespace LabelCloud.Business.LabelServices
{
    using Selvirio.Common;

    using System.Data;

    public interface IGeneralLabelController
    {
        IgnoreCaseHashtable GetFunctionSetting(string domainNumber, string funcNumber);

        DataTable GetQueryTable(string domainNumber,
                                string funcNumber,
                                IgnoreCaseHashtable queryParams,
                                int limitRecordCount);       
    }
}
