/*
 * Singleton view-model for the module manager window. The app store and module portal are resolved
 * from the container as "ServerObj" when the static Instance is created. RefreshAppPlugs loads the
 * domain's active apps behind a loading dialog and merges them into AppPlugSource, keeping
 * existing row objects. Selecting a plug-in through CurrAppPlug reloads AppModuleDetail for that
 * plug-in's instance key behind another loading dialog. If nothing is selected after a merge, the
 * first plug-in is picked, which starts the detail load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using Selvirio.Business;
using Selvirio.Common;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;
using LabelCloud.WPFUI.Annotations;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
    public class ModuleManagerWindowState : INotifyPropertyChanged
    {
        protected IAppStore AppStore { get; } = Global.Instance.Container.Resolve<IAppStore>("ServerObj");

        protected IModulePortal ModulePortal { get; } = Global.Instance.Container.Resolve<IModulePortal>("ServerObj");

        public SortedCollection<AppPlugState> AppPlugSource { get; } = new SortedCollection<AppPlugState>();

        public SortedCollection<AppModuleDetailState> AppModuleDetail { get; } = new SortedCollection<AppModuleDetailState>();

        private ModuleManagerWindowState()
        {

        }

        private AppPlugState currAppPlug = null;
        public AppPlugState CurrAppPlug
        {
            get { return currAppPlug; }
            set
            {
                // Setting an equal value again skips the reload.
                if (Equals(currAppPlug, value)) return;
                // The lock is held for the whole modal dialog, including the callback that
                // rewrites AppModuleDetail.
                lock (this.AppModuleDetail)
                {
                    currAppPlug = value;
                    this.OnPropertyChanged("CurrAppPlug");
                    LoadingWindow.Show(() =>
                    {
                        // Runs on a worker thread. If value is null, the exception here is logged
                        // by LoadingWindow, the dialog closes and the existing details stay.
                        var objList = this.ModulePortal.GetModuleListByApp(Global.Instance.GetDomainNumber(), value.FInstanceKey);
                        var res = new IgnoreCaseHashtable { { "OBJECT", objList } };
                        return res;
                    }, result =>
                    {
                        // The old details are cleared on the UI thread before the new records are
                        // added.
                        AppModuleDetail.Clear();
                        foreach (var hash in result.GetValue<IList<IgnoreCaseHashtable>>("OBJECT"))
                        {
                            AppModuleDetail.Add(new AppModuleDetailState(hash));
                        }
                    });
                }
            }
        }

        public void RefreshAppPlugs()
        {
            LoadingWindow.Show(LoadAppPlugSourceInThread, result =>
            {
                if (result == null) return;
                var data = result.GetValue<DataTable>("OBJECT");
                MegerAppPlugSourceData(Global.ConvertRecords(data));
            });
        }

        private IgnoreCaseHashtable LoadAppPlugSourceInThread()
        {
            var resultObj = new IgnoreCaseHashtable { { "RESULT", true } };
            // Only apps flagged FIsActive are requested.
            resultObj.Add("OBJECT", AppStore.GetAppList(Global.Instance.GetDomainNumber(), new IgnoreCaseHashtable { { "FIsActive", true } }));
            return resultObj;
        }

        private void MegerAppPlugSourceData(IList<IgnoreCaseHashtable> appPlugData)
        {
            var needDel = new List<AppPlugState>();
            foreach (var currAppPlug in AppPlugSource)
            {
                // Rows are matched by FRowID. A matched row is refreshed in place, so bindings and
                // the CurrAppPlug reference to it keep working.
                var hash = appPlugData.FirstOrDefault(ig => ig.GetValue<Guid>("FRowID") == currAppPlug.FRowID);
                if (hash == null)
                    needDel.Add(currAppPlug);
                else
                    currAppPlug.Refresh(hash);
            }
            // Removal comes after the loop, so AppPlugSource is not changed while it is being
            // enumerated.
            foreach (var del in needDel)
            {
                AppPlugSource.Remove(del);
            }

            foreach (var appPlugInfo in appPlugData)
            {
                // Records whose FAppKey is "LabelCloud" are never added to the list.
                if (appPlugInfo.GetString("FAppKey") == "LabelCloud") continue;

                // Only FRowIDs not already present are added, so a repeated refresh adds no
                // duplicates.
                if (AppPlugSource.FirstOrDefault(plug => plug.FRowID == appPlugInfo.GetValue<Guid>("FRowID")) == null)
                    AppPlugSource.Add<int>(new AppPlugState(appPlugInfo), "FOrder", true);
            }

            // This runs inside the refresh dialog's callback, so the detail loading dialog opens
            // before the first one has closed.
            if (CurrAppPlug == null && AppPlugSource.Count > 0)
                this.CurrAppPlug = AppPlugSource[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The instance is built when the type is first used, and the container must already hold
        /// both registrations by then.
        /// </summary>
        public static ModuleManagerWindowState Instance { get; } = new ModuleManagerWindowState();
    }
}
