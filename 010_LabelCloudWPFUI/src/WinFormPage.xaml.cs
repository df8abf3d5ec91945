/*
 * Hosts a Windows Forms MdiChildControl, created from a type name in a FunctionalPageState, inside
 * a WPF page and presents it as an IFunctionalContainer. The constructor creates the control,
 * builds its FunctionalInfo from the state's CurrentInfo, startup args and Permiss table,
 * initializes it with this page as container and places it in formsHost. Most container members
 * forward to that control. OnApplyTemplate then fills the toolbar with the actions the control
 * allows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms.Integration;
using log4net;
using Selvirio.Common;
using Selvirio.UI;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// WinFormPage.xaml 的交互逻辑
    /// </summary>
    public partial class WinFormPage : IFunctionalContainer
    {
        /// <summary>
        /// Kept for Active, which needs the state's OwnerChannel.
        /// </summary>
        private readonly FunctionalPageState appFunctional;
        /// <summary>
        /// Fetched from LogManager on each use and keyed by the runtime type.
        /// </summary>
        protected  ILog Logger { get { return LogManager.GetLogger(GetType()); } }
        public WinFormPage(FunctionalPageState appFunctional)
        {
            this.appFunctional = appFunctional;
            InitializeComponent();
            var createType = Global.GetAssemblyType(appFunctional.FullTypeName);
            // The cast throws if the named type is not an MdiChildControl.
            var createdApp = (MdiChildControl)Activator.CreateInstance(createType);
            appFunctional.FunctionalInstance = createdApp;

            var functionalInfo = new FunctionalInfo
            {
                Id = appFunctional.FRowID,
                Key = appFunctional.FNumber,
                Caption = appFunctional.FCaption,
            };
            // Every CurrentInfo entry is copied into Record. startupArgs is written afterwards, so
            // it overrides any entry of that name.
            foreach (var key in appFunctional.CurrentInfo)
            {
                functionalInfo.Record[key.Key] = key.Value;
            }
            functionalInfo.Record["startupArgs"] = appFunctional.FunctionRunArgs;
            // Each Permiss entry must hold a bool, or the cast throws.
            foreach (var key in appFunctional.CurrentInfo.GetValue<IgnoreCaseHashtable>("Permiss"))
            {
                functionalInfo.Permissions.Add(key.Key, (bool)key.Value);
            }

            CurrentFunctional = createdApp;
            createdApp.FunctionalInfo = appFunctional.CurrentInfo;
            createdApp.FunctionalArgs.CopyFrom(appFunctional.FunctionRunArgs);
            // An initialization error is logged and shown but not rethrown, so the control is
            // still hosted and the page still builds.
            try
            {
                createdApp.Initialization(functionalInfo, this);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                LtMessageBox.MessageError(exception.Message);
            }
            formsHost.Child = createdApp;
        }
        private readonly IList<ActionInfoLink> _actionInfoLinks = new ObservableCollection<ActionInfoLink>();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The toolbar is bound to the collection before BuildCurrentUI fills it, so later
            // rebuilds show without rebinding.
            toolBar.ActionInfoLinks = _actionInfoLinks;
            BuildCurrentUI();
        }

        /// <summary>
        /// Releases the hosted control; it stays in formsHost.
        /// </summary>
        public void Dispose()
        {
            CurrentFunctional.Release();
        }

        public IFunctional CurrentFunctional { get; private set; }

        /// <summary>
        /// Rebuilds the toolbar from scratch, listing each action of every group in the control's
        /// info that OnCanUseAction allows.
        /// </summary>
        public void BuildCurrentUI()
        {
            _actionInfoLinks.Clear();
            foreach (var groupList in CurrentFunctional.CurrentFunctionalInfo.ActionGroups)
            {
                foreach (var actionInfo in groupList.Values)
                {
                    if (CurrentFunctional.OnCanUseAction(actionInfo))
                    {
                        _actionInfoLinks.Add(new ActionInfoLink(actionInfo, CurrentFunctional));
                    }
                }
            }
        }

        #region IFunctionalContainer
        public IgnoreCaseHashtable FunctionalArgs
        {
            get { return CurrentFunctional.FunctionalArgs; }
        }

        public FunctionalInfo CurrentFunctionalInfo
        {
            get { return CurrentFunctional.CurrentFunctionalInfo; }
        }

        public IFunctionalContainer FunctionalContainer
        {
            get { return this; }
        }

        public bool IsReleased
        {
            get { return CurrentFunctional.IsReleased; }
        }

        public IgnoreCaseDictionary<ActionHandler> ActionHandlers
        {
            get { return CurrentFunctional.ActionHandlers; }
        }

        public IList<IFormHelper> CurrentHelpers
        {
            get { return CurrentFunctional.CurrentHelpers; }
        }

        public bool OnCanUseAction(ActionInfo actionInfo)
        {
            return CurrentFunctional.OnCanUseAction(actionInfo);
        }

        public bool Release()
        {
            return CurrentFunctional.Release();
        }

        public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
        {
            //暂时不支持重复使用
        }

        /// <summary>
        /// Shows this page in the owning channel's border before activating the hosted control.
        /// </summary>
        public void Active()
        {
            appFunctional.OwnerChannel.ContainerBorder.Child = this;
            CurrentFunctional.Active();
        }
        #endregion
    }
}
