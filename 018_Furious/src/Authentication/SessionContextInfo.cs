/*
 * Serializable context sent with a call: session id, device id and client program type, checked by
 * SessionInspect.
 */
using System;


namespace Furious.Authentication
{
    [Serializable]
    public class SessionContextInfo : ContextInfoBase
    {
        public Guid SessionId { get; set; }
        public string DeviceId { get; set; }
        public ClientProgramType ProgramType { get; set; }
    }
}
