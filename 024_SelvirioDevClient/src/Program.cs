using System;
using System.Windows.Forms;
using Furious.Authentication;
using Furious.Authorize;
using Furious.Common;
using Selvirio.Business;
using Selvirio.UI;

namespace Selvirio.DevClient
{
    /// <summary>
    /// The dev shell: DevClient.config beside the exe, sign-in of a design user (DevAuthInfo: the user name and
    /// password given on the command line, and this machine's id, which the server's licence checks for the
    /// design platform), then MainForm, whose menu opens the screens DevClient.config registers by key.
    /// </summary>
    public class Program : DesktopApplicationRun
    {
        private readonly string[] args;

        private Program(string[] args)
        {
            this.args = args;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            new Program(args).Start("DevClient.config", "DevClient", ClientProgramType.RunTimeDesign);
        }

        protected override bool SignIn()
        {
            if (args.Length < 1)
            {
                LtMessageBox.MessageError("Selvirio.DevClient.exe <user name> [<password>]");
                return false;
            }
            var authInfo = new DevAuthInfo { UserName = args[0], Password = args.Length > 1 ? args[1] : string.Empty };
            authInfo.Properties["deviceid"] = MachineInfo.GetSystemInfo();
            Passport passport = Container.Resolve<ISessionManager>().Login(authInfo);
            Global.Instance["Session"] = passport.Session;
            Global.Instance["Passport"] = passport;
            Global.Instance["ApplicationTitle"] = Selvirio.Common.Constants.DevApplicationTitle;
            return true;
        }

        protected override Form CreateMainForm()
        {
            return new MainForm();
        }
    }
}
