/*
 * Shows the current domain's supplier partnerships in a read-only DevExpress grid and lets the
 * user search, refresh, freeze or unfreeze a partnership, view a partner, send or view requests
 * and export the list to Excel. The constructor builds the controls and wires the search box.
 * OnInitialization then sets up the image column, replaces the action groups, registers one
 * handler per action key and loads the first list. Every load path assigns a DataTable from
 * PartnerService.GetMySuppliers to the shared suppliersBingSource and calls
 * FunctionalContainer.BuildCurrentUI. OnCanUseAction enables Freezing or UnFreezing from the
 * current row's FIsFreezing value.
 */
using DevExpress.XtraGrid.Views.Grid;
using Selvirio;
using Selvirio.Business;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using ActionHandler = Selvirio.Common.ActionHandler;

namespace Selvirio.UI
{
	public class MySuppliersControl : MdiChildControl
	{
		/// <summary>
		/// Filled on the first read of CurrPassport and reused afterwards.
		/// </summary>
		private Selvirio.Authentication.Passport _currentPassport;
		/// <summary>
		/// Filled on the first read of CurrentDomainNumber; a null value means it has not been read
		/// yet.
		/// </summary>
		private string _currentDomainNumber;
		private IContainer components;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit txtKeyword;
		private DevExpress.XtraEditors.SimpleButton btnSearch;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraGrid.GridControl gcMySuppliers;
		private DevExpress.XtraGrid.Views.Grid.GridView gvMySuppliers;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		/// <summary>
		/// Draws the FIsCharts column as an image: OnInitialization maps true to image 0 and false
		/// to image 1.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ccbFIsCharts;

		/// <summary>
		/// Shared by the grid and every handler that reloads or reads the current row; it stays
		/// null until OnInitializeData runs.
		/// </summary>
		public BindingSource suppliersBingSource
		{
			get;
			set;
		}

		public IPartnerShip PartnerService
		{
			get
			{
				// Resolved from the Unity container under the name "ServerObj" on every access;
				// the result is not cached.
				return SelvirioControl.GlobalObject.Container.Resolve<IPartnerShip>("ServerObj", new ResolverOverride[0]);
			}
		}

		protected Selvirio.Authentication.Passport CurrPassport
		{
			get
			{
				// Reads Global.Instance["Passport"] only when nothing is cached, so a null stored
				// value is read again on the next access.
				if (this._currentPassport != null)
				{
					return this._currentPassport;
				}
				this._currentPassport = (Selvirio.Authentication.Passport)Selvirio.Common.Global.Instance["Passport"];
				return this._currentPassport;
			}
		}

		public string CurrentDomainNumber
		{
			get
			{
				if (this._currentDomainNumber != null)
				{
					return this._currentDomainNumber;
				}
				// If CurrPassport is null, the Properties access throws a NullReferenceException.
				this._currentDomainNumber = this.CurrPassport.Properties["DomainNumber"].ToString();
				return this._currentDomainNumber;
			}
		}

		public MySuppliersControl()
		{
			// InitializeComponent must run first, because OnInitializeUiEvent subscribes to
			// txtKeyword and btnSearch, which it creates.
			this.InitializeComponent();
			this.OnInitializeUiEvent();
		}

		protected override void OnInitialization()
		{
			base.OnInitialization();
			// Both items have an empty caption, so the column shows only the icon: a row with
			// FIsCharts true shows image 0 and false shows image 1.
			this.ccbFIsCharts.SmallImages = this.imageCollection1;
			this.ccbFIsCharts.LargeImages = this.imageCollection1;
			this.ccbFIsCharts.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", true, 0));
			this.ccbFIsCharts.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", false, 1));
			// Order matters: the action groups are cleared and rebuilt, handlers are registered
			// for the same keys, and only then is data loaded.
			this.OnInitializationActionGroups(base.CurrentFunctionalInfo.ActionGroups);
			this.OnInitializationActionHandle();
			this.OnInitializeData();
		}

