/*
 * Server-side check run before a guarded method: it requires a SessionContextInfo, resolves
 * ISessionManager from the container on every call, and rejects session ids that are not online.
 * When the license restricts terminal devices for the caller's program type, it also requires the
 * caller's device id to appear in the license's TerminalDevice items. The license is fetched from
 * the manager once and kept for the life of this inspector.
 */
using System;
using System.Linq;

using Furious.Authorize;

namespace Furious.Authentication
{
    public class SessionInspect : ISafetyInspect
    {
        /// <summary>
        /// Cached copy from GetLicenseInfo; it is fetched only while null and never cleared here,
        /// so a later ResetLicenseInfo on the manager does not change what this instance checks.
        /// </summary>
        private Furious.Authorize.License license = null;

        private readonly IContainerAdapter containerAdapter;
        public SessionInspect(IContainerAdapter containerAdapter)
        {
            this.containerAdapter = containerAdapter;
        }

        #region Implementation of ISafetyInspect

        public void Inspect(ContextInfoBase contextInfo, System.Reflection.MethodInfo methodInfo)
        {
            if (contextInfo == null)
            {
                throw new FuriousException("ContextInfo Value is null");
            }

            if (!(contextInfo is SessionContextInfo))
            {
                throw new FuriousException("Invalid ContextInfo Type:{0}, need type:{1}", contextInfo.GetType(), typeof(SessionContextInfo));
            }

            SessionContextInfo session = (SessionContextInfo)contextInfo;
            ISessionManager sessionManager = containerAdapter.Resolve<ISessionManager>();
            if (sessionManager == null)
            {
                throw new FuriousException("NoFound Type Instance in container:{0}", typeof(ISessionManager));
            }

            // With SessionManagerBase this lookup also refreshes the matched session's last-access
            // time.
            if (!sessionManager.IsOnline(session.SessionId))
            {
                throw new InvalidSessionException("Invalid Session:{0}", session.SessionId);
            }

            if (this.license == null)
            {
                lock (this)
                {
                    if (this.license == null)
                    {
                        this.license = sessionManager.GetLicenseInfo();
                    }
                }
            }

            // The device check runs only when all three hold: the caller sent a non-empty device
            // id, the license has a TerminalDevice group, and the caller's ProgramType is in
            // ValidProgramTypes; a call that sends no device id skips the check.
            if (!string.IsNullOrEmpty(session.DeviceId)
                    && this.license.Groups.ContainsKey(LicenseType.TerminalDevice)
                    && this.license.ValidProgramTypes.Contains(session.ProgramType)
                )
            {
                this.ValidDeviceId(sessionManager, session);
            }
        }

        private void ValidDeviceId(ISessionManager sessionManager, SessionContextInfo info)
        {
            // The passport itself is only tested for null; a missing one is treated the same as an
            // offline session.
            Passport passport = sessionManager.FindPassport(info.SessionId);
            if (passport == null)
            {
                throw new InvalidSessionException("Invalid Session:{0}", info.SessionId);
            }

            // object.Equals on two strings compares them exactly and case-sensitively, unlike the
            // case-insensitive terminal check in SessionManagerBase.Login.
            LicenseItem item = license.Groups[LicenseType.TerminalDevice].Items.Find(item0 => { return object.Equals(info.DeviceId, item0.Value); });

            if (item == null)
            {
                throw new FuriousException("invalid client device,device id is '{0}'", info.DeviceId);
            }
        }
        #endregion
    }
}
