/*
 * Singleton command that opens the Popup passed as parameter by setting IsOpen. Any other
 * parameter is ignored, and no owner object is involved.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LabelCloud.WPFUI
{
	public class PopupContainerCommand : ICommand
	{
		private PopupContainerCommand()
		{

		}

		public static ICommand Instance { get; } = new PopupContainerCommand();

		public void Execute(object parameter)
		{
			var poper = parameter as Popup;
			if (poper != null)
			{
				poper.IsOpen = true;
			}
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;
	}
}
