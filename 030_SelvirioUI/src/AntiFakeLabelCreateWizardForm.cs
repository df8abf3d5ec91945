using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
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
    public class AntiFakeLabelCreateWizardForm : SelvirioForm
    {
        private readonly GridControl gcSources = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gvSources = new GridView();
        private readonly TextEdit txtCaption = new TextEdit { Dock = DockStyle.Fill };
        private readonly DataTable sources = new DataTable("Sources");
        private readonly List<IAntifakeAppExpend> expends = new List<IAntifakeAppExpend>();

        public AntiFakeLabelCreateWizardForm()
        {
            Text = "创建防伪标签";
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            sources.Columns.Add("funcNum", typeof(string));
            sources.Columns.Add("caption", typeof(string));
            sources.Columns.Add("expend", typeof(int));
            gcSources.MainView = gvSources;
            gcSources.DataSource = sources;
            gvSources.OptionsBehavior.Editable = false;
            var btnOk = new SimpleButton { Dock = DockStyle.Right, Text = "确定" };
            var btnCancel = new SimpleButton { Dock = DockStyle.Right, Text = "取消", DialogResult = DialogResult.Cancel };
            var bar = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { txtCaption, btnOk, btnCancel });
            Controls.Add(gcSources);
            Controls.Add(bar);
            CancelButton = btnCancel;
            gvSources.FocusedRowChanged += (sender, e) =>
            {
                var row = gvSources.GetFocusedDataRow();
                if (row != null) txtCaption.Text = row.GetValue<string>("caption");
            };
            btnOk.Click += (sender, e) =>
            {
                var row = gvSources.GetFocusedDataRow();
                if (row == null || string.IsNullOrEmpty(txtCaption.Text)) return;
                try
                {
                    Publish(expends[row.GetValue<int>("expend")], row.GetValue<string>("funcNum"), txtCaption.Text);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    LtMessageBox.MessageError(ex.Message);
                }
            };
            Load += (sender, e) => { if (!IsDesignMode) LoadSources(); };
        }

        /// <summary>The source functions of every group each anti-fake expend lists.</summary>
        protected void LoadSources()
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
