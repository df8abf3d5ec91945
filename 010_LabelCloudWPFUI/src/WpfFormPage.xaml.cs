/*
 * A base UserControl that gives WPF pages a minimal IFunctional implementation: every action is
 * allowed, Release only sets IsReleased, and Initialization stores the info and container.
 */
using System.Windows.Controls;
using Selvirio.Common;
using Selvirio.UI;

namespace LabelCloud.WPFUI
{
    public class WpfFormPage : UserControl, IFunctional
    {
        #region IFunctional
        public FunctionalPageState CurAppFunctional { get; set; }
        public FunctionalInfo CurrentFunctionalInfo { get; private set; }
        public IgnoreCaseHashtable FunctionalArgs { get; } = new IgnoreCaseHashtable();
        public IFunctionalContainer FunctionalContainer { get; private set; }
        public bool IsReleased { get; private set; }
        public IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; } = new IgnoreCaseDictionary<ActionHandler>();

        public bool OnCanUseAction(ActionInfo actionInfo)
        {
            // No action is filtered out, so every action is offered.
            return true;
        }

        public bool Release()
        {
            IsReleased = true;
            return true;
        }

        public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
        {
            CurrentFunctionalInfo = functionalInfo;
            FunctionalContainer = container;
        }

        public void Active()
        {
            // CurAppFunctional must be set before Active is called, because the page places itself
            // in that state's OwnerChannel border.
            CurAppFunctional.OwnerChannel.ContainerBorder.Child = this;
        }
        #endregion

        public System.Collections.Generic.IList<IFormHelper> CurrentHelpers { get; } = new System.Collections.Generic.List<IFormHelper>();
    }
}