		private void OnInitializeData()
		{
			try
			{
				// The binding source is set up before the load, so a failure here leaves it empty
				// rather than null, and the refresh and search handlers can fill it later.
				this.suppliersBingSource = new BindingSource();
				this.gcMySuppliers.DataSource = this.suppliersBingSource;
				// Rebuilds the container UI each time the current row moves, so that
				// OnCanUseAction is asked again for the newly current row.
				this.suppliersBingSource.PositionChanged += delegate(object sender, EventArgs e)
				{
					FunctionalContainer.BuildCurrentUI();
				};
				// OnInitializeUiEvent has already applied this style from the constructor; it is
				// applied again here.
				GridViewHelper.SetStyleByGlobal(this.gvMySuppliers);
				this.gvMySuppliers.RowClick += new RowClickEventHandler(this.gvMySuppliers_RowClick);
				// Uses the same arguments as OnRefresh; btnSearch_Click passes the typed keyword
				// in place of the empty string.
				DataTable table = this.PartnerService.GetMySuppliers(true, "");
				this.suppliersBingSource.DataSource = table;
			}
			catch (Selvirio.Common.SelvirioException ex)
			{
				// Only SelvirioException messages reach the user; any other failure is logged and
				// no message is shown.
				LtMessageBox.MessageError(ex.Message, new object[0]);
			}
			catch (Exception error)
			{
				base.Logger.Error(error);
			}
		}

		private void gvMySuppliers_RowClick(object sender, RowClickEventArgs e)
		{
			// Reacts only to a left-button double click.
			if (e.Button != MouseButtons.Left || e.Clicks < 2)
			{
				return;
			}
			// Ignores clicks that do not land on a data row, such as clicks on a column header or
			// on empty grid space.
			if (!this.gvMySuppliers.CalcHitInfo(e.Location).InRow)
			{
				return;
			}
			// The null argument is fine, because OnViewContact reads only the binding source's
			// current row.
			this.OnViewContact(sender, null);
		}

		private void OnInitializationActionHandle()
		{
			// Each key here must match a key passed to AppendActionInfo in
			// OnInitializationActionGroups.
			base.RegisterActionHandler("Refresh", new ActionHandler(this.OnRefresh));
			base.RegisterActionHandler("SendRequest", new ActionHandler(this.OnSendRequest));
			base.RegisterActionHandler("ViewRequest", new ActionHandler(this.OnViewRequest));
			base.RegisterActionHandler("ViewContact", new ActionHandler(this.OnViewContact));
			base.RegisterActionHandler("Freezing", new ActionHandler(this.OnFreezing));
			base.RegisterActionHandler("UnFreezing", new ActionHandler(this.OnUnFreezing));
			base.RegisterActionHandler("Export", new ActionHandler(this.OnExport));
			base.RegisterActionHandler("Help", delegate(object sender, ActionEventArgs e)
			{
				LtMessageBox.OnlineHelp("CooperationApp_AppSetting#CooperationApp_MySupplier");
			});
		}

