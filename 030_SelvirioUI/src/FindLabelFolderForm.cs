/*
 * Shows a modal picker in which the user searches label folders, chooses one, and reads the choice
 * back through the ILabelFolderSelector getters. Pressing Enter in the keyword box or clicking the
 * query button builds a filter and asks the label controller for matching folders, which reach the
 * grid through bindingSource1. Confirming, or double-clicking a row, copies the focused row into
 * CurrFolderInfo and closes with OK. Callers should read the folder getters only after an OK
 * result, since CurrFolderInfo is filled only on confirm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Common;
using LabelCloud.Business.LabelServices;
// ReSharper disable LocalizableElement

namespace Selvirio.UI
{
    public class FindLabelFolderForm : SelvirioForm, ILabelFolderSelector
    {
        private readonly string domainNumber;

        /// <summary>
        /// Holds the confirmed row's fields, keyed without regard to case; it is written only in
        /// BtnConfirm_Click and read by the Get* methods.
        /// </summary>
        private IgnoreCaseHashtable CurrFolderInfo { get; } = new IgnoreCaseHashtable();

        private readonly string funcKey;

        private readonly IMakingLabelController labelController;

        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private SimpleButton btnQuery;
        private TextEdit txtKeyword;
        private GridControl gridControl1;
        private GridView gridView1;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;
        private CheckEdit chkIsPrintNow;
        private GridColumn colFFOLDERNUMBER;
        private GridColumn colFFOLDERCAPTION;
        private GridColumn colFCREATOR;
        private GridColumn colFCREATETIME;
        private GridColumn colFMODIFIER;
        private GridColumn colFMODIFYTIME;
        private GridColumn colFMEMO;
        private BindingSource bindingSource1;


        public FindLabelFolderForm(string domainNumber, string funcKey, IMakingLabelController labelController)
        {
            this.domainNumber = domainNumber;
            this.funcKey = funcKey;
            this.labelController = labelController;
            InitializeComponent();
            btnQuery.Click += BtnQuery_Click;
            // Starts the keyword as an empty string so a query before any typing sends only the
            // FSTATE filter.
            txtKeyword.EditValue = string.Empty;
            txtKeyword.KeyUp += TxtKeyword_KeyUp;
            btnConfirm.Click += BtnConfirm_Click;
            btnCancel.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };
            gridView1.RowClick += GridView1_RowClick;
        }

        private void GridView1_RowClick(object sender, RowClickEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Only a left-button double click goes on; single clicks just move focus to the row.
            if (e.Clicks < 2 || e.Button != MouseButtons.Left)
            {
                return;
            }

            // Hit-testing keeps double clicks on headers or empty grid space from confirming
            // whatever row happens to be focused.
            var hi = gridView1.CalcHitInfo(e.Location);
            if (!hi.InRow)
            {
                return;
            }

            BtnConfirm_Click(sender, e);
            e.Handled = true;
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            var data = gridView1.GetFocusedRow() as DataRowView;
            // With no focused row, for example before any query has loaded data, a prompt is shown
            // and the dialog stays open.
            if (data == null)
            {
                LtMessageBox.MessageInfo("请选择一个标签夹");
                return;
            }

            CurrFolderInfo.CopyFrom(Global.ConvertRecord(data.Row), true);
            DialogResult = DialogResult.OK;
        }

        private void TxtKeyword_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            BtnQuery_Click(sender, e);
            e.Handled = true;
        }

        private void BtnQuery_Click(object sender, EventArgs e)
        {
            // Every query restricts FSTATE to 0; a keyword condition, if any, is added alongside
            // it.
            IgnoreCaseHashtable filter = new IgnoreCaseHashtable
            {
                {"FSTATE", 0}
            };

            string key = (string) txtKeyword.EditValue;
            if (!string.IsNullOrEmpty(key))
            {
                // The keyword is escaped so it matches literally anywhere in the value: typing A.1
                // gives the pattern .*A\.1.*, where the dot no longer matches any character, and
                // option i makes the match case-insensitive.
                var keyFilter = new IgnoreCaseHashtable {{"$regex", ".*" + Regex.Escape(key) + ".*"}, {"$options", "i"}};
                List<IgnoreCaseHashtable> keyword = new List<IgnoreCaseHashtable>
                {
                    new IgnoreCaseHashtable { {"FFOLDERNUMBER",keyFilter} },
                    new IgnoreCaseHashtable { {"FFOLDERCAPTION",keyFilter} }
                };

                // The $or lets a folder match when either its number or its caption contains the
                // keyword.
                filter["$or"] = keyword ;
            }

            Execute(() =>
            {
                var dt = labelController.GetLabelFolders(domainNumber, funcKey, filter);
                // Replacing the binding source's data refreshes the grid; BestFitColumns then
                // sizes the columns to the new rows, because automatic column width is turned off.
                bindingSource1.DataSource = dt;
                gridView1.BestFitColumns();
            });
        }



        public string GetFolderNumber()
        {
            return CurrFolderInfo.GetString("FFOLDERNUMBER");
        }

        public string GetFolderName()
        {
            return CurrFolderInfo.GetString("FFOLDERCAPTION");
        }

        public string GetFolderMemo()
        {
            return CurrFolderInfo.GetString("FMEMO");
        }

        /// <summary>
        /// Reads the checkbox directly, so it reflects the state at the time of the call, not at
        /// confirm time.
        /// </summary>
        public bool GetIsPrintNow()
        {
            return chkIsPrintNow.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the keyword box, query button and grid sit inside a group box, and
        /// all seven read-only grid columns bind by field name to the table the query returns.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            groupControl1 = new GroupControl();
            txtKeyword = new TextEdit();
            btnQuery = new SimpleButton();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            btnConfirm = new SimpleButton();
            btnCancel = new SimpleButton();
            chkIsPrintNow = new CheckEdit();
            colFFOLDERNUMBER = new GridColumn();
            colFFOLDERCAPTION = new GridColumn();
            colFCREATOR = new GridColumn();
            colFCREATETIME = new GridColumn();
            colFMODIFIER = new GridColumn();
            colFMODIFYTIME = new GridColumn();
            colFMEMO = new GridColumn();
            bindingSource1 = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize) groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) txtKeyword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize) gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize) gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize) chkIsPrintNow.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize) bindingSource1).BeginInit();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupControl1.Controls.Add(gridControl1);
            groupControl1.Controls.Add(btnQuery);
            groupControl1.Controls.Add(txtKeyword);
            groupControl1.Location = new Point(12, 12);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(600, 389);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "选择一个要加入的标签夹";
            // 
            // txtKeyword
            // 
            txtKeyword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtKeyword.Location = new Point(5, 30);
            txtKeyword.Name = "txtKeyword";
            txtKeyword.Size = new Size(524, 22);
            txtKeyword.TabIndex = 0;
            // 
            // btnQuery
            // 
            btnQuery.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnQuery.Location = new Point(535, 28);
            btnQuery.Name = "btnQuery";
            btnQuery.Size = new Size(60, 24);
            btnQuery.TabIndex = 1;
            btnQuery.Text = "查找(&F)";
            // 
            // gridControl1
            // 
            gridControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridControl1.DataSource = bindingSource1;
            gridControl1.Location = new Point(5, 58);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new Size(590, 326);
            gridControl1.TabIndex = 2;
            gridControl1.ViewCollection.AddRange(new BaseView[] {gridView1});
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new[]
            {
                colFFOLDERNUMBER, colFFOLDERCAPTION, colFCREATOR, colFCREATETIME, colFMODIFIER, colFMODIFYTIME, colFMEMO
            });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // btnConfirm
            // 
            btnConfirm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnConfirm.Location = new Point(441, 407);
            btnConfirm.Name = "btnConfirm";
            btnConfirm.Size = new Size(80, 24);
            btnConfirm.TabIndex = 1;
            btnConfirm.Text = "选择";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(527, 407);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(80, 24);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "取消";
            // 
            // chkIsPrintNow
            // 
            chkIsPrintNow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkIsPrintNow.Location = new Point(15, 412);
            chkIsPrintNow.Name = "chkIsPrintNow";
            chkIsPrintNow.Properties.Caption = "选择后转到打印";
            chkIsPrintNow.Size = new Size(238, 19);
            chkIsPrintNow.TabIndex = 3;
            // 
            // colFFOLDERNUMBER
            // 
            colFFOLDERNUMBER.Caption = "标签夹编号";
            colFFOLDERNUMBER.FieldName = "FFOLDERNUMBER";
            colFFOLDERNUMBER.Name = "colFFOLDERNUMBER";
            colFFOLDERNUMBER.OptionsColumn.AllowEdit = false;
            colFFOLDERNUMBER.OptionsColumn.ReadOnly = true;
            colFFOLDERNUMBER.Visible = true;
            colFFOLDERNUMBER.VisibleIndex = 0;
            // 
            // colFFOLDERCAPTION
            // 
            colFFOLDERCAPTION.Caption = "标签夹名称";
            colFFOLDERCAPTION.FieldName = "FFOLDERCAPTION";
            colFFOLDERCAPTION.Name = "colFFOLDERCAPTION";
            colFFOLDERCAPTION.OptionsColumn.AllowEdit = false;
            colFFOLDERCAPTION.OptionsColumn.ReadOnly = true;
            colFFOLDERCAPTION.Visible = true;
            colFFOLDERCAPTION.VisibleIndex = 1;
            // 
            // colFCREATOR
            // 
            colFCREATOR.Caption = "创建人";
            colFCREATOR.FieldName = "FCREATOR";
            colFCREATOR.Name = "colFCREATOR";
            colFCREATOR.OptionsColumn.AllowEdit = false;
            colFCREATOR.OptionsColumn.ReadOnly = true;
            colFCREATOR.Visible = true;
            colFCREATOR.VisibleIndex = 2;
            // 
            // colFCREATETIME
            // 
            colFCREATETIME.Caption = "创建时间";
            colFCREATETIME.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            colFCREATETIME.DisplayFormat.FormatType = FormatType.DateTime;
            colFCREATETIME.FieldName = "FCREATETIME";
            colFCREATETIME.Name = "colFCREATETIME";
            colFCREATETIME.OptionsColumn.AllowEdit = false;
            colFCREATETIME.OptionsColumn.ReadOnly = true;
            colFCREATETIME.Visible = true;
            colFCREATETIME.VisibleIndex = 3;
            // 
            // colFMODIFIER
            // 
            colFMODIFIER.Caption = "修改人";
            colFMODIFIER.FieldName = "FMODIFIER";
            colFMODIFIER.Name = "colFMODIFIER";
            colFMODIFIER.OptionsColumn.AllowEdit = false;
            colFMODIFIER.OptionsColumn.ReadOnly = true;
            colFMODIFIER.Visible = true;
            colFMODIFIER.VisibleIndex = 4;
            // 
            // colFMODIFYTIME
            // 
            colFMODIFYTIME.Caption = "最后修改时间";
            colFMODIFYTIME.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            colFMODIFYTIME.DisplayFormat.FormatType = FormatType.DateTime;
            colFMODIFYTIME.FieldName = "FMODIFYTIME";
            colFMODIFYTIME.Name = "colFMODIFYTIME";
            colFMODIFYTIME.OptionsColumn.AllowEdit = false;
            colFMODIFYTIME.OptionsColumn.ReadOnly = true;
            colFMODIFYTIME.Visible = true;
            colFMODIFYTIME.VisibleIndex = 5;
            // 
            // colFMEMO
            // 
            colFMEMO.Caption = "备注";
            colFMEMO.FieldName = "FMEMO";
            colFMEMO.Name = "colFMEMO";
            colFMEMO.OptionsColumn.AllowEdit = false;
            colFMEMO.OptionsColumn.ReadOnly = true;
            colFMEMO.Visible = true;
            colFMEMO.VisibleIndex = 6;
            // 
            // FindLabelFolderForm
            // 
            Appearance.Font = new Font("Microsoft YaHei UI", 9F);
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(624, 441);
            Controls.Add(chkIsPrintNow);
            Controls.Add(btnCancel);
            Controls.Add(btnConfirm);
            Controls.Add(groupControl1);
            MinimumSize = new Size(640, 480);
            Name = "FindLabelFolderForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "加入标签夹";
            ((System.ComponentModel.ISupportInitialize) groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) txtKeyword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize) gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize) gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize) chkIsPrintNow.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize) bindingSource1).EndInit();
            ResumeLayout(false);
        }
    }
}
