/*
 * Singleton command that runs a toolbar action. It looks up the handler by the action's key, then
 * lets each current helper veto the run through BeforeAction. The handler runs only if no helper
 * cancelled and the handler is not null. AfterAction is then called on every helper, whether or
 * not the action ran.
 */
using System;
using System.Windows.Input;

namespace LabelCloud.WPFUI
{
	public class ActionToolBarCommand : ICommand
	{
		private ActionToolBarCommand()
		{

		}
		public static ICommand Instance { get; } = new ActionToolBarCommand();

		public void Execute(object parameter)
		{
			var actionInfoLink = parameter as ActionInfoLink;
			if (actionInfoLink == null) return;
			var handler = actionInfoLink.Functional.ActionHandlers[actionInfoLink.ActionInfo.Key];
			bool cancleExec = false;
			foreach (var helper in actionInfoLink.Functional.CurrentHelpers)
			{
				// Once one helper sets the flag, the helpers after it get no BeforeAction call.
				if (cancleExec) break;
				helper.BeforeAction(actionInfoLink.ActionInfo, ref cancleExec);
			}
			if (!cancleExec && handler != null)
				handler(actionInfoLink.Functional, new Selvirio.Common.ActionEventArgs(actionInfoLink.ActionInfo));
			foreach (var helper in actionInfoLink.Functional.CurrentHelpers)
			{
				helper.AfterAction(actionInfoLink.ActionInfo);
			}
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;
	}
}
