// One mail of the user's mailbox in the main window (written from MessageButtonCommand, which marks it read by its
// __ROWID__, and 014's MessageController, which loads the mailbox's top mails).
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    public class MessageState : ValueInfo
    {
        public MessageState(IgnoreCaseHashtable info) : base(info)
        {
        }

        public bool IsReaded
        {
            get { return GetValue<bool>("FIsReaded"); }
            set { SetValue("FIsReaded", value); }
        }
    }
}
