using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selvirio.AppClient
{
    partial class StockTransferStandardEx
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
            // plTop
            // 
            this.plTop.Size = new System.Drawing.Size(232, 30);
            // 
            // plClient
            // 
            this.plClient.Size = new System.Drawing.Size(232, 256);
            // 
            // tabControl
            // 
            this.tabControl.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.tabControl.Size = new System.Drawing.Size(232, 256);
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            // 
            // btnCommit
            // 
            this.btnCommit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnCommit.Location = new System.Drawing.Point(166, 1);
            // 
            // tabSummary
            // 
            this.tabSummary.Location = new System.Drawing.Point(4, 25);
            this.tabSummary.Size = new System.Drawing.Size(224, 227);
            // 
            // plSourceView
            // 
            this.plSourceView.Size = new System.Drawing.Size(224, 227);
            // 
            // plCard
            // 
            this.plCard.Size = new System.Drawing.Size(232, 256);
            // 
            // btnSourceBill
            // 
            this.btnSourceBill.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            this.btnSourceBill.Size = new System.Drawing.Size(100, 28);
            // 
            // plSummaryStatus
            // 
            this.plSummaryStatus.Location = new System.Drawing.Point(0, 199);
            this.plSummaryStatus.Size = new System.Drawing.Size(224, 28);
            // 
            // chkStore
            // 
            this.chkStore.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            // 
            // plSummaryClient
            // 
            this.plSummaryClient.Size = new System.Drawing.Size(224, 199);
            // 
            // plSummaryBottom
            // 
            this.plSummaryBottom.Location = new System.Drawing.Point(0, 116);
            this.plSummaryBottom.Size = new System.Drawing.Size(224, 83);
            // 
            // plSummary
            // 
            this.plSummary.Size = new System.Drawing.Size(224, 113);
            // 
            // splSummary
            // 
            this.splSummary.Location = new System.Drawing.Point(0, 113);
            this.splSummary.Size = new System.Drawing.Size(224, 3);
            // 
            // StockTransferStandardEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Name = "StockTransferStandardEx";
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
    }
}
