/*
 * A modal dialog that shows a DataTable read-only in a grid under a message label, lets the user
 * export that table to an Excel file, and reports the user's choice through DialogResult. The
 * constructor stores the table, builds the controls and wires the handlers, but the grid is bound
 * only in the Load handler, so grid columns exist from then on. Setting DialogResult from the
 * close or confirm button ends the modal dialog with Cancel or OK.
 */
using System.Data;
using System.Windows.Forms;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class LtMessageGridForm : SelvirioForm
    {
        /// <summary>
        /// Kept for both the grid binding on Load and the Excel export, so the exported data is
        /// exactly what the grid shows.
        /// </summary>
        private readonly DataTable displaySource;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.LabelControl ltMessage;

        public LtMessageGridForm(DataTable displaySource, string message, bool showConfirm)
        {
            this.displaySource = displaySource;
            InitializeComponent();
            // An empty or null message keeps the designer's default label text.
            if (!string.IsNullOrEmpty(message))
            {
                this.ltMessage.Text = message;
            }

            this.btnConfirm.Visible = showConfirm;
            this.btnConfirm.Click += (sender, e) =>
            {
                this.DialogResult = DialogResult.OK;
            };
            this.Load += LtMessageGridForm_Load;
            this.btnClose.Click += btnClose_Click;
            this.btnSave.Click += btnSave_Click;

            GridViewHelper.SetStyleByGlobal(this.gridView1);
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog sfDialog = new SaveFileDialog()
            {
                Filter = @"Microsoft Excel 2003 files|*.xls|All files|*.*"
            };
            if (sfDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // The sheet takes the table's name, or "sheet1" when TableName is empty. A failed
                // export is shown to the user and logged, and the dialog stays open.
                ExcelHelper.ExportSheets(sfDialog.FileName, string.IsNullOrEmpty(this.displaySource.TableName) ? "sheet1" : this.displaySource.TableName, this.displaySource, false, true);
            }
            catch (System.Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
                this.Logger.Error(ex);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void LtMessageGridForm_Load(object sender, System.EventArgs e)
        {
            this.gridControl1.DataSource = this.displaySource;

            // The columns are generated by the DataSource assignment just above, so they can only
            // be made read-only after the binding.
            foreach (var column in this.gridView1.Columns)
            {
                (column as DevExpress.XtraGrid.Columns.GridColumn).OptionsColumn.ReadOnly = true;
            }
            gridView1.BestFitColumns();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.ltMessage = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.gridControl1.Location = new System.Drawing.Point(10, 34);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(602, 362);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(10, 406);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 24);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "导出保存";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(532, 406);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭(&C)";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnConfirm.Location = new System.Drawing.Point(446, 406);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(80, 24);
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.Text = "确定(&O)";
            // 
            // ltMessage
            // 
            this.ltMessage.Location = new System.Drawing.Point(12, 12);
            this.ltMessage.Name = "ltMessage";
            this.ltMessage.Size = new System.Drawing.Size(72, 14);
            this.ltMessage.TabIndex = 4;
            this.ltMessage.Text = "数据处理结果";
            // 
            // LtMessageGridForm
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.ltMessage);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gridControl1);
            this.Name = "LtMessageGridForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "输出信息";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
