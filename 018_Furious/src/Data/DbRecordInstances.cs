/*
 * Carries a result set as plain hashtables: one list describes the columns and one holds the rows.
 * ToDataTable rebuilds a DataTable from them. The schema keys read are ColumnName, DataType,
 * Caption, AllowDBNull, MaxLength and ReadOnly. The parameterless constructor leaves both lists
 * null, so ToDataTable then throws on its first loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using Furious.Common;

namespace Furious.Data
{
    [Serializable]
    public class DbRecordInstances
    {
        private readonly IList<IgnoreCaseHashtable> dataScheam;

        private readonly IList<IgnoreCaseHashtable> records;

        public DbRecordInstances()
        {
        }

        public DbRecordInstances(IList<IgnoreCaseHashtable> dataScheam,IList<IgnoreCaseHashtable> records)
        {
            this.dataScheam = dataScheam;
            this.records = records;
        }

        public IList<IgnoreCaseHashtable> DataScheam
        {
            get { return dataScheam; }
        }

        public IList<IgnoreCaseHashtable> Records
        {
            get { return records; }
        }

        public DataTable ToDataTable()
        {
            DataTable dataTable = new DataTable();

            DataColumn column;
            foreach (IgnoreCaseHashtable hashtable in DataScheam)
            {
                // Column names are taken as given, so two schema entries with the same name make
                // Columns.Add throw.
                column = dataTable.Columns.Add(hashtable.GetValue<String>("ColumnName"), hashtable.GetValue<Type>("DataType"));
                column.Caption = hashtable.GetValue<String>("Caption");
                column.AllowDBNull = hashtable.GetValue<Boolean>("AllowDBNull");
                column.MaxLength = hashtable.GetValue<int>("MaxLength");
            }

            foreach (IgnoreCaseHashtable hashtable in Records)
            {
                // Each record adds its own row; the columns it fills depend on AppendToTable.
                hashtable.AppendToTable(dataTable);
            }

            // ReadOnly is applied only after every record is loaded, so the flag affects only
            // later edits and does not block the initial fill.
            foreach (IgnoreCaseHashtable hashtable in DataScheam)
            {
                dataTable.Columns[hashtable.GetValue<String>("ColumnName")].ReadOnly = hashtable.GetValue<Boolean>("ReadOnly");
            }
            return dataTable;
        }
    }
}
