/*
 * Opens the deposit page for admins: Execute checks the IsAdmin property of the logged-in passport
 * and shows a localized notice to other users. For admins, it asks the server environment service
 * for the deposit address and hands it to Process.Start.
 */
using System.Diagnostics;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// 商户缴费命令
    /// </summary>
    public class DepositCommand : CommandExecuteBase
    {
        private Passport CurrPassport
        {
            get
            {
                return (Passport)Global.Instance["Passport"];
            }
        }

        public override void Execute(IgnoreCaseHashtable args)
        {
            if (!CurrPassport.Properties.GetValue<bool>("IsAdmin"))
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_DepositCommand_Msg1"));
                return;
            }
            string payUrl = Global.Instance.Container.Resolve<IGlobalEnvironment>("ServerObj").GetDepositAddress();
            Process.Start(payUrl);
        }

    }
}
