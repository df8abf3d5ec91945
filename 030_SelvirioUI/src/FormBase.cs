/*
 * A dialog form that plugs into a functional container. The container first calls Initialization
 * to pass in its descriptor and itself. Active then shows the form modally at the top-left corner,
 * and Release closes the form unless it is already closing. When the form closes, it unregisters
 * itself from the container using the descriptor's Id. It also marks itself as closing, so a later
 * Release does not call Close a second time.
 */
using System;
using System.Windows.Forms;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class FormBase : SelvirioForm, IFunctional
    {
        private System.ComponentModel.IContainer components = null;

        public FormBase()
        {
            this.InitializeComponent();
        }

        private readonly IgnoreCaseDictionary<ActionHandler> actionHandlers = new IgnoreCaseDictionary<ActionHandler>();
        private bool isClosing = false;

        #region IFunctional 成员

        public bool IsReleased
        {
            get { throw new NotSupportedException(); }
        }

        private FunctionalInfo _functionalInfo;

        public FunctionalInfo CurrentFunctionalInfo
        {
            get { return this._functionalInfo; }
        }

        private IFunctionalContainer _container;

        public IFunctionalContainer FunctionalContainer
        {
            get { return this._container; }
        }

        public IgnoreCaseDictionary<ActionHandler> ActionHandlers
        {
            get { return this.actionHandlers; }
        }

        public IFormHelper CurrentHelper
        {
            get { return null; }
        }

        /// <summary>
        /// Allows every action by default; a derived form can override this to refuse some.
        /// </summary>
        public virtual bool OnCanUseAction(ActionInfo actionInfo)
        {
            return true;
        }

        public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
        {
            this._functionalInfo = functionalInfo;
            this._container = container;
        }

        public void Active()
        {
            this.Left = this.Top = 0;
            // ShowDialog blocks until the form closes, so Active returns only after OnClosed has
            // unregistered the form.
            this.ShowDialog();
        }

        public bool Release()
        {
            if (!this.isClosing)
            {
                Close();
            }
            return true;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Initialization must have run before the form closes, because both the container and
            // the descriptor are dereferenced here.
            this.FunctionalContainer.UnRegister(this.CurrentFunctionalInfo.Id);

            this.isClosing = true;

            base.OnClosed(e);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(322, 299);
            this.Name = "FormBase";
            this.Text = "FormBase";
            this.ResumeLayout(false);
        }
    }
}
