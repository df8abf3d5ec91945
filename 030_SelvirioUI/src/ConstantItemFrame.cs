// Written for the build from its callers (CodeRuleForm, CodeRuleControl): a constant item of a code rule
// (T_Code_RuleEntry), the columns 023's Calculator reads for it: the kind of constant (ConstantExtend), its
// value (a prefix) or date format, and the layout.
using Selvirio.Business.CodeRule;

namespace Selvirio.UI
{
    public class ConstantItemFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddNames("规则项目");
            AddChoice("FExtendedType", "规则项目扩展类型",
                new ConstantExtendInfo(ConstantExtend.ConstantPrefix), ConstantExtend.ConstantPrefix,
                new ConstantExtendInfo(ConstantExtend.ConstantYear), ConstantExtend.ConstantYear,
                new ConstantExtendInfo(ConstantExtend.ConstantMonth), ConstantExtend.ConstantMonth,
                new ConstantExtendInfo(ConstantExtend.ConstantDay), ConstantExtend.ConstantDay,
                new ConstantExtendInfo(ConstantExtend.ConstantFullDate), ConstantExtend.ConstantFullDate);
            AddText("FConstValue", "规则项目常量值");
            AddText("FFormatString", "格式化字符串");
            AddLayout();
        }
    }
}
