/*
 * Client-side heartbeat: once started, a System.Threading.Timer calls
 * ISessionManager.UpdateLinkTime for the Passport stored in Global.Instance every
 * SayOnlinePeriodSeconds seconds, with the first call after one period. Ticks do nothing while no
 * Passport is stored, and any exception from a tick is logged instead of escaping. Start is
 * idempotent while running, and Dispose stops the timer so a later Start creates a new one.
 */
using System;

using System.Threading;

using log4net;
using Furious.Common;

using System.Windows.Forms;

namespace Furious.Authentication
{
    public class SessionOnlineTimer : IDisposable
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(SessionOnlineTimer));
        private bool isRuning = false;
        private System.Threading.Timer currentTimer;
        private int sayOnlinePeriodSeconds = 0;

        public int SayOnlinePeriodSeconds
        {
            get
            {
                // Zero or negative values are replaced with 10 and written back, so reading the
                // property also fixes the stored value.
                if (this.sayOnlinePeriodSeconds <= 0)
                {
                    sayOnlinePeriodSeconds = 10;
                }
                return this.sayOnlinePeriodSeconds;
            }
            set
            {
                this.sayOnlinePeriodSeconds = value;
            }
        }

        public void Start(ISessionManager sessionManager)
        {
            if (this.isRuning)
            {
                return;
            }

            lock (this)
            {
                if (this.isRuning)
                {
                    return;
                }

                this.isRuning = true;
                // The period is read once here; changing SayOnlinePeriodSeconds after Start has no
                // effect on a running timer.
                this.currentTimer = new System.Threading.Timer((state) =>
                {
                    try
                    {
                        if (!Global.Instance.ContainsKey("Passport"))
                        {
                            return;
                        }

                        if (sessionManager == null) return;
                        // The stored value must be a Passport, otherwise the cast throws and the
                        // catch below only logs it.
                        sessionManager.UpdateLinkTime(((Passport)Global.Instance["Passport"]).Session.SessionId);
                    }
                    catch (Exception ex)
                    {
                        this.logger.Error(ex);
                    }
                }, null, new TimeSpan(0, 0, 0, this.SayOnlinePeriodSeconds), new TimeSpan(0, 0, 0, this.SayOnlinePeriodSeconds));
            }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Stops callbacks and clears isRuning; currentTimer keeps the disposed timer until Start
        /// replaces it.
        /// </summary>
        public void Dispose()
        {
            if (this.currentTimer != null)
            {
                this.currentTimer.Dispose();
            }

            this.isRuning = false;
        }

        #endregion
    }
}
