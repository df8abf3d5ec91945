/*
 * Handles pushed notifications and acts on actionId 101 alone, which marks an account logged in
 * elsewhere. It tells the user they were forced offline, shuts the WPF application down and then
 * kills the process.
 */
using LabelCloud.Business.Messages;
using Selvirio.Common;
using Selvirio.UI;
using System;
using System.Diagnostics;
using System.Windows;

namespace LabelCloud.AppClient
{
    public class KickoutDecoder:IDecoder
    {
        public void ReceiveNotify(IgnoreCaseHashtable message)
        {
            var actionId = message.GetValue<int>("actionId");
            if (actionId != 101) return; ///账户被顶替下线
            // Queued on the WPF dispatcher so the message box and Shutdown run on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(()=> {
                LtMessageBox.MessageInfo("账号在别处登录，你被强迫下线。");
                Application.Current.Shutdown();
                Process.GetCurrentProcess().Kill();
            }));
        }
    }
}
