/*
 * Helpers that turn DataRows into hashtables, look up localized names by UI culture, compute next
 * order numbers, and walk owner (account set) hierarchies held in one table linked by FRowID and
 * FParentErpID. CurrentLanguages maps the UI culture to Chs, Cht or En, and LocalNameField picks
 * the matching name column for GetLocalName. The owner methods collect an owner with either its
 * descendants or its ancestors, and CreateOwnerFilter turns that list into an Or expression over a
 * given field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 通用帮助: 行与记录的转换, 本地名称, 顺序号以及账套(Owner)的上下级筛选
    /// </summary>
    public class Helper : IHelper
    {
        public bool CanBufferSetting { get; set; }

        public CultureInfo CurrentCultureInfo
        {
            get { return CultureInfo.CurrentUICulture; }
        }

        public Languages CurrentLanguages
        {
            get
            {
                string name = CurrentCultureInfo.Name;
                // Taiwan, Hong Kong, Macau and any zh-Hant culture count as Traditional Chinese,
                // and these prefix checks ignore case.
                if (name.StartsWith("zh-TW", StringComparison.OrdinalIgnoreCase) || name.StartsWith("zh-HK", StringComparison.OrdinalIgnoreCase)
                    || name.StartsWith("zh-MO", StringComparison.OrdinalIgnoreCase) || name.StartsWith("zh-Hant", StringComparison.OrdinalIgnoreCase))
                {
                    return Languages.Cht;
                }
                // Any English culture gives En; every other culture, including zh-CN and
                // non-Chinese ones, falls back to Chs.
                return CurrentCultureInfo.TwoLetterISOLanguageName == "en" ? Languages.En : Languages.Chs;
            }
        }

        private string LocalNameField
        {
            get
            {
                switch (CurrentLanguages)
                {
                    case Languages.Cht:
                        return "FChtName";
                    case Languages.En:
                        return "FEnName";
                    default:
                        return "FChsName";
                }
            }
        }

        #region Owner

        /// <summary>
        /// 账套本身及其所有下级账套
        /// </summary>
        public List<IgnoreCaseHashtable> GetAvailableOwners(DataTable ownerTable, Guid ownerId)
        {
            var list = new List<IgnoreCaseHashtable>();
            // The Guid is quoted inside a DataTable filter expression, and no match returns an
            // empty list.
            DataRow[] ownerRows = ownerTable.Select(string.Format("FRowID = '{0}'", ownerId));
            if (ownerRows.Length <= 0)
            {
                return list;
            }
            list.Add(GetHashtableByRow(ownerRows[0]));
            // Descendants are added depth-first: each child is followed at once by its own
            // descendants, before its next sibling.
            AddChildOwners(list, ownerTable, ownerId);
            return list;
        }

        private void AddChildOwners(List<IgnoreCaseHashtable> list, DataTable ownerTable, Guid ownerId)
        {
            foreach (DataRow row in ownerTable.Select(string.Format("FParentErpID = '{0}'", ownerId)))
            {
                list.Add(GetHashtableByRow(row));
                AddChildOwners(list, ownerTable, (Guid)row["FRowID"]);
            }
        }

        /// <summary>
        /// 账套本身及其所有上级账套
        /// </summary>
        public List<IgnoreCaseHashtable> GetSupportOwners(DataTable ownerTable, Guid ownerId)
        {
            var list = new List<IgnoreCaseHashtable>();
            object currentId = ownerId;
            // The walk stops when FParentErpID is not a Guid (DBNull at the top, for example),
            // when the parent row is missing, or when an owner already in the list comes round
            // again, which ends a loop in the parent links.
            while (currentId is Guid)
            {
                DataRow[] ownerRows = ownerTable.Select(string.Format("FRowID = '{0}'", currentId));
                if (ownerRows.Length <= 0 || list.Exists(item => Equals(item["FRowID"], currentId)))
                {
                    break;
                }
                list.Add(GetHashtableByRow(ownerRows[0]));
                currentId = ownerRows[0]["FParentErpID"];
            }
            return list;
        }

        public string GetAvailableOwnerFilter(DataTable ownerTable, Guid ownerId, string fieldName)
        {
            return CreateOwnerFilter(GetAvailableOwners(ownerTable, ownerId), fieldName);
        }

        public string GetSupportOwnerFilter(DataTable ownerTable, Guid ownerId, string fieldName)
        {
            return CreateOwnerFilter(GetSupportOwners(ownerTable, ownerId), fieldName);
        }

        private static string CreateOwnerFilter(List<IgnoreCaseHashtable> owners, string fieldName)
        {
            if (owners.Count <= 0)
            {
                // An empty list gives 1=0, a filter that no row satisfies, so an unknown owner
                // matches nothing rather than everything.
                return "1=0";
            }
            var filter = string.Empty;
            foreach (var owner in owners)
            {
                // With field FOwnerID and owners A and B, the result is FOwnerID = 'A' Or FOwnerID
                // = 'B'.
                filter = string.IsNullOrEmpty(filter)
                    ? string.Format("{0} = '{1}'", fieldName, owner["FRowID"])
                    : string.Format("{0} Or {1} = '{2}'", filter, fieldName, owner["FRowID"]);
            }
            return filter;
        }

        #endregion

        #region Row

        public IgnoreCaseHashtable GetHashtableByRow(DataRowView rowView)
        {
            return GetHashtableByRow(rowView.Row);
        }

        public IgnoreCaseHashtable GetHashtableByRow(DataRow row)
        {
            var record = new IgnoreCaseHashtable();
            // Only the Original version of a deleted row can be read, so that version is copied;
            // other rows use Default.
            DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
            foreach (DataColumn column in row.Table.Columns)
            {
                record[column.ColumnName] = row[column, version];
            }
            return record;
        }

        public string GetLocalName(DataRowView view)
        {
            return GetLocalName(view.Row);
        }

        public string GetLocalName(DataRow row)
        {
            string field = LocalNameField;
            // A table without the current language's name column gives an empty string.
            return row.Table.Columns.Contains(field) ? string.Format("{0}", row[field]) : string.Empty;
        }

        public string GetLocalName(IgnoreCaseHashtable row)
        {
            // A null row or a missing name field gives an empty string, because null formats as
            // empty.
            return string.Format("{0}", row != null && row.ContainsKey(LocalNameField) ? row[LocalNameField] : null);
        }

        #endregion

        #region Order

        /// <summary>
        /// 满足筛选的行中顺序列的最大值加1, 无行时为1
        /// </summary>
        public int GetNextOrder(DataTable table, string orderField, string filter)
        {
            // Max is taken over the rows the filter keeps, and an empty filter keeps all rows. No
            // matching rows gives DBNull and so 1, while a maximum of 3 gives 4.
            object max = table.Compute(string.Format("Max({0})", orderField), filter);
            return max == null || max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1;
        }

        public int GetNextOrder(DataTable table, string orderField)
        {
            return GetNextOrder(table, orderField, string.Empty);
        }

        public int GetNextOrder(DataTable table)
        {
            return GetNextOrder(table, "FOrder");
        }

        public int GetNextOrder(SmartSource source, string orderFiled)
        {
            // The filter comes from source.CreateCurrentFilterByParentRow, so the number is one
            // past the maximum among the CurrentTable rows that filter keeps.
            return GetNextOrder(source.CurrentTable, orderFiled, source.CreateCurrentFilterByParentRow());
        }

        public int GetNextOrder(SmartSource source)
        {
            return GetNextOrder(source, "FOrder");
        }

        #endregion
    }
}
