/*
 * Runs a functional unit as a modal dialog. A container calls Initialization to store the
 * functional info and itself, which then runs the OnInitialization hook that subclasses override.
 * Active shows the form modally, and closing it unregisters the form from its container by the
 * info's Id.
 */
using System;
using System.Windows.Forms;
using Selvirio.Business;
using Furious;
using Furious.Common;

namespace Selvirio.UI
{
    public partial class ChildForm : SelvirioForm, IFunctional
    {
        private FunctionalInfo currentFunctionalInfo;
        private IFunctionalContainer functionalContainer;


        public ChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false for keys not in the permission table, otherwise the stored flag;
        /// Initialization must run first because CurrentFunctionalInfo is read without a null
        /// check.
        /// </summary>
        protected bool HasPermission(string key)
        {
            if (!CurrentFunctionalInfo.Permissions.ContainsKey(key))
            {
                return false;
            }
            return CurrentFunctionalInfo.Permissions[key];
        }

        #region Implementation of IFunctional

        public virtual bool IsReleased
        {
            get { throw new NotImplementedException(); }
        }

        public FunctionalInfo CurrentFunctionalInfo
        {
            get
            {
                return currentFunctionalInfo;
            }
        }

        public IFunctionalContainer FunctionalContainer
        {
            get
            {
                return functionalContainer;
            }
        }

        public virtual IgnoreCaseDictionary<ActionHandler> ActionHandlers
        {
            get { throw new NotImplementedException(); }
        }

        public IFormHelper CurrentHelper
        {
            get { return null; }
        }

        public virtual bool OnCanUseAction(ActionInfo actionInfo)
        {
            throw new NotImplementedException();
        }

        public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
        {
            // The container is stored before delegating so that OnClosed can unregister from it;
            // the one-argument overload leaves it unset.
            functionalContainer = container;
            this.Initialization(functionalInfo);
        }

        public void Active()
        {
            // ShowDialog blocks until the dialog is closed.
            ShowDialog();
        }

        public bool Release()
        {
            return true;
        }

        public void Initialization(FunctionalInfo functionalInfo)
        {
            currentFunctionalInfo = functionalInfo;
            // The hook runs after the info is stored, so overrides can use CurrentFunctionalInfo
            // and HasPermission.
            OnInitialization();
        }

        #endregion

        protected virtual void OnInitialization()
        {
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Only forms given a container unregister, using the Id stored at initialization.
            if (functionalContainer != null)
            {
                functionalContainer.UnRegister(CurrentFunctionalInfo.Id);
            }
        }
    }
}
