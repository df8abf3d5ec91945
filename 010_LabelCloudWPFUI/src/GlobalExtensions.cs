/*
 * Extensions on Global: the passport is read from Properties["Passport"], the domain number from
 * that passport's properties, and the current time from the "ServerObj" environment. Expiry checks
 * in other classes therefore use server time, not the local clock.
 */
using System;
using System.Text;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
	internal static class GlobalExtensions
	{
		internal static Passport GetPassport(this Global target)
		{
			return (Passport)target.Properties["Passport"];
		}

		/// <summary>
		/// 返回域
		/// </summary>
		internal static string GetDomainNumber(this Global target)
		{
			return target.GetPassport().Properties.GetString("DomainNumber");
		}

		internal static DateTime GetCurrentTime(this Global target)
		{
			var globalEnv = target.Container.Resolve<IGlobalEnvironment>("ServerObj");
			return globalEnv.GetCurrentTime();
		}
	}
}
