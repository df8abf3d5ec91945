/*
 * An empty frame: the constructor creates only a component container and sets font scaling, and
 * Dispose releases that container before the base frame cleans up.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class BarcodeSourceInfoFrame : FrameBase
    {
        private System.ComponentModel.IContainer components = null;

        public BarcodeSourceInfoFrame()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
