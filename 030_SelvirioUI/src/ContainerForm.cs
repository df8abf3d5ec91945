/*
 * Base form that hosts functional modules, keeping them in a dictionary keyed by the Id of each
 * module's FunctionalInfo. CreateFunctional returns a module already registered under that Id, or
 * resolves a new one by its key from the container adapter, sets an MDI child's caption and
 * initializes it against this form. Register, UnRegister and Active then maintain the registry and
 * the current module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class ContainerForm : SelvirioForm, IFunctionalContainer
    {
        private IFunctional currentFunctional;
        private IContainer components;
        private readonly Dictionary<Guid, IFunctional> functionals = new Dictionary<Guid, IFunctional>();
        #region 构造初始化

        protected Dictionary<Guid, IFunctional> Functionals
        {
            get { return functionals; }
        }
        protected ContainerForm()
        {
            InitializeComponent();
        }

        public IFunctional CurrentFunctional
        {
            get { return currentFunctional; }
            protected set { currentFunctional = value; }
        }

        #endregion

        #region IFunctionalContainer 成员
        public virtual void Register(IFunctional functional)
        {
            // A second module with the same Id is ignored and the first one stays registered.
            if(!functionals.ContainsKey(functional.CurrentFunctionalInfo.Id))
            {
                functionals.Add(functional.CurrentFunctionalInfo.Id, functional);
            }
        }

        public virtual void UnRegister(Guid functionalId)
        {
            if(functionals.ContainsKey(functionalId))
            {
                functionals.Remove(functionalId);
            }
        }

        public virtual void Active(Guid functionalId)
        {
            // An unknown Id leaves CurrentFunctional unchanged and activates nothing.
            if (functionals.ContainsKey(functionalId))
            {
                currentFunctional = functionals[functionalId];
                currentFunctional.Active();
            }
        }

        /// <summary>
        /// Nothing to rebuild here; containers with bars and pages override it.
        /// </summary>
        public virtual void BuildCurrentUI()
        {
        }

        public virtual IFunctional CreateFunctional(FunctionalInfo functionalInfo)
        {
            // An existing instance is returned as is, without being initialized again.
            if (Functionals.ContainsKey(functionalInfo.Id)) return Functionals[functionalInfo.Id];
            IFunctional result = ContainerAdapter.Resolve<IFunctional>(functionalInfo.Key);
            // A key that resolves to nothing throws, with the key in the message.
            if (result == null) throw new FuriousException("Invalid FunctionalKey:{0}", functionalInfo.Key);
            if (result is IMdiChild)
            {
                (result as IMdiChild).CurrentForm.Text = functionalInfo.Caption;
            }
            
            // CreateFunctional does not add the result to Functionals itself; Register must be
            // called for Active to find it.
            result.Initialization(functionalInfo,this);
            return result;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "ContainerForm";
        }
    }
}
