// One channel (an app's tab) of the main window: its groups of functions, the functions running in it and the border that
// shows the current one (written from its callers: MainWindowState, the functional commands, NavigationControl, 005).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    public class ChannelPageState : ValueInfo
    {
        public ChannelPageState(IgnoreCaseHashtable info) : base(info)
        {
            var appInfo = info.GetValue<IgnoreCaseHashtable>("AppInstanceInfo");
            if (appInfo != null)
                AppPlug = new AppPlugState(appInfo);
            foreach (var groupInfo in info.GetValue<IList<IgnoreCaseHashtable>>("FuncGroups") ?? new List<IgnoreCaseHashtable>())
                FunctionalGroups.Add<int>(new FunctionalGroupState(groupInfo, this), "FOrder", true);
        }

        public Guid FRowID
        {
            get { return GetValue<Guid>(nameof(FRowID)); }
        }

        public string FCaption
        {
            get { return Global.GetLanguageForJson(GetValue<string>(nameof(FCaption))); }
        }

        public bool FVisiable
        {
            get { return GetValue<bool>(nameof(FVisiable)); }
            set { SetValue(nameof(FVisiable), value); }
        }

        /// <summary>
        /// The app instance the channel belongs to (null for a channel of no app).
        /// </summary>
        public AppPlugState AppPlug { get; }

        public SortedCollection<FunctionalGroupState> FunctionalGroups { get; } = new SortedCollection<FunctionalGroupState>();

        public ObservableCollection<FunctionalPageState> RunningFuncs { get; } = new ObservableCollection<FunctionalPageState>();

        /// <summary>
        /// Shows the current function of the channel; the main window shows the current channel's border.
        /// </summary>
        public Border ContainerBorder { get; } = new Border();

        private FunctionalPageState currentFunctionalPage;
        public FunctionalPageState CurrentFunctionalPage
        {
            get { return currentFunctionalPage; }
            set
            {
                currentFunctionalPage = value;
                OnPropertyChanged(nameof(CurrentFunctionalPage));
            }
        }

        public void AppendRunningFunc(FunctionalPageState funcPage)
        {
            if (!RunningFuncs.Contains(funcPage))
                RunningFuncs.Add(funcPage);
        }

        /// <summary>
        /// Takes a closed function out of the running list; when it was shown, the last one still running is shown instead.
        /// </summary>
        public void RemoveRunningFunc(FunctionalPageState funcPage)
        {
            RunningFuncs.Remove(funcPage);
            if (CurrentFunctionalPage != funcPage)
                return;
            CurrentFunctionalPage = RunningFuncs.LastOrDefault();
            if (CurrentFunctionalPage == null)
                ContainerBorder.Child = null;
            else
                CurrentFunctionalPage.FunctionalInstance.Active();
        }
    }
}
