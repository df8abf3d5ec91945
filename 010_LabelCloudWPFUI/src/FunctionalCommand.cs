/*
 * Singleton command that opens or switches to a functional page, with a wait cursor shown while it
 * works. A page without a live instance goes through ExecuteByCreate, which builds one according
 * to FOpenMode and then activates it. A page that already has an instance is only activated
 * through ExecuteByChange. Exceptions are logged and shown in an error message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Selvirio.Common;
using Selvirio.UI;
using log4net;

namespace LabelCloud.WPFUI
{
	public class FunctionalCommand : ICommand
	{
		private FunctionalCommand()
		{

		}

		public static ICommand Instance { get; } = new FunctionalCommand();

		private readonly ILog log = LogManager.GetLogger(typeof(FunctionalCommand));

		public void Execute(object parameter)
		{
			MainWindowState mainState = MainWindowState.Instance;
			var oldCursor = mainState.MainWindow.Cursor;
			try
			{
				mainState.MainWindow.Cursor = Cursors.Wait;
				FunctionalPageState funcPage = parameter as FunctionalPageState;
				if (funcPage == null) return;
				if (funcPage.FunctionalInstance == null)
				{
					ExecuteByCreate(funcPage);
					return;
				}
				ExecuteByChange(funcPage);
			}
			catch (Exception ex)
			{
				// The cursor is restored before the modal message box, because finally runs only
				// after that box is closed.
				mainState.MainWindow.Cursor = oldCursor;
				this.log.Error(ex);
				LtMessageBox.MessageError(ex.Message);
			}
			finally
			{
				mainState.MainWindow.Cursor = oldCursor;
			}
		}

		private void ExecuteByCreate(FunctionalPageState funcPage)
		{
			// Mode 1 creates the named type and hosts it in a WpfFormPage. Only if the type
			// resolves is the page stored and registered as running on its channel.
			if (funcPage.FOpenMode == 1) // WPF
			{
				var wpfPage = new WpfFormPage { CurAppFunctional = funcPage };
				var type = Global.GetAssemblyType(funcPage.FullTypeName);

				if (type != null)
				{
					object instance = Activator.CreateInstance(type);
					if (instance != null)
					{
						wpfPage.Content = instance;
						funcPage.FunctionalInstance = wpfPage;
						funcPage.OwnerChannel.AppendRunningFunc(funcPage);
					}
				}
			}
			else if (funcPage.FOpenMode == 2) // WPF 弹出窗口
			{
				var type = Global.GetAssemblyType(funcPage.FullTypeName);
				if (type != null)
				{
					var obj = Activator.CreateInstance(type) as Window;
					if (obj != null) obj.ShowDialog();
				}
			}
			else if (funcPage.FOpenMode == 3) // WinForm 
			{
				var winFormPage = new WinFormPage(funcPage);
				funcPage.FunctionalInstance = winFormPage;
				funcPage.OwnerChannel.AppendRunningFunc(funcPage);
			}
			else if (funcPage.FOpenMode == 5) // WinForm 弹出窗口
			{
				var type = Global.GetAssemblyType(funcPage.FullTypeName);
				if (type != null)
				{
					var obj = Activator.CreateInstance(type) as SelvirioForm;
					if (obj != null)
					{
						obj.FunctionalInfo = funcPage.CurrentInfo;
						((System.Windows.Forms.Form)obj).ShowDialog();
					}
				}
			}
			else if (funcPage.FOpenMode == 6)
			{
				var type = Global.GetAssemblyType(funcPage.FullTypeName);
				if (type != null)
				{
					var obj = Activator.CreateInstance(type) as ICommandExecute;
					if (obj != null) obj.Execute(funcPage.CurrentInfo);
				}
			}
			// Activation follows only when a mode above stored an instance; otherwise
			// ExecuteByChange returns at once.
			ExecuteByChange(funcPage);
		}

		private void ExecuteByChange(FunctionalPageState funcPage)
		{
			// Nothing happens without an owner channel that has a container border.
			if (funcPage.OwnerChannel?.ContainerBorder == null || funcPage.FunctionalInstance == null)
				return;
			MainWindowState m = MainWindowState.Instance;
			// The channel is made current before its functional page is set and activated, so the
			// page lands in the channel now on screen.
			m.CurrentChannelPage = funcPage.OwnerChannel;
			m.CurrentChannelPage.CurrentFunctionalPage = funcPage;
			funcPage.FunctionalInstance.Active();
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;
	}
}
