// One function (menu entry) of a channel or of the system menu, and the instance it runs as (written from its callers:
// FunctionalCommand, FunctionalCloseCommand, WinFormPage, WpfFormPage, 014 Program, 005's NotifyDecoder).
using System;
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    public class FunctionalPageState : ValueInfo
    {
        public FunctionalPageState(IgnoreCaseHashtable info) : this(info, null, null)
        {
        }

        public FunctionalPageState(IgnoreCaseHashtable info, FunctionalGroupState ownerGroup, ChannelPageState ownerChannel)
            : base(info)
        {
            OwnerGroup = ownerGroup;
            OwnerChannel = ownerChannel;
            // The type string "type|key=value|…" parsed, where the label controllers read configFile and the other keys.
            CurrentInfo["FunctionRunArgs"] = Global.ConvertClassType(GetValue<string>("FFullTypeName"));
        }

        public FunctionalGroupState OwnerGroup { get; }

        /// <summary>
        /// null for a system menu, which opens as a dialog or a command.
        /// </summary>
        public ChannelPageState OwnerChannel { get; }

        public Guid FRowID
        {
            get { return GetValue<Guid>(nameof(FRowID)); }
        }

        public string FNumber
        {
            get { return GetValue<string>(nameof(FNumber)); }
        }

        public string FCaption
        {
            get { return Global.GetLanguageForJson(GetValue<string>(nameof(FCaption))); }
        }

        /// <summary>
        /// 1 WPF page, 2 WPF dialog, 3 WinForms page, 5 WinForms dialog, 6 command.
        /// </summary>
        public int FOpenMode
        {
            get { return GetValue<int>(nameof(FOpenMode)); }
        }

        public IgnoreCaseHashtable FunctionRunArgs
        {
            get { return GetValue<IgnoreCaseHashtable>(nameof(FunctionRunArgs)); }
        }

        public string FullTypeName
        {
            get { return FunctionRunArgs.GetString("__typeName__"); }
        }

        /// <summary>
        /// The page the function runs in while it is open (null when closed).
        /// </summary>
        public IFunctional FunctionalInstance { get; set; }
    }
}
