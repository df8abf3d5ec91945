// The signed-in user as the main window shows it (written from 014 Program, which fills it from the passport).
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    public class UserCard : ValueInfo
    {
        public UserCard(IgnoreCaseHashtable info) : base(info)
        {
        }

        public string Account
        {
            get { return GetValue<string>(nameof(Account)); }
        }

        public string UserName
        {
            get { return GetValue<string>(nameof(UserName)); }
        }

        public string DomainNumber
        {
            get { return GetValue<string>(nameof(DomainNumber)); }
        }

        public string DomainName
        {
            get { return GetValue<string>(nameof(DomainName)); }
        }
    }
}
