/*
 * Launches the DomainContainer2 executable with elevation to install (--runtime=2) or uninstall
 * (--runtime=3) it as a standalone service for the logged-in domain. Each call blocks until that
 * process exits. Both methods require a Passport in Global.
 */
using System.Text;
using System.Diagnostics;
using Selvirio;
using Microsoft.Practices.Unity;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;

namespace LabelCloud.Business.DomainContainer
{
	public static class Utils
	{
		/// <summary>
		/// 以独立的服务运行 DomainContainer2
		/// </summary>
		public static void InstallWindowServices()
		{
			// Without a login, nothing is launched.
			if (!Global.Instance.ContainsKey("Passport"))
			{
				throw new SelvirioException("请先登录");
			}
			var passport = (Selvirio.Authentication.Passport)Global.Instance["Passport"];
			var domainNumber = passport.Properties.GetString("DomainNumber");
			var sessionManager = Global.Instance.Container.Resolve<Selvirio.Authentication.ISessionManager>("ServerObj");
			var content = sessionManager.CreateAuthToken("DomainContainer", new IgnoreCaseHashtable() {
				{"DomainNumber", domainNumber},
				{"LoginMail", "services@" + domainNumber + ".dc"} }, passport.Session.SessionId);

			var si = new ProcessStartInfo();
			si.FileName = Global.DomainContainer2Path;
			si.Arguments = "--runtime=2 --domain=" + domainNumber + " --content=" + content;
			si.CreateNoWindow = true;
			// The RunAs verb asks the shell to start the process elevated.
			si.Verb = "RunAs";
			var start = Process.Start(si);
			// If Process.Start returns null, there is nothing to wait for; otherwise the caller
			// blocks until the process exits.
			start?.WaitForExit();
		}

		/// <summary>
		/// 卸载以独立的服务方式运行的 DomainContainer2
		/// </summary>
		public static void UninstallWindowServices()
		{
			if (!Global.Instance.ContainsKey("Passport"))
			{
				throw new SelvirioException("请先登录");
			}
			var passport = (Selvirio.Authentication.Passport)Global.Instance["Passport"];
			var domainNumber = passport.Properties.GetString("DomainNumber");
			var si = new ProcessStartInfo();
			si.FileName = Global.DomainContainer2Path;
			// Uninstalling passes only the domain, with no auth token.
			si.Arguments = "--runtime=3 --domain=" + domainNumber;
			si.CreateNoWindow = true;
			si.Verb = "RunAs";
			var start = Process.Start(si);
			start?.WaitForExit();
		}
	}
}
