/*
 * A BindingSource that loads a DataTable from a SQL script through an ISingleDbAccess, keeps a
 * tree of child sources in step with the current parent row, validates column input, and writes
 * pending changes back to the database. InitializationSchema must run first: it builds the empty
 * table, binds to it and hooks the table events; ReloadRecords then fills the table and refreshes
 * every child. Moving the current row runs OnCurrentChanged, which calls UpdateChildSourceList so
 * each child loads the rows of the new parent row and filters its view to them. Two flags,
 * CanRaiseRowChangeEvent and CanRaiseColumnChangeEvent, are switched off around bulk work and
 * restored in finally blocks so table events are not forwarded mid-operation. AcceptChanges
 * validates, collects changes from the whole tree grouped by database access object, and commits
 * them in one SaveAndUpdate call per group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Furious.Properties;

namespace Furious.Data
{
    /// <summary>
    /// A bindable source for the designer toolbox. Each instance owns its DataTable, its column
    /// settings, its relation to a parent source, its validation handlers and its list of child
    /// sources, which it loads and filters itself.
    /// </summary>
    [Designer("Furious.Design.SmartSourceDesigner,Furious.Design, Version=1.0.0.39, Culture=neutral, PublicKeyToken=9ca8c7d650ff05e7")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(SmartSource), "SmartSource.bmp")]
    public class SmartSource : BindingSource
    {
        /// <summary>
        /// Parent rows whose child records were already fetched, keyed by the parent row's hash
        /// code, so the same parent row is not queried twice until CleanCurrentRecords clears the
        /// map.
        /// </summary>
        readonly Dictionary<int,DataRow> filledParentRowIndexs=new Dictionary<int, DataRow>();
        readonly List<SmartSource> childs = new List<SmartSource>();
        readonly ColumnCollection columns = new ColumnCollection();
        readonly List<SmartColumn> primaryColumns = new List<SmartColumn>();
        readonly SmartRelation relation=new SmartRelation();
        /// <summary>
        /// Validation handlers per column name; the key comparison ignores case, so "Name" and
        /// "name" share one list.
        /// </summary>
        readonly IgnoreCaseDictionary<List<ValidationHandler>> validation=new IgnoreCaseDictionary<List<ValidationHandler>>();
        readonly List<ContainerControl> updateOwnerControls=new List<ContainerControl>();
        SmartSourceEvents sourceEvents;
        ISingleDbAccess dbAccess;
        SqlScript sourceScript;
        SmartSource parentSource;
        ContainerControl ownerControl;
        /// <summary>
        /// isSchemaInited makes InitializationSchema build the table and attach the event handlers
        /// only once per instance.
        /// </summary>
        bool isSchemaInited,canRaiseRowChangeEvent=true,canRaiseColumnChangeEvent=true;
        DataTable currentTable;
        FillMode fill;
        bool isCancelChanging;
        string tableCaption;
        /// <summary>
        /// Upper bound on rows ReloadRecords may load; 0 or less turns the count check off.
        /// </summary>
        long limitLoadRecords=2000;

        #region Public Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SmartSourceEvents SourceEvents
        {
            // Created on first access and kept, so every handler added through it stays attached
            // to the same object.
            get { return sourceEvents??(sourceEvents=new SmartSourceEvents(this)); }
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
            // At design time no database access is returned. At run time a source with none of its
            // own uses its parent's, walking up the chain, so usually only the root source needs
            // one.
            get
            {
                if (Site!=null||DesignMode)
                {
                    return null;
                }
                if (dbAccess==null&&parentSource!=null)
                {
                    return parentSource.DbAccess;
                }
                return dbAccess;
            }
            set { dbAccess = value; }
        }

        [Browsable(false)]
        public SmartSource ParentSource
        {
            get { return parentSource; }
            set { parentSource = value; }
        }

        public ContainerControl OwnerControl
        {
            // At design time only the value set on this instance counts; at run time an unset
            // owner is taken from the parent chain.
            get
            {
                if (DesignMode ||Site!=null)
                {
                    return ownerControl;
                }
                if (ownerControl!=null)
                {
                    return ownerControl;
                }
                if (ParentSource!=null)
                {
                    return ParentSource.OwnerControl;
                }
                return null;

            }
            set { ownerControl = value; }
        }

        [Browsable(false)]
        public List<ContainerControl> UpdateOwnerControls
        {
            get { return updateOwnerControls; }
        }

        [DefaultValue(2000L)]
        public long LimitLoadRecords
        {
            get { return limitLoadRecords; }
            set { limitLoadRecords = value; }
        }

        [DefaultValue(false)]
        public bool IsOffline { get; set; }

        [Browsable(false)]
        public Dictionary<int, DataRow> FilledParentRowIndexs
        {
            get { return filledParentRowIndexs; }
        }

        [Browsable(false)]
        public SqlScript SourceScript
        {
            // Created empty on first read, so callers never get null; an empty Script makes
            // InitializationSchema throw.
            get { return sourceScript ?? (sourceScript = new SqlScript()); }
            set { sourceScript = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SmartSource> Childs
        {
            get { return childs; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnCollection Columns
        {
            get { return columns; }
        }

        [DefaultValue("")]
        [Localizable(true)]
        public string TableCaption
        {
            // At run time an empty caption falls back to TableName, so ToString and column
            // captions always have some text once TableName is set.
            get
            {
                if (Site!=null||DesignMode)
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public SmartRelation Relation
        {
            get { return relation; }
        }

        [Browsable(false)]
        public DataTable CurrentTable
        {
            get { return currentTable; }
        }

        [Browsable(false)]
        public DataView CurrentView
        {
            // Null until InitializationSchema has created the table.
            get
            {
                if (currentTable!=null)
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

        [Browsable(false)]
        public DataRowView CurrentRowView
        {
            // Null while binding is suspended or before the table exists; otherwise the cast
            // assumes Current is a DataRowView of the current table.
            get
            {
                if (IsBindingSuspended)
                {
                    return null;
                }
                if (CurrentView!=null)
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
            get
            {
                return canRaiseRowChangeEvent;


            }
            set { canRaiseRowChangeEvent = value; }
        }



        [DefaultValue(true)]
        [Browsable(false)]
        public bool CanRaiseColumnChangeEvent
        {
            get { return canRaiseColumnChangeEvent; }
            set { canRaiseColumnChangeEvent = value; }
        }

        [DefaultValue("")]
        [Browsable(false)]
        public string CurrentRowFilter
        {
            // Reads and writes the current view's RowFilter; before the table exists reads give an
            // empty string and writes are ignored.
            get
            {
                if (CurrentView!=null)
                {
                    return CurrentView.RowFilter;
                }
                return string.Empty;
            }
            set
            {
                if (CurrentView!=null)
                {
                    CurrentView.RowFilter = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public List<SmartColumn> PrimaryColumns
        {
            get { return primaryColumns; }
        }

        [Browsable(false)]
        public Form OwnerForm
        {
            // Climbs from the owner control to the top of its parent chain. A top that is not a
            // Form gives null; an MDI child gives its MDI parent, so the wait cursor set by the
            // loading methods shows on the outer window.
            get
            {
                if (OwnerControl==null)
                {
                    return null;
                }
                Control p = OwnerControl;
                while (p.Parent!=null)
                {
                    p = p.Parent;
                }
                if (!(p is Form))
                {
                    return null;
                }
                Form form = (Form)p;
                if (form.IsMdiChild)
                {
                    return form.MdiParent;
                }
                return form;
            }
        }

        [Browsable(false)]
        public IgnoreCaseDictionary<List<ValidationHandler>> Validation
        {
            get { return validation; }
        }
        #endregion Public Properties

        #region Construct Methods
        /// <summary>
        /// A source made this way has no parent until ParentSource is set.
        /// </summary>
        public SmartSource()
        {
        }

        public SmartSource(SmartSource parentSource)
        {
            // Keeps the parent so DbAccess, OwnerControl and new-row key copying can reach it.
            this.parentSource = parentSource;
        }

        public SmartSource(object dataSource, string dataMember, SmartSource parentSource)
            : base(dataSource, dataMember)
        {
            this.parentSource = parentSource;
        }

        public SmartSource(IContainer container, SmartSource parentSource)
            : base(container)
        {
            this.parentSource = parentSource;
        }
        #endregion Construct Methods


        /// <summary>
        /// Children are initialised before the early return, so a tree whose root is already set up
        /// still gets children added later. The check is repeated inside the lock so two threads
        /// cannot both build the table.
        /// </summary>
        public void InitializationSchema()
        {
            foreach (SmartSource sourceChild in Childs)
            {
                sourceChild.InitializationSchema();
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
                SqlParser sp = new SqlParser(SourceScript.Script);
                // The added condition matches no row, so the query returns only the column layout
                // of the script's result.
                sp.AddWhere("1=0");

                // Create table schema
                currentTable = DbAccess.ExecuteTableSchema(sp.CurrentSql);

                // Columns with settings get their not-empty and no-duplicate handlers from
                // AllowEmpty and AllowExists; columns without settings keep their name as caption.
                foreach (DataColumn column in currentTable.Columns)
                {
                    SmartColumn smartColumn = Columns[column.ColumnName];
                    if (smartColumn != null && !smartColumn.AllowEmpty)
                    {
                        AddValidation(column.ColumnName, ValidationNotEmpty);
                    }
                    if (smartColumn != null && !smartColumn.AllowExists)
                    {
                        AddValidation(column.ColumnName, ValidationNotExists);
                    }
                    column.Caption = smartColumn != null ? smartColumn.FieldCaption : column.ColumnName;
                }

                currentTable.TableName = TableName;
                // The view must allow all edits so bound grids can add, change and delete rows.
                CurrentView.AllowDelete = CurrentView.AllowEdit = CurrentView.AllowNew = true;
                isSchemaInited = true;

                // Subscribers see the finished schema before the source is bound to the table.
                OnTableSchemaCreated(new SourceEventArgs(this));
                DataSource = CurrentTable;

                // Handlers are attached here only, after the guard, so each table event reaches
                // this source once.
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

        #region Current Table Event Handler
        /// <summary>
        /// Each table event handler below drops the event while its flag is off, so bulk loads,
        /// cancels and commits do not reach subscribers.
        /// </summary>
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


        /// <summary>
        /// Column events are off while key values are written, so these assignments skip validation
        /// and lookup. With a current parent row, each relation column of the new row gets the
        /// parent's matching value, pair i to pair i; Guid primary key columns still DBNull get a
        /// fresh Guid. The old flag value is restored even if a handler throws.
        /// </summary>
        protected virtual void OnCurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            var oldCanRaix = CanRaiseColumnChangeEvent;
            try
            {
                CanRaiseColumnChangeEvent = false;
                if (ParentSource!=null&&ParentSource.CurrentRowView!=null)
                {
                    for (int i = 0; i <Relation.CurrentColumns.Count; i++)
                    {
                        e.Row[Relation.CurrentColumns[i].FieldName] =
                            ParentSource.CurrentRowView[Relation.ParentColumns[i].FieldName];
                    }
                }
                foreach (var smartColumn in PrimaryColumns)
                {
                    DataColumn column = CurrentTable.Columns[smartColumn.FieldName];
                    if (column!=null&&column.DataType==typeof(Guid)&&e.Row[column]==DBNull.Value)
                    {
                        e.Row[column] = Guid.NewGuid();
                    }
                }
                SourceEvents.InvokeCurrentTableNewRow(e);
            }
            finally
            {
                CanRaiseColumnChangeEvent = oldCanRaix;
            }
           
        }

        /// <summary>
        /// Runs the column's handlers against the current row only; without a current row nothing
        /// is checked.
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
        /// The cast assumes the column's settings are a LookupColumn, which
        /// OnCurrentTableColumnChanging checks before calling.
        /// </summary>
        protected virtual void OnLookupColumnChanging(DataColumnChangeEventArgs e)
        {
            LookupColumn smartColumn = (LookupColumn)Columns[e.Column.ColumnName];
            LookupNow(smartColumn, e);
        }
        private void LookupNow(LookupColumn column, DataColumnChangeEventArgs e)
        {
            LookupNow(column, e.ProposedValue);
        }
        /// <summary>
        /// Clears earlier errors on every mapped column, then hands the keyword to the ILookup
        /// resolved from the global container, wiring its callbacks back to this source's events. A
        /// failure becomes an error on the lookup column and the result is false; column events
        /// stay off during the lookup so values it writes are not checked again.
        /// </summary>
        public bool LookupNow(LookupColumn column, object keyword)
        {
            bool old = CanRaiseColumnChangeEvent;
            try
            {
                CanRaiseColumnChangeEvent = false;
                foreach (LookupMappingProperties mapping in column.LookupProperties.Mappings)
                {
                    CurrentRowView.Row.SetColumnError(mapping.CurrentColumnName, string.Empty);
                }
                ILookup lookup = Global.Instance.ContainerAdapter.Resolve<ILookup>();
                lookup.CurrentColumn = column;
                lookup.CurrentSource = this;
                lookup.Lookuping = OnLookuping;
                lookup.Lookuped = OnLookuped;
                return lookup.LookupNow(keyword);
            }
            catch (Exception ex)
            {
                CurrentRowView.Row.SetColumnError(column.FieldName, ex.Message);
            }
            finally
            {
                CanRaiseColumnChangeEvent = old;
            }
            return false;
        }

        /// <summary>
        /// Runs before a value is stored. Equal values are ignored; otherwise the old error is
        /// cleared and checks run in order: length, lookup, validation handlers, then subscribers.
        /// Each check that fails sets a column error and returns early, so later checks do not run.
        /// </summary>
        protected virtual void OnCurrentTableColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (!CanRaiseColumnChangeEvent)
            {
                return;
            }
            if (object.Equals(e.ProposedValue, e.Row[e.Column]))
            {
                return;
            }
            e.Row.SetColumnError(e.Column, string.Empty);
            try
            {

                // The field is set directly and set back to true in finally; the guard above
                // returned unless it was true, so this restores its earlier value.
                canRaiseColumnChangeEvent = false;
                // A string longer than the column's MaxLength gets the length message with the
                // value, caption and limit; the value is still stored, only marked as an error.
                if (e.ProposedValue != null && e.ProposedValue != DBNull.Value && e.Column.DataType == typeof(string) &&
                    e.ProposedValue.ToString().Length > e.Column.MaxLength)
                {
                    e.Row.SetColumnError(e.Column,
                                                      string.Format(Resources.SmartSource_ValidationLengthError,
                                                                    e.ProposedValue, e.Column.Caption, e.Column.MaxLength));
                    return;
                }
                SmartColumn smartColumn = Columns[e.Column.ColumnName];
                if (smartColumn != null && smartColumn is LookupColumn)
                {
                    try
                    {
                        OnLookupColumnChanging(e);
                    }
                    catch (Exception ex)
                    {

                        CurrentRowView.Row.SetColumnError(e.Column, ex.Message);
                        return;
                    }

                }

                // Raises Validation, whose handler OnValidation, attached in InitializationSchema,
                // runs the column's handlers on the current row.
                SourceEvents.InvokeValidation(new SourceCellEventArges(this, e.Row, e.Column, e.ProposedValue));
                SourceEvents.InvokeCurrentTableColumnChanging(e);
            }
            finally
            {
                canRaiseColumnChangeEvent = true;
            }

        }
        #endregion Current Table Event Handler

        #region Update

        /// <summary>
        /// Returns the WHERE text for one parent row and hands that row back through rowIndex, or
        /// returns an empty string with rowIndex null when the child already holds that parent
        /// row's records.
        /// </summary>
        string CreateChildWhereScriptByParentRow(int argumentIndex, DataRowView parentRowView, SmartSource childSource, IgnoreCaseHashtable arguments, out KeyValuePair<int, DataRow>? rowIndex)
        {
            if (!childSource.FilledParentRowIndexs.ContainsKey(parentRowView.Row.GetHashCode()))
            {
                 rowIndex = new KeyValuePair<int, DataRow>(parentRowView.Row.GetHashCode(),parentRowView.Row);
                return CreateChildWhereScriptByParentRow(parentRowView, childSource, argumentIndex, arguments);
            }
            else
            {
                rowIndex = null;
                return string.Empty;
            }

        }
        public string CreateChildWhereScriptByParentRow(DataRowView parentRowView, SmartSource childSource, int argumentIndex, IgnoreCaseHashtable arguments)
        {
            string whereScript = string.Empty;
            for (int i = 0; i < childSource.Relation.CurrentColumns.Count; i++)
            {
                string columnFullName = childSource.Relation.CurrentColumns[i].FullName;
                string columnParamName = "@" + childSource.Relation.CurrentColumns[i].FieldName + argumentIndex;
                object columnValue = parentRowView[childSource.Relation.ParentColumns[i].FieldName];

                whereScript = string.IsNullOrEmpty(whereScript) ?
                    string.Format("{0} = {1}", columnFullName, columnParamName)
                    : string.Format("{0} And {1} = {2}", whereScript, columnFullName, columnParamName);

                if (!string.IsNullOrEmpty(childSource.SourceScript.WhereBase))
                {
                    whereScript = string.Format("({0}) And ({1})", whereScript, childSource.SourceScript.WhereBase);
                }


                arguments[columnParamName] = columnValue;
            }
            return whereScript;

        }

        public string CreateCurrentFilterByParentRow()
        {
            if (ParentSource==null)
            {
                return string.Empty;
            }
            if (ParentSource.CurrentRowView==null)
            {
                return string.Empty;            
            }
            return CreateChildFilterScriptByParentRow(ParentSource.CurrentRowView, this);
        }
        /// <summary>
        /// Builds a DataView RowFilter expression rather than SQL, so it uses plain field names and
        /// quoted literals instead of parameters.
        /// </summary>
        public static string CreateChildFilterScriptByParentRow(DataRowView parentRowView, SmartSource childSource)
        {
            if (parentRowView==null)
            {
                return string.Empty;
            }
            return CreateChildFilterScriptByParentRow(parentRowView.Row, childSource);
        }
        public static string CreateChildFilterScriptByParentRow(DataRow parentRow, SmartSource childSource)
        {
            string whereScript = string.Empty;
            if (parentRow==null)
            {
                return string.Empty;
            }
            for (int i = 0; i < childSource.Relation.CurrentColumns.Count; i++)
            {
                string columnFullName = childSource.Relation.CurrentColumns[i].FieldName;
                object columnValue = parentRow[childSource.Relation.ParentColumns[i].FieldName];
                // A DBNull parent value is matched with Is Null, since an equality test does not
                // match null values.
                if (object.Equals(columnValue, DBNull.Value))
                {
                    whereScript = string.IsNullOrEmpty(whereScript) ?
                    string.Format("{0} Is Null", columnFullName)
                    : string.Format("{0} And {1} Is Null", whereScript, columnFullName);

                }
                else
                {
                    // Single quotes are doubled to keep the literal closed: a parent value O'Neil
                    // gives Name = 'O''Neil'.
                    string value = columnValue.ToString().Replace("'", "''");
                    whereScript = string.IsNullOrEmpty(whereScript) ?
                    string.Format("{0} = '{1}'", columnFullName, value)
                    : string.Format("{0} And {1} = '{2}'", whereScript, columnFullName, value);
 
                }
            }
            return whereScript;

        }

        /// <summary>
        /// Loads the child's records for the parent and filters the child to the parent's current
        /// row, then does the same for the child's own children. Both event flags of the child are
        /// off meanwhile and are restored, with the form's cursor, even on failure. A child without
        /// a parent view throws.
        /// </summary>
        public void UpdateChildSourceList(SmartSource childSource)
        {
            
            Form form = OwnerForm;
            Cursor originalCursor = Cursors.Default;
            if (form != null)
            {
                originalCursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
            try
            {
                bool oldRowChanged = childSource.CanRaiseRowChangeEvent;
                bool oldColChanged = childSource.CanRaiseColumnChangeEvent;
                childSource.CanRaiseColumnChangeEvent = false;
                childSource.CanRaiseRowChangeEvent = false;
                try
                {
                    if (childSource.ParentSource != null && childSource.ParentSource.CurrentView != null)
                    {
                        // Snapshot works from the parent's filtered view; the other mode opens a
                        // fresh view over all current rows of the parent table, ignoring the
                        // parent's filter but keeping its sort.
                        DataView parentView = childSource.Fill == FillMode.Snapshot ? childSource.ParentSource.CurrentView :
                            new DataView(childSource.parentSource.currentTable,string.Empty , childSource.ParentSource.CurrentView.Sort, DataViewRowState.CurrentRows);
                        DataRowView parentRowView = childSource.ParentSource.CurrentRowView;
                        // With no parent rows the filter "1=0" hides every child row.
                        if (parentView.Count <= 0)
                        {
                            childSource.CurrentRowFilter = "1=0";
                        }
                        else if (childSource.Fill == FillMode.Snapshot && parentView.Count <= 0)
                        {
                            childSource.CurrentRowFilter = "1=0";
                        }
                        else if (childSource.Fill == FillMode.Snapshot)
                        {
                            FillTableBySnapShot(childSource, parentRowView);
                        }
                        else
                        {
                            FillTableByFull(childSource);
                        }
                        // The filter is set after loading, so the child shows only the rows of the
                        // current parent row even when the table holds rows of many parents.
                        childSource.CurrentRowFilter = parentRowView == null ? "1=0" : CreateChildFilterScriptByParentRow(parentRowView, childSource);
                        OnChildRecordReseted(new SourceEventArgs(childSource));
                    }
                    else
                    {
                        throw new FuriousException("Invalid ParentSource!,CurrentSource TableName:{0}",TableName);
                    }
                    foreach (SmartSource sourceChild in childSource.Childs)
                    {
                        UpdateChildSourceList(sourceChild);
                        OnChildRecordReseted(new SourceEventArgs(childSource));
                    }
                }
                finally
                {
                    childSource.CanRaiseRowChangeEvent = oldRowChanged;
                    childSource.CanRaiseColumnChangeEvent = oldColChanged;
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Cursor = originalCursor;
                }
            }
        }

        /// <summary>
        /// Fetches the child rows of one parent row, unless that row was already loaded. The merge
        /// keeps local pending changes and drops result columns the table does not have. The parent
        /// row is recorded only after the query and merge succeed, so a failed fetch is tried again
        /// next time.
        /// </summary>
        void FillTableBySnapShot(SmartSource childSource, DataRowView parentRowView)
        {
            IgnoreCaseHashtable arguments = new IgnoreCaseHashtable();
            KeyValuePair<int, DataRow>? rowIndex;
            string whereScript = CreateChildWhereScriptByParentRow(0, parentRowView, childSource, arguments, out rowIndex);
            if (!rowIndex.HasValue)
            {
                return;
            }
            SqlParser sp = new SqlParser(childSource.SourceScript.Script) { OrderBy = childSource.SourceScript.OrderBase };
            sp.AddWhere(whereScript);
            DataTable table = childSource.DbAccess.ExecuteTable(sp.CurrentSql, arguments);

            childSource.CurrentTable.Merge(table, true, MissingSchemaAction.Ignore);
            if (!childSource.FilledParentRowIndexs.ContainsKey(rowIndex.Value.Key))
            {
                childSource.FilledParentRowIndexs.Add(rowIndex.Value.Key,rowIndex.Value.Value);
            }

        }
        /// <summary>
        /// Gathers a clause for every current parent row not yet loaded and ORs them into one
        /// query: two such rows give "(clause0) Or (clause1)", with parameters suffixed 0 and 1.
        /// Nothing is queried when every parent row was already loaded. All gathered parent rows
        /// are recorded after a successful merge.
        /// </summary>
        void FillTableByFull(SmartSource childSource)
        {
        
            IgnoreCaseHashtable arguments = new IgnoreCaseHashtable();
            string whereScript = string.Empty;
            Dictionary<int,DataRow> rowIndexs = new Dictionary<int, DataRow>();
            using (DataView parentView = 
                new DataView(childSource.ParentSource.CurrentTable,string.Empty ,string.Empty , DataViewRowState.CurrentRows))
            {
                int i = 0;
                foreach (DataRowView parentRowView in parentView)
                {
                    KeyValuePair<int, DataRow>? rowIndex;
                    string s = CreateChildWhereScriptByParentRow(i,parentRowView,childSource, arguments,out rowIndex);
                    if (rowIndex.HasValue)
                    {
                        whereScript = string.IsNullOrEmpty(whereScript) ? string.Format("({0})", s) :
                            string.Format("{0} Or ({1})", whereScript, s);
                        rowIndexs.Add(rowIndex.Value.Key,rowIndex.Value.Value);
                    }
                    i++;
                }
                if (rowIndexs.Count>0)
                {
                    SqlParser sp = new SqlParser(childSource.SourceScript.Script) { OrderBy = childSource.SourceScript.OrderBase,Where = childSource.SourceScript.WhereBase };
                    sp.AddWhere(whereScript);
                    DataTable table = childSource.DbAccess.ExecuteTable(sp.CurrentSql, arguments);

                    childSource.CurrentTable.Merge(table, true, MissingSchemaAction.Ignore);
                    foreach (KeyValuePair<int, DataRow> rowIndex in rowIndexs)
                    {
                        if (!childSource.FilledParentRowIndexs.ContainsKey(rowIndex.Key))
                        {
                            childSource.FilledParentRowIndexs.Add(rowIndex.Key, rowIndex.Value);
                        }
                    }
                }



            }



        }

        /// <summary>
        /// Empties the table and forgets loaded parent rows, down the whole tree, with events off;
        /// accepting the cleared table leaves nothing pending.
        /// </summary>
        protected virtual void CleanCurrentRecords()
        {
            bool rowChanged = CanRaiseRowChangeEvent;
            bool colChanged = CanRaiseColumnChangeEvent;
            CanRaiseColumnChangeEvent = false;
            CanRaiseRowChangeEvent = false;
            try
            {
                currentTable.Clear();
                filledParentRowIndexs.Clear();
                currentTable.AcceptChanges();
                foreach (SmartSource source in Childs)
                {
                    source.CleanCurrentRecords();
                }
            }
            finally
            {

                CanRaiseRowChangeEvent = rowChanged;
                CanRaiseColumnChangeEvent = colChanged;
            }
        }
        /// <summary>
        /// Keeps the current row view to compare with afterwards, builds the schema on first use,
        /// then clears this source and its descendants before any query runs, so a failed load
        /// leaves the tree empty.
        /// </summary>
        public void ReloadRecords(string whereScript, IgnoreCaseHashtable arguments)
        {

            Form form = OwnerForm;
            Cursor originalCursor = Cursors.Default;
            if (form != null)
            {
                originalCursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
            try
            {
                DataRowView oldPositionRowView = CurrentRowView;
                InitializationSchema();
                CleanCurrentRecords();
                bool rowChanged = CanRaiseRowChangeEvent;
                bool colChanged = CanRaiseColumnChangeEvent;
                CanRaiseColumnChangeEvent = false;
                CanRaiseRowChangeEvent = false;
                try
                {

                    SqlParser sp =
                        new SqlParser(SourceScript.Script) { Where = SourceScript.WhereBase, OrderBy = SourceScript.OrderBase };
                    sp.AddWhere(whereScript);

                    // The count query reuses the same FROM and WHERE with Count(1) and no ORDER
                    // BY. With a limit of 2000 and 2001 matching rows it throws before loading
                    // anything.
                    if (LimitLoadRecords > 0)
                    {
                        SqlParser sc = new SqlParser(sp.CurrentSql) { Select = "Count(1)", OrderBy = string.Empty };
                        int count = Convert.ToInt32(DbAccess.ExecuteScalar(sc.CurrentSql, arguments));
                        if (count > limitLoadRecords)
                        {
                            throw new FuriousException(Resources.SmartSource_LimitRecordError, limitLoadRecords);
                        }
                    }

                    DataTable table = DbAccess.ExecuteTable(sp.CurrentSql, arguments);

                    CurrentTable.Merge(table, true, MissingSchemaAction.Ignore);
                    foreach (SmartSource childSource in Childs)
                    {
                        UpdateChildSourceList(childSource);
                    }


                    OnRecordLoaded(new SourceEventArgs(this));
                    // Flags are restored before the position check so OnCurrentChanged, which
                    // returns early while row events are off, can refresh the children and notify
                    // listeners.
                    CanRaiseRowChangeEvent = rowChanged;
                    CanRaiseColumnChangeEvent = colChanged;
                    if (!object.Equals(oldPositionRowView, CurrentRowView))
                    {
                        OnCurrentChanged(new EventArgs());
                    }

                }
                finally
                {
                    CanRaiseRowChangeEvent = rowChanged;
                    CanRaiseColumnChangeEvent = colChanged;
                }
            }
            finally
            {
                if (form!=null)
                {
                    form.Cursor = originalCursor;
                }
                
            }
        
        }
        /// <summary>
        /// Loads every row the script's base condition allows, with no extra condition or
        /// arguments.
        /// </summary>
        public void ReloadRecords()
        {
            ReloadRecords(string.Empty, new IgnoreCaseHashtable());
        }

        #endregion Update
        #region Override Methods
        /// <summary>
        /// At design time there is no table yet, so bound designers get one property per configured
        /// column, named by field and shown with its caption; at run time the base lists the
        /// table's columns.
        /// </summary>
        public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {

            if (Site != null || DesignMode)
            {
                PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);

                foreach (SmartColumn column in columns)
                {
                    DisplayNameAttribute att = new DisplayNameAttribute(column.FieldCaption);
                    PropertyDescriptor pd = TypeDescriptor.CreateProperty(column.GetType(), column.FieldName, column.GetType(), att);
                    pdc.Add(pd);
                }


                return pdc;
            }
            return base.GetItemProperties(listAccessors);


        }

        /// <summary>
        /// Designer-style initialisation: BindingSource implements ISupportInitialize explicitly.
        /// </summary>
        public void BeginInit()
        {
            ((ISupportInitialize)this).BeginInit();
        }

        /// <summary>
        /// Pairs with BeginInit, reaching the base's explicit ISupportInitialize implementation.
        /// </summary>
        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }
        #endregion Override Methods


        #region Accept Cancel Change
        [Browsable(false)]
        public bool HasChanged
        {
            // Reading this commits any pending edit of the current row and of each child first, so
            // an edit still in a bound control counts as a change. A change anywhere in the tree
            // makes it true; the first child with changes ends the search.
            get
            {
                if (CurrentRowView!=null&&CurrentRowView.Row.RowState!=DataRowState.Detached)
                {
                    EndEdit();
                }
                bool ret = currentTable.GetChanges() != null || (CurrentRowView != null && !(CurrentRowView.Row.RowState == DataRowState.Unchanged));
                if (ret)
                {
                    return true;
                }
                foreach (SmartSource source in Childs)
                {
                    if (source.HasChanged)
                    {
                        ret = true;
                        return true;
                    }
                }
                return ret;
            }
        }
        
        /// <summary>
        /// Children cancel before this source, so their pending edits are dropped before the parent
        /// row's edit.
        /// </summary>
        public void CancelEdit()
        {
            foreach (SmartSource source in childs)
            {
                source.CancelEdit();
            }
            base.CancelEdit();
        }
        /// <summary>
        /// Children end their edits first, as CancelEdit does.
        /// </summary>
        public void EndEdit()
        {
            foreach (SmartSource source in childs)
            {
                source.EndEdit();
            }
            base.EndEdit();
        }
        [Browsable(false)]
        public bool HasErrors
        {
            // True when the table, the current row or any descendant holds an error; the first hit
            // ends the search.
            get
            {
                bool ret = CurrentTable.HasErrors ||
                                      (CurrentRowView != null && CurrentRowView.Row.HasErrors);
                if (ret)
                {
                    return true;
                }
                foreach (SmartSource source in childs)
                {
                    if (source.HasErrors)
                    {
                        ret = true;
                        return true;
                    }

                }
                return ret;
            }
        }
        
        /// <summary>
        /// Walks the tree depth first and groups each source's changed table by its database access
        /// object; sources sharing one object land in one list. Offline sources are skipped. A
        /// source inserts its own table at index 0 after its children's tables, so a parent table
        /// always precedes its descendants' tables in the list, and the save sees parent rows
        /// before child rows.
        /// </summary>
        protected static Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> GetChanges(SmartSource source)
        {
            Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> changes = new Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>>();
            Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> childChanges;

            foreach (SmartSource childSource in source.Childs)
            {
                childChanges = GetChanges(childSource);
                foreach (var childChange in childChanges)
                {
                    if (!changes.ContainsKey(childChange.Key))
                    {
                        changes.Add(childChange.Key, new List<KeyValuePair<string, DataTable>>());
                    }
                    foreach (var dataTable in childChange.Value)
                    {
                        changes[childChange.Key].Add(dataTable);
                    }

                }
            }
            if (!source.IsOffline&&source.CurrentTable.GetChanges()!=null)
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
        /// Children revert first, each through its own instance. Then, with events off and
        /// IsCancelChanging true for handlers to test, the pending edit is cancelled, row errors
        /// cleared and all table changes rejected. A current row that changed, such as a new row
        /// that vanished, raises OnCurrentChanged after the flags are restored.
        /// </summary>
        protected void CancelChanges(SmartSource dataSource)
        {
            foreach (SmartSource childSource in dataSource.Childs)
            {
                childSource.CancelChanges(childSource);
            }

            bool oldRowChanged = CanRaiseRowChangeEvent;
            bool oldColChanged = CanRaiseColumnChangeEvent;
            DataRowView oldPositionRowView = CurrentRowView;
            try
            {
                isCancelChanging = true;
                CanRaiseRowChangeEvent = false;
                CanRaiseColumnChangeEvent = false;
                CancelEdit();
                DataRow[] errors = CurrentTable.GetErrors();
                foreach (DataRow error in errors)
                {
                    error.ClearErrors();
                }
                CurrentTable.RejectChanges();
                CanRaiseRowChangeEvent = oldRowChanged;
                CanRaiseColumnChangeEvent = oldColChanged;
                if (!object.Equals(CurrentRowView, oldPositionRowView))
                {
                    OnCurrentChanged(new EventArgs());
                }
            }
            finally
            {
                isCancelChanging = false;
                CanRaiseRowChangeEvent =oldRowChanged;
                CanRaiseColumnChangeEvent = oldColChanged;
            }
        }
        /// <summary>
        /// Reverts this source and its whole subtree.
        /// </summary>
        public void CancelChanges()
        {
            CancelChanges(this);
        }

        /// <summary>
        /// Validates and commits without collecting error details into an exception.
        /// </summary>
        public void AcceptChanges()
        {
        	AcceptChanges(false);
        }

        /// <summary>
        /// Removes all of a source's visible rows and, before each one, loads and removes that
        /// row's descendants. Deleting a row drops it from the current-rows view, so the loop ends
        /// when no current row is left.
        /// </summary>
        private static void CleanChildRecords(SmartSource child)
        {
            while (child.CurrentRowView!=null)
            {
                foreach (SmartSource childSource in child.Childs)
                {
                    child.UpdateChildSourceList(childSource);
                    CleanChildRecords(childSource);
                }
                child.CurrentRowView.Delete();
            }
        }
        
        /// <summary>
        /// Marks the descendants' rows deleted first so they are part of the same commit, then
        /// deletes this row and saves at once. A failing save is rethrown with the commit message;
        /// the rows stay marked deleted in the tables.
        /// </summary>
        public void DeleteCurrent()
        {
            if (CurrentRowView==null)
            {
                return;
            }
            foreach (SmartSource childSource in Childs)
            {
                CleanChildRecords(childSource);
            }
            CurrentRowView.Delete();
            try
            {
                CommitChanges();

            }
            catch (Exception ex)
            {
                throw new FuriousException(Resources.SmartSource_CommitError, ex.Message);
            }
        }



        #region Constrain Validation

        /// <summary>
        /// Runs validation, then with events off refreshes bindings, refuses to save while any
        /// error remains in the tree, and commits only when something changed. newRow and raised
        /// are kept to see whether the commit moved the current row off a new row.
        /// </summary>
        public void AcceptChanges(bool throwDetailError)
        {
            ValidationNow(throwDetailError);
            bool oldColChanged = canRaiseColumnChangeEvent;
            bool oldRowChanged = canRaiseRowChangeEvent;
            bool newRow = CurrentRowView != null && CurrentRowView.IsNew;
            int raised = currentChangedCount;
            try
            {
                canRaiseColumnChangeEvent = false;
                canRaiseRowChangeEvent = false;
                // Refreshing the bindings makes bound controls show the error marks set by
                // validation before the error check throws.
                ResetBindings(false);
                if (HasErrors)
                {
                    throw new FuriousException(Resources.SmartSource_AcceptChangesHasError);
                }
                if (HasChanged)
                {
                    try
                    {
                        EndEdit();
                        CommitChanges();
                    }
                    catch (Exception ex)
                    {
                        throw new FuriousException(Resources.SmartSource_CommitError, ex.Message);
                    }
                }
            }
            finally
            {
                canRaiseColumnChangeEvent = oldColChanged;
                canRaiseRowChangeEvent = oldRowChanged;
            }
            // Mono's BindingSource reports a new row as current again only at its EndEdit, which ran above with row
            // events off: the children, filtered while the row was new, follow the saved row now.
            if (newRow && raised != currentChangedCount && CanRaiseRowChangeEvent)
            {
                foreach (SmartSource childSource in Childs)
                {
                    UpdateChildSourceList(childSource);
                }
            }
        }
        /// <summary>
        /// Nothing is checked while binding is suspended or without a current row.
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
        /// Handlers run only when the tree has no errors yet, so earlier error marks stay as they
        /// are. With throwDetailError each non-empty column error becomes a numbered line, such as
        /// "1.message" then "2.message", joined into one InvalidOperationException.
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
            if (throwDetailError&&row.HasErrors)
            {
                StringBuilder sb = new StringBuilder();
                int k = 1;
                for (int i = 0; i < row.Table.Columns.Count; i++)
                {
                    string s = row.GetColumnError(i);
                    if (!string.IsNullOrEmpty(s))
                    {
                        sb.AppendLine(string.Format("{0}.{1}", k, s));
                        k++;
                    }
                }
                throw new InvalidOperationException(sb.ToString());
            }
        }
        
        /// <summary>
        /// One save per database access group. Each update carries a copy of a table's pending
        /// changes with its table name; Commiting handlers may change the isolation level, which
        /// starts at ReadCommitted. A group's tables are accepted only after its save returns, so a
        /// failing save keeps that group's changes pending, while groups saved before it stay
        /// accepted.
        /// </summary>
        void CommitChanges()
        {
            Dictionary<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> changes = GetChanges(this);
            if (changes.Count > 0)
            {
                foreach (KeyValuePair<ISingleDbAccess, List<KeyValuePair<string, DataTable>>> change in changes)
                {
                    UpdateCollection updates = new UpdateCollection();
                    foreach (KeyValuePair<string, DataTable> dataTable in change.Value)
                    {
                        updates.Tables.Add(new TableInfo(dataTable.Value.GetChanges(), dataTable.Key));
                    }

                    SourceCommitEventArgs args = new SourceCommitEventArgs(updates, IsolationLevel.ReadCommitted);
                    OnCommiting(args);
                    change.Key.SaveAndUpdate(updates, args.IsolationLevel);
                    foreach (KeyValuePair<string, DataTable> dataTable in change.Value)
                    {
                        dataTable.Value.AcceptChanges();
                    }
                }
            }
        }
        

        #endregion
        #endregion Accept Change


        /// <summary>
        /// The On methods below forward to SourceEvents so subclasses can run code before or
        /// instead of subscribers.
        /// </summary>
        protected virtual void OnTableSchemaCreated(SourceEventArgs e)
        {
            SourceEvents.InvokeTableSchemaCreated(e);
        }

        protected virtual void OnChildRecordReseted(SourceEventArgs e)
        {
            SourceEvents.InvokeChildRecordReseted(e);
        }

        protected virtual void OnRecordLoaded(SourceEventArgs e)
        {
            SourceEvents.InvokeRecordLoaded(e);
        }

        protected virtual void OnRecordDeleted(SourceRowEventArgs e)
        {
        }

        protected virtual void OnCommiting(SourceCommitEventArgs e)
        {
            SourceEvents.InvokeCommiting(e);
        }

        #region Validation
        /// <summary>
        /// Creates the column's list on first use and ignores a handler already in it, so repeated
        /// schema setup does not add the same check twice.
        /// </summary>
        public void AddValidation(string columnName, ValidationHandler handler)
        {
            List<ValidationHandler> handlers = Validation.ContainsKey(columnName) ? Validation[columnName] : new List<ValidationHandler>();
            if (!Validation.ContainsKey(columnName))
            {
                Validation.Add(columnName, handlers);
            }
            if (handlers.IndexOf(handler) < 0)
            {
                handlers.Add(handler);
            }

        }
        /// <summary>
        /// An emptied list stays in the dictionary; with no handlers left, the column's error is
        /// simply cleared on the next check.
        /// </summary>
        public void RemoveValidation(string columnName, ValidationHandler handler)
        {
            if (!Validation.ContainsKey(columnName))
            {
                return;
            }
            List<ValidationHandler> handlers = Validation[columnName];
            if (handlers.IndexOf(handler) >= 0)
            {
                handlers.Remove(handler);
            }

        }
        /// <summary>
        /// Children validate their own current rows first; then every column of this source that
        /// has handlers is checked against the given row.
        /// </summary>
        public void InputValidation(DataRow row)
        {
            foreach (var source in childs)
            {
                if (source.CurrentRowView!=null)
                {
                    source.InputValidation(source.CurrentRowView.Row);
                }
            }
            if (row == null)
            {
                return;
            }
            foreach (KeyValuePair<string, List<ValidationHandler>> kvp in Validation)
            {
                DataColumn column = CurrentTable.Columns[kvp.Key];
                CurrentRowInputValidation(row, column, row[column.ColumnName]);
            }
        }
        /// <summary>
        /// Handlers run in order until one throws: its message becomes the column's error and the
        /// rest are skipped. When all pass the column's error is cleared. Returns true when a
        /// handler failed, and true at once for a column with no handlers.
        /// </summary>
        public bool CurrentRowInputValidation(DataRow row, DataColumn column, object value)
        {
            if (!validation.ContainsKey(column.ColumnName))
            {
                return true;
            }
            List<ValidationHandler> handlers = validation[column.ColumnName];
            bool hasError = false;
            foreach (ValidationHandler handler in handlers)
            {
                try
                {
                    handler(column, value);
                }
                catch (Exception ex)
                {
                    hasError = true;
                    row.SetColumnError(column, ex.Message);
                    break;
                }
            }
            if (!hasError)
            {
                row.SetColumnError(column, string.Empty);
            }
            return hasError;
        }
        /// <summary>
        /// Null and DBNull always fail; for string columns an empty string fails too.
        /// </summary>
        public void ValidationNotEmpty(DataColumn column, object value)
        {
            string message = string.Format(Resources.SmartSource_ValidationNotEmpty, column.Caption);
            if (value == null || value == DBNull.Value)
            {
                throw new InvalidOperationException(message);
            }
            else if (column.DataType == typeof(string))
            {
                if (string.IsNullOrEmpty(value.ToString()))
                {
                    throw new InvalidOperationException(message);
                }
            }
        }
        /// <summary>
        /// Empty values are not checked. Local rows visible in the current view, other than those
        /// sharing the current row's primary key values, fail on an equal value or, for strings, an
        /// equal text ignoring case. With no primary columns every row counts as the current one,
        /// so the local pass finds nothing. The database check then runs.
        /// </summary>
        public void ValidationNotExists(DataColumn column, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return;
            }
            string message = string.Format(Resources.SmartSource_ValidationNotExists, column.Caption, value);
            using (DataView view = new DataView(CurrentTable, CurrentView.RowFilter, CurrentView.Sort, DataViewRowState.CurrentRows))
            {
                bool hasPrimary;
                foreach (DataRowView rowView in view)
                {
                    hasPrimary = true;
                    foreach (SmartColumn primaryProperty in PrimaryColumns)
                    {
                        if (!object.Equals(rowView[primaryProperty.FieldName], CurrentRowView[primaryProperty.FieldName]))
                        {
                            hasPrimary = false;
                            break;
                        }
                    }
                    if (!hasPrimary)
                    {
                        if (object.Equals(rowView[column.ColumnName], value))
                        {
                            throw new InvalidOperationException(message);
                        }
                        else if (column.DataType == typeof(string))
                        {
                            string s = rowView[column.ColumnName] == null ? string.Empty : rowView[column.ColumnName].ToString();
                            if (string.Equals(s, value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                throw new InvalidOperationException(message);
                            }

                        }
                    }
                }
            }
            IgnoreCaseHashtable args = new IgnoreCaseHashtable();
            SmartColumn smartColumn = Columns[column.ColumnName];

            // Selects the column where it equals the value, limited to the current parent's child
            // rows when a parent row exists.
            SqlParser sp = new SqlParser(SourceScript.Script) { Select = smartColumn.FullName };
            sp.AddWhere(string.Format("{0} = @__Value", smartColumn.FullName));

            args["@__Value"] = value;
            if (ParentSource != null && ParentSource.CurrentRowView != null)
            {
                sp.AddWhere(CreateChildWhereScriptByParentRow(ParentSource.CurrentRowView, this, 0, args));
            }

            // A row already stored in the database is excluded by its primary key so it does not
            // clash with itself; new and detached rows have no stored copy to exclude.
            if (CurrentRowView.Row.RowState != DataRowState.Added && CurrentRowView.Row.RowState != DataRowState.Detached)
            {
                string pkWhere = string.Empty;
                foreach (SmartColumn col in PrimaryColumns)
                {
                    string pkParam = string.Format("@_{0}PK", col.FieldName);
                    args[pkParam] = CurrentRowView[col.FieldName];
                    pkWhere = string.IsNullOrEmpty(pkWhere) ? string.Format("{0}={1}", col.FullName, pkParam)
                        : string.Format("{0} And {1}={2}", pkWhere, col.FullName, pkParam);
                }
                if (!string.IsNullOrEmpty(pkWhere))
                {
                    sp.AddWhere(string.Format("Not ({0})", pkWhere));
                }
            }
            // The query runs only for a row with changes; any returned value means another stored
            // row already holds this value.
            if (CurrentRowView.Row.RowState != DataRowState.Unchanged && DbAccess.ExecuteScalar(sp.CurrentSql, args) != null)
            {
                throw new InvalidOperationException(message);
            }

        }
        #endregion

        public override string ToString()
        {
            // In the designer without a table name the component name is shown, with the caption
            // in brackets when it differs. At run time "Orders" with caption "Sales" gives
            // "Orders[Sales]"; an empty or equal caption gives the table name alone.
            if (Site!=null&&DesignMode&&string.IsNullOrEmpty(TableName))
            {
                if (string.IsNullOrEmpty(TableCaption))
                {
                    return Site.Name;
                }
                if (object.Equals(Site.Name,TableCaption))
                {
                    return Site.Name;
                }
                return string.Format("{0}[{1}]", Site.Name, TableCaption);
            }
            if (string.IsNullOrEmpty(TableCaption))
            {
                return TableName;
            }
            if (object.Equals(TableName,TableCaption))
            {
                return TableName;
            }
            return string.Format("{0}[{1}]", TableName, TableCaption);
        }

        /// <summary>
        /// The new row becomes the current one, as on .NET; Mono's BindingSource leaves the position where it was
        /// when the list already holds rows.
        /// </summary>
        public DataRowView AddNew()
        {
            // The count before the add tells afterwards whether anything below raised a current
            // change.
            int raised = currentChangedCount;
            var rowView = (DataRowView)base.AddNew();
            // The new row becomes the current one, and moving to it is a current change (the children follow it):
            // under Mono the position stays where it was, and BindingSource raises the change only at EndEdit,
            // which AcceptChanges runs with row events off.
            int index = List.IndexOf(rowView);
            if (index >= 0 && Position != index)
            {
                try
                {
                    Position = index;
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Mono's DataGridView bound to this source follows the move before it holds the new row;
                    // the position is already set.
                }
            }
            // If neither the add nor the move raised a current change, one is raised here so the
            // children filter to the new row.
            if (raised == currentChangedCount)
            {
                OnCurrentChanged(EventArgs.Empty);
            }
            return rowView;
        }

        /// <summary>
        /// Incremented on every OnCurrentChanged call, even while row events are off, so AddNew and
        /// AcceptChanges can tell whether a current change happened between two points.
        /// </summary>
        private int currentChangedCount;

        /// <summary>
        /// Item change notifications are dropped while column events are off, so values written by
        /// new-row defaults, lookups and loads do not notify bound controls one by one.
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
        /// Counts the call, then, while row events are on, refreshes each child for the new current
        /// row before listeners are told, so they see children already in step.
        /// </summary>
        protected override void OnCurrentChanged(EventArgs e)
        {
            currentChangedCount++;
            if (!CanRaiseRowChangeEvent)
            {
                return;
            }
            foreach (SmartSource childSource in Childs)
            {
                UpdateChildSourceList(childSource);
            }
            base.OnCurrentChanged(e);
        }
    }
}
