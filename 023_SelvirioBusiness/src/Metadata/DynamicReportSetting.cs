/*
 * Holds one report's metadata as case-insensitive hashtables: a single report record plus lists of
 * column and parameter records, filled by DynamicReportSettingBuilder.CreateSetting. The property
 * setters copy incoming contents into readonly instances, so a reference taken from a getter keeps
 * pointing at the live data after a later assignment. SortColumns and SortParams reorder the
 * stored lists in place by FOrder. Lookups find a record by FRowID across all three parts, or by a
 * trimmed, case-insensitive FName among columns or among params.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// Dynamic Report Setting Class
    /// </summary>
    [Serializable]
    public class DynamicReportSetting
    {
        /// <summary>
        /// Readonly, so this instance is never replaced; the setter below only changes its
        /// contents.
        /// </summary>
        private readonly IgnoreCaseHashtable reportRecord = new IgnoreCaseHashtable();
        public IgnoreCaseHashtable ReportRecord
        {
            get { return reportRecord; }
            set
            {
                // Clearing first means that assigning null or an empty table leaves an empty
                // record, never a null one. Otherwise each entry is added one by one, so later
                // changes to the table that was passed in are not seen here.
                reportRecord.Clear();
                if (value == null || value.Count <= 0) return;
                foreach (var record in value)
                    reportRecord.Add(record.Key, record.Value);
            }
        }

        private readonly List<IgnoreCaseHashtable> columnRecords = new List<IgnoreCaseHashtable>();
        public List<IgnoreCaseHashtable> ColumnRecords
        {
            get { return columnRecords; }
            set
            {
                // The list is cleared and refilled rather than replaced. The hashtables inside are
                // the same objects as those in the list that was passed in; only the list itself
                // is separate.
                columnRecords.Clear();
                if (value == null || value.Count <= 0) return;
                columnRecords.AddRange(value);
            }
        }

        private readonly List<IgnoreCaseHashtable> paramRecords = new List<IgnoreCaseHashtable>();
        public List<IgnoreCaseHashtable> ParamRecords
        {
            get { return paramRecords; }
            set
            {
                // Same copy-in rule as ColumnRecords: null or empty input leaves an empty list,
                // and the element hashtables are shared with the caller.
                paramRecords.Clear();
                if (value == null || value.Count <= 0) return;
                paramRecords.AddRange(value);
            }
        }

        #region Dynamic Report  Setting Default Methods
        /// <summary>
        /// Sort Column Records
        /// </summary>
        /// <returns>Sorted Column Records</returns>
        public List<IgnoreCaseHashtable> SortColumns()
        {
            // The stored list itself is reordered and the same instance is returned, so any
            // earlier reference to ColumnRecords sees the new order. List.Sort is not stable, so
            // records that the comparer treats as equal on FOrder may come out in any order.
            ColumnRecords.Sort(new HashtableComparer("FOrder"));
            return ColumnRecords;
        }

        /// <summary>
        /// Sort Param Records
        /// </summary>
        /// <returns>Sorted Param Records</returns>
        public List<IgnoreCaseHashtable> SortParams()
        {
            // Reorders ParamRecords in place on FOrder, in the same way as SortColumns.
            ParamRecords.Sort(new HashtableComparer("FOrder"));
            return ParamRecords;
        }
        #endregion

        #region Dynamic Report Setting Extension Methods
        /// <summary>
        /// Get Search Column Records
        /// </summary>
        /// <returns>Search Column Records</returns>
        public List<IgnoreCaseHashtable> GetSearchColumns()
        {
            var searchColumns = new List<IgnoreCaseHashtable>();
            return searchColumns;
        }
        #endregion

        #region Dynamic Report Setting Common Methods
        /// <summary>
        /// Get Internal Dynamic Report Record
        /// </summary>
        /// <param name="recordId">Report Id</param>
        /// <returns>Internal Dynamic Report Record</returns>
        public IgnoreCaseHashtable this[Guid recordId]
        {
            get
            {
                // The search runs report record first, then columns, then params, and the first
                // match wins. Each check calls the stored value's Equals, so it only matches a
                // stored Guid. A FRowID kept as the string form of the same Guid does not match.
                if (reportRecord["FRowID"].Equals(recordId)) return reportRecord;
                else
                {
                    foreach (var columnRecord in columnRecords)
                        if (columnRecord["FRowID"].Equals(recordId))
                            return columnRecord;
                    foreach (var paramRecord in paramRecords)
                        if (paramRecord["FRowID"].Equals(recordId))
                            return paramRecord;
                    // Null when no record in any of the three parts has this id.
                    return null;
                }
            }
        }

        /// <summary>
        /// Get Internal Dynamic Column Record
        /// </summary>
        /// <param name="columnName">Column Name</param>
        /// <returns>Internal Dynamic Column Record</returns>
        public IgnoreCaseHashtable GetColumn(string columnName)
        {
            foreach (var columnRecord in columnRecords)
            {
                // Both sides are trimmed and lower-cased, so " OrderDate " finds a column whose
                // FName is "orderdate". Records without FName are skipped. columnName must not be
                // null, because it is trimmed. The first match in list order is returned, so the
                // result depends on whether SortColumns has run.
                if (columnRecord["FName"] != null && columnRecord["FName"].ToString().Trim().ToLower() == columnName.Trim().ToLower()) return columnRecord;
            }
            return null;
        }

        /// <summary>
        /// Get Internal Dynamic Param Record
        /// </summary>
        /// <param name="paramName">Param Name</param>
        /// <returns>Internal Dynamic Param Record</returns>
        public IgnoreCaseHashtable GetParam(string paramName)
        {
            foreach (var paramRecord in paramRecords)
            {
                // Same matching as GetColumn, on the FName of parameter records. paramName must
                // not be null.
                if (paramRecord["FName"] != null && paramRecord["FName"].ToString().Trim().ToLower() == paramName.Trim().ToLower()) return paramRecord;
            }
            return null;
        }

        /// <summary>
        /// To string for debug
        /// </summary>
        /// <returns>to string</returns>
        public override string ToString()
        {
            return string.Format("{0} Dynamic Report Setting", ReportRecord);
        }
        #endregion
    }//end class
}//end namespace
