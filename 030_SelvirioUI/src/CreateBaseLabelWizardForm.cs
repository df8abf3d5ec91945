using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using LabelCloud.Business.AppPlugs;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// Creates a base-label function (BaseDataSchemaControl's "Append" for the BaseLabel startup): its schema and
    /// first records are entered by hand (BaseLabelForInputControl) or taken from an Excel file
    /// (BaseLabelForExcelControl); on finishing the schema is saved, the function — BaseLabelDocumentControl over
    /// that schema — is registered through IChannelManager under the setting function's node, and the records are
    /// stored. Written from its caller, as CreateSerialLabelWizardForm creates a serial-label function.
    /// </summary>
    public class CreateBaseLabelWizardForm : SelvirioForm
    {
        private readonly TextEdit txtName = new TextEdit { Dock = DockStyle.Fill };
        private readonly XtraTabControl tabEditors = new XtraTabControl { Dock = DockStyle.Fill };

        public CreateBaseLabelWizardForm()
        {
            Text = "创建基础标签";
            Width = 800;
            Height = 560;
            StartPosition = FormStartPosition.CenterParent;
            foreach (var editor in new SelvirioControl[] { new BaseLabelForInputControl(), new BaseLabelForExcelControl() })
            {
                var page = new XtraTabPage { Text = editor is BaseLabelForInputControl ? "手工录入" : "Excel" };
                editor.Dock = DockStyle.Fill;
                page.Controls.Add(editor);
                tabEditors.TabPages.Add(page);
            }
            var btnOk = new SimpleButton { Dock = DockStyle.Right, Text = "完成" };
            var btnCancel = new SimpleButton { Dock = DockStyle.Right, Text = "取消", DialogResult = DialogResult.Cancel };
            var bar = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { txtName, btnOk, btnCancel });
            Controls.Add(tabEditors);
            Controls.Add(bar);
            CancelButton = btnCancel;
            btnOk.Click += (sender, e) => Execute(Finish);
        }

        /// <summary>The startup argument of the schemas the setting function lists ("BaseLabel").</summary>
        public string StartupArgs { get; set; }

        private IBaseLabelSchemaEditor CurrentEditor
        {
            get { return (IBaseLabelSchemaEditor)tabEditors.SelectedTabPage.Controls[0]; }
        }

        private void Finish()
        {
            if (string.IsNullOrEmpty(txtName.Text) || !CurrentEditor.ValidateSchema())
                return;
            if (CurrentEditor is BaseLabelForExcelControl excel)
                excel.AppInstanceInfo = AppInstanceInfo;
            var schema = CurrentEditor.SaveSchema(txtName.Text, string.Empty, StartupArgs);
            var number = schema.GetString("FNumber");
            var permissions = FunctionRoleSettingControl.PermissionSchema(Selvirio.Business.Constants.BaseLabel_Permission);
            var funcInfo = new IgnoreCaseHashtable
            {
                { "FRowID", Guid.NewGuid() }, { "FFullTypeName", Selvirio.Business.Constants.Key_BaseLabelFunctionClass + "|settingKey=" + schema["FRowID"] },
                { "FIsGroupExt", false }, { "FOpenMode", 3 }
            };
            var modules = new List<IgnoreCaseHashtable> { new IgnoreCaseHashtable { { "key", "printLabelModule" }, { "isMaster", true } } };
            Global.Instance.Container.Resolve<IChannelManager>("ServerObj").AppendFunctional(GlobalObject.GetDomainNumber(),
                AppInstanceInfo.GetString("FInstanceKey"), FunctionalInfo.GetValue<Guid>("FNodeID"), number,
                new IgnoreCaseHashtable { { Global.CurrentLangCode, txtName.Text } }, funcInfo, permissions,
                FunctionRoleSettingControl.DefaultRoleSetting(permissions), modules);
            CurrentEditor.SaveData(number);
            DialogResult = DialogResult.OK;
        }
    }
}
