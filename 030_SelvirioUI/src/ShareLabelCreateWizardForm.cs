using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// Creates a share function (ShareLabelSettingControl's "Append"): the user picks one of the
    /// functions the app's cooperation expend offers as sources (or makes a new source with the
    /// expend's own wizard), names it, and it is published through ICooperationService as
    /// "&lt;source&gt;_Share" with the expend's run types and permissions for the owner and the
    /// suppliers. Written from its caller and the ICooperationAppExpend/ICooperationService contracts.
    /// </summary>
    public class ShareLabelCreateWizardForm : SourceFunctionWizardForm
    {
        private readonly SimpleButton btnNewSource;

        public ShareLabelCreateWizardForm() : this(new SimpleButton { Dock = DockStyle.Left, Text = "新建源" })
        {
        }

        private ShareLabelCreateWizardForm(SimpleButton btnNewSource) : base("创建协作标签", btnNewSource)
        {
            this.btnNewSource = btnNewSource;
            btnNewSource.Click += (sender, e) =>
            {
                using (var wizard = CooperationExpend.CreateSourceWizardForm())
                {
                    if (wizard.ShowDialog(this) == DialogResult.OK) LoadSources();
                }
            };
        }

        protected override void OnConfirm(DataRow source, string caption)
        {
            Execute(() =>
            {
                Publish(source.GetValue<string>("funcNum"), caption);
                DialogResult = DialogResult.OK;
            });
        }

        /// <summary>The cooperation expend of the app the setting screen was opened for (its "app" argument).</summary>
        protected ICooperationAppExpend CooperationExpend
        {
            get { return AppExpendLoader.Instance.GetCooperactionExpend(FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.app")); }
        }

        /// <summary>The source functions of every group the expend lists.</summary>
        protected override void LoadSources()
        {
            sources.Clear();
            btnNewSource.Enabled = CooperationExpend.GetIsSuportNewSource();
            foreach (var group in CooperationExpend.GetParterSourceFunctional())
            {
                foreach (var func in group.GetValue<IList<IgnoreCaseHashtable>>("functions"))
                {
                    var funcNum = func.GetString("funcNum");
                    sources.Rows.Add(funcNum, Global.GetLangAtClient(funcNum));
                }
            }
        }

        protected void Publish(string funcNum, string caption)
        {
            var expend = CooperationExpend;
            var captions = new IgnoreCaseHashtable { { Global.CurrentLangCode, caption } };
            var permissions = FunctionRoleSettingControl.PermissionSchema(expend.GetMyLabelFunctionalPermiession(funcNum));
            var roleSetting = FunctionRoleSettingControl.DefaultRoleSetting(permissions);
            var funcInfo = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FFullTypeName", expend.GetMyLabelFunctionalRunType(funcNum) }, { "FIsGroupExt", false }, { "FOpenMode", 3 } };
            var supplierFuncInfo = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FFullTypeName", expend.GetSupplierFunctionalRunType(funcNum) }, { "FIsGroupExt", false }, { "FOpenMode", 3 } };
            var modules = new List<IgnoreCaseHashtable> { new IgnoreCaseHashtable { { "key", "printLabelModule" }, { "isMaster", true } } };
            GlobalObject.Container.Resolve<ICooperationService>("ServerObj").PublishSerialFunctional(GlobalObject.GetDomainNumber(),
                AppInstanceInfo.GetString("FInstanceKey"), FunctionalInfo.GetValue<Guid>("FNodeID"), funcNum + "_Share", captions,
                funcInfo, permissions, roleSetting, modules, supplierFuncInfo, FunctionRoleSettingControl.PermissionSchema(expend.GetSupplierFunctionalPermiession(funcNum)));
        }
    }
}
