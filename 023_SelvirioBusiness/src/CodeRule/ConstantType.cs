namespace Selvirio.Business.CodeRule
{
    /// <summary>
    /// The newer code rule designer's (030 CodeRuleControl) names of the kinds its new items start with:
    /// the same stored numbers as ConstantExtend and SequenceExtend.
    /// </summary>
    public enum ConstantType
    {
        StringConstant = ConstantExtend.ConstantPrefix
    }

    public enum SequenceType
    {
        Year = SequenceExtend.SequenceYear
    }
}
