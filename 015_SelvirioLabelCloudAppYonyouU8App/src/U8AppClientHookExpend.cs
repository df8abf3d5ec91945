/*
 * Client hook that, when focus moves to a YonyouU8App channel whose account setting is not ready,
 * asks the user and then opens the account setting form.
 */
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using System;
using System.Text;
using System.Windows.Forms;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
	public class U8AppClientHookExpend: IAppClientHookExpend
	{
		/// <summary>
		/// Set once a readiness check passes. It is not tied to an instance key, so later checks on
		/// this object return true for any key.
		/// </summary>
		private bool isInited;
		public void OnFocusChannelChanged(IgnoreCaseHashtable channelInfo, IgnoreCaseHashtable appPlugInfo)
		{
			if(channelInfo == null || appPlugInfo == null)
			{
				return;
			}

			//本身不是u8应用，什么也不用做
			if (!"YonyouU8App".Equals(appPlugInfo.GetString("FAppKey")))
			{
				return;
			}

			//检查是否完成配置，如果没有完成，就提示去配置
			if (CheckConfigIsReadly(appPlugInfo.GetString("FInstanceKey")))
			{
				return;
			}

			// The configuration form is shown modally only after the user confirms.
			if (!LtMessageBox.MessageQuestion("该云应用需要初始化后才能使用，是否现在初始化？"))
			{
				return;
			}

			var setFrm = CreateConfigFrom(appPlugInfo);
			setFrm?.ShowDialog();
		}

		public virtual bool CheckConfigIsReadly(string instanceKey)
		{
			if (isInited)
			{
				return true;
			}
			var appService = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
			var setting = appService.LoadConfig(Global.Instance.GetDomainNumber(), instanceKey, "AccountSetting");
			// Ready only when the "AccountSetting" config exists with more than two entries; two
			// or fewer means the prompt appears again.
			isInited = setting != null && setting.Count > 2;
			return isInited;
		}


		public Form CreateConfigFrom(IgnoreCaseHashtable appPlugInfo)
		{
			AccountSettingForm accountForm = new AccountSettingForm();
			accountForm.FunctionalInfo = new IgnoreCaseHashtable { { "FNumber", "U8AppAccountSetting" } };
			return accountForm;
		}
	}
}
