/*
 * Shows stock places alongside their stocks in a grid, built on the DocumentBase document
 * framework. The designer code builds a SmartSource whose columns map aliases to t1 and t2 fields,
 * keyed on FSPID and loaded by a script read from resources. The override hooks then hand that
 * source and gridView1 to the base class as its master source and view. Paging, record navigation,
 * append, modify and delete are turned off, and quick search covers four name and number fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using Furious.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Selvirio.Business;
using Selvirio.UI;

namespace Selvirio.UI.Functionals
{
	/// <summary>
	/// StockPlaceForm 的摘要说明。
	/// </summary>
	public class StockPlaceForm : Selvirio.UI.DocumentBase
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Master data source; its PrimaryColumns hold only dsColumnFSPID.
		/// </summary>
		private Furious.Data.SmartSource StockPlaceEntity;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private SmartColumn dsColumnstockPlaceName;
        private SmartColumn dsColumnstockPlaceNumber;
        /// <summary>
        /// Key column with no alias; its grid column colFSPID is never made visible.
        /// </summary>
        private SmartColumn dsColumnFSPID;
        private SmartColumn dsColumnstockName;
        private SmartColumn dsColumnstockNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colstockPlaceName;
        private DevExpress.XtraGrid.Columns.GridColumn colstockPlaceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFSPID;
        private DevExpress.XtraGrid.Columns.GridColumn colstockName;
        private DevExpress.XtraGrid.Columns.GridColumn colstockNumber;
        /// <summary>
        /// Has no FullName, unlike the other columns, and is shown through
        /// repositoryItemCheckEdit1, which treats 1 as checked and 0 as unchecked.
        /// </summary>
        private SmartColumn dsColumnstockPlaceFSPGroup;
        /// <summary>
        /// Carries a caption but has no grid column in gridView1.
        /// </summary>
        private SmartColumn dsColumnFIsStockMgr;
        private DevExpress.XtraGrid.Columns.GridColumn colstockPlaceFSPGroup;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;


		public StockPlaceForm()
		{
			// Windows 窗体设计器支持所必需的
			InitializeComponent();
		}

        /// <summary>
		/// 初始化数据源, 派生此类的目的只是重新定义数据源的算法
		/// </summary>
		protected override void OnInitializationDataSources() {
			base.OnInitializationDataSources();
            base.MasterSource = StockPlaceEntity;
            // The connection is set before InitializationSchema, and CurrentTable is only touched
            // after the schema exists.
            StockPlaceEntity.DbAccess = this.DbInstance;
			this.StockPlaceEntity.InitializationSchema();
            // Clearing the table's constraints drops unique and key checks, so rows that repeat a
            // key value load without a ConstraintException.
            this.StockPlaceEntity.CurrentTable.Constraints.Clear();
		}

        /// <summary>
		/// 初始化表格, 派生此类的目的只是重新定义表格的算法
		/// </summary>
        protected override void OnInitializationDataGrids(){
            base.OnInitializationDataGrids();
            base.MasterGridView = gridView1;
            // Re-binds the grid to the source once its schema has been initialized.
            gridControl1.DataSource = this.StockPlaceEntity;
        }


        #region 重写操作定义
        /// <summary>
        /// Returning false disables these actions; any other key falls back to the base rule.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo) {
            switch (actionInfo.Key) {
                case "PageChange":
                case "First":
                case "Previous":
                case "Next":
                case "Last":
                case "Append":
                case "Modify":
                case "Delete":
                    return false;
                default:
                    return base.OnCanUseAction(actionInfo);
            }
        }
        #endregion

        #region 查询字段注册
        public override void OnInitializationRegisterSearchFields() {
            base.OnInitializationRegisterSearchFields();
            RegisterQuickSearchFields(new string[] { "stockPlaceName", "stockPlaceNumber", "stockName", "stockNumber" });
        }
        #endregion

        #region 响应鼠标双击
        /// <summary>
        /// Left empty without calling the base method, so double-clicking the form raises no
        /// DoubleClick event.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e) {
        }
        #endregion


		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码


        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StockPlaceForm));
            this.StockPlaceEntity = new Furious.Data.SmartSource();
            this.dsColumnstockPlaceName = new Furious.Data.SmartColumn();
            this.dsColumnstockPlaceNumber = new Furious.Data.SmartColumn();
            this.dsColumnFSPID = new Furious.Data.SmartColumn();
            this.dsColumnstockPlaceFSPGroup = new Furious.Data.SmartColumn();
            this.dsColumnFIsStockMgr = new Furious.Data.SmartColumn();
            this.dsColumnstockName = new Furious.Data.SmartColumn();
            this.dsColumnstockNumber = new Furious.Data.SmartColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colstockPlaceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colstockPlaceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSPID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colstockName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colstockNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colstockPlaceFSPGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StockPlaceEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridControl1);
            // 
            // StockPlaceEntity
            // 
            this.StockPlaceEntity.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnstockPlaceName,
            this.dsColumnstockPlaceNumber,
            this.dsColumnFSPID,
            this.dsColumnstockPlaceFSPGroup,
            this.dsColumnFIsStockMgr,
            this.dsColumnstockName,
            this.dsColumnstockNumber});
            this.StockPlaceEntity.Key = "EmpEntity";
            this.StockPlaceEntity.OwnerControl = null;
            this.StockPlaceEntity.ParentSource = null;
            this.StockPlaceEntity.PrimaryColumns.Add(this.dsColumnFSPID);
            this.StockPlaceEntity.SourceScript = new Furious.Data.SqlScript(resources.GetString("StockPlaceEntity.SourceScript"), null, "");
            this.StockPlaceEntity.TableCaption = null;
            this.StockPlaceEntity.TableName = "t_StockPlace";
            // 
            // dsColumnstockPlaceName
            // 
            this.dsColumnstockPlaceName.FieldAlias = "stockPlaceName";
            this.dsColumnstockPlaceName.FieldCaption = "仓位名称";
            this.dsColumnstockPlaceName.FieldName = "stockPlaceName";
            this.dsColumnstockPlaceName.FullName = "t1.FName";
            this.dsColumnstockPlaceName.ReadOnly = true;
            // 
            // dsColumnstockPlaceNumber
            // 
            this.dsColumnstockPlaceNumber.FieldAlias = "stockPlaceNumber";
            this.dsColumnstockPlaceNumber.FieldCaption = "仓位编码";
            this.dsColumnstockPlaceNumber.FieldName = "stockPlaceNumber";
            this.dsColumnstockPlaceNumber.FullName = "t1.FNumber";
            this.dsColumnstockPlaceNumber.ReadOnly = true;
            // 
            // dsColumnFSPID
            // 
            this.dsColumnFSPID.FieldAlias = null;
            this.dsColumnFSPID.FieldName = "FSPID";
            this.dsColumnFSPID.FullName = "t1.FSPID";
            // 
            // dsColumnstockPlaceFSPGroup
            // 
            this.dsColumnstockPlaceFSPGroup.FieldAlias = "stockPlaceFSPGroup";
            this.dsColumnstockPlaceFSPGroup.FieldName = "stockPlaceFSPGroup";
            // 
            // dsColumnFIsStockMgr
            // 
            this.dsColumnFIsStockMgr.FieldAlias = "FIsStockMgr";
            this.dsColumnFIsStockMgr.FieldCaption = "启用仓位管理";
            this.dsColumnFIsStockMgr.FieldName = "FIsStockMgr";
            this.dsColumnFIsStockMgr.FullName = "t2.FIsStockMgr";
            // 
            // dsColumnstockName
            // 
            this.dsColumnstockName.FieldAlias = "stockName";
            this.dsColumnstockName.FieldCaption = "仓库名称";
            this.dsColumnstockName.FieldName = "stockName";
            this.dsColumnstockName.FullName = "t2.FName";
            this.dsColumnstockName.ReadOnly = true;
            // 
            // dsColumnstockNumber
            // 
            this.dsColumnstockNumber.FieldAlias = "stockNumber";
            this.dsColumnstockNumber.FieldCaption = "仓库编码";
            this.dsColumnstockNumber.FieldName = "stockNumber";
            this.dsColumnstockNumber.FullName = "t2.FNumber";
            this.dsColumnstockNumber.ReadOnly = true;
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.StockPlaceEntity;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridControl1.Size = new System.Drawing.Size(713, 397);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colstockPlaceName,
            this.colstockPlaceNumber,
            this.colFSPID,
            this.colstockName,
            this.colstockNumber,
            this.colstockPlaceFSPGroup});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // colstockPlaceName
            // 
            this.colstockPlaceName.FieldName = "stockPlaceName";
            this.colstockPlaceName.Name = "colstockPlaceName";
            this.colstockPlaceName.OptionsColumn.ReadOnly = true;
            this.colstockPlaceName.Visible = true;
            this.colstockPlaceName.VisibleIndex = 0;
            // 
            // colstockPlaceNumber
            // 
            this.colstockPlaceNumber.FieldName = "stockPlaceNumber";
            this.colstockPlaceNumber.Name = "colstockPlaceNumber";
            this.colstockPlaceNumber.OptionsColumn.ReadOnly = true;
            this.colstockPlaceNumber.Visible = true;
            this.colstockPlaceNumber.VisibleIndex = 1;
            // 
            // colFSPID
            // 
            this.colFSPID.FieldName = "FSPID";
            this.colFSPID.Name = "colFSPID";
            this.colFSPID.OptionsColumn.ReadOnly = true;
            // 
            // colstockName
            // 
            this.colstockName.FieldName = "stockName";
            this.colstockName.Name = "colstockName";
            this.colstockName.OptionsColumn.ReadOnly = true;
            this.colstockName.Visible = true;
            this.colstockName.VisibleIndex = 2;
            // 
            // colstockNumber
            // 
            this.colstockNumber.FieldName = "stockNumber";
            this.colstockNumber.Name = "colstockNumber";
            this.colstockNumber.OptionsColumn.ReadOnly = true;
            this.colstockNumber.Visible = true;
            this.colstockNumber.VisibleIndex = 3;
            // 
            // colstockPlaceFSPGroup
            // 
            this.colstockPlaceFSPGroup.Caption = "启用仓位管理";
            this.colstockPlaceFSPGroup.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colstockPlaceFSPGroup.FieldName = "stockPlaceFSPGroup";
            this.colstockPlaceFSPGroup.Name = "colstockPlaceFSPGroup";
            this.colstockPlaceFSPGroup.Visible = true;
            this.colstockPlaceFSPGroup.VisibleIndex = 4;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            this.repositoryItemCheckEdit1.PictureChecked = global::Selvirio.UI.Functionals.Properties.Resources.Simg_Select_OK;
            this.repositoryItemCheckEdit1.PictureGrayed = global::Selvirio.UI.Functionals.Properties.Resources.Simg_Select_OK;
            this.repositoryItemCheckEdit1.PictureUnchecked = global::Selvirio.UI.Functionals.Properties.Resources.Simg_Select_Cancel;
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // StockPlaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "StockPlaceForm";
            this.Text = "StockPlaceForm";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StockPlaceEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
