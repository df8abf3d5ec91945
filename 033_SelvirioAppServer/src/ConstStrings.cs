/*
 * Names and display texts under which the Windows service is registered and shown.
 */
namespace Selvirio.AppServer
{
    public static class ConstStrings
    {
        public static string ServiceName = "MelnomexAppService";
        public static string ServiceCaption = "Selvirio Melnomex 7.0 Application Service";
        public static string ServiceTitle = "速飞 7.0 应用服务器";
    }
}
