namespace Selvirio.UI.AdvancedQuery
{
    partial class SearchPanel
    {
        private System.ComponentModel.IContainer components;
        private QueryExpressionPanel queryExpressionPanel;
        protected DevExpress.XtraEditors.LabelControl lbSearch;
        protected DevExpress.XtraEditors.SimpleButton btnSearch;
        protected DevExpress.XtraEditors.SimpleButton btnAdavance;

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
            this.lbSearch = new DevExpress.XtraEditors.LabelControl();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.queryExpressionPanel = new QueryExpressionPanel();
            this.btnAdavance = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lbSearch
            // 
            this.lbSearch.Location = new System.Drawing.Point(6, 6);
            this.lbSearch.Name = "lbSearch";
            this.lbSearch.Size = new System.Drawing.Size(60, 14);
            this.lbSearch.TabIndex = 3;
            this.lbSearch.Text = "查找工具栏";
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSearch.Image = global::Selvirio.UI.Properties.Resources.Simg_Search;
            this.btnSearch.Location = new System.Drawing.Point(451, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(53, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "查找";
            this.btnSearch.Click += new System.EventHandler(this.BtnSearchClick);
            // 
            // queryExpressionPanel
            // 
            this.queryExpressionPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.queryExpressionPanel.Location = new System.Drawing.Point(70, 2);
            this.queryExpressionPanel.Name = "queryExpressionPanel";
            this.queryExpressionPanel.Size = new System.Drawing.Size(377, 25);
            this.queryExpressionPanel.TabIndex = 0;
            this.queryExpressionPanel.OnValueEditorKeyUp += new System.Windows.Forms.KeyEventHandler(this.queryExpressionPanel_OnValueEditorKeyUp);
            // 
            // btnAdavance
            // 
            this.btnAdavance.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdavance.Location = new System.Drawing.Point(503, 3);
            this.btnAdavance.Name = "btnAdavance";
            this.btnAdavance.Size = new System.Drawing.Size(19, 23);
            this.btnAdavance.TabIndex = 2;
            this.btnAdavance.Text = "●";
            this.btnAdavance.Click += new System.EventHandler(this.BtnAdavanceClick);
            // 
            // SearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnAdavance);
            this.Controls.Add(this.lbSearch);
            this.Controls.Add(this.queryExpressionPanel);
            this.Name = "SearchPanel";
            this.Size = new System.Drawing.Size(524, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
