using System;
using System.Windows.Forms;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Furious.Unity;
using Selvirio.Business;

namespace Selvirio.UI.AppClient
{
    /// <summary>
    /// The desktop client: AppClient.config beside the exe, sign-in through LoginForm (an ERP account the server
    /// lists, a user of it), the desktop load adapters (T_LoadAdapter rows with FAdapterType=1, each registered
    /// under its FRowID, which a function's FFuncType names), then MainForm with the functions the server gives
    /// the desktop client types.
    /// </summary>
    public class Program : DesktopApplicationRun
    {
        [STAThread]
        public static void Main()
        {
            new Program().Start("AppClient.config", "AppClient", ClientProgramType.GeneralDesktop);
        }

        protected override bool SignIn()
        {
            using (var form = new LoginForm())
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        protected override Form CreateMainForm()
        {
            var db = Container.Resolve<ISingleDbAccess>();
            foreach (var row in db.ExecuteDbRecords("Select * From T_LoadAdapter Where FAdapterType=1"))
            {
                Container.RegisterType(typeof(ILoadAdapter), Type.GetType(row["FFullTypeName"].ToString(), true),
                    LifetimePolicy.Singleton, row["FRowID"].ToString());
            }
            return new MainForm();
        }
    }
}
