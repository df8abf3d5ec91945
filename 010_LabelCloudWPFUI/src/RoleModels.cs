/*
 * Wraps role and user rows held in IgnoreCaseHashtable as bindable ValueInfo models. A role
 * carries a member list and a four-level permission tree of channels, groups, functions and check
 * items. Each tree node keeps a reference to its parent. Setting an item's check state walks
 * upward through the Refresh methods, so every aggregate FCheckAll and FUncheckAll above it raises
 * a change notification. Bulk setters walk downward, so one click on a channel re-notifies the
 * ancestors once per item changed. GetPermissionKeys reads the checked leaves back out, and
 * UserInfo combines a user's flags with the signed-in passport into edit rights.
 */
using Selvirio.Common;
using Selvirio.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// The children are built from the "members" and "permissions" lists in CurrentInfo. After
    /// those lists change in the table, Refresh must be called to rebuild RoleMembers and
    /// Permissions.
    /// </summary>
    public class RoleInfo : ValueInfo
    {
        /// <summary>
        /// Depends only on FRowId, not on flags such as FIsSystem or FIsDisabled.
        /// </summary>
        public bool FCanModifyUser { get { return this.FRowId != Guid.Empty; } }

        public Guid FRowId
        {
            get { return this.GetValue<Guid>("FRowId"); }
            set { this.SetValue("FRowId", value); }
        }

        public string FName
        {
            get { return this.GetValue<string>("FName"); }
            set { this.SetValue("FName", value); }
        }

        public string FDescription
        {
            get { return this.GetValue<string>("FDescription"); }
            set { this.SetValue("FDescription", value); }
        }

        public bool FIsSystem
        {
            get { return this.GetValue<bool>("FIsSystem"); }
            set { this.SetValue("FIsSystem", value); }
        }

        public bool FIsDisabled
        {
            get { return this.GetValue<bool>("FIsDisabled"); }
            set { this.SetValue("FIsDisabled", value); }
        }

        public bool FIsExpend
        {
            get { return this.GetValue<bool>("FIsExpend"); }
            set { this.SetValue("FIsExpend", value); }
        }

        /// <summary>
        /// Both collections are observable, so list bindings update when Refresh clears and refills
        /// them. The fields are readonly, so bindings always hold the same instances.
        /// </summary>
        public readonly IList<RoleUserInfo> RoleMembers = new ObservableCollection<RoleUserInfo>();
        public readonly IList<PermissionChannelInfo> Permissions = new ObservableCollection<PermissionChannelInfo>();

        public RoleInfo(IgnoreCaseHashtable info) : base(info)
        {
            // Written into the passed table after the base constructor has run. Refresh then
            // builds the child lists.
            info["FIsExpend"] = false;
            Refresh();
        }

        public void Refresh()
        {
            // A missing or non-list value leaves the existing RoleMembers as they are instead of
            // clearing them; the same holds for permissions below.
            var members = this.CurrentInfo["members"] as IList<IgnoreCaseHashtable>;
            if (members != null)
            {
                this.RoleMembers.Clear();
                foreach (IgnoreCaseHashtable info in members)
                {
                    this.RoleMembers.Add(new RoleUserInfo(info, this));
                }
            }
            var channels = this.CurrentInfo["permissions"] as IList<IgnoreCaseHashtable>;
            if (channels != null)
            {
                this.Permissions.Clear();
                var first = true;
                foreach (IgnoreCaseHashtable channelInfo in channels)
                {
                    var item = new PermissionChannelInfo(channelInfo, this);
                    // Only the first channel starts focused. Each PermissionChannelInfo
                    // constructor first resets its own FIsFocused to false.
                    if (first)
                    {
                        item.FIsFocused = true;
                        first = false;
                    }
                    this.Permissions.Add(item);
                }
            }
        }

        /// <summary>
        /// Flattens the channel, group, function and item levels and keeps the FPermissionId of
        /// each checked item, not its FPermissionKey. Example: items A checked, B unchecked and C
        /// checked, spread over two groups, give [A, C] in tree order.
        /// </summary>
        public IList<Guid> GetPermissionKeys()
        {
            var permissions = from channelInfo in this.Permissions
                              from groupInfo in channelInfo.Groups
                              from funcInfo in groupInfo.Functionals
                              from item in funcInfo.Permissions
                              where item.FIsCheck
                              select item.FPermissionId;

            return permissions.ToList();
        }

        /// <summary>
        /// Receives a property name with its value from before the edit. Only "permissions" is
        /// handled: the channel tree is rebuilt from the old list the same way Refresh does it.
        /// Other keys, including "members", get no rebuild here.
        /// </summary>
        protected override void OnRejectChange(string property, object orgValue)
        {
            if (property.Equals("permissions"))
            {
                var channels = orgValue as IList<IgnoreCaseHashtable>;
                if (channels != null)
                {
                    this.Permissions.Clear();
                    var first = true;
                    foreach (IgnoreCaseHashtable channelInfo in channels)
                    {
                        var item = new PermissionChannelInfo(channelInfo, this);
                        if(first)
                        {
                            item.FIsFocused = true;
                            first = false;
                        }
                        this.Permissions.Add(item);
                    }
                }
            }
        }

        public class RoleUserInfo : UserInfo
        {
            public RoleUserInfo(IgnoreCaseHashtable info, RoleInfo roleInfo) : base(info)
            {
                this.RoleInfo = roleInfo;
            }

            public RoleInfo RoleInfo { get; }

            public bool FIsMember
            {
                // Stored as a 64-bit number. Any value other than exactly 1 reads as not a member.
                get { return this.GetValue<Int64>("FIsMember") == 1; }
                set { this.SetValue("FIsMember", value ? 1L : 0L); }
            }
        }

        public class PermissionChannelInfo : ValueInfo
        {
            public RoleInfo RoleInfo { get; }

            /// <summary>
            /// Filled once in the constructor from the "groups" list; a missing list leaves the
            /// channel without groups.
            /// </summary>
            public IList<PermissionGroupInfo> Groups = new ObservableCollection<PermissionGroupInfo>();

            public PermissionChannelInfo(IgnoreCaseHashtable info, RoleInfo roleInfo) : base(info)
            {
                // Reset on each construction, so only the node that Refresh or OnRejectChange
                // marks as first ends up focused.
                info["FIsFocused"] = false;
                this.RoleInfo = roleInfo;
                IList<IgnoreCaseHashtable> groups = info["groups"] as IList<IgnoreCaseHashtable>;
                if(groups != null)
                {
                    foreach (IgnoreCaseHashtable group in groups)
                    {
                        this.Groups.Add(new PermissionGroupInfo(group, this));
                    }
                }
            }

            public bool FCheckAll
            {
                get
                {
                    // An empty channel reports false for both FCheckAll and FUncheckAll, and each
                    // lower level does the same. So one empty group makes its channel's FCheckAll
                    // false even when every other group is fully checked.
                    if (this.Groups.Count > 0)
                        return this.Groups.All(item => item.FCheckAll);
                    return false;
                }
                set
                {
                    // Assigning false changes nothing below and only raises notifications.
                    // Clearing goes through FUncheckAll instead.
                    if (value)
                    {
                        foreach (var item in this.Groups)
                        {
                            item.FCheckAll = true;
                        }
                    }
                    this.Refresh();
                }
            }

            public bool FUncheckAll
            {
                get
                {
                    if (this.Groups.Count > 0)
                        return this.Groups.All(item => item.FUncheckAll);
                    return false;
                }
                set
                {
                    if(value)
                    {
                        foreach(var item in this.Groups)
                        {
                            // Each group's FUncheckAll setter sets every function's FCheckAll to
                            // false, which unchecks every item in the channel.
                            item.FUncheckAll = true;
                        }
                    }
                    this.Refresh();
                }
            }

            public bool FIsFocused
            {
                get { return this.GetValue<bool>("FIsFocused"); }
                set { this.SetValue("FIsFocused", value); }
            }

            public Guid FChannelId
            {
                get { return this.GetValue<Guid>("FChannelId"); }
                set { this.SetValue("FChannelId", value); }
            }

            public string FNumber
            {
                get { return this.GetValue<string>("FNumber"); }
                set { this.SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return this.GetValue<string>("FCaption"); }
                set { this.SetValue("FCaption", value); }
            }

            /// <summary>
            /// Raises notifications only. It is the top of the upward chain started by
            /// PermissionItemInfo.FIsCheck.
            /// </summary>
            public void Refresh()
            {
                this.OnPropertyChanged("FCheckAll");
                this.OnPropertyChanged("FUncheckAll");
            }
        }

        public class PermissionGroupInfo : ValueInfo
        {
            public PermissionChannelInfo ChannelInfo { get; }

            public IList<PermissionFunctionalInfo> Functionals = new ObservableCollection<PermissionFunctionalInfo>();

            public PermissionGroupInfo(IgnoreCaseHashtable info, PermissionChannelInfo channelInfo) : base(info)
            {
                this.ChannelInfo = channelInfo;
                // Functions come from the "functions" key; a missing list leaves the group empty,
                // so both of its aggregates read false.
                IList<IgnoreCaseHashtable> functionals = info["functions"] as IList<IgnoreCaseHashtable>;
                if (functionals != null)
                {
                    foreach (IgnoreCaseHashtable functional in functionals)
                    {
                        this.Functionals.Add(new PermissionFunctionalInfo(functional, this));
                    }
                }
            }

            public bool FCheckAll
            {
                get
                {
                    if (this.Functionals.Count > 0)
                        return this.Functionals.All(item => item.FCheckAll);
                    return false;
                }
                set
                {
                    // As with the channel, false leaves the functions untouched and only
                    // re-notifies.
                    if (value)
                    {
                        foreach (var item in this.Functionals)
                        {
                            item.FCheckAll = true;
                        }
                    }
                    this.Refresh();
                }
            }

            /// <summary>
            /// Unlike the channel, this tests each function's items directly rather than a
            /// per-function uncheck state. A function counts as unchecked here only when none of
            /// its items is checked.
            /// </summary>
            public bool FUncheckAll
            {
                get
                {
                    // Example: F1 has items checked and unchecked, and F2 has none checked. F1 has
                    // a checked item, so the result is false even though F1 is also not fully
                    // checked.
                    if (this.Functionals.Count > 0)
                        return this.Functionals.All(item => !item.Permissions.Any(p => p.FIsCheck));
                    return false;
                }
                set
                {
                    if (value)
                    {
                        foreach (var item in this.Functionals)
                        {
                            // Setting a function's FCheckAll to false clears each of its items,
                            // unlike the true-only bulk setters above it.
                            item.FCheckAll = false;
                        }
                    }
                    this.Refresh();
                }
            }

            public Guid FGroupId
            {
                get { return this.GetValue<Guid>("FGroupId"); }
                set { this.SetValue("FGroupId", value); }
            }

            public string FNumber
            {
                get { return this.GetValue<string>("FNumber"); }
                set { this.SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return this.GetValue<string>("FCaption"); }
                set { this.SetValue("FCaption", value); }
            }

            public void Refresh()
            {
                this.OnPropertyChanged("FCheckAll");
                this.OnPropertyChanged("FUncheckAll");
                // Passes the update on to the channel so its aggregates recompute from this
                // group's new state.
                this.ChannelInfo.Refresh();
            }
        }

        public class PermissionFunctionalInfo : ValueInfo
        {
            public PermissionGroupInfo GroupInfo { get; }

            public IList<PermissionItemInfo> Permissions = new ObservableCollection<PermissionItemInfo>();

            public PermissionFunctionalInfo(IgnoreCaseHashtable info, PermissionGroupInfo groupInfo) : base(info)
            {
                this.GroupInfo = groupInfo;
                IList<IgnoreCaseHashtable> permissions = info["permissions"] as IList<IgnoreCaseHashtable>;
                if (permissions != null)
                {
                    foreach (IgnoreCaseHashtable permission in permissions)
                    {
                        this.Permissions.Add(new PermissionItemInfo(permission, this));
                    }
                }
            }

            public bool FCheckAll
            {
                get
                {
                    // Example: items checked, checked and unchecked give false. An empty function
                    // also gives false, so its group can never read fully checked.
                    if (this.Permissions.Count > 0)
                        return this.Permissions.All(item => item.FIsCheck);
                    return false;
                }
                set
                {
                    // Unlike the levels above, both true and false are pushed to every item. Each
                    // item's setter already refreshes upward, so this Refresh repeats those
                    // notifications once more.
                    foreach(var item in this.Permissions)
                    {
                        item.FIsCheck = value;
                    }
                    this.Refresh();
                }
            }

            public Guid FFunctionalId
            {
                get { return this.GetValue<Guid>("FFunctionalId"); }
                set { this.SetValue("FFunctionalId", value); }
            }

            public string FNumber
            {
                get { return this.GetValue<string>("FNumber"); }
                set { this.SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return this.GetValue<string>("FCaption"); }
                set { this.SetValue("FCaption", value); }
            }

            public void Refresh()
            {
                this.OnPropertyChanged("FCheckAll");
                this.GroupInfo.Refresh();
            }
        }

        public class PermissionItemInfo : ValueInfo
        {
            public PermissionFunctionalInfo FunctionalInfo { get; }

            public PermissionItemInfo(IgnoreCaseHashtable info, PermissionFunctionalInfo functionalInfo) : base(info)
            {
                this.FunctionalInfo = functionalInfo;
            }

            public bool FIsCheck
            {
                // Stored as a 64-bit 1 or 0. Any other stored value reads as unchecked.
                get { return this.GetValue<Int64>("FIsCheck") == 1; }
                set {
                    this.SetValue("FIsCheck", value ? 1L : 0L);
                    // Starts the upward refresh: the function, then the group, then the channel
                    // raise their aggregate notifications.
                    this.FunctionalInfo.Refresh();
                }
            }

            public Guid FPermissionId
            {
                get { return this.GetValue<Guid>("FPermissionId"); }
                set { this.SetValue("FPermissionId", value); }
            }

            public string FPermissionKey
            {
                get { return this.GetValue<string>("FPermissionKey"); }
                set { this.SetValue("FPermissionKey", value); }
            }

            public string FNumber
            {
                get { return this.GetValue<string>("FNumber"); }
                set { this.SetValue("FNumber", value); }
            }

            public string FCaption
            {
                get { return this.GetValue<string>("FCaption"); }
                set { this.SetValue("FCaption", value); }
            }

            public string FDescription
            {
                get { return this.GetValue<string>("FDescription"); }
                set { this.SetValue("FDescription", value); }
            }
        }
    }

    /// <summary>
    /// The Can* properties combine this row's flags with the signed-in passport to decide which
    /// actions are allowed on the user.
    /// </summary>
    public class UserInfo : ValueInfo
    {
        public UserInfo(IgnoreCaseHashtable info) : base(info)
        {
        }

        public Guid FRowID
        {
            get { return this.GetValue<Guid>("FRowID"); }
            set { this.SetValue("FRowID", value); }
        }

        public string FName
        {
            get { return this.GetValue<string>("FName"); }
            set { this.SetValue("FName", value); }
        }

        public string FLoginMail
        {
            get { return this.GetValue<string>("FLoginMail"); }
            set { this.SetValue("FLoginMail", value); }
        }

        public string FLoginMobile
        {
            get { return this.GetValue<string>("FLoginMobile"); }
            set { this.SetValue("FLoginMobile", value); }
        }

        public DateTime FCreateTime
        {
            get { return this.GetValue<DateTime>("FCreateTime"); }
            set { this.SetValue("FCreateTime", value); }
        }

        public DateTime? FLastLoginTime
        {
            get { return this.GetValue<DateTime?>("FLastLoginTime"); }
            set { this.SetValue("FLastLoginTime", value); }
        }

        public bool FIsAdmin
        {
            get { return this.GetValue<bool>("FIsAdmin"); }
            set { this.SetValue("FIsAdmin", value); }
        }

        public bool FIsCreator
        {
            get { return this.GetValue<bool>("FIsCreator"); }
            set { this.SetValue("FIsCreator", value); }
        }

        public int FEnable
        {
            get { return this.GetValue<int>("FEnable"); }
            set { this.SetValue("FEnable", value); }
        }

        /// <summary>
        /// Read again from Global on every access, so each Can* check reflects the passport at that
        /// moment.
        /// </summary>
        protected IgnoreCaseHashtable CurrPassport { get { return Global.Instance.GetPassport().Properties; } }
        /// <summary>
        /// Users are matched by login mail, ignoring case under the current culture.
        /// </summary>
        public bool IsSelf { get { return string.Equals(this.FLoginMail, this.CurrPassport.GetString("LoginMail"), StringComparison.CurrentCultureIgnoreCase); } }
        /// <summary>
        /// Example: a non-admin viewing their own row gets CanEdit true through IsSelf, but
        /// CanDelete and CanChangeState false.
        /// </summary>
        public bool CanEdit { get { return this.CanDelete || this.IsSelf; } }
        /// <summary>
        /// Users may edit their own row but not change its state, even when they could otherwise
        /// delete it; a master admin's own row still gives false.
        /// </summary>
        public bool CanChangeState { get { return this.CanDelete && !this.IsSelf; } }
        public bool CanDelete {
            get
            {
                // The creator can never be deleted, not even by a master admin.
                if (this.FIsCreator) return false;
                if (this.CurrPassport.GetValue<bool>("IsMasterAdmin")) return true;
                // An ordinary admin may delete only non-admins. Example: passport IsAdmin true
                // with a target whose FIsAdmin is false gives true; a target whose FIsAdmin is
                // true gives false.
                return !this.FIsAdmin && this.CurrPassport.GetValue<bool>("IsAdmin");
            }
        }
    }
}
