// Written for the build from its caller (LogsCenter.LogWindows, a registry of log output handlers keyed by
// window): a handler takes one log text to show.
namespace Selvirio.UI.Logs
{
    public delegate void PrintLogHandler(string message);
}
