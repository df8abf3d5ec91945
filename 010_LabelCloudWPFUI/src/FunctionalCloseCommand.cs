/*
 * Singleton command that closes a running functional page. It removes the page from its channel's
 * running list, releases the instance and clears the reference. Exceptions are logged, not
 * rethrown.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Selvirio.Common;
using Selvirio.UI;
using log4net;

namespace LabelCloud.WPFUI
{
	public class FunctionalCloseCommand : ICommand
	{
		private FunctionalCloseCommand()
		{

		}
		public static FunctionalCloseCommand Instance { get; } = new FunctionalCloseCommand();

		private readonly ILog log = LogManager.GetLogger(typeof(FunctionalCloseCommand));

		public void Execute(object parameter)
		{
			try
			{
				var funcPage = parameter as FunctionalPageState;
				if (funcPage?.FunctionalInstance == null) return;
				funcPage.OwnerChannel.RemoveRunningFunc(funcPage);
				funcPage.FunctionalInstance.Release();
				// A null instance is what FunctionalCommand checks, so opening this page again
				// builds a new instance.
				funcPage.FunctionalInstance = null;
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;
	}
}
