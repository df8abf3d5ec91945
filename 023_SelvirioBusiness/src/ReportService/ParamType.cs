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
        MetaParam = 3
    }
}
