/*
 * Keeps a client session alive in the background. Every 5 seconds, starting 10 seconds after
 * Start, it asks the session manager whether the stored passport's session is still logged in. If
 * it is not, it logs in again with the stored TokenId and loginContext. The new passport replaces
 * the one in Global.Instance and is passed to the overridable ReloginSuccess hook.
 */
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Microsoft.Practices.Unity;
using System;
using System.Threading;

namespace Selvirio.Business
{
    public class TokenSessionTimer : IServiceAddin
    {
        /// <summary>
        /// Set while a check runs, so that a tick arriving before the previous one finishes returns
        /// at once.
        /// </summary>
        private bool _isChecking;
        private Timer _timer;
        private IConnectionStatusNotify ConnStatus
        {
            get
            {
                return Global.Instance.Container.Resolve<IConnectionStatusNotify>();
            }
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public void Start()
        {
            _timer = new Timer(CheckSessionsValid, null, new TimeSpan(0, 0, 0, 10), new TimeSpan(0, 0, 0, 5));
        }

        /// <summary>
        /// 检查用户验证令牌是否有效
        /// </summary>
        /// <param name="state">The state.</param>
        private void CheckSessionsValid(object state)
        {
            if (!ConnStatus.IsConnected) return;
            if (_isChecking) return;
            try
            {
                _isChecking = true;
                // Returning here still goes through finally, which clears the flag.
                if (!Global.Instance.ContainsKey("Passport")) return;

                try
                {
                    var passport = (Passport)Global.Instance["Passport"];

                    var sessionManager = Global.Instance.Container.Resolve<ISessionManager>("ServerObj");

                    if (sessionManager.IsLogined(passport.Session.SessionId)) return;
                    // Any failure in the check or the relogin is ignored, and the next tick tries
                    // again.
                    passport = sessionManager.Login((string)Global.Instance["TokenId"], (string)Global.Instance["loginContext"]);

                    Global.Instance["Passport"] = passport;
                    ReloginSuccess(passport);
                }
                catch
                {
                }
            }
            finally
            {
                _isChecking = false;
            }
        }

        /// <summary>
        /// Reloogins the success.
        /// </summary>
        /// <param name="passport">The passport.</param>
        protected virtual void ReloginSuccess(Passport passport)
        {
        }

        #region IServiceAddin 成员

        /// <summary>
        /// 停止服务
        /// </summary>
        public void Stop()
        {
            // Does nothing if Start was never called.
            if (_timer != null) _timer.Dispose();
        }

        #endregion
    }
}
