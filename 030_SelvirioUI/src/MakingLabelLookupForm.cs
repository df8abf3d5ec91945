/*
 * Shows a modal lookup dialog. The user enters a keyword, and the search passes it to a query
 * delegate together with the operation domain, function key, lookup name, current record and a row
 * limit. Results appear in a grid through a BindingSource over a DataView of one retained table.
 * On load, grid columns are built from the editor item's lookup entries, with captions taken from
 * the function setting's column info in the current language. The Confirm button, Enter in the
 * grid or a double-click on a row sets DialogResult to OK, and the caller then reads the chosen
 * row through GetLookupResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LabelCloud.Business;
using LabelCloud.Business.LabelServices;
using Selvirio;
using Selvirio.Business;
using Selvirio.Common;

namespace Selvirio.UI
{
    public class MakingLabelLookupForm : SelvirioForm
    {
        #region Fields

        /// <summary>
        /// Holds the table returned by the first search. Later searches refill this same table, so
        /// the grid binding and its PositionChanged handler are created only once.
        /// </summary>
        private DataTable currTable;
        /// <summary>
        /// Counts how often the grid sits on row 0 during Up presses and position changes. In the
        /// grid's KeyUp, Up moves focus to the keyword box once this exceeds 1.
        /// </summary>
        private int isTopTimes;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Set once by the constructor and passed as the first argument of every query.
        /// </summary>
        protected string OpDomainNum { get; private set; }

        /// <summary>
        /// Read from the local user settings on each access and passed as the last query argument,
        /// the row limit.
        /// </summary>
        protected int MaxRecordCount
        {
            get {
                return ConstantsClient.GetLocalUserSetting().GetValue<int>( "DefaultRecourdCount" );
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns null before any search or when no row is current. Otherwise it converts the
        /// current row to a hashtable, and is meant to be read after the dialog closes with OK.
        /// </summary>
        public Selvirio.Common.IgnoreCaseHashtable GetLookupResult()
        {
            if( gridControl1.DataSource == null )
                return null;
            
            // The data source is always the BindingSource created in btnSearch_Click, so the cast
            // holds once DataSource is non-null.
            DataRowView source = ( gridControl1.DataSource as System.Windows.Forms.BindingSource ).Current as DataRowView;
            if( source == null )
                return null;
            
            return Selvirio.Common.Global.ConvertRecord( source.Row );
        }

        #endregion Methods
        
        #region Fields

        private readonly System.ComponentModel.IContainer components = null;
        private readonly string _funcKey;
        /// <summary>
        /// Arguments in order are domain, function key, lookup name, keyword, current record and
        /// maximum row count, and it returns the result table.
        /// </summary>
        private readonly Func<string, string, string, string, Selvirio.Common.IgnoreCaseHashtable, int, DataTable> _queryLookup;
        private readonly Selvirio.Common.IgnoreCaseHashtable funcSetting;
        private readonly Selvirio.Common.IgnoreCaseHashtable _editorItem;
        private readonly DataRowView _currRecords;
        private SimpleButton btnSearch;
        private TextEdit txtKeyword;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private LabelControl labelControl1;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;
        
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Passes the controller's GetQueryLookup as a method group, so each search calls the
        /// controller directly.
        /// </summary>
        public MakingLabelLookupForm( string opDomain, string funcKey, IMakingLabelController printLabelController, Selvirio.Common.IgnoreCaseHashtable funcSetting,
                                    Selvirio.Common.IgnoreCaseHashtable editorItem, DataRowView currRecords )
            : this( opDomain, funcKey, printLabelController.GetQueryLookup, funcSetting, editorItem, currRecords )
        {
        }

        /// <summary>
        /// Takes the controller's GetQueryLookup alone, so the older IPrintLabelController's screens
        /// (LabelDocumentLookupForm) share this form.
        /// </summary>
        protected MakingLabelLookupForm( string opDomain, string funcKey, Func<string, string, string, string, Selvirio.Common.IgnoreCaseHashtable, int, DataTable> queryLookup,
                                    Selvirio.Common.IgnoreCaseHashtable funcSetting, Selvirio.Common.IgnoreCaseHashtable editorItem, DataRowView currRecords )
        {
            this.OpDomainNum = opDomain;
            this._funcKey = funcKey;
            this._queryLookup = queryLookup;
            this.funcSetting = funcSetting;
            this._editorItem = editorItem;
            this._currRecords = currRecords;
            
            // The handlers below refer to controls created here, so this call has to run first.
            InitializeComponent();

            #region Event Handlers

            this.Load += LookupForm_Load;
            btnSearch.Click += btnSearch_Click;
            txtKeyword.KeyUp += txtKeyword_KeyUp;
            // While the keyword box has focus, the form has no AcceptButton. Enter then reaches
            // txtKeyword_KeyUp and runs a search instead of closing the dialog, and Leave restores
            // the Confirm button.
            txtKeyword.Enter += ( sender, e ) => {
                this.AcceptButton = null;
            };
            txtKeyword.Leave += ( sender, e ) => {
                this.AcceptButton = btnConfirm;
            };
            gridView1.KeyUp += gridView1_KeyUp;
            btnConfirm.Click += btnConfirm_Click;
            btnCancel.Click += ( sender, e ) => {
                this.DialogResult = DialogResult.Cancel;
            };
            
            #endregion Event Handlers
        }
        
        #endregion Constructors

        #region Event Handling Methods

        /// <summary>
        /// Closes with OK only when the binding has a current row. Otherwise the click does nothing
        /// and the dialog stays open.
        /// </summary>
        private void btnConfirm_Click( object sender, EventArgs e )
        {
            if( gridControl1.DataSource == null )
                return;
            
            if( ! ( ( gridControl1.DataSource as System.Windows.Forms.BindingSource ).Current is DataRowView ) )
                return;

            this.DialogResult = DialogResult.OK;
        }

        private void gridView1_KeyUp( object sender, KeyEventArgs e )
        {
            if( e.KeyCode == Keys.Return ) {
                if( gridControl1.DataSource == null )
                    return;
                
                if( ! ( ( gridControl1.DataSource as BindingSource ).Current is DataRowView ) )
                    return;

                this.DialogResult = DialogResult.OK;
                e.Handled = true;
            } else if( e.KeyCode == Keys.Up ) {
                if( gridControl1.DataSource == null )
                    return;

                // The counter is set to 2 when Down brings focus from the keyword box, so an
                // immediate Up goes straight back. It is reset to 0 whenever the binding moves off
                // row 0, so a return from lower rows takes more Up presses at the top.
                if( isTopTimes > 1 ) {
                    txtKeyword.Focus();
                }
                
                if( ( gridControl1.DataSource as BindingSource ).Position == 0 ) {
                    isTopTimes++;
                }
                
                e.Handled = true;
            }
        }

        private void txtKeyword_KeyUp( object sender, KeyEventArgs e )
        {
            if( e.KeyCode == Keys.Return ) {
                btnSearch_Click( sender, e );
                e.Handled = true;
            } else if( e.KeyCode == Keys.Down ) {
                // Jumps into the result grid and preloads the counter so that one Up press returns
                // here.
                gridView1.Focus();
                
                isTopTimes = 2;
                e.Handled = true;
            }
        }

        private void btnSearch_Click( object sender, EventArgs e )
        {
            try
            {
                // If building the arguments or running the query throws, the exception is caught
                // below and its message is shown in an error box.
                DataTable sourceTable = _queryLookup( this.OpDomainNum, _funcKey, _editorItem.GetValue<Selvirio.Common.IgnoreCaseHashtable>( "lookup" ).GetString( "name" ), txtKeyword.EditValue.ToString(), Selvirio.Common.Global.ConvertRecord( this._currRecords.Row ), this.MaxRecordCount);

                // On the first search, binds a new BindingSource over a DataView of the result.
                // Later searches reuse the same table.
                if( currTable == null ) {
                    currTable = sourceTable;
                    gridControl1.DataSource = new BindingSource() {
                        DataSource = new DataView( currTable ),
                    };
                    
                    ( gridControl1.DataSource as BindingSource ).PositionChanged += ( sender1, e1 ) => {
                        // Landing on row 0 raises the counter, and any other row resets it to 0.
                        if( ( gridControl1.DataSource as BindingSource ).Position == 0 ) {
                            isTopTimes++;
                        } else {
                            isTopTimes = 0;
                        }
                    };
                } else {
                    // Clearing and merging into the existing table keeps the bound view and grid
                    // columns in place. AcceptChanges then marks the merged rows as unchanged.
                    currTable.Rows.Clear();

                    currTable.Merge( sourceTable );
                    currTable.AcceptChanges();
                }
            }
            catch( Exception ex )
            {
                LtMessageBox.MessageError( ex.Message );
            }
        }

        private void LookupForm_Load( object sender, EventArgs e )
        {
            // Starts the keyword as an empty string so that EditValue.ToString() in the search has
            // a value.
            txtKeyword.EditValue = string.Empty;
            
            gridView1.Columns.Clear();
            foreach( Selvirio.Common.IgnoreCaseHashtable col in _editorItem.GetValueByPath<IList<Selvirio.Common.IgnoreCaseHashtable>>( "lookup.item" ) ) {
                // Only entries whose isShow is "true", in any letter case, become columns.
                if( ! "true".Equals( col.GetString( "isShow" ), StringComparison.OrdinalIgnoreCase ) ) {
                    continue;
                }

                string colCaption = col.GetString( "refLookupColumn" );
                // Builds the path from lookup.refSource; for example, refSource "X" gives
                // "dataSource.lookupSource.columnInfo.X.columns". A matching name supplies the
                // caption under the current language code, and when nothing matches, the caption
                // stays the field name.
                foreach( IgnoreCaseHashtable column in funcSetting.GetValueByPath<IList<Selvirio.Common.IgnoreCaseHashtable>>( string.Format( "dataSource.lookupSource.columnInfo.{0}.columns", _editorItem.GetValueByPath<string>( "lookup.refSource" ) ) ) ) {
                    if( object.Equals( column.GetString( "name" ), colCaption ) ) {
                        colCaption = column.GetString( Selvirio.Common.Global.CurrentLangCode );
                    }
                }
                
                GridColumn gridCol = new GridColumn() {
                    FieldName = col.GetString( "refLookupColumn" ),
                    Caption = colCaption,
                };
                
                gridCol.OptionsColumn.AllowEdit = false;
                gridCol.OptionsColumn.ReadOnly = true;
                gridCol.Visible = true;
                // Every column gets a fixed width of 60, since auto column width is turned off in
                // InitializeComponent.
                gridCol.Width = 60;
                gridView1.Columns.Add( gridCol );
            }
        }

        private void gridView1_RowClick( object sender, RowClickEventArgs e )
        {
            // Only a left double-click counts. The hit test then confirms only when the click
            // lands on a row rather than a header or empty area.
            if( e.Clicks < 2 || e.Button != System.Windows.Forms.MouseButtons.Left ) {
                return;
            }

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridView1.CalcHitInfo( e.Location );
            if( hitInfo.InRow ) {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
        
        #endregion Event Handling Methods

        #region Methods

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #region Component Designer generated code

        /// <summary>
        /// Lays out the controls and wires RowClick here rather than in the constructor. It also
        /// sets Confirm and Cancel as the form's Accept and Cancel buttons, so Enter and Escape
        /// work when the keyword box is not focused.
        /// </summary>
        private void InitializeComponent()
        {
            btnSearch = new SimpleButton();
            txtKeyword = new TextEdit();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            labelControl1 = new LabelControl();
            btnConfirm = new SimpleButton();
            btnCancel = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)( txtKeyword.Properties )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( gridControl1 )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( gridView1 )).BeginInit();
            SuspendLayout();
            //
            // btnSearch
            //
            btnSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            btnSearch.Location = new System.Drawing.Point( 552, 12 );
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size( 60, 24 );
            btnSearch.TabIndex = 1;
            btnSearch.Text = "查询";
            //
            // txtKeyword
            //
            txtKeyword.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            txtKeyword.Location = new System.Drawing.Point( 82, 14 );
            txtKeyword.Name = "txtKeyword";
            txtKeyword.Size = new System.Drawing.Size( 464, 22 );
            txtKeyword.TabIndex = 0;
            //
            // gridControl1
            //
            gridControl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            gridControl1.Location = new System.Drawing.Point( 12, 42 );
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size( 600, 358 );
            gridControl1.TabIndex = 1;
            gridControl1.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 } );
            //
            // gridView1
            //
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.RowClick += gridView1_RowClick;
            //
            // labelControl1
            //
            labelControl1.Location = new System.Drawing.Point( 29, 17 );
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size( 36, 14 );
            labelControl1.TabIndex = 2;
            labelControl1.Text = "关键字";
            //
            // btnConfirm
            //
            btnConfirm.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            btnConfirm.Location = new System.Drawing.Point( 446, 406 );
            btnConfirm.Name = "btnConfirm";
            btnConfirm.Size = new System.Drawing.Size( 80, 24 );
            btnConfirm.TabIndex = 3;
            btnConfirm.Text = "确定";
            //
            // btnCancel
            //
            btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point( 532, 406 );
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size( 80, 24 );
            btnCancel.TabIndex = 4;
            btnCancel.Text = "取消";
            //
            // LabelDocumentLookupForm
            //
            Appearance.Font = new System.Drawing.Font( "Microsoft YaHei UI", 9F );
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AcceptButton = btnConfirm;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size( 624, 442 );
            Controls.Add( btnCancel );
            Controls.Add( btnConfirm );
            Controls.Add( labelControl1 );
            Controls.Add( btnSearch );
            Controls.Add( gridControl1 );
            Controls.Add( txtKeyword );
            Name = "LabelDocumentLookupForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "选择数据";
            ((System.ComponentModel.ISupportInitialize)( txtKeyword.Properties )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( gridControl1 )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( gridView1 )).EndInit();
            ResumeLayout( false );
            PerformLayout();
        }
        
        #endregion Component Designer generated code
        
        #endregion Methods
    }
}
