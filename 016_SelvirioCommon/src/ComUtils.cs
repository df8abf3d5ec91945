namespace Selvirio.Common
{
    /// <summary>
    /// The LabelCloud plug-ins name the COM helpers under Selvirio.Common; they are Furious.Common.ComUtils.
    /// </summary>
    public class ComUtils : Furious.Common.ComUtils
    {
    }
}
