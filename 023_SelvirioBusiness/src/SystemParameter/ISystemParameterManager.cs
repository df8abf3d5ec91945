/*
 * Session-scoped get and save of one config value, addressed by functional key and config number
 * and typed as object.
 */
using Furious.Authentication;

namespace Selvirio.Business.SystemParameter
{
    [SessionContextFactory()]
    public interface ISystemParameterManager
    {
        object GetSystemConfig(string functionalKey, string configNumber);

        void SaveSystemConfig(string functionalKey, string configNumber, object configValue);
    }
}
