/*
 * One shared command marks a mail message as read. It passes non-message parameters to the base
 * handler and ignores messages already read. Otherwise it calls the mailbox service with the
 * domain number, the login mail and the message's __ROWID__. IsReaded is set only after that call
 * returns, so a failed call leaves the message unread.
 */
using System;
using System.Windows.Input;
using LabelCloud.Business.Messages;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
    public class MessageButtonCommand : CommandBase
    {
        public static ICommand Instance { get; private set; }
        static MessageButtonCommand()
        {
            Instance = new MessageButtonCommand();
        }

        private MessageButtonCommand()
        {
        }

        protected override void OnExecute(object parameter)
        {
            MessageState message = parameter as MessageState;
            if (message == null)
            {
                base.OnExecute(parameter);
                return;
            }
            if (message.IsReaded)
            {
                return;
            }
            IMailBox MailBoxService = Global.Instance.Container.Resolve<IMailBox>("ServerObj");
            MailBoxService.SetMailReaded(Global.Instance.GetDomainNumber(), Global.Instance.GetPassport().Properties.GetString("LoginMail"),
                                         message.CurrentInfo.GetValue<Guid>("__ROWID__"));
            message.IsReaded = true;
        }
    }
}
