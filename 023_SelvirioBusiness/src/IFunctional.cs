/*
 * Contract for one functional module hosted in an IFunctionalContainer. It is initialized with a
 * FunctionalInfo and its container, then activated and released, and it exposes its action
 * handlers, its current IFormHelper and an OnCanUseAction check.
 */
using System.Windows.Forms;
using Furious.Common;


namespace Selvirio.Business
{
    public interface IFunctional
    {
        bool IsReleased { get; }

        FunctionalInfo CurrentFunctionalInfo { get;}

        IFunctionalContainer FunctionalContainer { get; }

        IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; }

        IFormHelper CurrentHelper { get; }

        bool OnCanUseAction(ActionInfo actionInfo);

        void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container);        

        void Active();

        bool Release();
    }
}
