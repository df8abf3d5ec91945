/*
 * Resolves the "ServerObj" environment, gets the app plug-in manager address from it, and shows
 * that page in a modal web view window.
 */
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
	public class AppPlugManagerCommand : CommandExecuteBase
	{
		public override void Execute(IgnoreCaseHashtable args)
		{
			IGlobalEnvironment globalEnv = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");
			string url = globalEnv.GetAppPlugManagerAddress();
			var win = new WebViewWindow("云应用管理", url);
			win.ShowDialog();
		}
	}
}
