// A group of functions in a channel (written from its callers: ChannelPageState and 005's NotifyDecoder).
using System;
using System.Collections.Generic;
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    public class FunctionalGroupState : ValueInfo
    {
        public FunctionalGroupState(IgnoreCaseHashtable info, ChannelPageState ownerChannel) : base(info)
        {
            OwnerChannel = ownerChannel;
            // When "AppFuncs" is absent, the group is empty. Each function is placed ascending by
            // "FOrder", and equal orders keep record order. Each function gets both this group and
            // the channel.
            foreach (var funcInfo in info.GetValue<IList<IgnoreCaseHashtable>>("AppFuncs") ?? new List<IgnoreCaseHashtable>())
                Functionals.Add<int>(new FunctionalPageState(funcInfo, this, ownerChannel), "FOrder", true);
        }

        public ChannelPageState OwnerChannel { get; }

        public Guid FRowID
        {
            get { return GetValue<Guid>(nameof(FRowID)); }
        }

        public string FCaption
        {
            // The stored caption is language JSON, resolved again on every read.
            get { return Global.GetLanguageForJson(GetValue<string>(nameof(FCaption))); }
        }

        public bool FVisiable
        {
            get { return GetValue<bool>(nameof(FVisiable)); }
            // SetValue keeps the first old value for RejectChanges and raises PropertyChanged only
            // on a real change.
            set { SetValue(nameof(FVisiable), value); }
        }

        public SortedCollection<FunctionalPageState> Functionals { get; } = new SortedCollection<FunctionalPageState>();
    }
}
