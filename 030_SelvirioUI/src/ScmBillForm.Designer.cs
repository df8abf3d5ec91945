namespace Selvirio.UI
{
    partial class ScmBillForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.plTop = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnCommit = new System.Windows.Forms.Button();
            this.plCard = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.ckhOnlyPartial = new System.Windows.Forms.CheckBox();
            this.chkStore = new System.Windows.Forms.CheckBox();
            this.plSummaryStatus = new System.Windows.Forms.Panel();
            this.storeListView = new System.Windows.Forms.ListView();
            this.btnSourceBill = new System.Windows.Forms.Button();
            this.plClient = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabBillHeader = new System.Windows.Forms.TabPage();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.plSummaryClient = new System.Windows.Forms.Panel();
            this.plSummaryBottom = new System.Windows.Forms.Panel();
            this.scanedListView = new System.Windows.Forms.ListView();
            this.plSummary = new System.Windows.Forms.Panel();
            this.summaryListView = new System.Windows.Forms.ListView();
            this.splSummary = new System.Windows.Forms.Splitter();
            this.tabBarcode = new System.Windows.Forms.TabPage();
            this.plScanedView = new System.Windows.Forms.Panel();
            this.plSourceView = new System.Windows.Forms.Panel();
            this.tabRecord = new System.Windows.Forms.TabPage();
            this.plTop.SuspendLayout();
            this.plCard.SuspendLayout();
            this.panel1.SuspendLayout();
            this.plSummaryStatus.SuspendLayout();
            this.plClient.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabSummary.SuspendLayout();
            this.plSummaryClient.SuspendLayout();
            this.plSummary.SuspendLayout();
            this.tabBarcode.SuspendLayout();
            this.plScanedView.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTop
            // 
            this.plTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plTop.BackColor = System.Drawing.Color.White;
            this.plTop.Controls.Add(this.btnReset);
            this.plTop.Controls.Add(this.plCard);
            this.plTop.Controls.Add(this.plClient);
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Margin = new System.Windows.Forms.Padding(0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(788, 549);
            this.plTop.TabIndex = 0;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(4, 279);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(192, 43);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "重置";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Visible = false;
            // 
            // btnCommit
            // 
            this.btnCommit.AllowDrop = true;
            this.btnCommit.Location = new System.Drawing.Point(3, 335);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new System.Drawing.Size(192, 43);
            this.btnCommit.TabIndex = 9;
            this.btnCommit.Text = "下推";
            this.btnCommit.UseVisualStyleBackColor = true;
            // Shown: the screen commits only through this button (hidden here, no bill could be committed).
            // 
            // plCard
            // 
            this.plCard.Controls.Add(this.panel1);
            this.plCard.Controls.Add(this.btnSourceBill);
            this.plCard.Dock = System.Windows.Forms.DockStyle.Left;
            this.plCard.Location = new System.Drawing.Point(0, 0);
            this.plCard.Margin = new System.Windows.Forms.Padding(0);
            this.plCard.Name = "plCard";
            this.plCard.Size = new System.Drawing.Size(200, 549);
            this.plCard.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.ckhOnlyPartial);
            this.panel1.Controls.Add(this.chkStore);
            this.panel1.Controls.Add(this.plSummaryStatus);
            this.panel1.Controls.Add(this.btnCommit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 81);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 468);
            this.panel1.TabIndex = 17;
            // 
            // btnEdit
            // 
            this.btnEdit.AccessibleName = "";
            this.btnEdit.Location = new System.Drawing.Point(5, 8);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(189, 23);
            this.btnEdit.TabIndex = 16;
            this.btnEdit.Text = "编辑";
            this.btnEdit.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleName = "";
            this.btnDelete.Location = new System.Drawing.Point(5, 37);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(189, 23);
            this.btnDelete.TabIndex = 15;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // ckhOnlyPartial
            // 
            this.ckhOnlyPartial.AutoSize = true;
            this.ckhOnlyPartial.BackColor = System.Drawing.Color.Transparent;
            this.ckhOnlyPartial.Checked = true;
            this.ckhOnlyPartial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckhOnlyPartial.ForeColor = System.Drawing.Color.Blue;
            this.ckhOnlyPartial.Location = new System.Drawing.Point(5, 271);
            this.ckhOnlyPartial.Name = "ckhOnlyPartial";
            this.ckhOnlyPartial.Size = new System.Drawing.Size(96, 21);
            this.ckhOnlyPartial.TabIndex = 14;
            this.ckhOnlyPartial.Text = "余量订单/部分订单";
            this.ckhOnlyPartial.UseVisualStyleBackColor = false;
            // 
            // chkStore
            // 
            this.chkStore.AutoSize = true;
            this.chkStore.BackColor = System.Drawing.Color.Transparent;
            this.chkStore.Checked = true;
            this.chkStore.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStore.ForeColor = System.Drawing.Color.Blue;
            this.chkStore.Location = new System.Drawing.Point(5, 299);
            this.chkStore.Name = "chkStore";
            this.chkStore.Size = new System.Drawing.Size(96, 21);
            this.chkStore.TabIndex = 13;
            this.chkStore.Text = "显示库存信息";
            this.chkStore.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.chkStore.UseVisualStyleBackColor = false;
            this.chkStore.Visible = false;
            // 
            // plSummaryStatus
            // 
            this.plSummaryStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.plSummaryStatus.BackColor = System.Drawing.Color.Transparent;
            this.plSummaryStatus.Controls.Add(this.storeListView);
            this.plSummaryStatus.Location = new System.Drawing.Point(3, 110);
            this.plSummaryStatus.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.plSummaryStatus.Name = "plSummaryStatus";
            this.plSummaryStatus.Size = new System.Drawing.Size(194, 158);
            this.plSummaryStatus.TabIndex = 12;
            // 
            // storeListView
            // 
            this.storeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.storeListView.FullRowSelect = true;
            this.storeListView.GridLines = true;
            this.storeListView.Location = new System.Drawing.Point(110, 0);
            this.storeListView.Margin = new System.Windows.Forms.Padding(0);
            this.storeListView.Name = "storeListView";
            this.storeListView.Size = new System.Drawing.Size(82, 155);
            this.storeListView.TabIndex = 16;
            this.storeListView.UseCompatibleStateImageBehavior = false;
            this.storeListView.View = System.Windows.Forms.View.Details;
            this.storeListView.Visible = false;
            // 
            // btnSourceBill
            // 
            this.btnSourceBill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(80)))), ((int)(((byte)(111)))));
            this.btnSourceBill.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSourceBill.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSourceBill.ForeColor = System.Drawing.Color.White;
            this.btnSourceBill.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSourceBill.Location = new System.Drawing.Point(0, 0);
            this.btnSourceBill.Margin = new System.Windows.Forms.Padding(0, 20, 2, 2);
            this.btnSourceBill.Name = "btnSourceBill";
            this.btnSourceBill.Size = new System.Drawing.Size(200, 39);
            this.btnSourceBill.TabIndex = 2;
            this.btnSourceBill.Text = "没有单据";
            this.btnSourceBill.UseVisualStyleBackColor = false;
            // 
            // plClient
            // 
            this.plClient.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plClient.Controls.Add(this.tabControl);
            this.plClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plClient.Location = new System.Drawing.Point(0, 0);
            this.plClient.Margin = new System.Windows.Forms.Padding(0);
            this.plClient.Name = "plClient";
            this.plClient.Padding = new System.Windows.Forms.Padding(2);
            this.plClient.Size = new System.Drawing.Size(0, 549);
            this.plClient.TabIndex = 5;
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(this.tabRecord);
            this.tabControl.Controls.Add(this.tabBillHeader);
            this.tabControl.Controls.Add(this.tabSummary);
            this.tabControl.Controls.Add(this.tabBarcode);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 1;
            this.tabControl.Size = new System.Drawing.Size(0, 545);
            this.tabControl.TabIndex = 1;
            // 
            // tabBillHeader
            // 
            this.tabBillHeader.BackColor = System.Drawing.Color.White;
            this.tabBillHeader.Location = new System.Drawing.Point(0, 0);
            this.tabBillHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tabBillHeader.Name = "tabBillHeader";
            this.tabBillHeader.Size = new System.Drawing.Size(0, 517);
            this.tabBillHeader.TabIndex = 4;
            this.tabBillHeader.Text = "单据主表";
            // 
            // tabSummary
            // 
            this.tabSummary.BackColor = System.Drawing.Color.White;
            this.tabSummary.Controls.Add(this.plSummaryClient);
            this.tabSummary.Location = new System.Drawing.Point(0, 0);
            this.tabSummary.Margin = new System.Windows.Forms.Padding(0);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.tabSummary.Size = new System.Drawing.Size(0, 517);
            this.tabSummary.TabIndex = 3;
            this.tabSummary.Text = "汇总单";
            // 
            // plSummaryClient
            // 
            this.plSummaryClient.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plSummaryClient.Controls.Add(this.plSummaryBottom);
            this.plSummaryClient.Controls.Add(this.plSummary);
            this.plSummaryClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plSummaryClient.Location = new System.Drawing.Point(0, 0);
            this.plSummaryClient.Margin = new System.Windows.Forms.Padding(0);
            this.plSummaryClient.Name = "plSummaryClient";
            this.plSummaryClient.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.plSummaryClient.Size = new System.Drawing.Size(0, 509);
            this.plSummaryClient.TabIndex = 3;
            // 
            // plSummaryBottom
            // 
            this.plSummaryBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plSummaryBottom.BackColor = System.Drawing.Color.White;
            this.plSummaryBottom.Controls.Add(this.scanedListView);
            this.plSummaryBottom.Location = new System.Drawing.Point(0, 247);
            this.plSummaryBottom.Name = "plSummaryBottom";
            this.plSummaryBottom.Size = new System.Drawing.Size(0, 262);
            this.plSummaryBottom.TabIndex = 1;
            // 
            // scanedListView
            // 
            this.scanedListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scanedListView.BackColor = System.Drawing.Color.White;
            this.scanedListView.CheckBoxes = true;
            this.scanedListView.FullRowSelect = true;
            this.scanedListView.GridLines = true;
            this.scanedListView.HideSelection = false;
            this.scanedListView.Location = new System.Drawing.Point(0, 0);
            this.scanedListView.Margin = new System.Windows.Forms.Padding(0);
            this.scanedListView.Name = "scanedListView";
            this.scanedListView.Size = new System.Drawing.Size(0, 262);
            this.scanedListView.TabIndex = 4;
            this.scanedListView.View = System.Windows.Forms.View.Details;
            // 
            // plSummary
            // 
            this.plSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plSummary.BackColor = System.Drawing.Color.White;
            this.plSummary.Controls.Add(this.summaryListView);
            this.plSummary.Controls.Add(this.splSummary);
            this.plSummary.Location = new System.Drawing.Point(0, 5);
            this.plSummary.Name = "plSummary";
            this.plSummary.Size = new System.Drawing.Size(0, 242);
            this.plSummary.TabIndex = 0;
            // 
            // summaryListView
            // 
            this.summaryListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryListView.BackColor = System.Drawing.Color.White;
            this.summaryListView.FullRowSelect = true;
            this.summaryListView.GridLines = true;
            this.summaryListView.HideSelection = false;
            this.summaryListView.Location = new System.Drawing.Point(0, 0);
            this.summaryListView.Margin = new System.Windows.Forms.Padding(0);
            this.summaryListView.Name = "summaryListView";
            this.summaryListView.Size = new System.Drawing.Size(0, 242);
            this.summaryListView.TabIndex = 3;
            this.summaryListView.View = System.Windows.Forms.View.Details;
            // 
            // splSummary
            // 
            this.splSummary.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splSummary.Location = new System.Drawing.Point(0, 238);
            this.splSummary.Name = "splSummary";
            this.splSummary.Size = new System.Drawing.Size(0, 4);
            this.splSummary.TabIndex = 2;
            this.splSummary.TabStop = false;
            // 
            // tabBarcode
            // 
            this.tabBarcode.BackColor = System.Drawing.Color.White;
            this.tabBarcode.Controls.Add(this.plScanedView);
            this.tabBarcode.Location = new System.Drawing.Point(0, 0);
            this.tabBarcode.Margin = new System.Windows.Forms.Padding(0);
            this.tabBarcode.Name = "tabBarcode";
            this.tabBarcode.Size = new System.Drawing.Size(0, 517);
            this.tabBarcode.TabIndex = 2;
            this.tabBarcode.Text = "明细";
            // 
            // plScanedView
            // 
            this.plScanedView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plScanedView.BackColor = System.Drawing.Color.Tomato;
            this.plScanedView.Controls.Add(this.plSourceView);
            this.plScanedView.Location = new System.Drawing.Point(0, 0);
            this.plScanedView.Name = "plScanedView";
            this.plScanedView.Size = new System.Drawing.Size(0, 512);
            this.plScanedView.TabIndex = 1;
            // 
            // plSourceView
            // 
            this.plSourceView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plSourceView.BackColor = System.Drawing.Color.Sienna;
            this.plSourceView.Location = new System.Drawing.Point(0, 0);
            this.plSourceView.Name = "plSourceView";
            this.plSourceView.Size = new System.Drawing.Size(0, 512);
            this.plSourceView.TabIndex = 3;
            // 
            // tabRecord
            // 
            this.tabRecord.BackColor = System.Drawing.Color.White;
            this.tabRecord.Location = new System.Drawing.Point(0, 0);
            this.tabRecord.Margin = new System.Windows.Forms.Padding(0);
            this.tabRecord.Name = "tabRecord";
            this.tabRecord.Size = new System.Drawing.Size(0, 517);
            this.tabRecord.TabIndex = 5;
            this.tabRecord.Text = "打印";
            // 
            // ScmBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(788, 549);
            this.Controls.Add(this.plTop);
            this.Name = "ScmBillForm";
            this.ShowIcon = false;
            this.Text = "ScmBillForm";
            this.plTop.ResumeLayout(false);
            this.plCard.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.plSummaryStatus.ResumeLayout(false);
            this.plClient.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabSummary.ResumeLayout(false);
            this.plSummaryClient.ResumeLayout(false);
            this.plSummary.ResumeLayout(false);
            this.tabBarcode.ResumeLayout(false);
            this.plScanedView.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected internal System.Windows.Forms.Panel plTop;
        protected internal System.Windows.Forms.Panel plClient;
        protected internal System.Windows.Forms.TabControl tabControl;
        protected internal System.Windows.Forms.Button btnReset;
        protected internal System.Windows.Forms.Button btnCommit;
        protected internal System.Windows.Forms.TabPage tabSummary;
        protected internal System.Windows.Forms.TabPage tabBarcode;
        protected internal System.Windows.Forms.Panel plScanedView;
        protected internal System.Windows.Forms.Panel plSourceView;
        protected internal System.Windows.Forms.Panel plCard;
        protected internal System.Windows.Forms.Button btnSourceBill;
        protected internal System.Windows.Forms.Panel plSummaryStatus;
        protected internal System.Windows.Forms.CheckBox chkStore;
        protected internal System.Windows.Forms.TabPage tabRecord;
        protected internal System.Windows.Forms.Panel plSummaryClient;
        protected internal System.Windows.Forms.Panel plSummaryBottom;
        protected internal System.Windows.Forms.Panel plSummary;
        protected internal System.Windows.Forms.Splitter splSummary;
        protected internal System.Windows.Forms.TabPage tabBillHeader;
        protected internal System.Windows.Forms.Panel panel1;
        protected internal System.Windows.Forms.Button btnEdit;
        protected internal System.Windows.Forms.Button btnDelete;
        protected System.Windows.Forms.CheckBox ckhOnlyPartial;
    }
}
