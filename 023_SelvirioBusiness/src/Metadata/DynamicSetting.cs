/*
 * DynamicSetting holds a smart-source setting's records as case-insensitive hashtables: one source
 * record, one layout record, a list of query records and a list of column records. Queries form a
 * tree through FParentQuery; the root is the first record whose parent is null or DBNull, and
 * columns attach to queries through FQueryID. The lookup methods filter these lists and sort with
 * HashtableComparer, which treats DBNull orders as 0.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    [Serializable()]
    public class DynamicSetting
    {
        /// <summary>
        /// Report templates default to PrivateTemplate until set.
        /// </summary>
        private ReportTemplateType reportTemplateType = ReportTemplateType.PrivateTemplate;

        public SmartSourceSetting SmartSourceSetting { get; set; }

        public ReportTemplateType ReportTemplateType
        {
            get
            {
                return reportTemplateType;
            }
            set
            {
                reportTemplateType = value;
            }
        }

        private readonly IgnoreCaseHashtable sourceRecord = new IgnoreCaseHashtable();
        public IgnoreCaseHashtable SourceRecord
        {
            get
            {
                return sourceRecord;
            }
            // The setter copies the pairs into the existing table instead of replacing it, so
            // references obtained from the getter stay valid. A null or empty value just clears
            // the table.
            set
            {
                sourceRecord.Clear();
                if (value != null && value.Count > 0)
                    foreach (var pair in value)
                        sourceRecord.Add(pair.Key, pair.Value);
            }
        }

        private readonly IgnoreCaseHashtable layoutRecord = new IgnoreCaseHashtable();
        public IgnoreCaseHashtable LayoutRecord
        {
            get
            {
                return layoutRecord;
            }
            set
            {
                layoutRecord.Clear();
                if (value != null && value.Count > 0)
                    foreach (var pair in value)
                        layoutRecord.Add(pair.Key, pair.Value);
            }
        }

        private readonly List<IgnoreCaseHashtable> queryRecords = new List<IgnoreCaseHashtable>();
        public List<IgnoreCaseHashtable> QueryRecords
        {
            get
            {
                return queryRecords;
            }
            // Copies the element references into the existing list, so the hashtables themselves
            // are shared with the caller's list; null clears the list.
            set
            {
                queryRecords.Clear();
                if (value != null && value.Count > 0)
                    queryRecords.AddRange(value);
            }
        }

        private readonly List<IgnoreCaseHashtable> columnRecords = new List<IgnoreCaseHashtable>();
        public List<IgnoreCaseHashtable> ColumnRecords
        {
            get
            {
                return columnRecords;
            }
            set
            {
                columnRecords.Clear();
                if (value != null && value.Count > 0)
                    columnRecords.AddRange(value);
            }
        }

        /// <summary>
        /// Returns the first query record whose FParentQuery is null or DBNull. It returns null
        /// when there is no such record or QueryRecords is empty, and later root candidates are
        /// ignored.
        /// </summary>
        public IgnoreCaseHashtable ParentQuery
        {
            get
            {
                foreach (IgnoreCaseHashtable qry in QueryRecords)
                    if (qry["FParentQuery"] == null || qry["FParentQuery"] == DBNull.Value)
                        return qry;
                return null;
            }
        }

        /// <summary>
        /// object.Equals matches only when FParentQuery holds a Guid equal to parentId; DBNull,
        /// null or a value of another type never matches.
        /// </summary>
        public List<IgnoreCaseHashtable> GetChildQuerys(Guid parentId)
        {
            List<IgnoreCaseHashtable> childQueryrecords = new List<IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable qryRecord in QueryRecords)
                if (object.Equals(qryRecord["FParentQuery"], parentId))
                    childQueryrecords.Add(qryRecord);
            return childQueryrecords;
        }

        public List<IgnoreCaseHashtable> GetColumns(Guid queryId)
        {
            List<IgnoreCaseHashtable> columns = new List<IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable column in ColumnRecords)
                if (object.Equals(column["FQueryID"], queryId))
                    columns.Add(column);

            // Sorted by FDisplayOrder, with DBNull counted as 0.
            columns.Sort(new HashtableComparer("FDisplayOrder"));
            return columns;
        }

        /// <summary>
        /// Returns an empty list when there is no root query.
        /// </summary>
        public List<IgnoreCaseHashtable> GetParentSearchColumns()
        {
            // Search columns below are taken from the column records of the parent query only.
            IgnoreCaseHashtable parent = ParentQuery;

            List<IgnoreCaseHashtable> columns = new List<IgnoreCaseHashtable>();
            if (parent == null)
                return columns;
            // Only columns whose FIsSearchColumn is the bool true pass; DBNull and false drop out.
            // The display-order sort from GetColumns is then replaced by a sort on FSearchOrder.
            foreach (IgnoreCaseHashtable column in GetColumns((Guid)parent["FRowID"]))
                if (object.Equals(column["FIsSearchColumn"], true))
                    columns.Add(column);

            columns.Sort(new HashtableComparer("FSearchOrder"));
            return columns;
        }

        /// <summary>
        /// Stops at the first record whose FSmartSourceID equals the id, and returns null when none
        /// matches.
        /// </summary>
        public IgnoreCaseHashtable GetQueryBySmartSourceId(Guid smartSourceId)
        {
            IgnoreCaseHashtable toReturn = null;
            foreach (IgnoreCaseHashtable qryRecord in QueryRecords)
            {
                if (object.Equals(qryRecord["FSmartSourceID"], smartSourceId))
                {
                    toReturn = qryRecord;
                    break;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// A null SmartSourceSetting formats as an empty string, giving " Dynamic Setting".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} Dynamic Setting", SmartSourceSetting);
        }
    }

    public class HashtableComparer : IComparer<IgnoreCaseHashtable>
    {
        public HashtableComparer()
        {
        }

        public HashtableComparer(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; set; }

        /// <summary>
        /// Example: FDisplayOrder 5 against 3 gives 2, which places x after y. DBNull counts as 0,
        /// so such rows sort before positive orders.
        /// </summary>
        public int Compare(IgnoreCaseHashtable x, IgnoreCaseHashtable y)
        {
            // With no column name, every comparison returns 1, so the rows are not ordered by any
            // value.
            if (ColumnName == null || ColumnName.Trim().Length <= 0)
                return 1;

            var v1 = x[ColumnName] == DBNull.Value ? 0 : (int)x[ColumnName];
            var v2 = y[ColumnName] == DBNull.Value ? 0 : (int)y[ColumnName];
            return v1 - v2;
        }
    }
}
