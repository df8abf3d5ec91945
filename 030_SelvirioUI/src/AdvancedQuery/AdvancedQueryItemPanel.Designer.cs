using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selvirio.UI.AdvancedQuery
{
    partial class AdvancedQueryItemPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.sequencePictureBox = new System.Windows.Forms.PictureBox();
            this.deleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.queryExpressionPanel = new Selvirio.UI.AdvancedQuery.QueryExpressionPanel();
            ((System.ComponentModel.ISupportInitialize)(this.sequencePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // sequencePictureBox
            // 
            this.sequencePictureBox.Location = new System.Drawing.Point(0, 0);
            this.sequencePictureBox.Name = "sequencePictureBox";
            this.sequencePictureBox.Size = new System.Drawing.Size(25, 25);
            this.sequencePictureBox.TabIndex = 0;
            this.sequencePictureBox.TabStop = false;
            this.sequencePictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.sequencePictureBox_Paint);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(525, 1);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(47, 23);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = "删除";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // queryExpressionPanel
            // 
            this.queryExpressionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.queryExpressionPanel.Location = new System.Drawing.Point(26, 0);
            this.queryExpressionPanel.Name = "queryExpressionPanel";
            this.queryExpressionPanel.Size = new System.Drawing.Size(495, 25);
            this.queryExpressionPanel.TabIndex = 1;
            // 
            // AdvancedQueryItemPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.queryExpressionPanel);
            this.Controls.Add(this.sequencePictureBox);
            this.Name = "AdvancedQueryItemPanel";
            this.Size = new System.Drawing.Size(572, 25);
            ((System.ComponentModel.ISupportInitialize)(this.sequencePictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private PictureBox sequencePictureBox;
        private QueryExpressionPanel queryExpressionPanel;
        private DevExpress.XtraEditors.SimpleButton deleteButton;
    }
}
