using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Selvirio.UI.ReportSystem
{
    public partial class ReportSystemForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.gridSourceTable = new DevExpress.XtraGrid.GridControl();
            this.gvSourceTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSourceTable)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.gridSourceTable);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(811, 457);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "报表数据";
            // 
            // gridSourceTable
            // 
            this.gridSourceTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSourceTable.Location = new System.Drawing.Point(2, 23);
            this.gridSourceTable.MainView = this.gvSourceTable;
            this.gridSourceTable.Name = "gridSourceTable";
            this.gridSourceTable.Size = new System.Drawing.Size(807, 432);
            this.gridSourceTable.TabIndex = 3;
            this.gridSourceTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSourceTable});
            // 
            // gvSourceTable
            // 
            this.gvSourceTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvSourceTable.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSourceTable.GridControl = this.gridSourceTable;
            this.gvSourceTable.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this.gvSourceTable.Name = "gvSourceTable";
            this.gvSourceTable.OptionsBehavior.Editable = false;
            this.gvSourceTable.OptionsCustomization.AllowFilter = false;
            this.gvSourceTable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSourceTable.OptionsView.ColumnAutoWidth = false;
            this.gvSourceTable.OptionsView.EnableAppearanceEvenRow = true;
            this.gvSourceTable.OptionsView.ShowFooter = true;
            this.gvSourceTable.OptionsView.ShowHorzLines = false;
            this.gvSourceTable.OptionsView.ShowIndicator = false;
            // 
            // ReportSystemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 457);
            this.Controls.Add(this.groupControl1);
            this.Name = "ReportSystemForm";
            this.Text = "ReportSystemForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSourceTable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupControl groupControl1;
        private GridControl gridSourceTable;
        private GridView gvSourceTable;
    }
}
