using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LabelCloud.Business.AppPlugs;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Constants = Selvirio.Business.Constants;

namespace Selvirio.UI
{
    /// <summary>
    /// Creates an anti-fake label function (AntiFakeLabelManagerControl's "Append"): the user picks one of the
    /// label functions the apps' anti-fake expends offer as sources and names it; it is registered through
    /// IChannelManager as "&lt;source&gt;_AntiFake" in the anti-fake group, run as the expend's anti-fake run type
    /// with its permissions and module. Written from its caller and the IAntifakeAppExpend/IChannelManager contracts.
    /// </summary>
    public class AntiFakeLabelCreateWizardForm : SourceFunctionWizardForm
    {
        private readonly List<IAntifakeAppExpend> expends = new List<IAntifakeAppExpend>();

        public AntiFakeLabelCreateWizardForm() : base("创建防伪标签")
        {
            sources.Columns.Add("expend", typeof(int));
        }

        protected override void OnConfirm(DataRow source, string caption)
        {
            try
            {
                Publish(expends[source.GetValue<int>("expend")], source.GetValue<string>("funcNum"), caption);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>The source functions of every group each anti-fake expend lists.</summary>
        protected override void LoadSources()
        {
            sources.Clear();
            expends.Clear();
            expends.AddRange(AppExpendLoader.Instance.GetAntifakeExpends());
            for (int i = 0; i < expends.Count; i++)
            {
                foreach (var group in expends[i].GetAntiFakeSourceFunctional())
                {
                    foreach (var func in group.GetValue<IList<IgnoreCaseHashtable>>("functions"))
                    {
                        var funcNum = func.GetString("funcNum");
                        sources.Rows.Add(funcNum, Global.GetLangAtClient(funcNum), i);
                    }
                }
            }
        }

        protected void Publish(IAntifakeAppExpend expend, string funcNum, string caption)
        {
            var permissions = FunctionRoleSettingControl.PermissionSchema(expend.GetAntiFakePermission(funcNum));
            var funcInfo = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FFullTypeName", expend.GetAntiFakeFunctionRunType(funcNum) }, { "FIsGroupExt", false }, { "FOpenMode", 3 } };
            var modules = new List<IgnoreCaseHashtable> { new IgnoreCaseHashtable { { "key", expend.GetAntiFakeModuleKey() }, { "isMaster", true } } };
            Global.Instance.Container.Resolve<IChannelManager>("ServerObj").AppendFunctional(((Selvirio.Authentication.Passport)Global.Instance["Passport"]).Properties.GetString("DomainNumber"),
                AppInstanceInfo.GetString("FInstanceKey"), Constants.Key_AntiFakeLabelGroup, funcNum + "_AntiFake",
                new IgnoreCaseHashtable { { Global.CurrentLangCode, caption } }, funcInfo, permissions, null, modules);
        }
    }
}
