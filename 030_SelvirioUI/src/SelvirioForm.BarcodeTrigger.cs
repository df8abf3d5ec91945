// Written for the build from the Windows CE forms that override these members (LoginForm, SearchForm,
// ScmBillForm): a form that answers UseRaiseBarcodeTrigger gets the scanner's reads from the registered
// IBarcodePortal through OnBarcodeTigger, on the form's thread, while it is the active form (the portal's GetActiveForm).
// SearchForm keeps its column widths under its own config node (UpdateCurrentConfigElement, BuildChildNode).
using System;
using System.Windows.Forms;
using System.Xml;
using Selvirio.Device;

namespace Selvirio.UI
{
    public partial class SelvirioForm
    {
        private IBarcodePortal barcodeTriggerPortal;

        /// <summary>
        /// True routes the scanner's reads to OnBarcodeTigger while this form is active.
        /// </summary>
        public virtual bool UseRaiseBarcodeTrigger
        {
            get { return false; }
        }

        protected virtual void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
        }

        /// <summary>
        /// Makes ConfigElement point at another element (a dialog's own node under its form's node).
        /// </summary>
        protected void UpdateCurrentConfigElement(XmlElement element)
        {
            this.configElement = element;
        }

        /// <summary>
        /// The child element of that name, created under the parent when missing.
        /// </summary>
        protected XmlElement BuildChildNode(XmlElement parent, string name)
        {
            XmlElement child = parent.SelectSingleNode(name) as XmlElement;
            if (child == null)
            {
                child = this.ConfigDocument.CreateElement(name);
                parent.AppendChild(child);
            }
            return child;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.SubscribeBarcodeTrigger();
        }

        /// <summary>
        /// Where no window manager reports activation (X without one), the form listens from the time it
        /// shows; OnPortalBarcode then passes on only the reads made while it is the portal's active form.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.SubscribeBarcodeTrigger();
        }

        private void SubscribeBarcodeTrigger()
        {
            // A form shown with no client container (by itself) has no portal to listen to.
            if (this.IsDesignMode || !this.UseRaiseBarcodeTrigger || this.barcodeTriggerPortal != null || this.ContainerAdapter == null)
            {
                return;
            }
            IBarcodePortal portal;
            try
            {
                portal = this.ContainerAdapter.Resolve<IBarcodePortal>();
            }
            catch (Furious.FuriousException)
            {
                portal = null;
            }
            // A client that registers no portal (the desktop client) has no scanner to listen to.
            if (portal == null)
            {
                return;
            }
            this.barcodeTriggerPortal = portal;
            this.barcodeTriggerPortal.OnBarcode += this.OnPortalBarcode;
        }

        private void OnPortalBarcode(IBarcodeDevice device, string barcode)
        {
            // A device may read on its own thread (025 SocketBarcodeDevice); the form handles the read on its own.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() => this.OnPortalBarcode(device, barcode)));
                return;
            }
            if (this.barcodeTriggerPortal != null && this.barcodeTriggerPortal.GetActiveForm() == this)
            {
                this.OnBarcodeTigger(device, barcode);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (this.barcodeTriggerPortal != null)
            {
                this.barcodeTriggerPortal.OnBarcode -= this.OnPortalBarcode;
                this.barcodeTriggerPortal = null;
            }
        }
    }
}
