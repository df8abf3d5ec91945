/*
 * One-byte command codes 1 to 3, with Shutdown at 0xFF, the largest byte value.
 */
namespace Furious.Communication
{
    public enum CommunicationCmd : byte
    {
        Command_SayOnline = 1,
        Command_Request = 2,
        Command_Response = 3,
        Command_Shutdown = 0xFF,
    }
}
