/*
 * Declares hooks that let a function's configuration shape lookup filters, correct label records
 * and adjust loaded lookup data.
 */
using Selvirio.Common;
using System.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 商标管理器程序
    /// </summary>
    public interface IPrintLabelExtend
    {
        IgnoreCaseHashtable GetLookupFilter(string funcConfig, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, IgnoreCaseHashtable baseFilter);
        IgnoreCaseHashtable RectifyLabelRecord(string funcConfig, string raiseColumnName, IgnoreCaseHashtable labelRecord);
        /// <summary>
        /// Gets the lookup table already loaded with the given filter and returns a DataTable in
        /// its place.
        /// </summary>
        DataTable LoadedLookupData(string funcConfig, string loookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, IgnoreCaseHashtable fileter, DataTable loadData);
    }
}
