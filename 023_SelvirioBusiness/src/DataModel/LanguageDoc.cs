/*
 * Builds empty DataTable layouts for the supported-language list and for language items. In the
 * language-item table, each language code becomes its own string column beside __ROWID__ and FKey.
 */
using System;
using System.Data;

namespace Selvirio.Business.DataModel
{
    /// <summary>
    /// 多语言文档定义: 支持的语言(SuportLanuageDoc)与语言项(LanguageItemDoc, 每种语言一列)
    /// </summary>
    public static class LanguageDoc
    {
        public static DataTable GetSuportListDocSchema()
        {
            var table = new DataTable("SuportLanuageDoc");
            DataColumn rowId = table.Columns.Add("__ROWID__", typeof(Guid));
            table.Columns.Add("FKey", typeof(string));
            table.Columns.Add("FCaption", typeof(string));
            table.Columns.Add("FDefault", typeof(bool));
            table.PrimaryKey = new[] { rowId };
            return table;
        }

        public static DataTable GetLanguageItemsSchema(string langCode)
        {
            DataTable table = CreateLanguageItemsTable();
            // langCode becomes the column name, so it must differ from __ROWID__ and FKey, which
            // the table already holds.
            table.Columns.Add(langCode, typeof(string));
            return table;
        }

        public static DataTable GetLanguageItemsSchema(DataTable supportLangs)
        {
            DataTable table = CreateLanguageItemsTable();
            // One column is added for each FKey value in the supported-language rows, in row
            // order.
            foreach (DataRow row in supportLangs.Rows)
            {
                string langCode = row["FKey"].ToString();
                // A repeated code is added only once, because adding an existing column name would
                // throw.
                if (!table.Columns.Contains(langCode))
                {
                    table.Columns.Add(langCode, typeof(string));
                }
            }
            return table;
        }

        private static DataTable CreateLanguageItemsTable()
        {
            var table = new DataTable("LanguageItemDoc");
            DataColumn rowId = table.Columns.Add("__ROWID__", typeof(Guid));
            table.Columns.Add("FKey", typeof(string));
            table.PrimaryKey = new[] { rowId };
            return table;
        }
    }
}