		private void OnExport(object sender, ActionEventArgs e)
		{
			// Reads the rows through the grid's DataSource instead of the field, and treats a
			// missing or non-DataTable source like an empty list.
			BindingSource bindingSource = this.gcMySuppliers.DataSource as BindingSource;
			DataTable dataTable = (bindingSource != null) ? (bindingSource.DataSource as DataTable) : null;
			if (dataTable == null || dataTable.Rows.Count == 0)
			{
				LtMessageBox.MessageInfo("当前供应商清单为空，没数据可导出", new object[0]);
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog
			{
				Filter = "Microsoft Excel 2003 files|*.xls|All files|*.*"
			};
			// If the user cancels the dialog, nothing is written.
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Only FNumber and FName are copied into the exported table; the flags and dates shown
			// in the grid are left out.
			DataTable dataTable2 = new DataTable();
			dataTable2.AddColumn("FNumber", typeof(string), "供应商企业域代码");
			dataTable2.AddColumn("FName", typeof(string), "供应商企业域名称");
			foreach (DataRow dataRow in dataTable.Rows)
			{
				DataRow dataRow2 = dataTable2.NewRow();
				dataRow2["FNumber"] = dataRow["FNumber"];
				dataRow2["FName"] = dataRow["FName"];
				dataTable2.Rows.Add(dataRow2);
			}
			// AcceptChanges marks the copied rows as unchanged before export.
			dataTable2.AcceptChanges();
			// No try block here, so an export failure propagates to whatever invoked the action.
			ExcelHelper.ExportSheets(saveFileDialog.FileName, "我的供应商", dataTable2, false, true);
			LtMessageBox.MessageInfo("导出成功！", new object[0]);
		}

		private void OnViewRequest(object sender, ActionEventArgs e)
		{
			RequestStateForm requestStateForm = new RequestStateForm();
			requestStateForm.ShowDialog();
		}

		private void OnUnFreezing(object sender, ActionEventArgs e)
		{
			// Only the first selected row is used; with three rows selected, only selectedRows[0]
			// is unfrozen.
			int[] selectedRows = this.gvMySuppliers.GetSelectedRows();
			if (selectedRows.Length == 0)
			{
				return;
			}
			// GetRow returns null for a handle that is not a data row; a non-DataRowView row would
			// throw on the cast.
			DataRowView dataRowView = (DataRowView)this.gvMySuppliers.GetRow(selectedRows[0]);
			if (dataRowView == null)
			{
				return;
			}
			// The partner's domain number is both the service argument and the mail recipient.
			string item = dataRowView["FNumber"].ToString();
			try
			{
				// Order matters: the partnership is unfrozen before the partner is mailed. If a
				// later step throws, the unfreeze has already happened, the error is shown and the
				// grid is not reloaded.
				this.PartnerService.UnFreezingShip(this.CurrentDomainNumber, item);
				// The current domain's own details supply the FName placed in the mail body.
				Selvirio.Common.IgnoreCaseHashtable domainDetailByNumber = Selvirio.Common.Global.Instance.Container.Resolve<IDomainService>("ServerObj", new ResolverOverride[0]).GetDomainDetailByNumber(this.CurrentDomainNumber);
				Selvirio.Common.Global.Instance.Container.Resolve<LabelCloud.Business.Messages.IMailBox>("ServerObj", new ResolverOverride[0]).PostMail("90000001", "services@mailhost.example", item, "协作关系恢复通知", string.Format("{0}恢复了你们的协作关系", domainDetailByNumber["FName"]));
				// Reloads the unfiltered list, so any keyword filter typed earlier is dropped.
				DataTable dataSource = this.PartnerService.GetMySuppliers(true, "");
				this.suppliersBingSource.DataSource = dataSource;
				FunctionalContainer.BuildCurrentUI();
			}
			catch (Selvirio.Common.SelvirioException ex)
			{
				LtMessageBox.MessageError(ex.Message, new object[0]);
			}
			catch (Exception ex2)
			{
				// Unlike OnRefresh, other exceptions are shown to the user as well as logged.
				base.Logger.Error(ex2.Message);
				LtMessageBox.MessageError(ex2.Message, new object[0]);
			}
		}

		private void OnFreezing(object sender, ActionEventArgs e)
		{
			int[] selectedRows = this.gvMySuppliers.GetSelectedRows();
			if (selectedRows.Length == 0)
			{
				return;
			}
			// Uses the grid's first selected row; OnCanUseAction decides availability from the
			// binding source's current row instead.
			DataRowView dataRowView = (DataRowView)this.gvMySuppliers.GetRow(selectedRows[0]);
			if (dataRowView == null)
			{
				return;
			}
			string item = dataRowView["FNumber"].ToString();
			try
			{
				// The freeze is applied first, then the partner's access by domain is denied, then
				// the mail is sent. A failure part way through leaves the earlier steps in place,
				// and its message is shown.
				this.PartnerService.FreezingShip(this.CurrentDomainNumber, item);
				// Only the freeze path calls DeniedAccessByDomain; OnUnFreezing has no matching
				// call.
				Selvirio.Common.Global.Instance.Container.Resolve<LabelCloud.Business.LabelServices.ICooperationService>("ServerObj", new ResolverOverride[0]).DeniedAccessByDomain(this.CurrentDomainNumber, item);
				Selvirio.Common.IgnoreCaseHashtable domainDetailByNumber = Selvirio.Common.Global.Instance.Container.Resolve<IDomainService>("ServerObj", new ResolverOverride[0]).GetDomainDetailByNumber(this.CurrentDomainNumber);
				Selvirio.Common.Global.Instance.Container.Resolve<LabelCloud.Business.Messages.IMailBox>("ServerObj", new ResolverOverride[0]).PostMail("90000001", "services@mailhost.example", item, "协作关系冻结通知", string.Format("{0}冻结了你们的协作关系", domainDetailByNumber["FName"]));
				DataTable dataSource = this.PartnerService.GetMySuppliers(true, "");
				this.suppliersBingSource.DataSource = dataSource;
				FunctionalContainer.BuildCurrentUI();
			}
			catch (Selvirio.Common.SelvirioException ex)
			{
				LtMessageBox.MessageError(ex.Message, new object[0]);
			}
			catch (Exception ex2)
			{
				base.Logger.Error(ex2.Message);
				LtMessageBox.MessageError(ex2.Message, new object[0]);
			}
		}

		private void OnViewContact(object sender, ActionEventArgs e)
		{
			// Current is null when the list is empty, and the handler then does nothing.
			if (this.suppliersBingSource.Current == null)
			{
				return;
			}
			// The current row is converted with an empty column list and passed to the detail
			// form.
			PartnerDetailForm partnerDetailForm = new PartnerDetailForm(Selvirio.Common.Global.ConvertRecord(((DataRowView)this.suppliersBingSource.Current).Row, new string[0]));
			partnerDetailForm.ShowDialog();
		}

		private void OnSendRequest(object sender, ActionEventArgs e)
		{
			SendSupplierRequestForm sendSupplierRequestForm = new SendSupplierRequestForm();
			sendSupplierRequestForm.ShowDialog();
		}

		private void OnRefresh(object sender, ActionEventArgs e)
		{
			try
			{
				DataTable dataSource = this.PartnerService.GetMySuppliers(true, "");
				this.suppliersBingSource.DataSource = dataSource;
				FunctionalContainer.BuildCurrentUI();
			}
			catch (Selvirio.Common.SelvirioException ex)
			{
				LtMessageBox.MessageError(ex.Message, new object[0]);
			}
			catch (Exception error)
			{
				base.Logger.Error(error);
			}
		}

		/// <summary>
		/// An existing key has its handler replaced; a new key is added.
		/// </summary>
		public void RegisterActionHandler(string actionKey, ActionHandler handler)
		{
			if (this.ActionHandlers.ContainsKey(actionKey))
			{
				this.ActionHandlers[actionKey] = handler;
				return;
			}
			this.ActionHandlers.Add(actionKey, handler);
		}

		private void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
		{
			// Clearing first discards any groups already in CurrentFunctionalInfo. The first
			// argument is the group number, so Refresh is alone in group 0, the two request
			// actions share group 1, and Help uses 99.
			actionGroups.Clear();
			// Refresh also gets F5 as a shortcut.
			base.AppendActionInfo(0, "Refresh", Selvirio.Common.Global.GetLangAtClient("Global_MySUppliersControl_Refresh"), Selvirio.UI.Properties.Resources.Img_B_013, Keys.F5);
			base.AppendActionInfo(1, "SendRequest", Selvirio.Common.Global.GetLangAtClient("Global_MySUppliersControl_SendRequest"), Selvirio.UI.Properties.Resources.Img_B_014);
			base.AppendActionInfo(1, "ViewRequest", Selvirio.Common.Global.GetLangAtClient("Global_MySUppliersControl_ViewRequest"), Selvirio.UI.Properties.Resources.Img_B_016);
			base.AppendActionInfo(3, "ViewContact", Selvirio.Common.Global.GetLangAtClient("Global_MySUppliersControl_ViewContact"), Selvirio.UI.Properties.Resources.Img_B_017);
			base.AppendActionInfo(3, "Freezing", Selvirio.Common.Global.GetLangAtClient("Global_MySUppliersControl_Freezing"), Selvirio.UI.Properties.Resources.Img_B_011);
			base.AppendActionInfo(3, "UnFreezing", Selvirio.Common.Global.GetLangAtClient("Global_MySUppliersControl_UnFreezing"), Selvirio.UI.Properties.Resources.Img_B_038);
			// Unlike the other captions, this one is a literal string and is not looked up through
			// GetLangAtClient.
			base.AppendActionInfo(4, "Export", "导出", Selvirio.UI.Properties.Resources.Img_B_006);
			base.AppendActionInfo(99, "Help", Selvirio.Common.Global.GetLangAtClient("Global_Common_Help"), Selvirio.UI.Properties.Resources.Img_B_039);
		}

		private void OnInitializeUiEvent()
		{
			// Enter in the keyword box runs the same search as the button.
			this.txtKeyword.KeyDown += new KeyEventHandler(this.txtKeyword_KeyDown);
			this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
			GridViewHelper.SetStyleByGlobal(this.gvMySuppliers);
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			try
			{
				string keyWord = this.txtKeyword.Text;
				// The keyword is passed as typed, including an empty string.
				DataTable dataSource = this.PartnerService.GetMySuppliers(true, keyWord);
				this.suppliersBingSource.DataSource = dataSource;
				FunctionalContainer.BuildCurrentUI();
			}
			catch (Selvirio.Common.SelvirioException ex)
			{
				LtMessageBox.MessageError(ex.Message, new object[0]);
			}
			catch (Exception error)
			{
				base.Logger.Error(error);
			}
		}

		private void txtKeyword_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			this.btnSearch_Click(sender, e);
			// Marks the key as handled once the search has run.
			e.Handled = true;
		}

