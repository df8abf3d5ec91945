// The LabelCloud generation's functional contracts (written from their callers and implementers: MdiChildControl implements
// IFunctional, its helpers are IFormHelper scripts with an Owner; 010's WinFormPage is an IFunctionalContainer that hosts
// one functional and answers for it as an IFunctional).
using System;
using System.Collections.Generic;

namespace Selvirio.Common
{
    public interface IFunctional
    {
        bool IsReleased { get; }

        FunctionalInfo CurrentFunctionalInfo { get; }

        IgnoreCaseHashtable FunctionalArgs { get; }

        IFunctionalContainer FunctionalContainer { get; }

        IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; }

        IList<IFormHelper> CurrentHelpers { get; }

        bool OnCanUseAction(ActionInfo actionInfo);

        void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container);

        void Active();

        bool Release();
    }

    public interface IFunctionalContainer : IFunctional, IDisposable
    {
        IFunctional CurrentFunctional { get; }

        void BuildCurrentUI();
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
