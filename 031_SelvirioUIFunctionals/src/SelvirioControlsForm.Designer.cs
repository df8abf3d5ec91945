namespace Selvirio.UI.Functionals
{
    partial class SelvirioControlsForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Furious.Data.SmartSource smartSource1;
        private Selvirio.UI.AdvancedQuery.SearchPanel searchPanel1;
        private SmartSourceManager smartSourceManager1;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.smartSource1 = new Furious.Data.SmartSource();
            this.smartSourceManager1 = new SmartSourceManager();
            this.searchPanel1 = new Selvirio.UI.AdvancedQuery.SearchPanel();
            ((System.ComponentModel.ISupportInitialize)(this.smartSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // smartSource1
            // 
            this.smartSource1.Key = "smartSource1";
            this.smartSource1.OwnerControl = (System.Windows.Forms.ContainerControl)(this);
            this.smartSource1.ParentSource = null;
            this.smartSource1.SourceScript = new Furious.Data.SqlScript(null, null, null);
            this.smartSource1.TableCaption = null;
            this.smartSource1.TableName = null;
            // 
            // smartSourceManager1
            // 
            this.smartSourceManager1.ConnectionString = null;
            // 
            // searchPanel1
            // 
            this.searchPanel1.DataSource = null;
            this.searchPanel1.DefaultSymbolKey = null;
            this.searchPanel1.Location = new System.Drawing.Point(12, 12);
            this.searchPanel1.Name = "searchPanel1";
            this.searchPanel1.Size = new System.Drawing.Size(524, 29);
            this.searchPanel1.TabIndex = 1;
            // 
            // SelvirioControlsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 262);
            this.Controls.Add(this.searchPanel1);
            this.Name = "SelvirioControlsForm";
            this.Text = "SelvirioControlsForm";
            ((System.ComponentModel.ISupportInitialize)(this.smartSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
