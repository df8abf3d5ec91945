/*
 * Wraps one application module's detail record, read from a case-insensitive hashtable, as
 * bindable properties for a WPF view. The constructor turns nested lists in that table into child
 * objects: app plugs, a channel, group and functional tree, and users with module authorization.
 * Derived display properties build the icon resource key, expiry text, user count summary and a
 * flat functional listing from that state. Each user carries a command that sends an add or remove
 * authorization call to the server and then asks the owning module to refresh its user summary,
 * which is why children keep a reference to their owner.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Selvirio.Common;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using LabelCloud.Business.Authentication;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// Each typed property reads or writes a named entry through the ValueInfo GetValue and
    /// SetValue pair, using the string key shown in its accessor.
    /// </summary>
    public class AppModuleDetailState : ValueInfo
    {
        /// <summary>
        /// Cached brush, set on the first successful ModuleIcon lookup; it stays null while the
        /// resource dictionary cannot be loaded, so later reads try again.
        /// </summary>
        private DrawingBrush _imageBrush;
        public Guid FRowId
        {
            get { return GetValue<Guid>("FRowId"); }
            set { SetValue("FRowId", value); }
        }

        /// <summary>
        /// Picks one of three resource keys: an empty module id gives the plain key, a missing
        /// expiry date gives the _Out variant, and otherwise the _Warn or plain key is chosen by
        /// the date test below.
        /// </summary>
        public string ModuleIconKey
        {
            get
            {
                if (FModuleId == Guid.Empty)
                {
                    return "ModuleIcon_" + FModuleKey;
                }

                if (!FExpDate.HasValue)
                {
                    return "ModuleIcon_" + FModuleKey + "_Out";
                }

                // _Warn is chosen when the expiry date plus 15 days is at or before the current
                // time. Example: expiry on day 1 and current time day 20 gives day 16 <= day 20,
                // so _Warn; current time day 10 gives day 16 > day 10, so the plain key.
                if (FExpDate.Value.AddDays(15) <= Global.Instance.GetCurrentTime())
                {
                    return "ModuleIcon_" + FModuleKey + "_Warn";
                }

                return "ModuleIcon_" + FModuleKey;
            }
        }


        public DrawingBrush ModuleIcon
        {
            get
            {
                if (_imageBrush != null)
                {
                    return _imageBrush;
                }

                // Until a brush is cached, each read loads AppResource.xaml from the current
                // user's application data folder and looks the brush up by ModuleIconKey; the cast
                // throws if that entry holds something other than a DrawingBrush.
                var resDict = LcResources.FromLocalFile(Path.Combine(Global.CurrentUserAppDataDir, "AppResource.xaml"));
                if (resDict != null)
                {
                    _imageBrush = (DrawingBrush)resDict[ModuleIconKey];
                }
                return _imageBrush;
            }
        }

        public Guid FModuleId
        {
            get { return GetValue<Guid>("FModuleId"); }
            set { SetValue("FModuleId", value); }
        }

        public string FModuleKey
        {
            get { return GetValue<string>("FModuleKey"); }
            set { SetValue("FModuleKey", value); }
        }

        public string FCaption
        {
            get { return GetValue<string>("FCaption"); }
            set { SetValue("FCaption", value); }
        }

        public DateTime? FExpDate
        {
            get
            {
                // A stored date with a year before 2000 is reported as no date, so a default
                // DateTime value (year 1) reads as null.
                var date = GetValue<DateTime>("FExpDate");
                if (date.Year < 2000)
                    return null;
                return date;
            }
            set
            {
                SetValue("FExpDate", value);
                // ExpDateStr is derived from this value, so its change is raised here; without it
                // the view would keep showing the old text.
                OnPropertyChanged("ExpDateStr");
            }
        }

        public string ExpDateStr
        {
            get
            {
                // A missing date or one already before the current time shows the fixed
                // trial-period text; otherwise the date is written as year, two-digit month and
                // two-digit day with the Chinese unit markers.
                if (!FExpDate.HasValue || FExpDate.Value < Global.Instance.GetCurrentTime())
                {
                    return "试用期";
                }
                return FExpDate.Value.ToString("yyyy年MM月dd日");
            }
        }

        public string UserStr
        {
            get
            {
                // The assigned count is recomputed on every read by counting AuthUsers whose
                // FIsCheck is true.
                return string.Format("可分配用户数{0},已分配用户数{1}。（以下被勾选的用户可以使用此功能）",
                                     FUserCount,
                                     AuthUsers.Count(m => m.FIsCheck));
            }
        }

        /// <summary>
        /// Raises a change for UserStr only; the user authorization command calls this after its
        /// server call so the assigned-user count in the view updates.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("UserStr");
        }

        /// <summary>
        /// Flattens the groups of every channel into one line: each group with at least one
        /// functional gives its caption, its functionals joined by 、 in parentheses, then a space.
        /// Example: group A holding X and Y plus an empty group B gives "A(X、Y) ". Channel captions
        /// are not included.
        /// </summary>
        public string FunctionalStr
        {
            get
            {
                var sb = new StringBuilder();

                foreach (var g in RefFunctionals)
                {
                    foreach (var funct in g.Groups)
                    {
                        if (funct.Functionals.Count > 0)
                        {
                            sb.Append(funct.FCaption);
                            sb.Append("(");
                            var i = 0;
                            foreach (var item in funct.Functionals)
                            {
                                // The separator is put before every item except the first, so the
                                // list has no leading or trailing 、.
                                sb.Append(i != 0 ? "、" + item.FCaption : item.FCaption + "");
                                i++;
                            }
                            sb.Append(") ");
                        }
                    }
                }
                return sb.ToString();
            }
        }

        public string FValue
        {
            get { return GetValue<string>("FValue"); }
            set { SetValue("FValue", value); }
        }

        public int FUserCount
        {
            get { return GetValue<int>("FUserCount"); }
            set { SetValue("FUserCount", value); }
        }

        public DateTime FAuthExpDate
        {
            get { return GetValue<DateTime>("FAuthExpDate"); }
            set { SetValue("FAuthExpDate", value); }
        }

        /// <summary>
        /// The three collections are created once with the object and filled only by the
        /// constructor.
        /// </summary>
        public IList<ModuleAppInfo> RefAppPlugs { get; } = new ObservableCollection<ModuleAppInfo>();

        public IList<ChannelInfo> RefFunctionals { get; } = new ObservableCollection<ChannelInfo>();

        public IList<ModuleUserInfo> AuthUsers { get; } = new ObservableCollection<ModuleUserInfo>();

        /// <summary>
        /// After the base constructor receives the table, the child lists are read from it; a key
        /// whose value is not an IList&lt;IgnoreCaseHashtable&gt; leaves the matching collection
        /// empty.
        /// </summary>
        public AppModuleDetailState(IgnoreCaseHashtable info)
            : base(info)
        {
            // Writes FIsExpend and UserStr into the passed table, replacing any values it held.
            info["FIsExpend"] = false;
            info["UserStr"] = "";
            var refAppPlugs = info["RefAppPlugs"] as IList<IgnoreCaseHashtable>;
            if (refAppPlugs != null)
            {
                foreach (var app in refAppPlugs)
                {
                    RefAppPlugs.Add(new ModuleAppInfo(app, this));
                }
            }

            var refFunctionals = info["RefFunctionals"] as IList<IgnoreCaseHashtable>;
            if (refFunctionals != null)
            {
                var isFirst = true;
                foreach (var function in refFunctionals)
                {
                    var item = new ChannelInfo(function, this);
                    // Only the first channel is marked focused. This must run after the
                    // ChannelInfo constructor, which writes false for FIsFocused into its table.
                    if (isFirst)
                    {
                        item.FIsFocused = true;
                        isFirst = false;
                    }
                    RefFunctionals.Add(item);
                }
            }

            var authUsers = info["AuthUsers"] as IList<IgnoreCaseHashtable>;
            if (authUsers != null)
            {
                foreach (var user in authUsers)
                {
                    AuthUsers.Add(new ModuleUserInfo(user, this));
                }
            }
        }

        /// <summary>
        /// Record for one app plug, holding a reference back to the owning module.
        /// </summary>
        public class ModuleAppInfo : ValueInfo
        {
            public AppModuleDetailState OwnerAppModule { get; private set; }

            public Guid FRowId
            {
                get { return GetValue<Guid>("FRowId"); }
                set { SetValue("FRowId", value); }
            }

            public string FAppKey
            {
                get { return GetValue<string>("FAppKey"); }
                set { SetValue("FAppKey", value); }
            }

            public string FVersion
            {
                get { return GetValue<string>("FVersion"); }
                set { SetValue("FVersion", value); }
            }

            public string FInstanceKey
            {
                get { return GetValue<string>("FInstanceKey"); }
                set { SetValue("FInstanceKey", value); }
            }

            public string FCaption
            {
                get { return GetValue<string>("FCaption"); }
                set { SetValue("FCaption", value); }
            }

            public bool FIsActive
            {
                get { return GetValue<bool>("FIsActive"); }
                set { SetValue("FIsActive", value); }
            }

            public int FOrder
            {
                get { return GetValue<int>("FOrder"); }
                set { SetValue("FOrder", value); }
            }

            public ModuleAppInfo(IgnoreCaseHashtable info, AppModuleDetailState ownerAppModule)
                : base(info)
            {
                OwnerAppModule = ownerAppModule;
            }
        }

        /// <summary>
        /// Top level of the functional tree; it holds GroupInfo children built from its Groups list
        /// and is the level FunctionalStr walks first.
        /// </summary>
        public class ChannelInfo : ValueInfo
        {
            public AppModuleDetailState OwnerAppModule { get; private set; }

            public bool FIsFocused
            {
                get { return GetValue<bool>("FIsFocused"); }
                set { SetValue("FIsFocused", value); }
            }

            public Guid FRowId
            {
                get { return GetValue<Guid>("FRowId"); }
                set { SetValue("FRowId", value); }
            }

            public string FNumber
            {
                get { return GetValue<string>("FNumber"); }
                set { SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return GetValue<string>("FCaption"); }
                set { SetValue("FCaption", value); }
            }

            public int FOrder
            {
                get { return GetValue<int>("FOrder"); }
                set { SetValue("FOrder", value); }
            }

            /// <summary>
            /// Groups is a public field rather than a property, filled only by the constructor
            /// below.
            /// </summary>
            public IList<GroupInfo> Groups = new ObservableCollection<GroupInfo>();

            public ChannelInfo(IgnoreCaseHashtable info, AppModuleDetailState ownerAppModule)
                : base(info)
            {
                OwnerAppModule = ownerAppModule;
                // Writes false into the table first, so every channel starts unfocused until the
                // owner marks the first one.
                info["FIsFocused"] = false;
                var groups = info["Groups"] as IList<IgnoreCaseHashtable>;
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        Groups.Add(new GroupInfo(group, this));
                    }
                }
            }
        }

        /// <summary>
        /// Middle level of the functional tree; Parent points back to the channel that built it.
        /// </summary>
        public class GroupInfo : ValueInfo
        {
            public ChannelInfo Parent { get; private set; }

            public Guid FRowId
            {
                get { return GetValue<Guid>("FRowId"); }
                set { SetValue("FRowId", value); }
            }

            public string FNumber
            {
                get { return GetValue<string>("FNumber"); }
                set { SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return GetValue<string>("FCaption"); }
                set { SetValue("FCaption", value); }
            }

            public int FOrder
            {
                get { return GetValue<int>("FOrder"); }
                set { SetValue("FOrder", value); }
            }

            /// <summary>
            /// Filled from the table's Functionals list; an empty list makes FunctionalStr skip
            /// this group.
            /// </summary>
            public IList<FunctioinalInfo> Functionals { get; } = new ObservableCollection<FunctioinalInfo>();

            public GroupInfo(IgnoreCaseHashtable info, ChannelInfo parent)
                : base(info)
            {
                Parent = parent;
                var functionals = info["Functionals"] as IList<IgnoreCaseHashtable>;
                if (functionals != null)
                {
                    foreach (var functional in functionals)
                    {
                        Functionals.Add(new FunctioinalInfo(functional, this));
                    }
                }
            }
        }

        /// <summary>
        /// Leaf of the functional tree; Parent points back to its group.
        /// </summary>
        public class FunctioinalInfo : ValueInfo
        {
            public GroupInfo Parent { get; private set; }

            public Guid FRowId
            {
                get { return GetValue<Guid>("FRowId"); }
                set { SetValue("FRowId", value); }
            }

            public string FNumber
            {
                get { return GetValue<string>("FNumber"); }
                set { SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return GetValue<string>("FCaption"); }
                set { SetValue("FCaption", value); }
            }

            public int FOrder
            {
                get { return GetValue<int>("FOrder"); }
                set { SetValue("FOrder", value); }
            }

            public FunctioinalInfo(IgnoreCaseHashtable info, GroupInfo parent)
                : base(info)
            {
                Parent = parent;
            }
        }

        /// <summary>
        /// A user entry in the module's authorization list, linking its check state to server calls
        /// through AuthorUserCommand.
        /// </summary>
        public class ModuleUserInfo : UserInfo
        {
            private class AuthorUserCommandImp : ICommand
            {
                private ModuleUserInfo Target { get; }
                public AuthorUserCommandImp(ModuleUserInfo target)
                {
                    Target = target;
                }

                /// <summary>
                /// Resolves the portal registered under the name ServerObj on each run, then adds
                /// or removes the user's authorization for the current domain number, the owner's
                /// module key and the user's login mail. FIsCheck is read as it stands when Execute
                /// runs, so the check state must already be updated when the command fires for the
                /// server call to match it.
                /// </summary>
                public void Execute(object parameter)
                {
                    IModulePortal portal = Global.Instance.Container.Resolve<IModulePortal>("ServerObj");
                    if (Target.FIsCheck)
                    {
                        portal.AddUserAuth(Global.Instance.GetDomainNumber(), Target.OwnerAppModule.FModuleKey, Target.FLoginMail);
                    }
                    else
                    {
                        portal.RemoveUserAuth(Global.Instance.GetDomainNumber(), Target.OwnerAppModule.FModuleKey, Target.FLoginMail);
                    }

                    // Refreshes the owner's UserStr so the assigned-user count matches the new
                    // check state.
                    Target.OwnerAppModule.Refresh();
                }

                /// <summary>
                /// Returns true for any parameter, so the command can always run.
                /// </summary>
                public bool CanExecute(object parameter)
                {
                    return true;
                }

                public event EventHandler CanExecuteChanged;
            }

            public ICommand AuthorUserCommand { get; }

            public AppModuleDetailState OwnerAppModule { get; private set; }

            /// <summary>
            /// Stored as a long: true writes 1, false writes 0, and only a stored value of exactly
            /// 1 reads as true.
            /// </summary>
            public bool FIsCheck
            {
                get { return GetValue<long>("FIsCheck") == 1; }
                set { SetValue("FIsCheck", value ? 1L : 0L); }
            }

            public bool CanRemove
            {
                get
                {
                    return true;
                }
            }

            public ModuleUserInfo(IgnoreCaseHashtable info, AppModuleDetailState ownerAppModule) : base(info)
            {
                OwnerAppModule = ownerAppModule;
                // Each user gets its own command instance bound to itself, so Execute acts on this
                // user's login mail and check state.
                AuthorUserCommand = new AuthorUserCommandImp(this);
            }
        }
    }
}
