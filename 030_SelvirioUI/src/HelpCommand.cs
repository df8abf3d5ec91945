using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// 帮助命令
    /// </summary>
    public class HelpCommand : CommandExecuteBase
    {
        /// <summary>
        /// Opens online help for the topic given by the HelpKey argument, using
        /// LtMessageBox.OnlineHelp.
        /// </summary>
        public override void Execute(IgnoreCaseHashtable args)
        {
            LtMessageBox.OnlineHelp(args.GetString("HelpKey"));
        }

    }
}
