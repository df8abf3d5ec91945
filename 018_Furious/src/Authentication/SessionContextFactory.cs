/*
 * Builds the SessionContextInfo for an outgoing call from process-wide values in Global.Instance:
 * the stored "Session" supplies the session id, the stored "ProgramType" supplies the client type,
 * and this machine's id comes from MachineInfo.GetSystemInfo. The methodInfo argument is not
 * consulted.
 */
using System;

using System.Reflection;

using System.Runtime.InteropServices;

using Furious.Common;
using Furious.Authorize;

namespace Furious.Authentication
{
    public class SessionContextFactory : IContextInfoFactory
    {
        private string deviceId = string.Empty;
        /// <summary>
        /// Reads the machine id once and caches it under a double-checked lock; if GetSystemInfo
        /// returns null or empty, nothing is cached and the next read asks again.
        /// </summary>
        public string DeviceId
        {
            get
            {
                if (!string.IsNullOrEmpty(this.deviceId))
                {
                    return this.deviceId;
                }

                lock (this)
                {
                    if (!string.IsNullOrEmpty(this.deviceId))
                    {
                        return this.deviceId;
                    }

                    this.deviceId = MachineInfo.GetSystemInfo();
                }

                return this.deviceId;
            }
        }

        public ContextInfoBase Create(MethodInfo methodInfo)
        {
            ClientProgramType program = ClientProgramType.None;
            if (Global.Instance.ContainsKey("ProgramType"))
            {
                // The stored value must be a ClientProgramType, otherwise the cast throws; when
                // the key is absent the type stays None.
                program = (ClientProgramType)Global.Instance["ProgramType"];
            }

            if (Global.Instance.ContainsKey("Session"))
            {
                Session session = (Session)Global.Instance["Session"];
                return new SessionContextInfo() { SessionId = session.SessionId, DeviceId = DeviceId, ProgramType = program };
            }
            else
            {
                // With no stored Session, Guid.Empty goes out as the session id;
                // SessionManagerBase never reports that id as online, because Session.SessionId is
                // never Empty.
                return new SessionContextInfo() { SessionId = Guid.Empty, DeviceId = DeviceId, ProgramType = program };
            }
        }
    }
}
