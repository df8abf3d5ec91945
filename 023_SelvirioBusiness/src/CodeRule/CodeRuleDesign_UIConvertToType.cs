/*
 * Wraps five code-rule enums (rule type, alignment, constant extension, sequence extension and
 * number base) in small classes whose ToString returns a localized resource label for the current
 * value. Each class has three constructors: an empty one that leaves CurrentType at the enum's
 * zero value, a typed one, and one taking a boxed object. The object constructor unboxes the value
 * and falls back to a fixed default when unboxing throws. Labels come from Properties.Resources,
 * so the text shown follows the resource culture while CurrentType keeps the enum value.
 */
using System;

namespace Selvirio.Business.CodeRule
{
    public class RuleTypeInfo
    {
        public RuleType CurrentType { get; set; }

        /// <summary>
        /// Returns the resource label for Constant, Variable or Sequence. Any other value, such as
        /// an undefined cast like (RuleType)99, gets an empty string.
        /// </summary>
        public override string ToString()
        {
            switch (CurrentType)
            {
                case RuleType.Constant:
                    return Properties.Resources.RuleTypeInfo_Constant;
                case RuleType.Variable:
                    return Properties.Resources.RuleTypeInfo_Variable;
                case RuleType.Sequence:
                    return Properties.Resources.RuleTypeInfo_Sequence;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Leaves CurrentType at the enum's zero value, so ToString yields an empty string unless
        /// that value happens to be Constant, Variable or Sequence.
        /// </summary>
        public RuleTypeInfo()
        {
        }

        public RuleTypeInfo(RuleType ruleType)
        {
            CurrentType = ruleType;
        }

        /// <summary>
        /// Unboxes the value. A null, or a boxed value of another type such as the string
        /// "Constant", throws and is caught, so CurrentType becomes Variable instead of
        /// construction failing.
        /// </summary>
        public RuleTypeInfo(object ruleTypeValue)
        {
            try
            {
                CurrentType = (RuleType)ruleTypeValue;
            }
            catch
            {
                CurrentType = RuleType.Variable;
            }
        }
    }

    public class AlignTypeInfo
    {
        public AlignType CurrentType { get; set; }

        /// <summary>
        /// Only Left and Right have labels; other values yield an empty string.
        /// </summary>
        public override string ToString()
        {
            switch (CurrentType)
            {
                case AlignType.Left:
                    return Properties.Resources.AlignTypeInfo_AlginLeft;
                case AlignType.Right:
                    return Properties.Resources.AlignTypeInfo_AlginRight;
                default:
                    return string.Empty;
            }
        }

        public AlignTypeInfo()
        {
        }

        public AlignTypeInfo(AlignType alignType)
        {
            CurrentType = alignType;
        }

        /// <summary>
        /// Falls back to Left when unboxing throws, for example on null or on a boxed value of
        /// another type.
        /// </summary>
        public AlignTypeInfo(object ruleTypeValue)
        {
            try
            {
                CurrentType = (AlignType)ruleTypeValue;
            }
            catch
            {
                CurrentType = AlignType.Left;
            }
        }
    }

    public class ConstantExtendInfo
    {
        public ConstantExtend CurrentType { get; set; }

        public override string ToString()
        {
            switch (CurrentType)
            {
                case ConstantExtend.ConstantYear:
                    return Properties.Resources.ConstantExtendInfo_Constant_Year;
                case ConstantExtend.ConstantMonth:
                    return Properties.Resources.ConstantExtendInfo_Constant_Month;
                case ConstantExtend.ConstantDay:
                    return Properties.Resources.ConstantExtendInfo_Constant_Day;
                case ConstantExtend.ConstantFullDate:
                    return Properties.Resources.ConstantExtendInfo_Constant_FullDate;
                case ConstantExtend.ConstantPrefix:
                    return Properties.Resources.ConstantExtendInfo_Constant_Prefix;
                default:
                    return string.Empty;
            }
        }

        public ConstantExtendInfo()
        {
        }

        public ConstantExtendInfo(ConstantExtend constType)
        {
            CurrentType = constType;
        }

        /// <summary>
        /// A null is tested first and mapped straight to ConstantPrefix. Any unboxing failure lands
        /// on the same default, so both null and unconvertible input read as ConstantPrefix.
        /// </summary>
        public ConstantExtendInfo(object constTypeValue)
        {
            try
            {
                if (constTypeValue != null)
                {
                    CurrentType = (ConstantExtend)constTypeValue;
                }
                else
                {
                    CurrentType = ConstantExtend.ConstantPrefix;
                }
            }
            catch
            {
                CurrentType = ConstantExtend.ConstantPrefix;
            }
        }
    }

    public class SequenceExtendInfo
    {
        public SequenceExtend CurrentType { get; set; }

        public override string ToString()
        {
            switch (CurrentType)
            {
                case SequenceExtend.SequenceYear:
                    return Properties.Resources.SequenceExtendInfo_Sequence_Year;
                case SequenceExtend.SequenceMonth:
                    return Properties.Resources.SequenceExtendInfo_Sequence_Month;
                case SequenceExtend.SequenceDay:
                    return Properties.Resources.SequenceExtendInfo_Sequence_Day;
                case SequenceExtend.SequenceSequence:
                    return Properties.Resources.SequenceExtendInfo_Sequence_Sequence;
                default:
                    return string.Empty;
            }
        }

        public SequenceExtendInfo()
        {
        }

        public SequenceExtendInfo(SequenceExtend sequenceType)
        {
            CurrentType = sequenceType;
        }

        /// <summary>
        /// Follows the ConstantExtendInfo pattern, with SequenceSequence as the default for null or
        /// for a value that cannot be unboxed.
        /// </summary>
        public SequenceExtendInfo(object sequenceTypeValue)
        {
            try
            {
                if (sequenceTypeValue != null)
                {
                    CurrentType = (SequenceExtend)sequenceTypeValue;
                }
                else
                {
                    CurrentType = SequenceExtend.SequenceSequence;
                }
            }
            catch
            {
                CurrentType = SequenceExtend.SequenceSequence;
            }
        }
    }

    public class BinaryTypeInfo
    {
        public SequenceBinaryTypeExtend CurrentType { get; set; }

        /// <summary>
        /// Unlike the other wrappers, a value without a label throws ArgumentOutOfRangeException
        /// instead of returning an empty string. A parameterless instance can therefore only be
        /// shown if its zero value is one of the three members.
        /// </summary>
        public override string ToString()
        {
            string result;
            switch (CurrentType)
            {
                case SequenceBinaryTypeExtend.BinaryType10:
                    result = Properties.Resources.BinaryType10;
                    break;
                case SequenceBinaryTypeExtend.BinaryType16:
                    result = Properties.Resources.BinaryType16;
                    break;
                case SequenceBinaryTypeExtend.BinaryType36:
                    result = Properties.Resources.BinaryType36;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return result;
        }

        public BinaryTypeInfo()
        {
        }

        public BinaryTypeInfo(SequenceBinaryTypeExtend sequenceType)
        {
            CurrentType = sequenceType;
        }

        /// <summary>
        /// Defaults to BinaryType10 both for null and when unboxing throws.
        /// </summary>
        public BinaryTypeInfo(object sequenceTypeValue)
        {
            try
            {
                if (sequenceTypeValue != null)
                {
                    CurrentType = (SequenceBinaryTypeExtend)sequenceTypeValue;
                }
                else
                {
                    CurrentType = SequenceBinaryTypeExtend.BinaryType10;
                }
            }
            catch
            {
                CurrentType = SequenceBinaryTypeExtend.BinaryType10;
            }
        }
    }
}
