/*
 * Disposable host for functionals. Register takes the instance, UnRegister and Active address it
 * by Guid, and CreateFunctional builds one from a FunctionalInfo.
 */
using System;
using System.Windows.Forms;


namespace Selvirio.Business
{
    public interface IFunctionalContainer : IDisposable
    {
        IFunctional CurrentFunctional { get; }

        void BuildCurrentUI();

        void Register(IFunctional functional);       

        void UnRegister(Guid functionalId);

        void Active(Guid functionalId);

        IFunctional CreateFunctional(FunctionalInfo functionalInfo);

    }
}
