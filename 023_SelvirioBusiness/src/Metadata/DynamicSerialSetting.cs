/*
 * Holds one dynamic serial definition: its serial record, its column records, a linked ISource and
 * a report template type. Values are set by DynamicSerialSettingBuilder.CreateSetting. Setters
 * copy contents into readonly containers, as in DynamicReportSetting. Columns sort in place by
 * FDisplayOrder. GetParentSearchColumns returns a separate list of the flagged search columns
 * ordered by FSearchOrder. Lookups find a record by FRowID over the serial record and its columns,
 * or by a trimmed, case-insensitive FAlias among the columns.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;

namespace Selvirio.Business.Metadata
{

    /// <summary>
    /// Dynamic Serial Setting Class
    /// </summary>
    [Serializable]
    public class DynamicSerialSetting
    {
        #region Dynamic Serial Setting Member
        /// <summary>
        /// Stays PrivateTemplate until the builder overwrites it from the serial record's
        /// FReportType.
        /// </summary>
        private ReportTemplateType reportTemplateType = ReportTemplateType.PrivateTemplate;
        public ReportTemplateType ReportTemplateType
        {
            get { return reportTemplateType; }
            set { reportTemplateType = value; }
        }

        /// <summary>
        /// A plain reference with no copying; the builder sets it to the source created for
        /// FLinkSourceID.
        /// </summary>
        private ISource source;
        public ISource Source
        {
            get { return source; }
            set { source = value; }
        }

        private readonly IgnoreCaseHashtable serialRecord = new IgnoreCaseHashtable();
        public IgnoreCaseHashtable SerialRecord
        {
            get { return serialRecord; }
            set
            {
                // Null or empty input leaves an empty record. Otherwise the entries are copied in
                // one by one.
                serialRecord.Clear();
                if (value == null || value.Count <= 0) return;
                foreach (var record in value)
                    serialRecord.Add(record.Key, record.Value);
            }
        }

        private readonly List<IgnoreCaseHashtable> columnRecords = new List<IgnoreCaseHashtable>();
        public List<IgnoreCaseHashtable> ColumnRecords
        {
            get { return columnRecords; }
            set
            {
                // Clears and refills the same list. The element hashtables are shared with the
                // caller's list.
                columnRecords.Clear();
                if (value == null || value.Count <= 0) return;
                columnRecords.AddRange(value);
            }
        }
        #endregion

        #region Dynamic Serial Setting Default Methods
        /// <summary>
        /// Sort Column Records
        /// </summary>
        /// <returns>Sorted Column Records</returns>
        public List<IgnoreCaseHashtable> SortColumns()
        {
            // The order here is FDisplayOrder, not the FOrder used by DynamicReportSetting.
            ColumnRecords.Sort(new HashtableComparer("FDisplayOrder"));
            return ColumnRecords;
        }
        #endregion

        #region Dynamic Serial Setting Extension Methods
        /// <summary>
        /// Get Parent Search Column Records
        /// </summary>
        /// <returns>Search Column Records</returns>
        public List<IgnoreCaseHashtable> GetParentSearchColumns()
        {
            // This is the stored list itself, but it is only read. The filtered result is a new
            // list, so sorting it by FSearchOrder leaves ColumnRecords in its current order.
            var columnRecords = ColumnRecords;
            var searchColumns = new List<IgnoreCaseHashtable>();
            foreach (var columnRecord in columnRecords)
            {
                // Equals(true) holds only when the stored value is a boxed bool true. A column
                // whose flag is stored as the integer 1, for example, is not included.
                if (columnRecord["FIsSearchColumn"].Equals(true))
                    searchColumns.Add(columnRecord);
            }
            searchColumns.Sort(new HashtableComparer("FSearchOrder"));
            return searchColumns;
        }
        #endregion

        #region Dynamic Serial Setting Common Methods
        /// <summary>
        /// Get Internal Dynamic Record
        /// </summary>
        /// <param name="recordId">Record Id</param>
        /// <returns>Internal Dynamic Record</returns>
        public IgnoreCaseHashtable this[Guid recordId]
        {
            get
            {
                // Only the serial record and then the columns are searched; there are no params
                // here. A match needs a stored Guid equal to recordId, and null is returned when
                // nothing matches.
                if (serialRecord["FRowID"].Equals(recordId)) return serialRecord;
                else
                {
                    foreach (var columnRecord in columnRecords)
                        if (columnRecord["FRowID"].Equals(recordId))
                            return columnRecord;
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
                // Matches on FAlias rather than FName. For example " Qty " finds a column whose
                // alias is "qty". columnName must not be null.
                if (columnRecord["FAlias"] != null && columnRecord["FAlias"].ToString().Trim().ToLower() == columnName.Trim().ToLower()) return columnRecord;
            }
            return null;
        }

        /// <summary>
        /// To string for debug
        /// </summary>
        /// <returns>to string</returns>
        public override string ToString()
        {
            return string.Format("{0} Dynamic Serial Setting", SerialRecord);
        }
        #endregion
    }//end class
}//end namespace
