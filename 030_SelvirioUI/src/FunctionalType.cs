// Written from its caller, SqlReportLoadAdapter: the type a functional group gets in its FType property. Groups carry
// client-type flags there (T_FunctionalNode.FType, ClientType); the report group built in the client is a desktop one.
namespace Selvirio.UI
{
    public enum FunctionalType
    {
        System = 1
    }
}
