using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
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
    public class ShareLabelCreateWizardForm : SelvirioForm
    {
        private readonly GridControl gcSources = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gvSources = new GridView();
        private readonly TextEdit txtCaption = new TextEdit { Dock = DockStyle.Fill };
        private readonly DataTable sources = new DataTable("Sources");
        private readonly SimpleButton btnNewSource = new SimpleButton { Dock = DockStyle.Left, Text = "新建源" };

        public ShareLabelCreateWizardForm()
        {
            Text = "创建协作标签";
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            sources.Columns.Add("funcNum", typeof(string));
            sources.Columns.Add("caption", typeof(string));
            gcSources.MainView = gvSources;
            gcSources.DataSource = sources;
            gvSources.OptionsBehavior.Editable = false;
            var btnOk = new SimpleButton { Dock = DockStyle.Right, Text = "确定" };
            var btnCancel = new SimpleButton { Dock = DockStyle.Right, Text = "取消", DialogResult = DialogResult.Cancel };
            var bar = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { txtCaption, btnNewSource, btnOk, btnCancel });
            Controls.Add(gcSources);
            Controls.Add(bar);
            CancelButton = btnCancel;
            gvSources.FocusedRowChanged += (sender, e) =>
            {
                var row = gvSources.GetFocusedDataRow();
                if (row != null) txtCaption.Text = row.GetValue<string>("caption");
            };
            btnOk.Click += (sender, e) => Execute(() =>
            {
                var row = gvSources.GetFocusedDataRow();
                if (row == null || string.IsNullOrEmpty(txtCaption.Text)) return;
                Publish(row.GetValue<string>("funcNum"), txtCaption.Text);
                DialogResult = DialogResult.OK;
            });
            btnNewSource.Click += (sender, e) =>
            {
                using (var wizard = CooperationExpend.CreateSourceWizardForm())
                {
                    if (wizard.ShowDialog(this) == DialogResult.OK) LoadSources();
                }
            };
            Load += (sender, e) => { if (!IsDesignMode) LoadSources(); };
        }

        /// <summary>The cooperation expend of the app the setting screen was opened for (its "app" argument).</summary>
        protected ICooperationAppExpend CooperationExpend
        {
            get { return AppExpendLoader.Instance.GetCooperactionExpend(FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.app")); }
        }

        /// <summary>The source functions of every group the expend lists.</summary>
        protected void LoadSources()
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
