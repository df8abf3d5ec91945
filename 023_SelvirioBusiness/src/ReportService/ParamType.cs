namespace Selvirio.Business.ReportService
{
    /// <summary>
    /// ValueParam is zero, so an unset parameter type reads as ValueParam.
    /// </summary>
    public enum ParamType : int
    {
        ValueParam = 0,
        EnumParam = 1,
        ScriptParam = 2,
        MetaParam = 3,
        /// <summary>
        /// The names 030's report system (ReportSystemForm, QueryValuesBuilderForm) gives the same kinds.
        /// </summary>
        Enum = EnumParam,
        Script = ScriptParam,
        ReadonlyScript = ScriptParam,
        Metadata = MetaParam,
        MetadataColumn = MetaParam
    }
}
