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
        public TemplateSourceBuilder(ISmartDbAccess smartDbAccess)
        {
            SmartDbAccess = smartDbAccess;
        }

        public ISmartDbAccess SmartDbAccess { get; private set; }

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
        public DataSet CreateDataSource(SmartSource source, List<KeyValuePair<DataRowView, int>> items, Predicate<DataColumn> columnCanUse)
        {
            var rows = new List<KeyValuePair<DataRow, int>>();
            foreach (KeyValuePair<DataRowView, int> item in items)
            {
                rows.Add(new KeyValuePair<DataRow, int>(item.Key.Row, item.Value));
            }
            return CreateDataSet(source, rows, columnCanUse);
        }

        private static DataSet CreateDataSet(SmartSource source, List<KeyValuePair<DataRow, int>> rows, Predicate<DataColumn> columnCanUse)
        {
            DataTable sourceTable = source.CurrentTable;
            var table = new DataTable(string.IsNullOrEmpty(sourceTable.TableName) ? "Table" : sourceTable.TableName);
            var columns = new List<DataColumn>();
            foreach (DataColumn column in sourceTable.Columns)
            {
                if (columnCanUse == null || columnCanUse(column))
                {
                    table.Columns.Add(column.ColumnName, column.DataType).Caption = column.Caption;
                    columns.Add(column);
                }
            }
            foreach (KeyValuePair<DataRow, int> item in rows)
            {
                for (int i = 0; i < item.Value; i++)
                {
                    DataRow newRow = table.NewRow();
                    foreach (DataColumn column in columns)
                    {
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
