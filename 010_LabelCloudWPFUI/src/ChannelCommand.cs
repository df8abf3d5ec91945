/*
 * Singleton command that makes the ChannelPageState passed as parameter the main window's current
 * channel page. Any other parameter is ignored.
 */
using System;
using System.Windows.Input;

namespace LabelCloud.WPFUI
{
	public class ChannelCommand : ICommand
	{
		private ChannelCommand()
		{

		}
		public static ICommand Instance { get; } = new ChannelCommand();

		public void Execute(object parameter)
		{
			var channelPage = parameter as ChannelPageState;
			if (channelPage == null) return;
			MainWindowState.Instance.CurrentChannelPage = channelPage;
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;
	}
}
