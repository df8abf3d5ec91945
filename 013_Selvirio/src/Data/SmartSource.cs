/*
 * Binds a DataTable loaded from an SQL script through ISingleDbAccess and links instances into a
 * parent/child tree, where each child's rows are filtered by relation columns against the parent's
 * current row. Schema comes first from InitializationSchema, which runs the script with a false
 * condition and hooks the table events; ReloadRecords then loads rows, and each change of current
 * row refills and refilters the children through UpdateChildSourceList. Column edits pass through
 * ColumnChanging, where length checks and the per-column handlers in Validation run. AcceptChanges
 * validates, gathers changed tables across the whole tree grouped by data access, and saves them.
 * The CanRaise flags are saved, cleared and restored around bulk work so that loading, clearing
 * and cancelling raise no row or column events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Selvirio.Common;
using Selvirio.Properties;

namespace Selvirio.Data
{
    /// <summary>
    /// Component that adds schema loading, parent/child record filling, validation and saving to
    /// BindingSource; the designer and toolbox attributes make it droppable on a form.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof (SmartSource), "SmartSource.bmp")]
    [Designer("Selvirio.Design.SmartSourceDesigner, Selvirio.Design")]
    public class SmartSource : BindingSource
    {
        /// <summary>
        /// Keys are parent DataRow hash codes and values the parent rows themselves; an entry means
        /// this source's records for that parent row are already merged in, so later fills skip it.
        /// CleanCurrentRecords empties it.
        /// </summary>
        private readonly Dictionary<int, DataRow> filledParentRowIndexs = new Dictionary<int, DataRow>();
        /// <summary>
        /// Child sources; most tree-wide operations (schema, clearing, editing, validation, change
        /// gathering) recurse through this list.
        /// </summary>
        private readonly List<SmartSource> childs = new List<SmartSource>();
        /// <summary>
        /// Designer-defined column settings; during schema setup they supply captions and decide
        /// which columns get the not-empty and not-exists checks.
        /// </summary>
        private readonly ColumnCollection columns = new ColumnCollection();

        private readonly List<SmartColumn> primaryColumns = new List<SmartColumn>();
        private readonly SmartRelation relation = new SmartRelation();
        /// <summary>
        /// Column name to the list of handlers run for that column; a handler reports a problem by
        /// throwing, and its message becomes the column error.
        /// </summary>
        private readonly IgnoreCaseDictionary<List<ValidationHandler>> validation = new IgnoreCaseDictionary<List<ValidationHandler>>();
        private readonly List<ContainerControl> updateOwnerControls = new List<ContainerControl>();
        /// <summary>
        /// Created lazily by the SourceEvents getter so that every raise goes through one instance
        /// bound to this source.
        /// </summary>
        private SmartSourceEvents sourceEvents;
        private ISingleDbAccess dbAccess;
        private SqlScript sourceScript;
        private SmartSource parentSource;
        private ContainerControl ownerControl;
        private bool isSchemaInited;
        private DataTable currentTable;
        /// <summary>
        /// Snapshot loads child records only for the parent's current row; any other value loads
        /// them for all parent rows in one query.
        /// </summary>
        private FillMode fill = FillMode.Snapshot;
        /// <summary>
        /// True only while CancelChanges is rejecting changes, so event handlers can tell a cancel
        /// apart from a user edit.
        /// </summary>
        private bool isCancelChanging;
        private string tableCaption;
        /// <summary>
        /// When false, the row-change forwarders and OnCurrentChanged return at once; bulk
        /// operations clear it and restore the saved value in a finally block.
        /// </summary>
        private bool canRaiseRowChangeEvent = true;
        /// <summary>
        /// When false, column-change handling and OnCurrentItemChanged are skipped; new-row setup
        /// and bulk operations clear it temporarily.
        /// </summary>
        private bool canRaiseColumnChangeEvent = true;
        /// <summary>
        /// Row cap passed to the database call in ReloadRecords only; child fills are not limited
        /// by it.
        /// </summary>
        private int limitLoadRecords = 2000;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SmartSourceEvents SourceEvents
        {
            get { return sourceEvents ?? (sourceEvents = new SmartSourceEvents(this)); }
        }

        [DefaultValue(FillMode.Snapshot)]
        public FillMode Fill
        {
            get { return fill; }
            set { fill = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISingleDbAccess DbAccess
        {
            // Returns null at design time so no database access happens in the designer; at run
            // time a source without its own access uses its parent's, walking up the tree.
            get
            {
                if (Site != null || DesignMode)
                {
                    return null;
                }
                if (dbAccess == null && parentSource != null)
                {
                    return parentSource.DbAccess;
                }
                return dbAccess;
            }
            set { dbAccess = value; }
        }

        /// <summary>
        /// 主数据源
        /// </summary>
        [Browsable(false)]
        public SmartSource ParentSource
        {
            get { return parentSource; }
            set { parentSource = value; }
        }


        /// <summary>
        /// 关联控件,通常设置为宿主窗口
        /// </summary>
        public ContainerControl OwnerControl
        {
            // At run time an unset owner is inherited from the parent source, so only the root
            // usually needs it; in the designer only the field itself is returned.
            get
            {
                if (DesignMode || Site != null)
                {
                    return ownerControl;
                }
                if (ownerControl != null)
                {
                    return ownerControl;
                }
                if (ParentSource != null)
                {
                    return ParentSource.OwnerControl;
                }
                return null;
            }
            set { ownerControl = value; }
        }


        [Browsable(false)]
        //需要刷新的ContainerControl
        public List<ContainerControl> UpdateOwnerControls
        {
            get { return updateOwnerControls; }
        }

        [DefaultValue(2000)]
        public int LimitLoadRecords
        {
            get { return limitLoadRecords; }
            set { limitLoadRecords = value; }
        }

        [DefaultValue(false)]
        public bool IsOffline { get; set; }

        /// <summary>
        /// 已经载入子数据源的父数据行 
        /// </summary>
        [Browsable(false)]
        public Dictionary<int, DataRow> FilledParentRowIndexs
        {
            get { return filledParentRowIndexs; }
        }

        [Browsable(false)]
        public SqlScript SourceScript
        {
            get { return sourceScript ?? (sourceScript = new SqlScript()); }
            set { sourceScript = value; }
        }

        /// <summary>
        /// 子数据源列表
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SmartSource> Childs
        {
            get { return childs; }
        }

        /// <summary>
        /// 列
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnCollection Columns
        {
            get { return columns; }
        }

        [DefaultValue("")]
        [Localizable(true)]
        public string TableCaption
        {
            // At run time an empty caption falls back to TableName, which ToString relies on; in
            // the designer the raw field is returned so defaults serialize correctly.
            get
            {
                if (Site != null || DesignMode)
                {
                    return tableCaption;
                }
                if (!string.IsNullOrEmpty(tableCaption))
                {
                    return tableCaption;
                }
                return TableName;
            }
            set { tableCaption = value; }
        }

        public string TableName { get; set; }
        public string Key { get; set; }
        /// <summary>
        /// 关联主数据集
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SmartRelation Relation
        {
            get { return relation; }
        }

        /// <summary>
        /// 当前表
        /// </summary>
        [Browsable(false)]
        public DataTable CurrentTable
        {
            get { return currentTable; }
        }

        
        /// <summary>
        /// 当前view
        /// </summary>
        [Browsable(false)]
        public DataView CurrentView
        {
            // Null until InitializationSchema has created the table; CurrentRowFilter and
            // CurrentRowView both depend on this null.
            get
            {
                if (currentTable != null)
                {
                    return currentTable.DefaultView;
                }
                return null;
            }
        }

        
        [Browsable(false)]
        public bool IsCancelChanging
        {
            get { return isCancelChanging; }
        }

        /// <summary>
        /// 当前行视图
        /// </summary>
        [Browsable(false)]
        public DataRowView CurrentRowView
        {
            // Null when binding is suspended or no table exists; otherwise the BindingSource's
            // Current item cast to DataRowView, which is itself null when the view has no rows.
            get
            {
                if (IsBindingSuspended)
                {
                    return null;
                }
                if (CurrentView != null)
                {
                    return (DataRowView)Current;
                }
                return null;
            }
        }

        [DefaultValue(true)]
        [Browsable(false)]
        public bool CanRaiseRowChangeEvent
        {
            get { return canRaiseRowChangeEvent; }
            set { canRaiseRowChangeEvent = value; }
        }

        [DefaultValue(true)]
        [Browsable(false)]
        public bool CanRaiseColumnChangeEvent
        {
            get { return canRaiseColumnChangeEvent; }
            set { canRaiseColumnChangeEvent = value; }
        }

        [Browsable(false)]
        [DefaultValue("")]
        public string CurrentRowFilter
        {
            // Reads and writes the RowFilter of the table's default view; before the schema exists
            // reads give an empty string and writes are dropped.
            get
            {
                if (CurrentView != null)
                {
                    return CurrentView.RowFilter;
                }
                return string.Empty;
            }
            set
            {
                if (CurrentView != null)
                {
                    CurrentView.RowFilter = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SmartColumn> PrimaryColumns
        {
            get { return primaryColumns; }
        }

        /// <summary>
        /// 宿主窗口
        /// </summary>
        [Browsable(false)]
        public Form OwnerForm
        {
            // Climbs from the owner control to its topmost parent; returns null if that is not a
            // Form, and the MDI container if it is an MDI child, so the wait cursor is shown on
            // the outer window.
            get
            {
                if (OwnerControl == null)
                {
                    return null;
                }
                Control ctrl = OwnerControl;
                while (ctrl.Parent != null)
                {
                    ctrl = ctrl.Parent;
                }
                if (!(ctrl is Form))
                {
                    return null;
                }
                Form frm = (Form)ctrl;
                if (frm.IsMdiChild)
                {
                    return frm.MdiParent;
                }
                return frm;
            }
        }


        [Browsable(false)]
        public IgnoreCaseDictionary<List<ValidationHandler>> Validation
        {
            get { return validation; }
        }

        /// <summary>
        /// Typed wrapper so callers get the DataRowView directly; NewRow setup runs through
        /// OnCurrentTableNewRow during this call.
        /// </summary>
        public DataRowView AddNew()
        {
            return (DataRowView)base.AddNew();
        }
        #region Protected Method Members


        /// <summary>
        /// Current-item notifications are muted together with column events, so bulk field writes
        /// do not refresh bound controls for each value.
        /// </summary>
        protected override void OnCurrentItemChanged(EventArgs e)
        {
            if (!CanRaiseColumnChangeEvent)
            {
                return;
            }
            base.OnCurrentItemChanged(e);
        }

        /// <summary>
        /// Before bound controls hear of the new current row, every child is refilled and
        /// refiltered for it; when row events are suppressed nothing happens, so callers that
        /// restore the flag must raise this themselves, as ReloadRecords and CancelChanges do.
        /// </summary>
        protected override void OnCurrentChanged(EventArgs e)
        {
            if (!CanRaiseRowChangeEvent)
            {
                return;
            }
            foreach (var child in Childs)
            {
                UpdateChildSourceList(child);
            }

            base.OnCurrentChanged(e);
        }

        protected virtual void OnTableSchemaCreated(SourceEventArgs e)
        {
            SourceEvents.InvokeTableSchemaCreated(e);
        }

        protected virtual void OnChildRecordReseted(SourceEventArgs e)
        {
            SourceEvents.InvokeChildRecordReseted(e);
        }

        /// <summary>
        /// 数据载入后
        /// </summary>
        protected virtual void OnRecordLoaded(SourceEventArgs e)
        {
            SourceEvents.InvokeRecordLoaded(e);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        protected virtual void OnRecordDeleted(SourceRowEventArgs e)
        {
        }


        protected virtual void OnCommiting(SourceCommitEventArgs e)
        {
            SourceEvents.InvokeCommiting(e);
        }


        #endregion


        #region .ctor
        public SmartSource()
        {
        }

        /// <summary>
        /// The constructors only record the parent; relation columns, script and children are set
        /// afterwards through properties.
        /// </summary>
        public SmartSource(SmartSource parentSource)
        {
            this.parentSource = parentSource;
        }

        public SmartSource(object dataSource, string dataMember, SmartSource parentSource): base(dataSource, dataMember)
        {
            this.parentSource = parentSource;
        }

        public SmartSource(IContainer container, SmartSource parentSource): base(container)
        {
            this.parentSource = parentSource;
        }
        #endregion

        #region Public Method Members
        /// <summary>
        /// Children are initialised before this source, and the check-lock-check on isSchemaInited
        /// lets the body run only once, so the event hooks below are never attached twice. Throws
        /// if there is no data access or the script is empty.
        /// </summary>
        public void InitializationSchema()
        {
            foreach (var child in Childs)
            {
                child.InitializationSchema();
            }
            if (isSchemaInited)
            {
                return;
            }
            lock (this)
            {
                if (isSchemaInited)
                {
                    return;
                }
                if (DbAccess == null)
                {
                    throw new InvalidOperationException("DbAccess is null!");
                }
                if (string.IsNullOrEmpty(SourceScript.Script))
                {
                    throw new InvalidOperationException("DataSource Sql SourceScript is empty!");
                }
                var parser = new SqlParser(SourceScript.Script);
                // The false condition returns column metadata with no rows, e.g. "select * from T"
                // becomes a query whose result is an empty table with T's columns.
                parser.AddWhere("1=0");
                currentTable = DbAccess.ExecuteTableSchema(parser.CurrentSql);
                foreach (DataColumn col in currentTable.Columns)
                {
                    // Nulls are allowed at table level; required-value rules are enforced by the
                    // not-empty handler instead, so errors appear as column errors rather than
                    // constraint exceptions.
                    col.AllowDBNull = true;
                    var scol = Columns[col.ColumnName];
                    if (scol != null && !scol.AllowEmpty)
                    {
                        AddValidation(col.ColumnName, ValidationNotEmpty);
                    }
                    if (scol != null && !scol.AllowExists)
                    {
                        AddValidation(col.ColumnName, ValidationNotExists);
                    }
                    col.Caption = scol != null ? scol.FieldCaption : col.ColumnName;
                }
                currentTable.TableName = TableName;
                // Editing flags are set before the table becomes DataSource so bound controls see
                // an editable list.
                CurrentView.AllowEdit = CurrentView.AllowNew = CurrentView.AllowDelete = true;
                isSchemaInited = true;
                OnTableSchemaCreated(new SourceEventArgs(this));
                // Binding happens only after the schema event, letting handlers adjust columns
                // before controls read them; the table events are hooked last.
                DataSource = CurrentTable;
                CurrentTable.ColumnChanging += OnCurrentTableColumnChanging;
                SourceEvents.Validation += OnValidation;
                CurrentTable.TableNewRow += OnCurrentTableNewRow;
                CurrentTable.RowDeleting += OnCurrentTableRowDeleting;
                CurrentTable.RowChanged += OnCurrentTableRowChanged;
                CurrentTable.RowChanging += OnCurrentTableRowChanging;
                CurrentTable.ColumnChanged += OnCurrentTableColumnChanged;
                CurrentTable.RowDeleted += OnCurrentTableRowDeleted;
            }
        }

        protected virtual void OnCurrentTableRowChanging(object sender, DataRowChangeEventArgs e)
        {
            if (!CanRaiseRowChangeEvent)
            {
                return;
            }
            SourceEvents.InvokeCurrentTableRowChanging(e);
        }

        protected virtual void OnCurrentTableRowDeleted(object sender, DataRowChangeEventArgs e)
        {
            if (!CanRaiseRowChangeEvent)
            {
                return;
            }
            SourceEvents.InvokeCurrentTableRowDeleted(e);
        }

        protected virtual void OnCurrentTableColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!CanRaiseColumnChangeEvent)
            {
                return;
            }
            SourceEvents.InvokeCurrentTableColumnChanged(e);
        }

        protected virtual void OnCurrentTableRowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (!CanRaiseRowChangeEvent)
            {
                return;
            }
            SourceEvents.InvokeCurrentTableRowChanged(e);
        }

        protected virtual void OnCurrentTableRowDeleting(object sender, DataRowChangeEventArgs e)
        {
            if (!CanRaiseRowChangeEvent)
            {
                return;
            }
            SourceEvents.InvokeCurrentTableRowDeleting(e);
        }

        protected virtual void OnCurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // The caller's column flag is saved because column events are turned off while
            // defaults are filled, so relation and key values set here do not trigger validation.
            bool canRaiseColumnChangeEvent = CanRaiseColumnChangeEvent;

            try
            {
                CanRaiseColumnChangeEvent = false;
                // Copies each parent relation value into the matching child column, pairing
                // CurrentColumns[i] with ParentColumns[i], so a new child row belongs to the
                // parent's current row.
                if (ParentSource != null && ParentSource.CurrentRowView != null)
                {
                    for (int i = 0; i < Relation.CurrentColumns.Count; i++)
                    {
                        e.Row[Relation.CurrentColumns[i].FieldName] =
                            ParentSource.CurrentRowView[Relation.ParentColumns[i].FieldName];
                    }
                }

                // Primary columns of type Guid that are still DBNull get a fresh Guid; other key
                // types are left to the NewRow handlers raised next.
                foreach (var col in PrimaryColumns)
                {
                    var dataCol = CurrentTable.Columns[col.FieldName];
                    if (dataCol != null && dataCol.DataType == typeof(Guid) && e.Row[dataCol] == DBNull.Value)
                    {
                        e.Row[dataCol] = Guid.NewGuid();
                    }
                }

                SourceEvents.InvokeCurrentTableNewRow(e);
            }
            finally
            {
                CanRaiseColumnChangeEvent = canRaiseColumnChangeEvent;
            }
        }


        /// <summary>
        /// Validates the given column and value against the current row only; nothing happens when
        /// there is no current row.
        /// </summary>
        protected virtual void OnValidation(object sender, SourceCellEventArges e)
        {
            if (CurrentRowView == null)
            {
                return;
            }

            CurrentRowInputValidation(CurrentRowView.Row, e.Column, e.Value);
        }

        protected virtual void OnLookuping(object sender, LookupEventArges e)
        {
            SourceEvents.InvokeLookuping(e);
        }

        protected virtual void OnLookuped(object sender, LookupEventArges e)
        {
            SourceEvents.InvokeLookuped(e);
        }

        /// <summary>
        /// Skipped while column events are suppressed or when the value is unchanged; otherwise the
        /// column error is cleared first so each accepted edit starts clean.
        /// </summary>
        protected virtual void OnCurrentTableColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (!CanRaiseColumnChangeEvent)
            {
                return;
            }
            if (Equals(e.ProposedValue, e.Row[e.Column]))
            {
                return;
            }
            e.Row.SetColumnError(e.Column, string.Empty);
            try
            {
                // Column events are off while validation runs so handlers that write to the row do
                // not re-enter this method; the flag is set back to true afterwards.
                canRaiseColumnChangeEvent = false;
                // A string longer than the column's MaxLength records a formatted error and
                // returns before the handlers and the ColumnChanging event run.
                if (e.ProposedValue != null && !Equals(e.ProposedValue, DBNull.Value) && e.Column.DataType == typeof(string) && e.ProposedValue.ToString().Length > e.Column.MaxLength)
                {
                    CurrentRowView.Row.SetColumnError(e.Column, string.Format(MessageResources.SmartSource_001, e.ProposedValue, e.Column.Caption, e.Column.MaxLength));
                    return;
                }
                SourceEvents.InvokeValidation(new SourceCellEventArges(this, e.Row, e.Column, e.ProposedValue));
                SourceEvents.InvokeCurrentTableColumnChanging(e);
            }
            finally
            {
                canRaiseColumnChangeEvent = true;
            }
        }

        /// <summary>
        /// Used by the fill methods: if the parent row's hash is already in the child's filled set,
        /// returns an empty script and a null rowIndex to mean skip; otherwise returns the
        /// condition and the hash/row pair to record after loading.
        /// </summary>
        string CreateChildWhereScriptByParentRow(int argumentIndex, DataRowView parentRowView, SmartSource childSource, IgnoreCaseHashtable arguments, out KeyValuePair<int, DataRow>? rowIndex)
        {
            if (childSource.FilledParentRowIndexs.ContainsKey(parentRowView.Row.GetHashCode()))
            {
                rowIndex = null;
                return string.Empty;
            }
            rowIndex = new KeyValuePair<int, DataRow>(parentRowView.Row.GetHashCode(), parentRowView.Row);
            return CreateChildWhereScriptByParentRow(parentRowView, childSource, argumentIndex, arguments);
        }

        public string CreateChildWhereScriptByParentRow(DataRowView parentRowView, SmartSource childSource, int argumentIndex, IgnoreCaseHashtable arguments)
        {
            string whereScript = string.Empty;
            for (int i = 0; i < childSource.Relation.CurrentColumns.Count; i++)
            {
                string fullName = childSource.Relation.CurrentColumns[i].FullName;
                string argumentName = "@" + childSource.Relation.CurrentColumns[i].FieldName + argumentIndex;
                object value = parentRowView[childSource.Relation.ParentColumns[i].FieldName];
                if (string.IsNullOrEmpty(whereScript))
                {
                    whereScript = string.Format("{0} = {1}", fullName, argumentName);
                }
                else
                {
                    whereScript = string.Format("{0} And {1} = {2}", whereScript, fullName, argumentName);
                }
                // The WhereBase wrap runs inside the loop, so with two relation columns A and B
                // and base W the result is "((A = @A0) And (W) And B = @B0) And (W)".
                if (!string.IsNullOrEmpty(childSource.SourceScript.WhereBase))
                {
                    whereScript = string.Format("({0}) And ({1})", whereScript, childSource.SourceScript.WhereBase);
                }
                arguments[argumentName] = value;
            }

            return whereScript;
        }


        /// <summary>
        /// Filter for this source's view from its parent's current row; empty when there is no
        /// parent or no current parent row.
        /// </summary>
        public string CreateCurrentFilterByParentRow()
        {
            if (ParentSource == null)
            {
                return string.Empty;
            }
            if (ParentSource.CurrentRowView == null)
            {
                return string.Empty;
            }

            return CreateChildFilterScriptByParentRow(ParentSource.CurrentRowView, this);
        }

        public static string CreateChildFilterScriptByParentRow(DataRowView parentRowView, SmartSource childSource)
        {
            return parentRowView == null
                       ? string.Empty
                       : CreateChildFilterScriptByParentRow(parentRowView.Row, childSource);
        }

        /// <summary>
        /// Builds a DataView RowFilter rather than SQL: values become quoted literals with single
        /// quotes doubled, so O'Brien becomes 'O''Brien', and DBNull becomes "Is Null". Field names
        /// are used because the filter runs against the local table.
        /// </summary>
        public static string CreateChildFilterScriptByParentRow(DataRow parentRow, SmartSource childSource)
        {
            string whereScript = string.Empty;
            if (parentRow == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < childSource.Relation.CurrentColumns.Count; i++)
            {
                string currentColumn = childSource.Relation.CurrentColumns[i].FieldName;

                object value = parentRow[childSource.Relation.ParentColumns[i].FieldName];
                if (Equals(value, DBNull.Value))
                {
                    if (string.IsNullOrEmpty(whereScript))
                    {
                        whereScript = currentColumn + " Is Null";
                    }
                    else
                    {
                        whereScript = string.Format("{0} And {1} Is Null", whereScript, currentColumn);
                    }
                }
                else
                {
                    string strValue = value.ToString().Replace("'", "''");
                    if (string.IsNullOrEmpty(whereScript))
                    {
                        whereScript = currentColumn + " = '" + strValue + "'";
                    }
                    else
                    {
                        whereScript = whereScript + " And " + currentColumn + " = '" + strValue + "'";
                    }
                }
            }
            return whereScript;
        }


        /// <summary>
        /// Loads and filters one child for the parent's current row, then recurses to
        /// grandchildren. Child events are suppressed for the whole refresh and restored in a
        /// finally block, and the owner form shows a wait cursor meanwhile. Throws if the child has
        /// no parent or the parent has no table.
        /// </summary>
        public void UpdateChildSourceList(SmartSource childSource)
        {
            Form form = OwnerForm;
            Cursor org_cursor = Cursors.Default;
            if (form != null)
            {
                org_cursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
            try
            {
                bool rowCanRaise = childSource.CanRaiseRowChangeEvent;
                bool columnCanRaise = childSource.CanRaiseColumnChangeEvent;
                childSource.CanRaiseColumnChangeEvent = false;
                childSource.CanRaiseRowChangeEvent = false;
                try
                {
                    if (childSource.ParentSource != null && childSource.ParentSource.CurrentView != null)
                    {
                        // Snapshot checks the parent's filtered default view; the other mode uses
                        // a fresh view over all current parent rows, ignoring the parent's filter.
                        DataView view = childSource.Fill == FillMode.Snapshot ? childSource.ParentSource.CurrentView : new DataView(childSource.parentSource.currentTable,
                            string.Empty, string.Empty,
                            DataViewRowState.CurrentRows);
                        DataRowView currentParentRowView = childSource.ParentSource.CurrentRowView;
                        // With no parent rows nothing is loaded; the filter is set again just
                        // below, from the current parent row.
                        if (view.Count <= 0)
                        {
                            childSource.CurrentRowFilter = "1=0";
                        }
                        else
                        {
                            if (childSource.Fill == FillMode.Snapshot)
                            {
                                FillTableBySnapShot(childSource, currentParentRowView);
                            }
                            else
                            {
                                FillTableByFull(childSource);
                            }
                        }
                        // The child's view always ends filtered to the current parent row, or to
                        // nothing when there is none, whatever was loaded earlier.
                        childSource.CurrentRowFilter = (currentParentRowView == null
                                    ? "1=0"
                                    : CreateChildFilterScriptByParentRow(currentParentRowView, childSource));
                        OnChildRecordReseted(new SourceEventArgs(childSource));
                    }
                    else
                    {
                        throw new SelvirioException("Invalid ParentSource!,CurrentSource TableName:{0}", TableName);
                    }
                    foreach (var child in childSource.Childs)
                    {
                        UpdateChildSourceList(child);
                        OnChildRecordReseted(new SourceEventArgs(childSource));
                    }
                }
                finally
                {
                    childSource.CanRaiseRowChangeEvent = rowCanRaise;
                    childSource.CanRaiseColumnChangeEvent = columnCanRaise;
                }

            }
            finally
            {
                if (form != null)
                {
                    form.Cursor = org_cursor;
                }
            }
        }

        /// <summary>
        /// Loads child records for one parent row only, once per row: rows already in
        /// FilledParentRowIndexs return without a query. Merge keeps local edits to existing rows
        /// and ignores columns missing from the child schema.
        /// </summary>
        void FillTableBySnapShot(SmartSource childSource, DataRowView parentRowView)
        {
            var arguments = new IgnoreCaseHashtable();

            KeyValuePair<int, DataRow>? rowIndex;
            string whereScript = CreateChildWhereScriptByParentRow(0, parentRowView,
                                                                                    childSource, arguments,
                                                                                    out rowIndex);
            if (!rowIndex.HasValue)
            {
                return;
            }
            var parser = new SqlParser(childSource.SourceScript.Script) { OrderBy = childSource.SourceScript.OrderBase };
            parser.AddWhere(whereScript);
            var table = childSource.DbAccess.ExecuteTable(parser.CurrentSql, arguments);
            childSource.CurrentTable.Merge(table, true, MissingSchemaAction.Ignore);
            if (!childSource.FilledParentRowIndexs.ContainsKey(rowIndex.Value.Key))
            {
                childSource.FilledParentRowIndexs.Add(rowIndex.Value.Key, rowIndex.Value.Value);
            }
        }

        void FillTableByFull(SmartSource childSource)
        {
            var arguments = new IgnoreCaseHashtable();
            string whereScript = string.Empty;
            var rows = new Dictionary<int, DataRow>();
            using (var view = new DataView(childSource.ParentSource.CurrentTable, string.Empty, string.Empty,
                                 DataViewRowState.CurrentRows))
            {
                int index = 0;
                foreach (DataRowView rowView in view)
                {
                    KeyValuePair<int, DataRow>? rowIndex;
                    string whereScriptByParentRow = CreateChildWhereScriptByParentRow(index, rowView,
                                                                                      childSource, arguments,
                                                                                      out rowIndex);
                    if (rowIndex.HasValue)
                    {
                        whereScript = string.IsNullOrEmpty(whereScript)
                                          ? string.Format("({0})", whereScriptByParentRow)
                                          : string.Format("{0} Or ({1})", whereScript, whereScriptByParentRow);
                        rows.Add(rowIndex.Value.Key, rowIndex.Value.Value);
                    }
                    index++;
                }
                if (rows.Count > 0)
                {
                    var parser = new SqlParser(childSource.SourceScript.Script)
                    {
                        OrderBy = childSource.SourceScript.OrderBase,
                        Where = childSource.SourceScript.WhereBase
                    };
                    parser.AddWhere(whereScript);
                    var table = childSource.DbAccess.ExecuteTable(parser.CurrentSql, arguments);
                    childSource.CurrentTable.Merge(table, true, MissingSchemaAction.Ignore);
                    foreach (KeyValuePair<int, DataRow> row in rows)
                    {
                        if (!childSource.FilledParentRowIndexs.ContainsKey(row.Key))
                        {
                            childSource.FilledParentRowIndexs.Add(row.Key, row.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties this table and its filled-row record, then does the same for every child, with
        /// events suppressed so clearing does not trigger refills or validation.
        /// </summary>
        protected virtual void CleanCurrentRecords()
        {
            bool rowCanRaise = CanRaiseRowChangeEvent;
            bool columnCanRaise = CanRaiseColumnChangeEvent;
            CanRaiseColumnChangeEvent = false;
            CanRaiseRowChangeEvent = false;
            try
            {
                currentTable.Clear();
                filledParentRowIndexs.Clear();
                currentTable.AcceptChanges();
                foreach (var child in Childs)
                {
                    child.CleanCurrentRecords();
                }
            }
            finally
            {
                CanRaiseRowChangeEvent = rowCanRaise;
                CanRaiseColumnChangeEvent = columnCanRaise;
            }
        }

        /// <summary>
        /// Replaces this source's records with the result of the base script plus whereScript,
        /// capped at LimitLoadRecords, then refreshes every child. The schema is created on first
        /// use, and the current row is captured first so the change can be detected afterwards.
        /// </summary>
        public void ReloadRecords(string whereScript, IgnoreCaseHashtable arguments)
        {
            Form form = OwnerForm;
            Cursor org_cursor = Cursors.Default;
            if (form != null)
            {
                org_cursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
            try
            {
                var currRow = CurrentRowView;
                InitializationSchema();
                CleanCurrentRecords();

                bool rowCanRaise = CanRaiseRowChangeEvent;
                bool columnCanRaise = CanRaiseColumnChangeEvent;
                CanRaiseColumnChangeEvent = false;
                CanRaiseRowChangeEvent = false;
                try
                {
                    var parser = new SqlParser(SourceScript.Script)
                                     {
                                         Where = SourceScript.WhereBase,
                                         OrderBy = SourceScript.OrderBase
                                     };
                    parser.AddWhere(whereScript);
                    // Merge into the existing table rather than replacing it, so bindings and
                    // event hooks on CurrentTable stay in place.
                    var table = DbAccess.ExecuteTable(limitLoadRecords, parser.CurrentSql, arguments);
                    CurrentTable.Merge(table, true, MissingSchemaAction.Ignore);

                    foreach (var child in Childs)
                    {
                        UpdateChildSourceList(child);
                    }

                    OnRecordLoaded(new SourceEventArgs(this));
                    // Flags are restored before the current-row check because OnCurrentChanged
                    // does nothing while row events are suppressed; the finally block restores
                    // them again if anything throws.
                    CanRaiseRowChangeEvent = rowCanRaise;
                    CanRaiseColumnChangeEvent = columnCanRaise;
                    if (!Equals(currRow, CurrentRowView))
                    {
                        OnCurrentChanged(new EventArgs());
                    }
                }
                finally
                {
                    CanRaiseRowChangeEvent = rowCanRaise;
                    CanRaiseColumnChangeEvent = columnCanRaise;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Cursor = org_cursor;
                }
            }
        }


        /// <summary>
        /// Reload with no extra condition, keeping only WhereBase and OrderBase from the script.
        /// </summary>
        public void ReloadRecords()
        {
            ReloadRecords(string.Empty, new IgnoreCaseHashtable());
        }

        #endregion

        /// <summary>
        /// In the designer, columns come from the SmartColumn settings, each with its caption as
        /// display name, so bound controls can list fields without a database; at run time the base
        /// table's properties are used.
        /// </summary>
        public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (Site != null || DesignMode)
            {
                var props = new PropertyDescriptorCollection(null);

                foreach (SmartColumn col in columns)
                {
                    var dnatt = new DisplayNameAttribute(col.FieldCaption);
                    PropertyDescriptor prop = TypeDescriptor.CreateProperty(col.GetType(), col.FieldName, col.GetType(),
                                                                            new Attribute[] { dnatt });
                    props.Add(prop);
                }
                return props;
            }
            return base.GetItemProperties(listAccessors);
        }

        #region persisting data
        [Browsable(false)]
        public bool HasChanged
        {
            // Reading this ends any pending edit on the current row and on children, so it has
            // side effects. True if the table has changes, the current row is not Unchanged, or
            // any descendant has changed.
            get
            {
                if (CurrentRowView != null && CurrentRowView.Row.RowState != DataRowState.Detached)
                {
                    EndEdit();
                }
                bool hasChanged = currentTable.GetChanges() != null ||
                                  (CurrentRowView != null &&
                                   CurrentRowView.Row.RowState != DataRowState.Unchanged);
                if (hasChanged)
                {
                    return true;
                }
                foreach (var child in Childs)
                {
                    if (child.HasChanged)
                    {
                        hasChanged = true;
                        break;
                    }
                }
                return hasChanged;
            }
        }

        /// <summary>
        /// Children are cancelled before this source, so nested edits are discarded first.
        /// </summary>
        public void CancelEdit()
        {
            foreach (SmartSource src in childs)
            {
                src.CancelEdit();
            }
            base.CancelEdit();
        }

        /// <summary>
        /// Children are committed before this source.
        /// </summary>
        public void EndEdit()
        {
            foreach (SmartSource src in childs)
            {
                src.EndEdit();
            }
            base.EndEdit();
        }

        [Browsable(false)]
        public bool HasErrors
        {
            // True if the table or current row has errors, or any descendant does; errors come
            // from SetColumnError calls made during validation.
            get
            {
                bool hasErrors = CurrentTable.HasErrors || (CurrentRowView != null && CurrentRowView.Row.HasErrors);
                if (hasErrors)
                {
                    return true;
                }
                foreach (var child in childs)
                {
                    if (child.HasErrors)
                    {
                        hasErrors = true;
                        break;
                    }
                }
                return hasErrors;
            }
        }

        /// <summary>
        /// Collects changed tables in the whole tree grouped by data access. Children are gathered
        /// first, then this table is inserted at position 0, so a parent precedes its descendants:
        /// P with child C and grandchild G on one access gives [P, C, G]. Offline sources
        /// contribute no table, but their children still do.
        /// </summary>
        protected static Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> GetChanges(SmartSource source)
        {
            var changes = new Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>>();


            foreach (SmartSource child in source.Childs)
            {
                Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> childChanges = GetChanges(child);
                foreach (KeyValuePair<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> change in childChanges)
                {
                    if (!changes.ContainsKey(change.Key))
                    {
                        changes.Add(change.Key, new List<KeyValuePair<string, DataTable>>());
                    }
                    foreach (var pair in change.Value)
                    {
                        changes[change.Key].Add(pair);
                    }
                }
            }
            if (!source.IsOffline && source.CurrentTable.GetChanges() != null)
            {
                if (!changes.ContainsKey(source.DbAccess))
                {
                    changes.Add(source.DbAccess, new List<KeyValuePair<string, DataTable>>());
                }
                changes[source.DbAccess].Insert(0, new KeyValuePair<string, DataTable>(source.TableName, source.CurrentTable));
            }
            return changes;
        }

        /// <summary>
        /// Recurses to children first, then cancels the current edit, clears row errors and rejects
        /// all table changes with events suppressed. isCancelChanging marks the operation for
        /// handlers, and the row-change event is raised once at the end if the current row moved.
        /// </summary>
        protected void CancelChanges(SmartSource dataSource)
        {
            foreach (SmartSource child in dataSource.Childs)
            {
                child.CancelChanges(child);
            }

            bool rowCanRaise = CanRaiseRowChangeEvent;
            bool columnCanRaise = CanRaiseColumnChangeEvent;
            var currRow = CurrentRowView;
            try
            {
                isCancelChanging = true;
                CanRaiseRowChangeEvent = false;
                CanRaiseColumnChangeEvent = false;
                CancelEdit();
                foreach (DataRow row in CurrentTable.GetErrors())
                {
                    row.ClearErrors();
                }
                CurrentTable.RejectChanges();
                // Flags are restored before the comparison so OnCurrentChanged is not
                // short-circuited.
                CanRaiseRowChangeEvent = rowCanRaise;
                CanRaiseColumnChangeEvent = columnCanRaise;
                if (!Equals(CurrentRowView, currRow))
                {
                    OnCurrentChanged(new EventArgs());
                }
            }
            finally
            {
                isCancelChanging = false;
                CanRaiseRowChangeEvent = rowCanRaise;
                CanRaiseColumnChangeEvent = columnCanRaise;
            }
        }

        public void CancelChanges()
        {
            CancelChanges(this);
        }

        public void AcceptChanges()
        {
            AcceptChanges(false);
        }

        /// <summary>
        /// Deletes every row visible through the child's view, deepest first: for each current row
        /// its own children are refilled and cleaned before it is deleted. The loop ends because a
        /// deleted row leaves the current-rows view, so CurrentRowView becomes null once the view
        /// is empty.
        /// </summary>
        private static void CleanChildRecords(SmartSource child)
        {
            while (child.CurrentRowView != null)
            {
                foreach (var source in child.Childs)
                {
                    child.UpdateChildSourceList(source);
                    CleanChildRecords(source);
                }
                child.CurrentRowView.Delete();
            }
        }

        /// <summary>
        /// Deletes the current row and all records below it, then saves at once; any save failure
        /// is rethrown as a SelvirioException carrying the original message.
        /// </summary>
        public void DeleteCurrent()
        {
            if (CurrentRowView == null)
            {
                return;
            }
            foreach (var source in Childs)
            {
                CleanChildRecords(source);
            }
            CurrentRowView.Delete();
            try
            {
                CommitChanges();
            }
            catch (Exception err)
            {
                throw new SelvirioException(MessageResources.SmartSource_003, err.Message);
            }
        }

        /// <summary>
        /// Validates the current row first, which throws with a numbered list when throwDetailError
        /// is true. Events are suppressed through the fields while bindings are reset, then any
        /// remaining errors abort with an exception, and pending changes are ended and saved.
        /// </summary>
        public void AcceptChanges(bool throwDetailError)
        {
            ValidationNow(throwDetailError);
            bool columnCanRaise = canRaiseColumnChangeEvent;
            bool rowCanRaise = canRaiseRowChangeEvent;
            try
            {
                canRaiseColumnChangeEvent = false;
                canRaiseRowChangeEvent = false;
                ResetBindings(false);
                if (HasErrors)
                {
                    throw new SelvirioException(MessageResources.SmartSource_004);
                }
                if (HasChanged)
                {
                    try
                    {
                        EndEdit();
                        CommitChanges();
                    }
                    catch (Exception err)
                    {
                        throw new SelvirioException(MessageResources.SmartSource_003,err.Message);
                    }
                }
            }
            finally
            {
                canRaiseColumnChangeEvent = columnCanRaise;
                canRaiseRowChangeEvent = rowCanRaise;
            }
        }

        public void ValidationNow()
        {
            ValidationNow(true);
        }

        /// <summary>
        /// Does nothing while binding is suspended or when there is no current row.
        /// </summary>
        public void ValidationNow(bool throwDetailError)
        {
            if (IsBindingSuspended)
            {
                return;
            }
            if (CurrentRowView == null)
            {
                return;
            }
            ValidationNow(CurrentRowView.Row, throwDetailError);
        }

        /// <summary>
        /// Handlers run only when no errors exist anywhere in the tree, so existing errors are
        /// reported as they stand. Messages are numbered in column order, e.g. "1.x" and "2.y";
        /// with exactly one error the "1." prefix is removed, and a fixed closing line is appended.
        /// </summary>
        public void ValidationNow(DataRow row, bool throwDetailError)
        {
            if (row == null)
            {
                return;
            }
            if (!HasErrors)
            {
                InputValidation(row);
            }
            if (throwDetailError && row.HasErrors)
            {
                var errorMessage = new System.Text.StringBuilder();
                int index = 1;
                for (int i = 0; i < row.Table.Columns.Count; i++)
                {
                    string error = row.GetColumnError(i);
                    if (!string.IsNullOrEmpty(error))
                    {
                        errorMessage.AppendLine(string.Format("{0}.{1}", index, error));
                        index++;
                    }
                }
                string msg = errorMessage.ToString();
                if (index == 2)
                {
                    msg = msg.Substring(2);
                }
                msg = string.Format("{0}\r\n请修正错误提示项。", msg);
                throw new InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Saves each data-access group in one call, tables in the order GetChanges produced.
        /// Handlers of the committing event see the update collection and may set an isolation
        /// level. Each group's tables accept their changes only after that group's save returns, so
        /// groups saved before a failure stay accepted.
        /// </summary>
        void CommitChanges()
        {
            var list = GetChanges(this);
            if (list.Count > 0)
            {
                foreach (var values in list)
                {
                    var updateCollection = new UpdateCollection();
                    foreach (var pair in values.Value)
                    {
                        updateCollection.Tables.Add(new TableInfo(pair.Value.GetChanges(), pair.Key));
                    }

                    var args = new SourceCommitEventArgs(updateCollection);
                    OnCommiting(args);
                    if (args.IsolationLevel.HasValue)
                    {
                        values.Key.SaveAndUpdate(updateCollection, args.IsolationLevel.Value);
                    }
                    else
                    {
                        values.Key.SaveAndUpdate(updateCollection);
                    }
                    foreach (var pair in values.Value)
                    {
                        pair.Value.AcceptChanges();
                    }
                }
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Creates the column's handler list on first use and adds the handler only if an equal
        /// delegate is not already present, so repeated schema setup does not register duplicates.
        /// </summary>
        public void AddValidation(string columnName, ValidationHandler handler)
        {
            var list = Validation.ContainsKey(columnName) ? Validation[columnName] : new List<ValidationHandler>();
            if (!Validation.ContainsKey(columnName))
            {
                Validation.Add(columnName, list);
            }
            if (list.IndexOf(handler) < 0)
            {
                list.Add(handler);
            }
        }

        /// <summary>
        /// Removes one occurrence of the handler; unknown columns and handlers are ignored.
        /// </summary>
        public void RemoveValidation(string columnName, ValidationHandler handler)
        {
            if (!Validation.ContainsKey(columnName))
            {
                return;
            }
            List<ValidationHandler> list = Validation[columnName];
            if (list.IndexOf(handler) >= 0)
            {
                list.Remove(handler);
            }
        }

        /// <summary>
        /// Children's current rows are validated first, then every column that has handlers on the
        /// given row, using the row's stored values.
        /// </summary>
        public void InputValidation(DataRow row)
        {
            foreach (SmartSource childSource in childs)
            {
                if (childSource.CurrentRowView != null)
                {
                    childSource.InputValidation(childSource.CurrentRowView.Row);
                }
            }
            if (row == null)
            {
                return;
            }
            foreach (var pairs in Validation)
            {
                DataColumn col = CurrentTable.Columns[pairs.Key];
                CurrentRowInputValidation(row, col, row[col.ColumnName]);
            }
        }

        /// <summary>
        /// Runs the column's handlers in order until one throws; that message becomes the column
        /// error and later handlers are skipped. If none throws the error is cleared. Returns true
        /// when a handler failed, false when all passed, and true when the column has no handlers.
        /// </summary>
        public bool CurrentRowInputValidation(DataRow row, DataColumn column, object value)
        {
            if (!validation.ContainsKey(column.ColumnName))
            {
                return true;
            }
            List<ValidationHandler> handlers = validation[column.ColumnName];
            bool hasErr = false;
            foreach (var handler in handlers)
            {
                try
                {
                    handler.Invoke(column, value);
                }
                catch (Exception err)
                {
                    hasErr = true;
                    row.SetColumnError(column, err.Message);
                    break;
                }
            }
            if (!hasErr)
            {
                row.SetColumnError(column, string.Empty);
            }
            return hasErr;
        }

        /// <summary>
        /// Fails on null or DBNull, and for string columns also on an empty string.
        /// </summary>
        public void ValidationNotEmpty(DataColumn column, object value)
        {
            string errmsg = string.Format(MessageResources.SmartSource_005, column.Caption);

            if (value == null || Equals(value, DBNull.Value))
            {
                throw new InvalidOperationException(errmsg);
            }
            if (column.DataType == typeof(string) && string.IsNullOrEmpty(value.ToString()))
            {
                throw new InvalidOperationException(errmsg);
            }
        }

        /// <summary>
        /// Null values pass. Otherwise checks for the same value first among local rows visible
        /// through the current filter and sort, then in the database.
        /// </summary>
        public void ValidationNotExists(DataColumn column, object value)
        {
            if (value == null || Equals(value, DBNull.Value))
            {
                return;
            }
            string errmsg = string.Format(MessageResources.SmartSource_006, column.Caption, value);
            using (var view = new DataView(CurrentTable, CurrentView.RowFilter, CurrentView.Sort,
                                 DataViewRowState.CurrentRows))
            {
                foreach (DataRowView rowView in view)
                {
                    // A row whose primary values all equal the current row's is the row being
                    // edited and is skipped; with no primary columns every row counts as the same
                    // row, so the local check finds nothing.
                    bool isSameRow = true;
                    foreach (SmartColumn column1 in PrimaryColumns)
                    {
                        if (!Equals(rowView[column1.FieldName], CurrentRowView[column1.FieldName]))
                        {
                            isSameRow = false;
                            break;
                        }
                    }
                    if (isSameRow)
                    {
                        continue;
                    }
                    if (Equals(rowView[column.ColumnName], value))
                    {
                        throw new InvalidOperationException(errmsg);
                    }
                    // String columns also match case-insensitively under the current culture, so
                    // "abc" conflicts with "ABC".
                    if (column.DataType == typeof(string) && string.Equals(rowView[column.ColumnName] == null ? string.Empty : rowView[column.ColumnName].ToString(), value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        throw new InvalidOperationException(errmsg);
                    }
                }
            }
            var arguments = new IgnoreCaseHashtable();
            SmartColumn col = Columns[column.ColumnName];
            // The database check selects only this column where it equals @__Value, limited to the
            // parent's current row when there is a parent.
            var parser = new SqlParser(SourceScript.Script) { Select = col.FullName };
            parser.AddWhere(string.Format("{0} = @__Value", col.FullName));
            arguments["@__Value"] = value;
            if (ParentSource != null && ParentSource.CurrentRowView != null)
            {
                parser.AddWhere(CreateChildWhereScriptByParentRow(ParentSource.CurrentRowView, this, 0, arguments));
            }
            // A row already stored in the database is excluded by its primary key values through
            // "Not (...)", so it does not conflict with itself; new and detached rows need no
            // exclusion.
            if (CurrentRowView.Row.RowState != DataRowState.Added && CurrentRowView.Row.RowState != DataRowState.Detached)
            {
                string keyScript = string.Empty;
                foreach (SmartColumn column1 in PrimaryColumns)
                {
                    string argument = string.Format("@_{0}PK", column1.FieldName);
                    arguments[argument] = CurrentRowView[column1.FieldName];
                    keyScript = string.IsNullOrEmpty(keyScript)
                                    ? string.Format("{0}={1}", column1.FullName, argument)
                                    : string.Format("{0} And {1}={2}", keyScript, column1.FullName, argument);
                }
                if (!string.IsNullOrEmpty(keyScript))
                {
                    parser.AddWhere(string.Format("Not ({0})", keyScript));
                }
            }
            // The query runs only when the current row has changed; any non-null scalar means
            // another record already has the value.
            if (CurrentRowView.Row.RowState != DataRowState.Unchanged && DbAccess.ExecuteScalar(parser.CurrentSql, arguments) != null)
            {
                throw new InvalidOperationException(errmsg);
            }
        }
        #endregion

        /// <summary>
        /// In the designer with no TableName the site name is shown, with the caption in brackets
        /// when different. At run time TableName "Orders" with caption "Order list" gives
        /// "Orders[Order list]"; an unset caption falls back to TableName, so only the name shows.
        /// </summary>
        public override string ToString()
        {
            if (Site != null && DesignMode && string.IsNullOrEmpty(TableName))
            {
                if (string.IsNullOrEmpty(TableCaption))
                {
                    return Site.Name;
                }
                if (Equals(Site.Name, TableCaption))
                {
                    return Site.Name;
                }
                return string.Format("{0}[{1}]", Site.Name, TableCaption);
            }
            if (string.IsNullOrEmpty(TableCaption))
            {
                return TableName;
            }
            if (Equals(TableName, TableCaption))
            {
                return TableName;
            }
            return string.Format("{0}[{1}]", TableName, TableCaption);
        }
    }
}
