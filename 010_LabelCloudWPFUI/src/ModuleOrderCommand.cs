/*
 * Command that reads FModuleKey from the ValueInfo passed as parameter and opens that module's
 * billing page in a modal web view. A parameter of another type, or a missing or empty key, does
 * nothing.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
	/// <summary>
	/// 模块订单
	/// </summary>
	public class ModuleOrderCommand : CommandBase
	{
		public static ICommand Instance = new ModuleOrderCommand();

		protected override void OnExecute(object parameter)
		{
			base.OnExecute(parameter);
			var valueInfo = parameter as ValueInfo;
			// A non-ValueInfo parameter gives a null key through the ?. operator, so the check
			// below returns.
			string moduleKey = valueInfo?.CurrentInfo.GetValue<string>("FModuleKey");
			if (string.IsNullOrEmpty(moduleKey)) return;

			IGlobalEnvironment globalEnv = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj");
			string url = globalEnv.GetModuleBillAddress(moduleKey);
			var win = new WebViewWindow("模块订单", url);
			win.ShowDialog();
		}
	}
}
