/*
 * Base for a functional page hosted in a container. Initialization stores the FunctionalInfo and
 * the container, then loads form helpers for this function from Python scripts fetched from the
 * server. It then calls each helper's BeforeInitialization, the OnInitialization hook, and each
 * helper's AfterInitialization, in that order. Helpers also vote on whether an action can be used.
 * Action entries can be appended into the function's action groups with this control recorded as
 * their owner. Entries in FunctionalArgs override defaults such as the domain number, setting key
 * and function number, which otherwise come from the passport or CurrentFunctionalInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Drawing;
using System.Text;
using Selvirio.Common;
using Microsoft.Scripting.Hosting;
using Microsoft.Practices.Unity;
using Selvirio.UI.Utils;
using LabelCloud.Business.AppPlugs;

namespace Selvirio.UI
{
    /// <summary>
    /// Mdi 子窗体基类
    /// </summary>
    public class MdiChildControl : SelvirioControl, IFunctional
    {
        /// <summary>
        /// A case-insensitive table kept apart from CurrentFunctionalInfo; AppInstanceInfo reads
        /// its "FNumber" entry, and MdiContainerControl passes it to each frame it creates.
        /// </summary>
        public IgnoreCaseHashtable FunctionalInfo { get; set; }        
        #region 业务节点信息
        /// <summary>
        /// Handlers keyed by action key without regard to case, filled through
        /// RegisterActionHandler.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; private set; }
        [global::System.ComponentModel.Browsable(false)]
        public IList<IFormHelper> CurrentHelpers { get; private set; }
        /// <summary>
        /// Named arguments for the function; the properties in the arguments region fall back to
        /// defaults when the matching entry is null or empty.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public IgnoreCaseHashtable FunctionalArgs { get; private set; }
        #endregion

        public MdiChildControl()
        {
            InitializeComponent();
            // All three collections are created here, before Initialization runs, so
            // InitFormHelper adds its helpers to this same list.
            this.ActionHandlers = new IgnoreCaseDictionary<ActionHandler>();
            this.CurrentHelpers = new List<IFormHelper>();
            this.FunctionalArgs = new IgnoreCaseHashtable();            
        }

        /// <summary>
        /// Reports the disposed state, which Release sets by disposing the control.
        /// </summary>
        public bool IsReleased
        {
            get { return IsDisposed; }
        }

        /// <summary>
        /// Registers the handler of an action key; registering a key again replaces its handler.
        /// </summary>
        public void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            if (this.ActionHandlers.ContainsKey(actionKey))
                this.ActionHandlers[actionKey] = handler;
            else
                this.ActionHandlers.Add(actionKey, handler);
        }
        [global::System.ComponentModel.Browsable(false)]
        public FunctionalInfo CurrentFunctionalInfo { get; private set; }

        #region 权限管理支持
        /// <summary>
        /// 判断某个权限是否具有操作权限
        /// </summary>
        /// <param name="key">权限键，请参考 Actionkeys 中的定义</param>
        /// <returns></returns>
        protected bool HasPermission(string key)
        {
            // A key with no entry counts as denied; otherwise the stored flag decides.
            // CurrentFunctionalInfo is only set by Initialization, so a call before it
            // dereferences null.
            if (!CurrentFunctionalInfo.Permissions.ContainsKey(key))
            {
                return false;
            }
            else
            {
                return CurrentFunctionalInfo.Permissions[key];
            }
        }
        #endregion

        #region event Initializationed
        public event System.EventHandler Initializationed;
        /// <summary>
        /// Raises Initializationed with null event args; Initialization calls it between the
        /// helpers' BeforeInitialization and AfterInitialization passes.
        /// </summary>
        protected virtual void OnInitialization()
        {
            if (Initializationed != null)
            {
                Initializationed(this, null);
            }
        }
        #endregion
        
        [global::System.ComponentModel.Browsable(false)]
        public IFunctionalContainer FunctionalContainer { get; private set; }

        /// <summary>
        /// Starts from true and passes the running result to every helper, ANDing in each answer,
        /// so once one says no the result stays false while later helpers are still asked. With no
        /// helpers the action is allowed. Example: answers true, false, true give running values
        /// true, false, false, so the result is false.
        /// </summary>
        public bool CanUseAction(ActionInfo actionInfo)
        {
            bool oplevel = true;
            foreach (var item in CurrentHelpers)
            {
                oplevel &= item.OnCanUseAction(actionInfo, oplevel);
            }

            return oplevel;
        }

        /// <summary>
        /// Overridable entry point; the base version defers to the helpers' vote in CanUseAction.
        /// </summary>
        public virtual bool OnCanUseAction(ActionInfo actionInfo)
        {
            return CanUseAction(actionInfo);            
        }

        /// <summary>
        /// 子窗体初始化
        /// </summary>
        public void Initialization(FunctionalInfo functionalInfo,IFunctionalContainer container)
        {
            try
            {
                // Info and container are stored first because InitFormHelper reads
                // CurrentFunctionalInfo.Key to choose the helpers.
                this.Dock = DockStyle.Fill;
                this.CurrentFunctionalInfo = functionalInfo;
                this.FunctionalContainer = container;


                this.InitFormHelper();

                foreach (var item in this.CurrentHelpers)
                {//初始化helper
                    item.BeforeInitialization();
                }
                
                // Subclass setup runs here, so helpers can prepare state before it and see the
                // finished control after it.
                this.OnInitialization();

                foreach (var item in this.CurrentHelpers)
                {//初始化helper
                    item.AfterInitialization();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown so the caller still sees the failure; helpers
                // already added stay in CurrentHelpers.
                this.Logger.Error(ex);
                throw;
            }
        }

        private void InitFormHelper()
        {
            string domainNumber = GlobalExtensions.GetDomainNumber(GlobalObject);
            // The channel manager registered as "ServerObj" lists helper keys for this domain and
            // function; a key whose script is missing or fails yields null and is skipped.
            var helperKeys = GlobalObject.Container.Resolve<IChannelManager>("ServerObj")
                .GetFunctionalHelpers(domainNumber, this.CurrentFunctionalInfo.Key);

            foreach (var helperKey in helperKeys)
            {
                var helper = this.CreateFormHelper(domainNumber, 
                    this.CurrentFunctionalInfo.Key, helperKey);
                if (helper != null)
                {
                    this.CurrentHelpers.Add(helper);
                }
            }

            // Hook runs once every helper is in CurrentHelpers and before any of their
            // initialization calls.
            this.OnInitFormHelper();
        }

        protected IFormHelper CreateFormHelper(string domainNumber,string functionalKey,string helperKey)
        {
            byte[] functionHelperScript = GlobalObject
                .Container.Resolve<IChannelManager>("ServerObj")
                .GetFunctionalHelperScript(domainNumber, functionalKey, helperKey);

            // A missing or empty script, or one that decodes to an empty string, means no helper
            // for this key.
            if (functionHelperScript == null || functionHelperScript.Length == 0)
            {
                return null;
            }
            string scriptContent = Encoding.UTF8.GetString(functionHelperScript);
            if (string.IsNullOrEmpty(scriptContent))
            {
                return null;
            }

            // Each helper runs in its own scope that sees this control as _FuncInstance_ and the
            // global object as _GlobalObject_.
            ScriptScope scope = GlobalObject.PythonEngine.CreateScope();
            scope.SetVariable("_FuncInstance_", this);
            scope.SetVariable("_GlobalObject_", GlobalObject);

            //写入一个临时文件进行处理
            string scriptPath = Path.Combine(Global.CurrentUserAppDataDir, Path.GetRandomFileName());

            try
            {
                // The raw bytes are written to a randomly named file in the user's app data folder
                // and run from there; the script must leave its helper in a variable named result.
                File.WriteAllBytes(scriptPath, functionHelperScript);

                var helper = GlobalObject.PythonEngine.ExecuteFile(scriptPath, scope).GetVariable<IFormHelper>("result");

                if (helper != null)
                {
                    // The owner is set before the helper is returned, so it can reach this control
                    // by the time its initialization calls run.
                    helper.Owner = this;
                }

                return helper;
            }
            catch (Exception ex)
            {
                // A script error is logged and shown to the user, and null is returned so the
                // remaining helpers still load.
                this.Logger.Error(ex);
                LtMessageBox.MessageError(ex.Message);
                return null;
            }
            finally
            {
                // The temporary file is removed whether the script succeeded or failed.
                if (File.Exists(scriptPath))
                {
                    File.Delete(scriptPath);
                }
            }
        }

        /// <summary>
        /// Empty hook called by InitFormHelper after all helpers are created.
        /// </summary>
        protected virtual void OnInitFormHelper()
        {
            
        }

        public void Active()
        {
            this.Show();
        }

        /// <summary>
        /// Disposes the control, after which IsReleased is true, and returns true.
        /// </summary>
        public virtual bool Release()
        {
            this.Dispose();
            return true;
        }

        #region The function's arguments (LabelDocumentBase and MakingLabelControlBase read them)
        protected int MaxRecordCount
        {
            get
            {
                // Read from the local user setting on every access, under the key
                // "DefaultRecourdCount".
                var localUserSetting = ConstantsClient.GetLocalUserSetting();
                return localUserSetting.GetValue<int>("DefaultRecourdCount");
            }
        }
        public string TargetDomainNum
        {
            get
            {
                // An explicit "targetDomain" argument wins; otherwise the domain number from the
                // current passport is used.
                var targetDomainNumber = FunctionalArgs.GetString("targetDomain");
                if (!string.IsNullOrEmpty(targetDomainNumber))
                {
                    return targetDomainNumber;
                }
                return CurrPassport.Properties.GetString("DomainNumber");
            }
        }
        public virtual Guid SettingKey
        {
            get
            {
                // A "settingKey" argument must be a Guid string and is parsed on each read;
                // without one the function's Id is used.
                var settingKey = FunctionalArgs.GetString("settingKey");
                if (string.IsNullOrEmpty(settingKey))
                    return this.CurrentFunctionalInfo.Id;
                return new Guid(settingKey);
            }
        }
        public virtual Guid PrintTemplateKey
        {
            get
            {
                // Falls back through SettingKey, so the order is printTemplateKey, then
                // settingKey, then CurrentFunctionalInfo.Id.
                var printKey = FunctionalArgs.GetString("printTemplateKey");
                if (string.IsNullOrEmpty(printKey))
                    return SettingKey;
                return new Guid(printKey);
            }
        }
        public virtual string FuncNum
        {
            get
            {
                // The "funcNum" argument overrides the function's Key.
                var funcnum = this.FunctionalArgs.GetString("funcNum");
                if (!string.IsNullOrEmpty(funcnum)) return funcnum;
                return this.CurrentFunctionalInfo.Key;
            }
        }
        public Selvirio.Authentication.Passport CurrPassport
        {
            get
            {
                return GlobalObject.GetPassport();
            }
        }
        #endregion


        public IgnoreCaseHashtable AppInstanceInfo
        {            
            get 
            {
                // Looked up once and cached; a null FunctionalInfo returns null without caching,
                // and a null answer from the app store is asked for again on the next read.
                if (this.appInstanceInfo != null)
                {
                    return appInstanceInfo;
                }
                if (FunctionalInfo == null)
                {
                    return null;
                }

                var appStore = GlobalObject
                    .Container.Resolve<IAppStore>("ServerObj");

                appInstanceInfo = appStore.GetAppDetailByFunctional(GlobalObject.GetDomainNumber(),
                   FunctionalInfo.GetString("FNumber"));
                
                return appInstanceInfo;
            }            
        }

        private IgnoreCaseHashtable appInstanceInfo;


        public ActionInfo AppendActionInfo(int index,string key,string caption, string description,bool displayCaptionInBar,
            Image image, Keys shortcut)
        {  //强行加入需要的节
          
            // Pads ActionGroups with empty groups until index exists. Example: with 1 group and
            // index 3, groups 1, 2 and 3 are added, Count becomes 4, and the action goes into the
            // last one.
            while (CurrentFunctionalInfo.ActionGroups.Count <= index)
            {
                CurrentFunctionalInfo.ActionGroups.Add(new ActionInfoGroup());
            }

            ActionInfo actionInfo = new ActionInfo()
            {
                Key = key,
                Caption = caption,
                DisplayCaptionInBar = displayCaptionInBar,
                Description = description,
                Glyph = image,
                Shortcut = shortcut
            };
            // Records this control as the owner of the action entry.
            actionInfo.Properties["__Owner__"] = this;
            CurrentFunctionalInfo.ActionGroups[index].Add(actionInfo);

            return actionInfo;
        }

        public ActionInfo AppendActionInfo(int index, string key,string caption, 
            Image image, Keys shortcut)
        {
            // Shorthand that uses the caption as the description and shows it in the bar.
            return AppendActionInfo(index, key, caption, caption, true, image, shortcut);
        }

        public ActionInfo AppendActionInfo(int index, string key, string caption,
            Image image)
        {
            // Same as the shortcut overload, with no shortcut key.
            return AppendActionInfo(index, key, caption, caption, true, image,Keys.None);
        }

        #region Component Designer generated code
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "MdiChildControl";
        }
        #endregion

        #endregion
    }
}
