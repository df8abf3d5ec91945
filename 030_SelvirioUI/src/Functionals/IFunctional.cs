// The LabelCloud generation's functional contracts (written from their callers: MdiChildControl implements IFunctional,
// its helpers are IFormHelper scripts with an Owner; the hosting container rebuilds and unregisters).
using System;
using System.Collections.Generic;

namespace Selvirio.Common
{
    public interface IFunctional
    {
        bool IsReleased { get; }

        FunctionalInfo CurrentFunctionalInfo { get; }

        IFunctionalContainer FunctionalContainer { get; }

        IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; }

        IList<IFormHelper> CurrentHelpers { get; }

        bool OnCanUseAction(ActionInfo actionInfo);

        void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container);

        void Active();

        bool Release();
    }

    public interface IFunctionalContainer : IDisposable
    {
        IFunctional CurrentFunctional { get; }

        void BuildCurrentUI();

        void Register(IFunctional functional);

        void UnRegister(Guid functionalId);

        void Active(Guid functionalId);

        IFunctional CreateFunctional(FunctionalInfo functionalInfo);
    }

    public interface IFormHelper
    {
        IFunctional Owner { get; set; }

        void BeforeInitialization();

        void AfterInitialization();

        bool OnCanUseAction(ActionInfo actionInfo, bool canUse);

        void BeforeAction(ActionInfo actionInfo, ref bool handled);

        void AfterAction(ActionInfo actionInfo);
    }
}
