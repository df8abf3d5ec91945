/*
 * A read-only list of users from T_User, each joined to its ERP instance's number and name. The
 * base form's initialization hooks bind the data source to DbSelvirio, register the grid view as
 * master and set FName as the quick-search field. For client sessions the list is filtered to the
 * signed-in user's ERP account. New users come only from a selection dialog; each pick becomes a
 * row with a fresh key, and the rows are committed together.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Furious.Common;
using Furious.Authentication;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Furious.Data;
using Selvirio.Common;
using Selvirio.Business;
using System.Collections.Generic;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;

namespace Selvirio.UI
{
	public class UserManagerForm : DocumentBase
	{
		// Visual Studio 设计器所必需的
		private System.ComponentModel.IContainer components = null;
		private Furious.Data.SmartSource dsMaster = null;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxMasterError;
		private GridColumn colFUserName;
		private GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.Columns.GridColumn colFRowID;
		private DevExpress.XtraGrid.Columns.GridColumn colFInstanceID;
		private DevExpress.XtraGrid.Columns.GridColumn colFName;
		private Furious.Data.SmartColumn dsColumnFRowID;
		private Furious.Data.SmartColumn dsColumnFName;
		private Furious.Data.SmartColumn dsColumnFInstanceID;
        private SmartColumn dsColumnFAcctNumber;
        private SmartColumn dsColumnFAcctName;
        private GridColumn colFAcctNumber;
        private GridColumn colFAcctName;

        /// <summary>
        /// Administrator only when the passport's auth info is a DevAuthInfo; any other auth info
        /// counts as Client.
        /// </summary>
        protected Selvirio.Common.AppClientType AppType
        {
            get
            {
                if (!(((Passport)GlobalObject["Passport"]).AuthInfo is DevAuthInfo))
                {
                    return AppClientType.Client;
                }
                return AppClientType.Administrator;
            }
        }
        
        /// <summary> 
        /// 构造函数
        /// </summary>
		public UserManagerForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		protected override void OnInitialization()
		{
			base.OnInitialization();
            this.CanModify = false;
		}

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            // DbAccess and the client filter must be set before ReloadRecords, so the first load
            // already queries the right database with the right restriction.
            dsMaster.DbAccess = this.DbSelvirio;
            this.MasterSource = dsMaster;
            if (this.AppType == AppClientType.Client)
            {
                SelvirioAuthInfo AuthInfo = (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo;
                // Single quotes are doubled so the number stays inside the SQL literal, e.g. O'K
                // becomes O''K; a null number formats as t2.FNumber = ''.
                string accountNumber = AuthInfo.ErpAccountNumber == null ? null : AuthInfo.ErpAccountNumber.Replace("'", "''");
                // t2 is the T_ErpInstance alias in SourceScript, so a client sees only users of
                // its own account.
                dsMaster.SourceScript.WhereBase = string.Format("t2.FNumber = '{0}'", accountNumber);
            }
            dsMaster.ReloadRecords();
        }

		public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            RegisterQuickSearchFields(
                "FName"
                );
		}

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            this.MasterGridView = this.gridView2;
        }

        #region 工作区事件函数

        /// <summary>
        /// 增加操作按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnAppendAction(object sender, ActionEventArgs e)
        {
            // Rows are built from whatever Form.Results holds after the dialog closes; an empty
            // result adds nothing.
            using (UserSelectForm Form = new UserSelectForm())
            {
                Form.ShowDialog();
                foreach (IgnoreCaseHashtable htbValue in Form.Results)
                {
                    DataRowView drvRecord = dsMaster.AddNew();
                    // FRowID is the source's primary column, so every added row gets a new Guid
                    // key.
                    drvRecord["FRowID"] = Guid.NewGuid();
                    drvRecord["FName"] = htbValue["FName"];
                    drvRecord["FInstanceID"] = htbValue["FInstanceID"];
                    // The account fields come from the joined table, so they are copied from the
                    // selection to show at once without a reload.
                    drvRecord["FAcctNumber"] = htbValue["FAcctNumber"];
                    drvRecord["FAcctName"] = htbValue["FAcctName"];
                    // Ends the edit on this row before the next AddNew starts another.
                    drvRecord.EndEdit();
                }
                // SmartSource.AcceptChanges commits the new rows to T_User at once.
                dsMaster.AcceptChanges();
            }
        }

        #endregion

        #region 清理所有正在使用的资源
		/// <summary>
		/// components owns dxMasterError, so disposing it releases the error provider.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        #endregion

        #region 设计器生成的代码

		/// <summary>
		/// Each SmartColumn's FullName ties a result field to its table column, e.g. FAcctNumber
		/// reads t2.FNumber.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFName = new Furious.Data.SmartColumn();
            this.dsColumnFInstanceID = new Furious.Data.SmartColumn();
            this.dsColumnFAcctNumber = new Furious.Data.SmartColumn();
            this.dsColumnFAcctName = new Furious.Data.SmartColumn();
            this.colFUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxMasterError = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFInstanceID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFAcctNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFAcctName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TabControl.BeginInit();
            this.TabControl.SuspendLayout();
            this.plTop.BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            this.plCard.BeginInit();
            this.plGrid.BeginInit();
            this.plGrid.SuspendLayout();
            this.dsMaster.BeginInit();
            this.dxMasterError.BeginInit();
            this.gridControl2.BeginInit();
            this.gridView2.BeginInit();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.TabIndex = 0;
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageCard.PageEnabled = false;
            this.tabPageCard.PageVisible = false;
            // 
            // plCard
            // 
            this.plCard.Enabled = false;
            // 
            // plGrid
            // 
            this.plGrid.Controls.Add(this.gridControl2);
            // 
            // dsMaster
            // 
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFName,
            this.dsColumnFInstanceID,
            this.dsColumnFAcctNumber,
            this.dsColumnFAcctName});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT t1.FRowID,\r\n       t1.FName,\r\n       t1.FInstanceID,\r\n       t2.FNumber As FAcctNumber,\r\n    " +
                    "   t2.FName As FAcctName\r\n  FROM T_User t1 LEFT JOIN T_ErpInstance t2 ON t2.FRowID" +
                    " = t1.FInstanceID", "", null);
            this.dsMaster.TableCaption = "用户表";
            this.dsMaster.TableName = "T_User";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "t1.FRowID";
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.FieldAlias = null;
            this.dsColumnFName.FieldCaption = "用户名称";
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "t1.FName";
            // 
            // dsColumnFInstanceID
            // 
            this.dsColumnFInstanceID.FieldAlias = null;
            this.dsColumnFInstanceID.FieldName = "FInstanceID";
            this.dsColumnFInstanceID.FullName = "t1.FInstanceID";
            // 
            // dsColumnFAcctNumber
            // 
            this.dsColumnFAcctNumber.FieldAlias = "FAcctNumber";
            this.dsColumnFAcctNumber.FieldCaption = "所属帐套编码";
            this.dsColumnFAcctNumber.FieldName = "FAcctNumber";
            this.dsColumnFAcctNumber.FullName = "t2.FNumber";
            // 
            // dsColumnFAcctName
            // 
            this.dsColumnFAcctName.FieldAlias = "FAcctName";
            this.dsColumnFAcctName.FieldCaption = "所属帐套名称";
            this.dsColumnFAcctName.FieldName = "FAcctName";
            this.dsColumnFAcctName.FullName = "t2.FName";
            // 
            // colFUserName
            // 
            this.colFUserName.FieldName = "FUserName";
            this.colFUserName.Name = "colFUserName";
            this.colFUserName.OptionsColumn.ReadOnly = true;
            this.colFUserName.Visible = true;
            this.colFUserName.VisibleIndex = 0;
            // 
            // dxMasterError
            // 
            this.dxMasterError.ContainerControl = this;
            this.dxMasterError.DataSource = this.dsMaster;
            // 
            // gridControl2
            // 
            this.gridControl2.DataSource = this.dsMaster;
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.Location = new System.Drawing.Point(0, 0);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(713, 397);
            this.gridControl2.TabIndex = 1;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID,
            this.colFInstanceID,
            this.colFName,
            this.colFAcctNumber,
            this.colFAcctName});
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID
            // 
            this.colFRowID.FieldName = "FRowID";
            this.colFRowID.Name = "colFRowID";
            this.colFRowID.OptionsColumn.ReadOnly = true;
            // 
            // colFInstanceID
            // 
            this.colFInstanceID.FieldName = "FInstanceID";
            this.colFInstanceID.Name = "colFInstanceID";
            this.colFInstanceID.OptionsColumn.ReadOnly = true;
            // 
            // colFName
            // 
            this.colFName.FieldName = "FName";
            this.colFName.Name = "colFName";
            this.colFName.OptionsColumn.ReadOnly = true;
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 0;
            // 
            // colFAcctNumber
            // 
            this.colFAcctNumber.FieldName = "FAcctNumber";
            this.colFAcctNumber.Name = "colFAcctNumber";
            this.colFAcctNumber.Visible = true;
            this.colFAcctNumber.VisibleIndex = 1;
            // 
            // colFAcctName
            // 
            this.colFAcctName.FieldName = "FAcctName";
            this.colFAcctName.Name = "colFAcctName";
            this.colFAcctName.Visible = true;
            this.colFAcctName.VisibleIndex = 2;
            // 
            // UserManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "UserManagerForm";
            this.Text = "UserManagerForm";
            this.TabControl.EndInit();
            this.TabControl.ResumeLayout(false);
            this.plTop.EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            this.plCard.EndInit();
            this.plGrid.EndInit();
            this.plGrid.ResumeLayout(false);
            this.dsMaster.EndInit();
            this.dxMasterError.EndInit();
            this.gridControl2.EndInit();
            this.gridView2.EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
