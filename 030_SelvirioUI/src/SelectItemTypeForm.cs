// Written for the build from its callers (CodeRuleForm, CodeRuleControl, "AppendRuleItem"): asks which kind
// of item to add to a code rule; CurrentRuleType is the choice when the dialog ends with OK.
using System.Windows.Forms;
using Selvirio.Business.CodeRule;

namespace Selvirio.UI
{
    public class SelectItemTypeForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly ListBox lstTypes = new ListBox();

        public SelectItemTypeForm()
        {
            Text = "选择规则项目类型";
            StartPosition = FormStartPosition.CenterParent;
            Width = 300;
            Height = 220;
            lstTypes.Dock = DockStyle.Fill;
            foreach (var type in new[] { RuleType.Constant, RuleType.Variable, RuleType.Sequence })
            {
                lstTypes.Items.Add(new RuleTypeInfo(type));
            }
            lstTypes.SelectedIndex = 0;
            lstTypes.DoubleClick += (sender, e) => DialogResult = DialogResult.OK;
            var btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            var buttons = DialogButtons.Create(btnCancel, btnOk);
            Controls.Add(lstTypes);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public RuleType CurrentRuleType
        {
            get { return ((RuleTypeInfo)lstTypes.SelectedItem).CurrentType; }
            set { lstTypes.SelectedIndex = value == RuleType.Variable ? 1 : value == RuleType.Sequence ? 2 : 0; }
        }
    }
}