		public override bool OnCanUseAction(ActionInfo actionInfo)
		{
			// For Freezing and UnFreezing the base result is ignored and only the current row
			// decides. For example, a row with FIsFreezing true disables Freezing and enables
			// UnFreezing.
			bool canUse = base.OnCanUseAction(actionInfo);
			switch (actionInfo.Key)
			{
			case "Freezing":
				// With no binding source yet, or no current row, both freeze actions are disabled.
				if (this.suppliersBingSource != null && this.suppliersBingSource.Current != null)
				{
					return !((DataRowView)this.suppliersBingSource.Current).GetValue<bool>("FIsFreezing");
				}
				return false;
			case "UnFreezing":
				if (this.suppliersBingSource != null && this.suppliersBingSource.Current != null)
				{
					return ((DataRowView)this.suppliersBingSource.Current).GetValue<bool>("FIsFreezing");
				}
				return false;
			default:
				return canUse;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components container only on an explicit dispose.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a read-only grid with the columns FIsCharts, FIsFreezing, FNumber, FName,
		/// FCreateTime and FFreezingTime, in that order. It also fills imageCollection1 with a
		/// normal icon at index 0 and a grayscale icon at index 1, the two indexes used for
		/// FIsCharts.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MySuppliersControl));
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.txtKeyword = new DevExpress.XtraEditors.TextEdit();
			this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.gcMySuppliers = new DevExpress.XtraGrid.GridControl();
			this.gvMySuppliers = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ccbFIsCharts = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection();
			((System.ComponentModel.ISupportInitialize)this.txtKeyword.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.groupControl1).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.gcMySuppliers).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.gvMySuppliers).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ccbFIsCharts).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.imageCollection1).BeginInit();
			base.SuspendLayout();
			this.labelControl1.Location = new System.Drawing.Point(24, 36);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(36, 14);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "关键字";
			this.txtKeyword.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtKeyword.Location = new System.Drawing.Point(66, 33);
			this.txtKeyword.Name = "txtKeyword";
			this.txtKeyword.Size = new System.Drawing.Size(497, 22);
			this.txtKeyword.TabIndex = 1;
			this.btnSearch.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnSearch.Location = new System.Drawing.Point(569, 32);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(60, 24);
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "搜索";
			this.groupControl1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupControl1.Controls.Add(this.btnSearch);
			this.groupControl1.Controls.Add(this.labelControl1);
			this.groupControl1.Controls.Add(this.txtKeyword);
			this.groupControl1.Location = new System.Drawing.Point(3, 3);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(634, 66);
			this.groupControl1.TabIndex = 3;
			this.groupControl1.Text = "查找我的供应商";
			this.gcMySuppliers.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.gcMySuppliers.Location = new System.Drawing.Point(3, 75);
			this.gcMySuppliers.MainView = this.gvMySuppliers;
			this.gcMySuppliers.Name = "gcMySuppliers";
			this.gcMySuppliers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[]
			{
				this.ccbFIsCharts
			});
			this.gcMySuppliers.Size = new System.Drawing.Size(634, 402);
			this.gcMySuppliers.TabIndex = 4;
			this.gcMySuppliers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
			{
				this.gvMySuppliers
			});
			this.gvMySuppliers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
			{
				this.gridColumn6,
				this.gridColumn3,
				this.gridColumn1,
				this.gridColumn2,
				this.gridColumn4,
				this.gridColumn5
			});
			this.gvMySuppliers.GridControl = this.gcMySuppliers;
			this.gvMySuppliers.Name = "gvMySuppliers";
			this.gvMySuppliers.OptionsBehavior.ReadOnly = true;
			this.gvMySuppliers.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvMySuppliers.OptionsView.ColumnAutoWidth = false;
			this.gvMySuppliers.OptionsView.ShowGroupPanel = false;
			this.gridColumn6.Caption = "认证";
			this.gridColumn6.ColumnEdit = this.ccbFIsCharts;
			this.gridColumn6.FieldName = "FIsCharts";
			this.gridColumn6.Name = "gridColumn6";
			this.gridColumn6.OptionsColumn.AllowEdit = false;
			this.gridColumn6.OptionsColumn.ReadOnly = true;
			this.gridColumn6.Visible = true;
			this.gridColumn6.VisibleIndex = 0;
			this.gridColumn6.Width = 46;
			this.ccbFIsCharts.AutoHeight = false;
			this.ccbFIsCharts.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
			{
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			this.ccbFIsCharts.Name = "ccbFIsCharts";
			this.gridColumn3.Caption = "冻结";
			this.gridColumn3.FieldName = "FIsFreezing";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.AllowEdit = false;
			this.gridColumn3.OptionsColumn.AllowFocus = false;
			this.gridColumn3.OptionsColumn.ReadOnly = true;
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 1;
			this.gridColumn3.Width = 64;
			this.gridColumn1.Caption = "企业域编码";
			this.gridColumn1.FieldName = "FNumber";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowFocus = false;
			this.gridColumn1.OptionsColumn.ReadOnly = true;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 2;
			this.gridColumn1.Width = 132;
			this.gridColumn2.Caption = "企业域名称";
			this.gridColumn2.FieldName = "FName";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowFocus = false;
			this.gridColumn2.OptionsColumn.ReadOnly = true;
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 3;
			this.gridColumn2.Width = 116;
			this.gridColumn4.Caption = "建立时间";
			this.gridColumn4.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
			this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumn4.FieldName = "FCreateTime";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.OptionsColumn.AllowEdit = false;
			this.gridColumn4.OptionsColumn.AllowFocus = false;
			this.gridColumn4.OptionsColumn.ReadOnly = true;
			this.gridColumn4.Visible = true;
			this.gridColumn4.VisibleIndex = 4;
			this.gridColumn4.Width = 128;
			this.gridColumn5.Caption = "冻结时间";
			this.gridColumn5.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
			this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumn5.FieldName = "FFreezingTime";
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.OptionsColumn.AllowEdit = false;
			this.gridColumn5.OptionsColumn.AllowFocus = false;
			this.gridColumn5.OptionsColumn.ReadOnly = true;
			this.gridColumn5.Visible = true;
			this.gridColumn5.VisibleIndex = 5;
			this.imageCollection1.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)componentResourceManager.GetObject("imageCollection1.ImageStream");
			this.imageCollection1.InsertGalleryImage("apply_16x16.png", "images/actions/apply_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/actions/apply_16x16.png"), 0);
			this.imageCollection1.Images.SetKeyName(0, "apply_16x16.png");
			this.imageCollection1.InsertGalleryImage("apply_16x16.png", "grayscaleimages/actions/apply_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("grayscaleimages/actions/apply_16x16.png"), 1);
			this.imageCollection1.Images.SetKeyName(1, "apply_16x16.png");
			base.Appearance.Font = new System.Drawing.Font("微软雅黑", 9f);
			base.Appearance.Options.UseFont = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.Controls.Add(this.gcMySuppliers);
			base.Controls.Add(this.groupControl1);
			base.Name = "MySuppliersControl";
			base.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)this.txtKeyword.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.groupControl1).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.gcMySuppliers).EndInit();
			((System.ComponentModel.ISupportInitialize)this.gvMySuppliers).EndInit();
			((System.ComponentModel.ISupportInitialize)this.ccbFIsCharts).EndInit();
			((System.ComponentModel.ISupportInitialize)this.imageCollection1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
