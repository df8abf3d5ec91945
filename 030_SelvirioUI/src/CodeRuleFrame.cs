// Written for the build from its callers (CodeRuleForm, CodeRuleControl): the rule node's frame.
namespace Selvirio.UI
{
    /// <summary>A code rule: its number, names and descriptions (T_Code_Rule).</summary>
    public class CodeRuleFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddText("FNumber", "规则编码");
            AddNames("规则");
            AddText("FChsDescription", "规则描述(简体)");
            AddText("FChtDescription", "规则描述(繁体)");
            AddText("FEnDescription", "规则描述(英文)");
        }
    }
}
