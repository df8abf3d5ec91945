/*
 * Keeps one shared instance, created on first access to Instance, holding a public dictionary of
 * PrintLogHandler entries for log windows.
 */
using System.Windows.Forms;
using Selvirio;
using Selvirio.Common;

namespace Selvirio.UI.Logs
{
    class LogsCenter
    {
        private LogsCenter()
        {

        }
        private static LogsCenter _instance = null;
        public static LogsCenter Instance
        {
            get
            {
                return _instance ?? (_instance = new LogsCenter());
            }
        }

       
        /// <summary>
        /// Public and mutable, so callers add and remove entries directly.
        /// </summary>
        public IgnoreCaseDictionary<PrintLogHandler> LogWindows = new IgnoreCaseDictionary<PrintLogHandler>();
        
    }

}
