// Written for the build from its callers (CodeRuleForm, CodeRuleControl): a sequence item of a code rule
// (T_Code_RuleEntry), the columns 023's Calculator reads for it: when the sequence restarts (SequenceExtend)
// and the layout.
using Selvirio.Business.CodeRule;

namespace Selvirio.UI
{
    public class SequenceItemFrame : EditorsFrameBase
    {
        public override void RegisterEditors()
        {
            base.RegisterEditors();
            AddNames("规则项目");
            AddChoice("FExtendedType", "规则项目扩展类型",
                new SequenceExtendInfo(SequenceExtend.SequenceSequence), SequenceExtend.SequenceSequence,
                new SequenceExtendInfo(SequenceExtend.SequenceYear), SequenceExtend.SequenceYear,
                new SequenceExtendInfo(SequenceExtend.SequenceMonth), SequenceExtend.SequenceMonth,
                new SequenceExtendInfo(SequenceExtend.SequenceDay), SequenceExtend.SequenceDay);
            AddLayout();
        }
    }
}
