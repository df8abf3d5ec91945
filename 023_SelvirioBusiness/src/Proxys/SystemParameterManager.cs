using Selvirio.Business;
using Selvirio.System.Parameter.Query;
using Selvirio.Util.Exception;
using Selvirio.Util.ErrorNotifier;
using Selvirio.System.Parameter.Command;
using Selvirio.Business.SystemParameter;
using Selvirio.Data.Bean.Parameter;
using Selvirio.Util;

namespace Selvirio.Business.Proxys
{
    [Advice(typeof(LogAdvice))]
    [Advice(typeof(ExceptionAdvice))]
    internal partial class SystemParameterManager : ISystemParameterManager
    {
    }
}
