/*
 * Base form for a functional module hosted by a container. Initialization attaches the form to its
 * container, then looks up an optional Python script stored for the module's Id. The value that
 * script produces becomes the form helper; without a script, a default FormHelper is used. The
 * helper's hooks run before and after the Initializationed event, and the helper has the final say
 * in CanUseAction. Closing the form removes it from its container's registry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Furious.Authentication;
using Furious.Common;
using Selvirio.Business;
using log4net;
using Microsoft.Scripting.Hosting;
using NPOI.SS.UserModel;

namespace Selvirio.UI
{
    public class MdiChildForm : SelvirioForm, IFunctional, IMdiChild
    {
        private FunctionalInfo currentFunctionalInfo;
        private IFunctionalContainer functionalContainer;
        private IFormHelper currentHelper = null;
        private readonly IgnoreCaseDictionary<ActionHandler> actionHandlers = new IgnoreCaseDictionary<ActionHandler>();
        private bool isClosing;
        private IContainer components;
        public event EventHandler Initializationed;

        protected virtual void OnInitialization()
        {
            if (Initializationed != null) Initializationed(this, null);
        }
        public MdiChildForm()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public IgnoreCaseDictionary<ActionHandler> ActionHandlers
        {
            get { return actionHandlers; }
        }


        public IFormHelper CurrentHelper
        {
            get { return currentHelper; }
        }

        public bool IsReleased
        {
            get { return IsDisposed; }
        }

        [Browsable(false)]
        public FunctionalInfo CurrentFunctionalInfo
        {
            get { return currentFunctionalInfo; }
        }

        protected bool HasPermission(string key)
        {
            // A passport with developer authentication grants every permission.
            if (GlobalObject["Passport"] != null)
            {
                Passport passport = (Passport)GlobalObject["Passport"];
                if (passport.AuthInfo is DevAuthInfo)
                {
                    return true;
                }
            }
            
            // A key missing from the module's Permissions map counts as denied.
            return !CurrentFunctionalInfo.Permissions.ContainsKey(key) ? 
                false : CurrentFunctionalInfo.Permissions[key];
        }
        [Browsable(false)]
        public IFunctionalContainer FunctionalContainer
        {
            get { return functionalContainer; }
        }

        public bool CanUseAction(ActionInfo actionInfo)
        {
            // The helper receives the form's own answer and returns the final one, so it can
            // override OnCanUseAction in either direction.
            return CurrentHelper != null ?
                CurrentHelper.OnCanUseAction(actionInfo, OnCanUseAction(actionInfo)) : OnCanUseAction(actionInfo);
        }

        public virtual bool OnCanUseAction(ActionInfo actionInfo)
        {
            return true;
        }

        #region IFunctional 成员

        public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
        {
            try
            {
                currentFunctionalInfo = functionalInfo;
                #region Set owner
                // A container that is not a Form is still stored, but the form then gets no owner.
                if (container is Form)
                {
                    Form f = container as Form;
                    if (f.IsMdiContainer)
                        MdiParent = f;
                    else
                    {
                        // A Form must stop being top-level before it can be placed inside another
                        // control.
                        TopLevel = false;
                        Parent = f;
                    }
                }
                #endregion
                functionalContainer = container;

                // A null or empty result means no script is stored for this module.
                object obj =
                        DbSelvirio.ExecuteScalar("Select FPythonScript From T_Functional Where FRowId = '{0}'", functionalInfo.Id);
                if (obj == null || String.IsNullOrEmpty(obj.ToString()))
                {
                    currentHelper = new FormHelper();
                }
                else
                {
                    // The script runs in a fresh scope with this form and GlobalObject exposed as
                    // _Form_ and _GlobalObject_, and its resulting value is used as the helper.
                    ScriptScope scope = GlobalObject.PythonEngine.CreateScope();
                    scope.SetVariable("_Form_", this);
                    scope.SetVariable("_GlobalObject_", GlobalObject);
                    currentHelper = GlobalObject.PythonEngine.Execute<IFormHelper>(obj.ToString(), scope);
                }
                // A script may yield null, so each helper call is guarded.
                if (currentHelper != null)
                {
                    currentHelper.BeforeInitialization();
                }
                OnInitialization();
                if (currentHelper != null)
                {
                    currentHelper.AfterInitialization();
                }
            }
            catch (Exception exp)
            {
                // The error is logged and then rethrown with its original stack.
                Logger.Error(exp);
                throw;
            }
        }

        public void Active()
        {
            Show();
        }

        public virtual bool Release()
        {
            // Once OnClosed has run, Close is not called a second time.
            if(!isClosing) Close();
            return true;
        }

        public ActionInfo AppendActionInfo(int index, string key, string caption, string description, bool displayCaptionInBar, Image image, Shortcut shortcut)
        {
            // ActionGroups is padded with empty groups until the index exists; e.g. with Count 1
            // and index 3, three groups are added.
            while (CurrentFunctionalInfo.ActionGroups.Count <= index)
            {
                currentFunctionalInfo.ActionGroups.Add(new ActionInfoGroup());
            }
            ActionInfo ai = new ActionInfo();
            ai.Key = key;
            ai.Caption = caption;
            ai.DisplayCaptionInBar = displayCaptionInBar;
            ai.Description = description;
            ai.Glyph = image;
            ai.Shortcut = shortcut;
            currentFunctionalInfo.ActionGroups[index].Add(ai);
            return ai;
        }

        public ActionInfo AppendActionInfo(int index, string key, string caption, Image image, Shortcut shortcut)
        {
            // The description defaults to the caption, and the caption is shown in the bar.
            return AppendActionInfo(index, key, caption, caption, true, image, shortcut);            
        }

        public ActionInfo AppendActionInfo(int index, string key, string caption, Image image)
        {
            // Same as above, with no shortcut.
            return AppendActionInfo(index, key, caption, caption, true, image, Shortcut.None);
        }


        #endregion
        [Browsable(false)]
        public Form CurrentForm
        {
            get { return this; }
        }

        protected override void OnClosed(EventArgs e)
        {
            // This assumes Initialization has already set the container and FunctionalInfo.
            FunctionalContainer.UnRegister(CurrentFunctionalInfo.Id);
            isClosing = true;
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "MdiChildForm";
        }
    }
}
