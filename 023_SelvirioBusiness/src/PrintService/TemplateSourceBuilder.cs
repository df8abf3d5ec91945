/*
 * Builds a one-table DataSet for report templates from rows of a source's current table, repeating
 * each row by its copy count. One path renames columns through a cached mapping;
 * RefrushMappingSchemas loads that cache from the database, and an unknown mapping ID triggers a
 * reload. The other path copies source columns, optionally filtered by a predicate. Both row-based
 * overloads turn their input into DataRow and count pairs and share CreateDataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Furious.Data;

namespace Selvirio.Business.PrintService
{
    /// <summary>
    /// 为报表模板创建数据集: 数据源当前表中的指定行, 只含可用的列
    /// </summary>
    public class TemplateSourceBuilder
    {
        /// <summary>
        /// Accepts a null data access; RefrushMappingSchemas then leaves the cache empty, and the
        /// mapping overload fails at lookup.
        /// </summary>
        public TemplateSourceBuilder(ISmartDbAccess smartDbAccess)
        {
            SmartDbAccess = smartDbAccess;
        }

        public ISmartDbAccess SmartDbAccess { get; private set; }

        /// <summary>
        /// 模板对照: 对照ID -> (模板字段, 数据源列别名)
        /// </summary>
        private readonly Dictionary<Guid, List<KeyValuePair<string, string>>> mappingSchemas =
            new Dictionary<Guid, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// 重新读取所有公共模板对照 (T_ReportTemplate_SchemaMapping 的字段与元数据列)
        /// </summary>
        public void RefrushMappingSchemas()
        {
            // Clearing first means a reload replaces every cached mapping, so removed mappings do
            // not linger.
            mappingSchemas.Clear();
            // A host without the older server (the LabelCloud client's label screens) has no common template mappings.
            if (SmartDbAccess == null)
                return;
            // Reads under read-uncommitted isolation; rows sharing an FMappingID collect into one
            // list in read order.
            foreach (var record in SmartDbAccess.ExecuteDbRecords("TemplateSourceBuilder_MappingSchemas", IsolationLevel.ReadUncommitted))
            {
                // Unboxing cast, so FMappingID must hold a Guid.
                var mappingId = (Guid)record["FMappingID"];
                if (!mappingSchemas.ContainsKey(mappingId))
                    mappingSchemas[mappingId] = new List<KeyValuePair<string, string>>();
                // Each pair is a template field name and a source column name; ToString is called
                // on both values.
                mappingSchemas[mappingId].Add(new KeyValuePair<string, string>(
                    record["FFieldName"].ToString(), record["FColumnName"].ToString()));
            }
        }

        /// <summary>
        /// 按公共模板对照创建数据集: 列为模板字段, 值取自对照的数据源列, 每行按其打印份数重复
        /// </summary>
        public DataSet CreateDataSource(Guid mappingId, SmartSource source, List<KeyValuePair<DataRowView, int>> items)
        {
            // A miss triggers one full reload; if the ID is still absent, the dictionary indexer
            // on the next line throws KeyNotFoundException.
            if (!mappingSchemas.ContainsKey(mappingId))
                RefrushMappingSchemas();
            var fields = mappingSchemas[mappingId];

            DataTable sourceTable = source.CurrentTable;
            // Keeps the source table's name, or "Table" when that name is null or empty.
            var table = new DataTable(string.IsNullOrEmpty(sourceTable.TableName) ? "Table" : sourceTable.TableName);
            foreach (var field in fields)
                table.Columns.Add(field.Key, sourceTable.Columns[field.Value].DataType);
            foreach (KeyValuePair<DataRowView, int> item in items)
            {
                // An item with count 3 adds three identical rows; a count of zero or less adds
                // none.
                for (int i = 0; i < item.Value; i++)
                {
                    DataRow newRow = table.NewRow();
                    foreach (var field in fields)
                        newRow[field.Key] = item.Key.Row[field.Value];
                    table.Rows.Add(newRow);
                }
            }
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// Gives every row a count of 1; the predicate has no default here, but passing null still
        /// keeps every column.
        /// </summary>
        public DataSet CreateDataSource(SmartSource source, List<DataRow> rows, Predicate<DataColumn> columnCanUse)
        {
            var items = new List<KeyValuePair<DataRow, int>>();
            foreach (DataRow row in rows)
            {
                items.Add(new KeyValuePair<DataRow, int>(row, 1));
            }
            return CreateDataSet(source, items, columnCanUse);
        }

        /// <summary>
        /// 每行按其打印份数重复
        /// </summary>
        public DataSet CreateDataSource(SmartSource source, List<KeyValuePair<DataRowView, int>> items, Predicate<DataColumn> columnCanUse = null)
        {
            // Unwraps each view to its DataRow and keeps its count, so both overloads reach
            // CreateDataSet with the same shape.
            var rows = new List<KeyValuePair<DataRow, int>>();
            foreach (KeyValuePair<DataRowView, int> item in items)
            {
                rows.Add(new KeyValuePair<DataRow, int>(item.Key.Row, item.Value));
            }
            return CreateDataSet(source, rows, columnCanUse);
        }

        /// <summary>
        /// Static: it uses only its arguments, never the mapping cache.
        /// </summary>
        private static DataSet CreateDataSet(SmartSource source, List<KeyValuePair<DataRow, int>> rows, Predicate<DataColumn> columnCanUse)
        {
            DataTable sourceTable = source.CurrentTable;
            var table = new DataTable(string.IsNullOrEmpty(sourceTable.TableName) ? "Table" : sourceTable.TableName);
            var columns = new List<DataColumn>();
            foreach (DataColumn column in sourceTable.Columns)
            {
                // A null predicate keeps every column; otherwise only accepted columns are copied,
                // in source order, and the predicate runs once per column.
                if (columnCanUse == null || columnCanUse(column))
                {
                    // Copies name, type and caption only; expressions, keys and constraints of the
                    // source column are not carried over.
                    table.Columns.Add(column.ColumnName, column.DataType).Caption = column.Caption;
                    columns.Add(column);
                }
            }
            foreach (KeyValuePair<DataRow, int> item in rows)
            {
                // Counts of 2 and 1 for two rows give three rows, with the first row twice.
                for (int i = 0; i < item.Value; i++)
                {
                    DataRow newRow = table.NewRow();
                    foreach (DataColumn column in columns)
                    {
                        // Indexing by the source DataColumn reads that row's value; the kept list
                        // avoids re-running the predicate per row.
                        newRow[column.ColumnName] = item.Key[column];
                    }
                    table.Rows.Add(newRow);
                }
            }
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }
    }
}
