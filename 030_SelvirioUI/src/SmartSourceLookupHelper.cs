/*
 * Links lookup columns of a SmartSource to UI editors, in both directions. Registered ButtonEdits
 * and grid column editors start SmartSource.LookupNow on F7, Enter, Tab or the last editor button.
 * Results are written back through the editor's binding. A Lookuped subscription made in the
 * constructor pushes every successful lookup's value into the editors recorded in lookupControls
 * for that column. Writes back to rows are deferred with BeginInvoke and a short sleep on the UI
 * thread, and they run with CanRaiseColumnChangeEvent switched off, restored in finally.
 * Registration methods return this so calls can be chained.
 */
namespace Selvirio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using Furious.Common;
    using Furious.Data;
    using log4net;
    /// <summary>
    /// Selvirio.UI.SmartSourceLookupHelper.cs
    /// SmartSource关联帮助类
    /// </summary>
    public class SmartSourceLookupHelper
    {
        #region Private Filedss
            /// <summary>
            /// Used only to queue the deferred grid update in OnAllSourceLookuped onto its UI
            /// thread.
            /// </summary>
            private readonly SelvirioForm _ownerForm;
            /// <summary>
            /// Source whose Lookuped event drives OnAllSourceLookuped. The key and button handlers
            /// use each editor's own bound source instead.
            /// </summary>
            private readonly Furious.Data.SmartSource _source;
            /// <summary>
            /// Editors registered per lookup column, either BaseEdit controls or GridViews.
            /// AppendLookupColumnEditor fills it and OnAllSourceLookuped reads it.
            /// </summary>
            private readonly Dictionary<LookupColumn, List<object>> lookupControls = new Dictionary<LookupColumn, List<object>>();
        #endregion
        public SmartSourceLookupHelper( SelvirioForm ownerForm, SmartSource source )
        {
            _ownerForm = ownerForm;
            _source = source;
            // The source now references this helper through the handler, so the helper stays
            // reachable as long as the source is.
            _source.SourceEvents.Lookuped += OnAllSourceLookuped;

        }
        protected Dictionary<LookupColumn, List<Object>> LookupControls { get { return this.lookupControls; }}
        #region SetLookupControl
            /// <summary>
            /// 关联弹出窗体编辑
            /// </summary>
            /// <param name="buttonEdit"></param>
            /// <returns></returns>
        public SmartSourceLookupHelper SetLookupControl( ButtonEdit buttonEdit )
        {
            // Expects the editor's first data binding to point at a SmartSource field that is a
            // LookupColumn. An editor with no bindings, or a column of another type, throws here.
            var binding = buttonEdit.DataBindings[ 0 ];
            var source = ( Furious.Data.SmartSource )binding.DataSource;
            var column = (LookupColumn)source.Columns[ binding.BindingMemberInfo.BindingField ];
            AppendLookupColumnEditor( column, buttonEdit );
            // The handlers are static and are added on every call. Registering the same editor
            // twice doubles the handlers, even though AppendLookupColumnEditor skips the
            // duplicate.
            buttonEdit.KeyDown += ButtonEditKeyDown;
            buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( buttonEdit_ButtonClick );
            return this;
        }
        static void buttonEdit_ButtonClick( object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e )
        {
            var buttonEdit = sender as DevExpress.XtraEditors.ButtonEdit;
            if( buttonEdit == null )
            {
                return;
            }
            // Only the last button starts a lookup. With buttons [clear, ellipsis], index 1 equals
            // Count-1 and raises; index 0 returns.
            int idx = buttonEdit.Properties.Buttons.IndexOf( e.Button );
            if(idx!= buttonEdit.Properties.Buttons.Count-1)
            {
                return;
            }
            RaiseLookupEditorEvent( buttonEdit );
        }
        private static void ButtonEditKeyDown( object sender, KeyEventArgs e )
        {
            // Only F7, Enter and Tab start a lookup. A key already marked handled by another
            // handler is ignored.
            if( e.KeyCode != Keys.F7 && e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab )
            {
                return;
            }

            if( e.Handled )
            {
                return;
            }
            var buttonEdit = sender as ButtonEdit;
            if( buttonEdit == null )
            {
                return;
            }

            var binding = buttonEdit.DataBindings[ 0 ];
            if( binding.DataSource is Furious.Data.SmartSource )
            {
                var source = (Furious.Data.SmartSource)binding.DataSource;
                var columnName = binding.BindingMemberInfo.BindingField;
                // Enter does nothing when the row already holds the editor's value, so confirming
                // a resolved value does not look it up again. F7 and Tab always look up.
                if( e.KeyCode == Keys.Return && Object.Equals( source.CurrentRowView[ columnName ], buttonEdit.EditValue ) )
                    return;
            }
            
            RaiseLookupEditorEvent( buttonEdit );
        }
        private static void RaiseLookupEditorEvent( DevExpress.XtraEditors.ButtonEdit buttonEdit )
        {
            var binding = buttonEdit.DataBindings[ 0 ];
            // A null or empty editor value becomes "%". A typed "A12" is passed through unchanged,
            // unlike the grid path, which wraps it.
            var editValue = buttonEdit.EditValue != null ? buttonEdit.EditValue.ToString( ) : "%";
            if( string.IsNullOrEmpty( editValue ) )
            {
                editValue = "%";
            }
            Furious.Data.LookupColumn column;
            // An editor bound to anything other than a SmartSource gets no lookup.
            if( binding.DataSource is Furious.Data.SmartSource )
            {
                var sm = ( Furious.Data.SmartSource )binding.DataSource;
                column = ( Furious.Data.LookupColumn )sm.Columns[ binding.BindingMemberInfo.BindingField ];
                try
                {
                    // Only a successful lookup writes back. The field value and row view are
                    // captured now so the queued delegate uses these and not whatever is current
                    // later.
                    if( sm.LookupNow( column, editValue ) )
                    {
                        var value = sm.CurrentRowView[ binding.BindingMemberInfo.BindingField ];
                        var fieldName = binding.BindingMemberInfo.BindingField;
                        var rowView = sm.CurrentRowView;
                        // BeginInvoke queues the write to run after the current event returns. The
                        // 200 ms sleep runs on the UI thread before the editor and row are set.
                        buttonEdit.BeginInvoke(
                            new System.Threading.ThreadStart( ( ) =>
                                {
                                    System.Threading.Thread.Sleep( 200 );
                                    buttonEdit.EditValue = value;
                                    var canRiaseEvt = sm.CanRaiseColumnChangeEvent;
                                    // Column-change events are suppressed while the value is
                                    // written back into the row, and the previous setting is
                                    // restored in finally even if the assignment throws.
                                    sm.CanRaiseColumnChangeEvent = false;
                                    try
                                    {
                                        rowView[ fieldName ] = value;
                                    }
                                    finally
                                    {
                                        sm.CanRaiseColumnChangeEvent = canRiaseEvt;
                                    }
                                } ) );
                    }
                }
                catch( Exception ex )
                {
                    // Failures from LookupNow or reading the row become a column error on the
                    // current row instead of propagating. Errors inside the queued delegate run
                    // later and are not caught here.
                    sm.CurrentRowView.Row.SetColumnError( column.FieldName, ex.Message );
                }

            }
        }
        #endregion
        #region 附加控件属性
            /// <summary>
            /// Keeps at most one entry per editor per column. A repeat registration of the same
            /// object is skipped by List.Contains.
            /// </summary>
            protected void AppendLookupColumnEditor( LookupColumn column, object editor )
            {
                if( !lookupControls.ContainsKey( column ) )
                {
                    lookupControls.Add( column, new List<object>( ) { editor } );
                }
                else if( !lookupControls[ column ].Contains( editor ) )
                {
                    lookupControls[ column ].Add( editor );
                }
            }
        #endregion
        #region 关联窗体处理
            /// <summary>
            /// Called for every lookup on the source; columns with no registered editors and failed
            /// lookups are ignored.
            /// </summary>
            private void OnAllSourceLookuped( object sender, LookupEventArges e )
            {
                if( !LookupControls.ContainsKey( e.Column ) )
                {
                    return;
                }
                if( !e.Succeed )
                {
                    return;
                }
                foreach( var editor in LookupControls[ e.Column ] )
                {
                    // Plain editors get the row's field value immediately. A GridView is handled
                    // by the separate test below.
                    if( editor is BaseEdit )
                    {
                        ( ( BaseEdit )editor ).EditValue = e.Row[ e.Column.FieldName ];

                    }
                    if( editor is GridView )
                    {
                        var view = ( GridView )editor;
                        // Read-only views are left alone. A detached row, one not yet in its
                        // table, gets EndEdit on the current row view before the deferred write.
                        if( view.OptionsBehavior.Editable )
                        {
                            if( e.Row.RowState == DataRowState.Detached )
                            {
                                e.Source.CurrentRowView.EndEdit( );
                            }
                            // The row handle is captured now, because focus may move before the
                            // queued delegate runs.
                            int rowhandle = view.GetRowHandle( view.GetFocusedDataSourceRowIndex( ) );
                            // Queued on the owner form's UI thread after a 100 ms sleep. It copies
                            // the field from e.Record into e.Row when present, then refreshes the
                            // row and posts the editor. Errors are logged, not rethrown, and the
                            // event flag is restored in finally.
                            this._ownerForm.BeginInvoke( new System.Threading.ThreadStart( ( ) =>
                                                                             {
                                                                                 System.Threading.Thread.Sleep( 100 );
                                                                                 var canRiase = e.Source.CanRaiseColumnChangeEvent;
                                                                                 e.Source.CanRaiseColumnChangeEvent = false;
                                                                                 try
                                                                                 {
                                                                                     e.Source.CanRaiseColumnChangeEvent = false;
                                                                                     if( e.Record.ContainsKey( e.Column.FieldName ) )
                                                                                     {
                                                                                         e.Row[ e.Column.FieldName ] = e.Record[ e.Column.FieldName ];

                                                                                     }
                                                                                     view.RefreshRow( rowhandle );
                                                                                     view.PostEditor( );
                                                                                 }
                                                                                 catch( Exception ex )
                                                                                 {
                                                                                     Logger.Error( ex );
                                                                                 }
                                                                                 finally
                                                                                 {
                                                                                     e.Source.CanRaiseColumnChangeEvent = canRiase;
                                                                                 }
                                                                             } ) );
                        }
                    }
                }
            }
        #endregion
        #region SetLookupGridColumn
            /// <summary>
            /// 关联、弹出窗体编辑
            /// </summary>
            /// <param name="smartColumn"></param>
            /// <param name="column"></param>
            /// <returns></returns>
        public SmartSourceLookupHelper SetLookupGridColumn( LookupColumn smartColumn, DevExpress.XtraGrid.Columns.GridColumn column )
        {

            // A null column registers nothing, and read-only lookup columns are left unwired.
            // Otherwise the header is set to bold.
            if( smartColumn != null )
            {
                if(smartColumn.ReadOnly)
                {
                    return this;
                }
                Font font = new System.Drawing.Font( column.AppearanceHeader.Font, FontStyle.Bold );
                column.AppearanceHeader.Font = font;

                // RealColumnEditKeyDown reaches the view by casting the editing control's Tag to a
                // RepositoryItem and reading that item's Tag, so storing the view here is what
                // makes that cast chain work.
                column.RealColumnEdit.Tag = column.View;
                column.RealColumnEdit.KeyDown += RealColumnEditKeyDown;
                AppendLookupColumnEditor( smartColumn, column.View );
            }
            return this;
        }
        private static void RealColumnEditKeyDown( object sender, KeyEventArgs e )
        {
            // Same trigger keys as the ButtonEdit path, with already-handled keys skipped.
            if( e.KeyCode != Keys.Return && e.KeyCode != Keys.F7 && e.KeyCode != Keys.Tab )
            {
                return;
            }
            if( e.Handled )
            {
                return;
            }
            // Throws if the control's Tag is not a RepositoryItem or that item's Tag is not a
            // GridView.
            GridView gridview = ( GridView )( ( RepositoryItem )( ( TextEdit )sender ).Tag ).Tag;
            if( !gridview.IsEditing )
            {
                return;
            }
            DevExpress.XtraGrid.Columns.GridColumn column = gridview.FocusedColumn;
            // Lookups run only while the view is editing a focused column that allows edits and is
            // not read-only.
            if( !column.OptionsColumn.AllowEdit
                || column.OptionsColumn.ReadOnly
                )
            {
                return;
            }
            // The grid's data source is cast directly, so a non-SmartSource source throws. A
            // missing column, a non-lookup column, or no current row simply returns.
            SmartSource smart = ( SmartSource )gridview.GridControl.DataSource;
            SmartColumn smartColumn = smart.Columns[ column.FieldName ];
            if( smartColumn == null )
            {
                return;
            }
            if( !( smartColumn is LookupColumn ) )
            {
                return;
            }
            if( smart.CurrentRowView == null )
            {
                return;
            }

            BaseEdit edit = ( BaseEdit )sender;
            // Enter with an unchanged value does nothing, matching ButtonEditKeyDown.
            if( e.KeyCode == Keys.Return &&
                Object.Equals( smart.CurrentRowView[ smartColumn.FieldName ], edit.EditValue ) )
                return;
            // The selection form is forced on for this lookup, and the column's original setting
            // is restored in finally even when LookupNow throws.
            bool AlwayShowSelectForm = ( ( LookupColumn )smartColumn ).LookupProperties.AlwayShowSelectForm;
            try
            {
                ( ( LookupColumn )smartColumn ).LookupProperties.AlwayShowSelectForm = true;
                // The text is wrapped for a contains match, so "A12" becomes "%A12%" and a null
                // value becomes "%%". LookupNow's result is ignored, and the current row's value
                // is copied into the editor and grid cell either way.
                smart.LookupNow( ( LookupColumn )smartColumn, String.Format( "%{0}%", edit.EditValue ) );
                edit.EditValue = smart.CurrentRowView[ smartColumn.FieldName ];
                gridview.SetRowCellValue( gridview.FocusedRowHandle, column, smart.CurrentRowView[ smartColumn.FieldName ] );
                ( ( TextEdit )sender ).EditValue = smart.CurrentRowView[ smartColumn.FieldName ];

            }
            finally
            {
                ( ( LookupColumn )smartColumn ).LookupProperties.AlwayShowSelectForm = AlwayShowSelectForm;
            }
        }
        #endregion

        #region 字段
            /// <summary>
            /// Created lazily by Logger.
            /// </summary>
            private ILog logger;
        #endregion
        #region 属性
            /// <summary>
            /// 记录器
            /// </summary>
            protected ILog Logger
            {
                get
                {
                    // Double-checked lazy creation. The logger is named after the runtime type, so
                    // subclasses log under their own name.
                    if( logger == null )
                    {
                        lock( this )
                        {
                            if( logger == null )
                            {
                                logger = LogManager.GetLogger( GetType() );
                            }
                        }
                    }
                    return logger;
                }
            }
        #endregion
    }
}
