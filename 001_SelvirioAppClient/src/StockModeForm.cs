/*
 * A user control with two radio buttons that picks whether stock barcodes fill the transfer-out or
 * the transfer-in side, and raises AcceptStockChanged with the new mode whenever the selection
 * changes. Only rdoIn's CheckedChanged is handled: the two buttons share a container, so checking
 * either one flips rdoIn and fires that handler. Setting AcceptStock from code checks the matching
 * button, so the event is raised only when the selection actually changes.
 */
using System;
using System.Windows.Forms;

namespace Selvirio.AppClient
{
    /// <summary>
    /// Carries the mode chosen on the control to AcceptStockChanged subscribers.
    /// </summary>
    public class AcceptStockChangeEventArgs:EventArgs
    {
        private StockTransferAcceptStock _acceptStock;

        public StockTransferAcceptStock AcceptStock
        {
            get
            {
                return _acceptStock;
            }

            set
            {
                _acceptStock = value;
            }
        }
    }

    public class StockModeForm : UserControl
    {
        /// <summary>
        /// Starts as TransferredOut, the enum default, which matches rdoOut being checked in
        /// InitializeComponent.
        /// </summary>
        private StockTransferAcceptStock _acceptStock;

        public event EventHandler<AcceptStockChangeEventArgs> AcceptStockChanged;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoOut;
        private System.Windows.Forms.RadioButton rdoIn;

        public StockModeForm()
        {
            InitializeComponent();
            rdoIn.CheckedChanged += AcceptStockChange;
        }

        private void OnAcceptStockChanged(AcceptStockChangeEventArgs e)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // subscriber list, even if a handler is removed in between.
            var callback = AcceptStockChanged;
            if (callback != null)
            {
                callback(this, e);
            }
        }

        private void AcceptStockChange(object sender, EventArgs e)
        {
            // The mode is read from the button state, not passed in. For example, checking rdoOut
            // unchecks rdoIn, which yields TransferredOut.
            _acceptStock = (rdoIn.Checked ? StockTransferAcceptStock.TransferredIn : StockTransferAcceptStock.TransferredOut);
            OnAcceptStockChanged(new AcceptStockChangeEventArgs(){AcceptStock = _acceptStock});
        }

        /// <summary>
        /// The setter both stores the value and moves the radio selection, so setting it can raise
        /// AcceptStockChanged as a side effect.
        /// </summary>
        public StockTransferAcceptStock AcceptStock
        {
            get
            {
                return _acceptStock;
            }
            set
            {
                _acceptStock = value;
                // A value outside the two members updates only the field; no button changes and no
                // event is raised.
                switch (value)
                {
                    case StockTransferAcceptStock.TransferredOut:
                        rdoOut.Checked = true;
                        break;
                    case StockTransferAcceptStock.TransferredIn:
                        rdoIn.Checked = true;
                        break;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.label1 = new System.Windows.Forms.Label();
            this.rdoOut = new System.Windows.Forms.RadioButton();
            this.rdoIn = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 20);
            this.label1.Text = "模式:";
            // 
            // rdoOut
            // 
            this.rdoOut.Checked = true;
            this.rdoOut.Location = new System.Drawing.Point(50, 1);
            this.rdoOut.Name = "rdoOut";
            this.rdoOut.Size = new System.Drawing.Size(72, 20);
            this.rdoOut.TabIndex = 1;
            this.rdoOut.Text = "调出";
            // 
            // rdoIn
            // 
            this.rdoIn.Location = new System.Drawing.Point(124, 1);
            this.rdoIn.Name = "rdoIn";
            this.rdoIn.Size = new System.Drawing.Size(63, 20);
            this.rdoIn.TabIndex = 1;
            this.rdoIn.TabStop = false;
            this.rdoIn.Text = "调入";
            // 
            // StockModeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.rdoIn);
            this.Controls.Add(this.rdoOut);
            this.Controls.Add(this.label1);
            this.Name = "StockModeForm";
            this.Size = new System.Drawing.Size(220, 22);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
