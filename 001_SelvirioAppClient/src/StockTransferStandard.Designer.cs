using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selvirio.AppClient
{
    partial class StockTransferStandard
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabTransferInfo = new System.Windows.Forms.TabPage();
            this.plTop.SuspendLayout();
            this.plClient.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabSummary.SuspendLayout();
            this.tabBarcode.SuspendLayout();
            this.plSourceView.SuspendLayout();
            this.plSummaryStatus.SuspendLayout();
            this.plSummaryClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabTransferInfo);
            this.tabControl.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.tabControl.Controls.SetChildIndex(this.tabTransferInfo, 0);
            this.tabControl.Controls.SetChildIndex(this.tabRecord, 0);
            this.tabControl.Controls.SetChildIndex(this.tabBillHeader, 0);
            this.tabControl.Controls.SetChildIndex(this.tabBarcode, 0);
            this.tabControl.Controls.SetChildIndex(this.tabSummary, 0);
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            // 
            // btnCommit
            // 
            this.btnCommit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            // 
            // tabSummary
            // 
            this.tabSummary.Size = new System.Drawing.Size(180, 107);
            // 
            // tabBarcode
            // 
            this.tabBarcode.Location = new System.Drawing.Point(4, 25);
            this.tabBarcode.Size = new System.Drawing.Size(180, 104);
            // 
            // plScanedView
            // 
            this.plScanedView.Size = new System.Drawing.Size(180, 73);
            // 
            // plSourceView
            // 
            this.plSourceView.Size = new System.Drawing.Size(180, 107);
            // 
            // btnSourceBill
            // 
            this.btnSourceBill.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            // 
            // plSummaryStatus
            // 
            this.plSummaryStatus.Location = new System.Drawing.Point(0, 79);
            this.plSummaryStatus.Size = new System.Drawing.Size(180, 28);
            // 
            // chkStore
            // 
            this.chkStore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.chkStore.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            // 
            // tabRecord
            // 
            this.tabRecord.Location = new System.Drawing.Point(4, 25);
            this.tabRecord.Size = new System.Drawing.Size(180, 104);
            // 
            // plSummaryClient
            // 
            this.plSummaryClient.Size = new System.Drawing.Size(180, 79);
            // 
            // plSummaryBottom
            // 
            this.plSummaryBottom.Location = new System.Drawing.Point(0, -4);
            this.plSummaryBottom.Size = new System.Drawing.Size(180, 83);
            // 
            // plSummary
            // 
            this.plSummary.Size = new System.Drawing.Size(180, 0);
            // 
            // splSummary
            // 
            this.splSummary.Location = new System.Drawing.Point(0, -7);
            this.splSummary.Size = new System.Drawing.Size(180, 3);
            // 
            // tabBillHeader
            // 
            this.tabBillHeader.Location = new System.Drawing.Point(4, 25);
            this.tabBillHeader.Size = new System.Drawing.Size(180, 104);
            // 
            // tabTransferInfo
            // 
            this.tabTransferInfo.Location = new System.Drawing.Point(4, 25);
            this.tabTransferInfo.Name = "tabTransferInfo";
            this.tabTransferInfo.Size = new System.Drawing.Size(180, 104);
            this.tabTransferInfo.Text = "仓库";
            // 
            // StockTransferStandard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.Name = "StockTransferStandard";
            this.Text = "StockTransferStandard";
            this.plTop.ResumeLayout(false);
            this.plClient.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabSummary.ResumeLayout(false);
            this.tabBarcode.ResumeLayout(false);
            this.plSourceView.ResumeLayout(false);
            this.plSummaryStatus.ResumeLayout(false);
            this.plSummaryClient.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private TabPage tabTransferInfo;

    }
}
