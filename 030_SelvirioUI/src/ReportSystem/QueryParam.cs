// Written from its callers, ReportSystemForm.OnInitializationDataSource (one per T_ReportSystem_Param row) and
// QueryValuesBuilderForm (one editor row each; the chosen value is kept in Record["__CurrentValue__"] between searches):
// a report's query parameter and its kinds, FParamType 0 value, 1 enum (T_ReportSystem_Param_Enum items), 2 script
// (T_ReportSystem_Param_Python, run for a read-only value), 3 metadata (a value picked from a metadata source).
using System;
using System.Collections.Generic;
using System.Data;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Business.ReportService;

namespace Selvirio.UI.ReportSystem
{
    public class QueryParam
    {
        private readonly IgnoreCaseHashtable record = new IgnoreCaseHashtable();

        public QueryParam(DataRowView row)
        {
            foreach (DataColumn column in row.Row.Table.Columns)
            {
                this.record[column.ColumnName] = row[column.ColumnName];
            }
        }

        /// <summary>
        /// The parameter's row, and what the filter dialog remembers for it.
        /// </summary>
        public IgnoreCaseHashtable Record
        {
            get { return this.record; }
        }

        public string ParamName
        {
            get { return this.record.GetString("FParamName"); }
        }

        public ParamType ParamType
        {
            get { return (ParamType)Convert.ToInt32(this.record["FParamType"]); }
        }

        /// <summary>
        /// The data type of the value (FValueType, a Furious FieldType).
        /// </summary>
        public Type ValueType
        {
            get { return new FieldTypeInfo(Convert.ToInt32(this.record["FValueType"])).GetDataType(); }
        }

        public override string ToString()
        {
            string caption = Furious.Common.Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(this.record);
            return string.IsNullOrEmpty(caption) ? this.ParamName : caption;
        }
    }

    public class EnumParam : QueryParam
    {
        private readonly List<EnumParamItem> items = new List<EnumParamItem>();

        public EnumParam(DataRowView row) : base(row)
        {
        }

        public List<EnumParamItem> Items
        {
            get { return this.items; }
        }
    }

    /// <summary>
    /// One value of an enum parameter (FValue) with its captions.
    /// </summary>
    public class EnumParamItem
    {
        public EnumParamItem(IgnoreCaseHashtable record, EnumParam owner)
        {
            this.Record = record;
            this.Owner = owner;
        }

        public IgnoreCaseHashtable Record { get; private set; }

        public EnumParam Owner { get; private set; }

        public object Value
        {
            get { return this.Record["FValue"]; }
        }

        public override string ToString()
        {
            string caption = Furious.Common.Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(this.Record);
            return string.IsNullOrEmpty(caption) ? string.Format("{0}", this.Value) : caption;
        }
    }

    /// <summary>
    /// The Python script (FScript) of a script parameter.
    /// </summary>
    public class ScriptParamItem
    {
        public ScriptParamItem(IgnoreCaseHashtable record)
        {
            this.Record = record;
        }

        public IgnoreCaseHashtable Record { get; private set; }

        public override string ToString()
        {
            return this.Record == null ? string.Empty : this.Record.GetString("FScript");
        }
    }

    public class ScriptParam : QueryParam
    {
        public ScriptParam(DataRowView row, ScriptParamItem script) : base(row)
        {
            this.Script = script;
        }

        public ScriptParamItem Script { get; private set; }
    }

    /// <summary>
    /// A parameter whose value is a column (ValueColumn) of a row picked from a metadata source, shown by ViewColumns.
    /// </summary>
    public class MetadateParam : QueryParam
    {
        private readonly List<IColumn> viewColumns = new List<IColumn>();

        public MetadateParam(DataRowView row) : base(row)
        {
        }

        public ISource QuerySource { get; set; }

        public IColumn ValueColumn { get; set; }

        public List<IColumn> ViewColumns
        {
            get { return this.viewColumns; }
        }
    }
}
