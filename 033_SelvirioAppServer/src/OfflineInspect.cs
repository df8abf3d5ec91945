namespace Selvirio.AppServer
{
    /// <summary>
    /// Registered as a singleton by ApplicationRun beside SessionInspect. No attribute, configuration
    /// or class of the project names it otherwise, so it has no member of its own.
    /// </summary>
    public class OfflineInspect
    {
    }
}
