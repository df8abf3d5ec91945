/*
 * Holds numeric error codes: session ones at 20000 and 20001, and ErpPlugs service ones at 60001
 * and 60002.
 */
namespace Selvirio.Business
{
    public static class SelvirioErrorCode
    {
        public static int SessionErrorNotFoundClientSession = 20000;
        public static int SessionErrorInvalidClientSession = 20001;             
        public static int ErpPlugs_ServicesNotInstall = 60001;
        public static int ErpPlugs_ServicesNotSuport = 60002;
    }
}
