// Written for the build from its callers (CodeRuleForm, CodeRuleControl): a variable item of a code rule
// (T_Code_RuleEntry), the columns 023's Calculator reads for it: the format of the value and the layout.
namespace Selvirio.UI
{
    public class VariableItemFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddNames("规则项目");
            AddText("FFormatString", "格式化字符串");
            AddLayout();
        }
    }
}
