/*
 * Holds the data passed for an update. TableInfo pairs a table or view name with a DataTable,
 * ExecuteInfo pairs a command text with its arguments, and UpdateCollection gathers lists of both.
 * The two serializers write these to a stream through Serialization.Instance and read them back
 * field by field, so each ReadLite must read in exactly the order its WriteLite wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Selvirio.Formatter;
using Selvirio.Common;

namespace Selvirio.Data
{
    /// <summary>
    /// 表或视图序列化器。
    /// </summary>
    internal class TableInfoSerializer : RefSerializerBase
    {
        public override void WriteLite(System.IO.BinaryWriter writer, Stream stream, object obj)
        {
            TableInfo ti = (TableInfo)obj;
            // The write order is name, isView, table. Reordering only one side would misalign
            // every value after the change.
            Serialization.Instance.WriteToSteam(stream, ti.tableName);
            Serialization.Instance.WriteToSteam(stream, ti.isView);
            Serialization.Instance.WriteToSteam(stream, ti.table);
        }

        public override object ReadLite(System.IO.BinaryReader reader, Stream stream)
        {
            // Object initializer assignments run top to bottom, so the reads follow the write
            // order.
            TableInfo ti = new TableInfo
            {
                tableName = (string)Serialization.Instance.ReadToObject(stream),
                isView = (bool)Serialization.Instance.ReadToObject(stream),
                table = (DataTable)Serialization.Instance.ReadToObject(stream)
            };
            return ti;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {

        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
        }
    }

    /// <summary>
    /// 表或视图。
    /// </summary>
    [Serializable]
    public class TableInfo
    {
        internal string tableName;
        internal bool isView;
        internal DataTable table;

        public DataTable Table { get { return table; } }

        public string TableName
        {
            get
            {
                return tableName == null ? string.Empty : tableName;
            }
            set
            {
                // Null is stored as empty. A name containing '@', '#' or '$' with neither a
                // leading '[' nor a trailing ']' is bracketed, so 'Sheet1$' becomes '[Sheet1$]';
                // other names are kept as given.
                if (value == null)
                    tableName = string.Empty;
                else if (!value.StartsWith("[") && !value.EndsWith("]") && (value.IndexOf("@", StringComparison.Ordinal) >= 0 || value.IndexOf("#", StringComparison.Ordinal) >= 0 || value.IndexOf('$') >= 0))
                    tableName = "[" + value + "]";
                else
                    tableName = value;
            }
        }

        public bool IsView
        {
            get { return isView; }
            set { isView = value; }
        }

        public override string ToString()
        {
            return this.TableName;
        }

        public TableInfo()
        { }

        public TableInfo(string tableName)
        {
            // The constructors assign the field directly, so they bypass the bracketing done by
            // the TableName setter.
            this.tableName = tableName;
        }

        public TableInfo(DataTable table, string tableName)
        {
            this.table = table;
            this.tableName = tableName;
        }
    }

    /// <summary>
    /// 非查询语句。
    /// </summary>
    [Serializable]
    public class ExecuteInfo
    {
        internal string commandText;
        internal IgnoreCaseHashtable arguments;

        public string CommandText { get { return commandText; } }
        public IgnoreCaseHashtable Arguments { get { return arguments; } }

        internal ExecuteInfo()
        {
        }

        public ExecuteInfo(string commandText, IgnoreCaseHashtable arguments)
        {
            this.commandText = commandText;
            this.arguments = arguments;
        }
    }


    /// <summary>
    /// 表或视图和非查询语句集合。
    /// </summary>
    [Serializable]
    public class UpdateCollection
    {
        /// <summary>
        /// Both lists are created here and returned as-is by the properties, so callers fill them
        /// in place.
        /// </summary>
        internal List<TableInfo> tables = new List<TableInfo>();
        internal List<ExecuteInfo> executeInfos = new List<ExecuteInfo>();

        public List<TableInfo> Tables { get { return tables; } }
        public List<ExecuteInfo> ExecuteInfos { get { return executeInfos; } }

        public UpdateCollection()
        {
        }
    }

    /// <summary>
    /// 更新集合序列化器。
    /// </summary>
    internal class UpdateCollectionSerializer : RefSerializerBase
    {
        public override void WriteLite(System.IO.BinaryWriter writer, Stream stream, object obj)
        {
            UpdateCollection uc = (UpdateCollection)obj;
            // Tables are written before ExecuteInfos, and ReadLite reads them back in that same
            // order.
            Serialization.Instance.WriteCollection(writer, stream, uc.tables);
            Serialization.Instance.WriteCollection(writer, stream, uc.executeInfos);
        }

        public override object ReadLite(System.IO.BinaryReader reader, Stream stream)
        {
            UpdateCollection uc = new UpdateCollection();
            // Appends into the lists that the UpdateCollection constructor created.
            uc.tables.AddRange(Serialization.Instance.ReadCollection<TableInfo>(reader, stream));
            uc.executeInfos.AddRange(Serialization.Instance.ReadCollection<ExecuteInfo>(reader, stream));
            return uc;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {

        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
        }
    }
}
