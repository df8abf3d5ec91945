/*
 * Dialog that asks for a label folder, either a new one (caption and memo on the first tab) or an
 * existing one picked from a grid (second tab), and hands the choice back through public
 * properties. On load it fills the grid through the print-label controller and requires a
 * non-blank caption. A keyword search rebuilds the controller filter and rebinds the grid. OK, or
 * a double-click on a grid row, copies the active tab's data into the properties and closes with
 * DialogResult OK.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Selvirio.UI
{
	public class LabelFolderSelectionForm : SelvirioForm
	{
		private IContainer components;

		private DevExpress.XtraTab.XtraTabControl Tcbody;

		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;

		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;

		private DevExpress.XtraEditors.SimpleButton btnOk;

		private DevExpress.XtraGrid.GridControl GcLoading;

		private DevExpress.XtraGrid.Views.Grid.GridView gvLoading;

		private DevExpress.XtraEditors.MemoEdit MeRemark;

		private DevExpress.XtraEditors.LabelControl lcMemo;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;

		private DevExpress.XtraEditors.CheckEdit ceSaveAndPrint;

		private DevExpress.XtraEditors.SimpleButton btnCancel;

		private DevExpress.XtraEditors.TextEdit txtCaption;

		private DevExpress.XtraEditors.LabelControl lcFolderCaption;

		private DevExpress.XtraEditors.GroupControl gpcFolderInfo;

		private DevExpress.XtraEditors.GroupControl gpcFolderList;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;

		private DevExpress.XtraEditors.SimpleButton btnSearch;

		private DevExpress.XtraEditors.TextEdit txtKeyWord;

		private DevExpress.XtraEditors.LabelControl lcKeyword;

		private DXValidationProvider dxValidationProvider1;

		/// <summary>
		/// Copied from the save-and-print check box only when OK succeeds; it stays false after
		/// Cancel.
		/// </summary>
		public bool IsPrint
		{
			get;
			private set;
		}

		protected string FunctionKey
		{
			get;
			private set;
		}

		protected IPrintLabelController PrintLabelController
		{
			get;
			private set;
		}

		protected string DomainNumber
		{
			get;
			private set;
		}

		/// <summary>
		/// Caption and memo under the keys FFOLDERCAPTION and FMEMO; built on OK from either tab.
		/// </summary>
		public IgnoreCaseHashtable BillRecord
		{
			get;
			private set;
		}

		/// <summary>
		/// Set only when the existing-folder tab is active and a row is selected; it stays null for
		/// a new folder.
		/// </summary>
		public string LabelFolderNumber
		{
			get;
			private set;
		}

		/// <summary>
		/// Copied from SelectedTabPageIndex: 0 means the new-folder tab and 1 the existing-folder
		/// tab, so reordering the tabs changes what callers receive.
		/// </summary>
		public int LabelFolderType
		{
			get;
			private set;
		}

		/// <summary>
		/// InitializeComponent must run first because the handlers below attach to controls it
		/// creates; pressing Enter in the keyword box runs the same search as the button.
		/// </summary>
		public LabelFolderSelectionForm(string functionKey, string opDomain, IPrintLabelController controller)
		{
			this.InitializeComponent();
			this.FunctionKey = functionKey;
			this.DomainNumber = opDomain;
			this.PrintLabelController = controller;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
			this.txtKeyWord.KeyUp += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode != Keys.Return)
				{
					return;
				}
				this.btnSearch_Click(sender, e);
			};
			this.gvLoading.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gvLoading_RowClick);
			GridViewHelper.SetStyleByGlobal(this.gvLoading);
		}

		/// <summary>
		/// Only a left double-click whose hit test lands inside a row acts as OK, so double-clicks
		/// on headers or empty grid space are ignored.
		/// </summary>
		private void gvLoading_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
		{
			if (e.Clicks < 2 || e.Button != MouseButtons.Left)
			{
				return;
			}
			if (!this.gvLoading.CalcHitInfo(e.Location).InRow)
			{
				return;
			}
			this.btnOk_Click(sender, e);
		}

		/// <summary>
		/// Every search filters on FSTATE 0. A non-empty keyword such as "a.b" adds an $or over
		/// FFOLDERNUMBER and FFOLDERCAPTION, each matching ".*a\.b.*" with option i, so the match
		/// is case-insensitive. Regex.Escape makes the keyword's characters match literally.
		/// </summary>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			IgnoreCaseHashtable ignoreCaseHashtables = new IgnoreCaseHashtable()
			{
				{ "FSTATE", 0 }
			};
			IgnoreCaseHashtable ignoreCaseHashtables1 = ignoreCaseHashtables;
			string str = this.txtKeyWord.Text;
			if (!string.IsNullOrEmpty(str))
			{
				List<IgnoreCaseHashtable> ignoreCaseHashtables2 = new List<IgnoreCaseHashtable>();
				IgnoreCaseHashtable ignoreCaseHashtables3 = new IgnoreCaseHashtable()
				{
					{ "$regex", string.Concat(".*", Regex.Escape(str), ".*") },
					{ "$options", "i" }
				};
				IgnoreCaseHashtable ignoreCaseHashtables4 = ignoreCaseHashtables3;
				IgnoreCaseHashtable[] ignoreCaseHashtableArray = new IgnoreCaseHashtable[] { new IgnoreCaseHashtable()
				{
					{ "FFOLDERNUMBER", ignoreCaseHashtables4 }
				}, new IgnoreCaseHashtable()
				{
					{ "FFOLDERCAPTION", ignoreCaseHashtables4 }
				} };
				ignoreCaseHashtables2.AddRange(ignoreCaseHashtableArray);
				ignoreCaseHashtables1["$or"] = ignoreCaseHashtables2;
			}
			DataTable labelFolders = this.PrintLabelController.GetLabelFolders(this.DomainNumber, this.FunctionKey, ignoreCaseHashtables1);
			// Wrapping the table in a new BindingSource replaces the earlier results.
			// BestFitColumns then sizes the columns, which the grid does not do itself because
			// ColumnAutoWidth is off.
			this.GcLoading.DataSource = new BindingSource()
			{
				DataSource = labelFolders
			};
			this.gvLoading.BestFitColumns();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Loads the grid with FFOLDERNUMBER set to an empty string and FSTATE 0, before the
			// caption rule is registered and the texts are localized.
			this.InitializeData();
			this.dxValidationProvider1.SetValidationRule(this.txtCaption, new ConditionValidationRule()
			{
				ConditionOperator = ConditionOperator.IsNotBlank,
				ErrorText = SelvirioForm.Lang.GetStringByLang("Global_LabelFolder_Error_NotEmpty")
			});
			this.SetUiWithLanguage();
		}

		/// <summary>
		/// Replaces designer texts with localized strings; the grid column captions are not
		/// included and keep their designer values.
		/// </summary>
		private void SetUiWithLanguage()
		{
			this.Text = Global.GetLangAtClient("Global_LabelFolderSelection_FormTitle");
			this.btnOk.Text = Global.GetLangAtClient("Global_LabelFolderSelection_btnOk");
			this.btnCancel.Text = Global.GetLangAtClient("Global_LabelFolderSelection_btnCancel");
			this.ceSaveAndPrint.Text = Global.GetLangAtClient("Global_LabelFolderSelection_ceSaveBuildLabelAndPrint");
			this.gpcFolderInfo.Text = Global.GetLangAtClient("Global_LabelFolderSelection_gpcFolderInfo");
			this.lcFolderCaption.Text = Global.GetLangAtClient("Global_LabelFolderSelection_lcFolderCaption");
			this.lcMemo.Text = Global.GetLangAtClient("Global_LabelFolderSelection_lcMemo");
			this.xtraTabPage1.Text = Global.GetLangAtClient("Global_LabelFolderSelection_xtraTabPage1");
			this.xtraTabPage2.Text = Global.GetLangAtClient("Global_LabelFolderSelection_xtraTabPage2");
			this.gpcFolderList.Text = Global.GetLangAtClient("Global_LabelFolderSelection_gpcFolderList");
			this.lcKeyword.Text = Global.GetLangAtClient("Global_LabelFolderSelection_lcKeyword");
			this.btnSearch.Text = Global.GetLangAtClient("Global_LabelFolderSelection_btnSearch");
		}

		private void InitializeData()
		{
			DataTable labelFolders = this.PrintLabelController.GetLabelFolders(this.DomainNumber, this.FunctionKey, new IgnoreCaseHashtable()
			{
				{ "FFOLDERNUMBER", string.Empty },
				{ "FSTATE", 0 }
			});
			this.GcLoading.DataSource = new BindingSource()
			{
				DataSource = labelFolders
			};
			this.gvLoading.BestFitColumns();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// A blank caption blocks OK only on the new-folder tab, so picking an existing folder
			// needs no caption.
			if (!this.dxValidationProvider1.Validate() && this.Tcbody.SelectedTabPageIndex == 0)
			{
				return;
			}
			this.IsPrint = this.ceSaveAndPrint.Checked;
			if (this.Tcbody.SelectedTabPageIndex == 1)
			{
				// Only the first selected row is used; with no selection the dialog stays open.
				int[] selectedRows = this.gvLoading.GetSelectedRows();
				if (selectedRows.Length == 0)
				{
					return;
				}
				this.LabelFolderNumber = ((DataRowView)this.gvLoading.GetRow(selectedRows[0]))["FFOLDERNUMBER"].ToString();
			}
			// Built even on the existing-folder tab, where the caption may be blank.
			this.BillRecord = new IgnoreCaseHashtable()
			{
				{ "FFOLDERCAPTION", this.txtCaption.EditValue },
				{ "FMEMO", this.MeRemark.EditValue }
			};
			this.LabelFolderType = this.Tcbody.SelectedTabPageIndex;
			// Setting DialogResult closes the dialog when it is shown modally.
			this.DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the validation provider, so disposing it releases the provider as
			// well.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The columns' VisibleIndex values set the grid order: number, caption,
		/// create time, creator, modify time, modifier, memo.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.Tcbody = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.gpcFolderInfo = new DevExpress.XtraEditors.GroupControl();
			this.txtCaption = new DevExpress.XtraEditors.TextEdit();
			this.lcFolderCaption = new DevExpress.XtraEditors.LabelControl();
			this.lcMemo = new DevExpress.XtraEditors.LabelControl();
			this.MeRemark = new DevExpress.XtraEditors.MemoEdit();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.gpcFolderList = new DevExpress.XtraEditors.GroupControl();
			this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
			this.txtKeyWord = new DevExpress.XtraEditors.TextEdit();
			this.lcKeyword = new DevExpress.XtraEditors.LabelControl();
			this.GcLoading = new DevExpress.XtraGrid.GridControl();
			this.gvLoading = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.ceSaveAndPrint = new DevExpress.XtraEditors.CheckEdit();
			this.dxValidationProvider1 = new DXValidationProvider(this.components);
			((ISupportInitialize)this.Tcbody).BeginInit();
			this.Tcbody.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((ISupportInitialize)this.gpcFolderInfo).BeginInit();
			this.gpcFolderInfo.SuspendLayout();
			((ISupportInitialize)this.txtCaption.Properties).BeginInit();
			((ISupportInitialize)this.MeRemark.Properties).BeginInit();
			this.xtraTabPage2.SuspendLayout();
			((ISupportInitialize)this.gpcFolderList).BeginInit();
			this.gpcFolderList.SuspendLayout();
			((ISupportInitialize)this.txtKeyWord.Properties).BeginInit();
			((ISupportInitialize)this.GcLoading).BeginInit();
			((ISupportInitialize)this.gvLoading).BeginInit();
			((ISupportInitialize)this.ceSaveAndPrint.Properties).BeginInit();
			((ISupportInitialize)this.dxValidationProvider1).BeginInit();
			base.SuspendLayout();
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Location = new Point(451, 346);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(80, 24);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "保存";
			this.Tcbody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Tcbody.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.Tcbody.Location = new Point(12, 12);
			this.Tcbody.Name = "Tcbody";
			this.Tcbody.SelectedTabPage = this.xtraTabPage1;
			this.Tcbody.Size = new Size(610, 323);
			this.Tcbody.TabIndex = 0;
			this.Tcbody.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1, this.xtraTabPage2 });
			this.xtraTabPage1.Controls.Add(this.gpcFolderInfo);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new Size(604, 294);
			this.xtraTabPage1.Text = "创建新的标签夹";
			this.gpcFolderInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gpcFolderInfo.Controls.Add(this.txtCaption);
			this.gpcFolderInfo.Controls.Add(this.lcFolderCaption);
			this.gpcFolderInfo.Controls.Add(this.lcMemo);
			this.gpcFolderInfo.Controls.Add(this.MeRemark);
			this.gpcFolderInfo.Location = new Point(10, 10);
			this.gpcFolderInfo.Name = "gpcFolderInfo";
			this.gpcFolderInfo.Size = new Size(578, 273);
			this.gpcFolderInfo.TabIndex = 0;
			this.gpcFolderInfo.Text = "标签夹信息";
			this.txtCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtCaption.Location = new Point(133, 38);
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new Size(404, 22);
			this.txtCaption.TabIndex = 0;
			this.lcFolderCaption.Location = new Point(60, 41);
			this.lcFolderCaption.Name = "lcFolderCaption";
			this.lcFolderCaption.Size = new Size(60, 14);
			this.lcFolderCaption.TabIndex = 10;
			this.lcFolderCaption.Text = "标签夹名称";
			this.lcMemo.Location = new Point(97, 69);
			this.lcMemo.Name = "lcMemo";
			this.lcMemo.Size = new Size(24, 14);
			this.lcMemo.TabIndex = 3;
			this.lcMemo.Text = "备注";
			this.MeRemark.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.MeRemark.Location = new Point(133, 66);
			this.MeRemark.Name = "MeRemark";
			this.MeRemark.UseOptimizedRendering = true;
			this.MeRemark.Size = new Size(404, 202);
			this.MeRemark.TabIndex = 1;
			this.xtraTabPage2.Controls.Add(this.gpcFolderList);
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Size = new Size(604, 294);
			this.xtraTabPage2.Text = "选择现有的标签夹";
			this.gpcFolderList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gpcFolderList.Controls.Add(this.btnSearch);
			this.gpcFolderList.Controls.Add(this.txtKeyWord);
			this.gpcFolderList.Controls.Add(this.lcKeyword);
			this.gpcFolderList.Controls.Add(this.GcLoading);
			this.gpcFolderList.Location = new Point(10, 10);
			this.gpcFolderList.Name = "gpcFolderList";
			this.gpcFolderList.Size = new Size(578, 273);
			this.gpcFolderList.TabIndex = 1;
			this.gpcFolderList.Text = "现有标签夹清单";
			this.btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSearch.Location = new Point(508, 27);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new Size(60, 24);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.Text = "搜索";
			this.txtKeyWord.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtKeyWord.Location = new Point(79, 28);
			this.txtKeyWord.Name = "txtKeyWord";
			this.txtKeyWord.Size = new Size(423, 22);
			this.txtKeyWord.TabIndex = 0;
			this.lcKeyword.Location = new Point(36, 32);
			this.lcKeyword.Name = "lcKeyword";
			this.lcKeyword.Size = new Size(36, 14);
			this.lcKeyword.TabIndex = 2;
			this.lcKeyword.Text = "关键字";
			this.GcLoading.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.GcLoading.Location = new Point(8, 60);
			this.GcLoading.MainView = this.gvLoading;
			this.GcLoading.Name = "GcLoading";
			this.GcLoading.Size = new Size(560, 208);
			this.GcLoading.TabIndex = 2;
			this.GcLoading.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvLoading });
			this.gvLoading.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumn6, this.gridColumn7, this.gridColumn1, this.gridColumn2, this.gridColumn3, this.gridColumn4, this.gridColumn5 });
			this.gvLoading.GridControl = this.GcLoading;
			this.gvLoading.Name = "gvLoading";
			this.gvLoading.OptionsBehavior.ReadOnly = true;
			this.gvLoading.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvLoading.OptionsView.ColumnAutoWidth = false;
			this.gvLoading.OptionsView.ShowGroupPanel = false;
			this.gridColumn6.Caption = "标签夹名称";
			this.gridColumn6.FieldName = "FFOLDERCAPTION";
			this.gridColumn6.Name = "gridColumn6";
			this.gridColumn6.Visible = true;
			this.gridColumn6.VisibleIndex = 1;
			this.gridColumn7.Caption = "修改人";
			this.gridColumn7.FieldName = "FMODIFIER";
			this.gridColumn7.Name = "gridColumn7";
			this.gridColumn7.Visible = true;
			this.gridColumn7.VisibleIndex = 5;
			this.gridColumn1.Caption = "修改时间";
			this.gridColumn1.FieldName = "FMODIFYTIME";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 4;
			this.gridColumn2.Caption = "创建时间";
			this.gridColumn2.FieldName = "FCREATETIME";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 2;
			this.gridColumn3.Caption = "创建人";
			this.gridColumn3.FieldName = "FCREATOR";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 3;
			this.gridColumn4.Caption = "备注";
			this.gridColumn4.FieldName = "FMEMO";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.Visible = true;
			this.gridColumn4.VisibleIndex = 6;
			this.gridColumn5.Caption = "标签夹编号";
			this.gridColumn5.FieldName = "FFOLDERNUMBER";
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.Visible = true;
			this.gridColumn5.VisibleIndex = 0;
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(537, 346);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.ceSaveAndPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.ceSaveAndPrint.Location = new Point(21, 351);
			this.ceSaveAndPrint.Name = "ceSaveAndPrint";
			this.ceSaveAndPrint.Properties.Caption = "保存后打印";
			this.ceSaveAndPrint.Size = new Size(93, 19);
			this.ceSaveAndPrint.TabIndex = 3;
			base.Appearance.Font = new Font("微软雅黑", 9f);
			base.Appearance.Options.UseFont = true;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(634, 382);
			base.Controls.Add(this.ceSaveAndPrint);
			base.Controls.Add(this.Tcbody);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			this.MinimumSize = new Size(644, 414);
			base.Name = "LabelFolderSelectionForm";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "保存到标签夹";
			((ISupportInitialize)this.Tcbody).EndInit();
			this.Tcbody.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			((ISupportInitialize)this.gpcFolderInfo).EndInit();
			this.gpcFolderInfo.ResumeLayout(false);
			this.gpcFolderInfo.PerformLayout();
			((ISupportInitialize)this.txtCaption.Properties).EndInit();
			((ISupportInitialize)this.MeRemark.Properties).EndInit();
			this.xtraTabPage2.ResumeLayout(false);
			((ISupportInitialize)this.gpcFolderList).EndInit();
			this.gpcFolderList.ResumeLayout(false);
			this.gpcFolderList.PerformLayout();
			((ISupportInitialize)this.txtKeyWord.Properties).EndInit();
			((ISupportInitialize)this.GcLoading).EndInit();
			((ISupportInitialize)this.gvLoading).EndInit();
			((ISupportInitialize)this.ceSaveAndPrint.Properties).EndInit();
			((ISupportInitialize)this.dxValidationProvider1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
