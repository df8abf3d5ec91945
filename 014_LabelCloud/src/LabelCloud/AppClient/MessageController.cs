// The main window's mailbox (written from Program, which loads it and hands it to the Radio under "messageBox").
using LabelCloud.Business.Messages;
using LabelCloud.WPFUI;
using Microsoft.Practices.Unity;
using Selvirio.Common;
using Selvirio.UI.Utils;
using System;
using System.Windows;

namespace LabelCloud.AppClient
{
    public class MessageController : IDecoder
    {
        /// <summary>
        /// The number of newest mails the main window lists.
        /// </summary>
        private const int TopCount = 10;

        /// <summary>
        /// Replaces the main window's mails with the user's newest ones.
        /// </summary>
        public void LoadDefaultMessage()
        {
            var mails = Global.Instance.Container.Resolve<IMailBox>("ServerObj")
                .GetTopMails(Global.Instance.GetDomainNumber(), Global.Instance.GetPassport().Properties.GetString("LoginMail"), TopCount);
            var messages = MainWindowState.Instance.Messages;
            messages.Clear();
            foreach (var mail in mails)
                messages.Add(new MessageState(mail));
        }

        /// <summary>
        /// Server notices carry no mailbox action of their own here, so any notice reloads the list (on the UI thread).
        /// </summary>
        public void ReceiveNotify(IgnoreCaseHashtable message)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(LoadDefaultMessage));
        }
    }
}
