/*
 * Gives socket endpoints a common start, stop and dispose lifecycle around the abstract hooks
 * OnStart and OnStop. Start runs OnStart only while the object is not started and stores its
 * result as IsStarted. Stop clears IsStarted and then runs OnStop. Dispose marks the object as
 * disposing, which makes any later Start return at once, and stops it if it is running. Subclasses
 * share its logger and the LockTrans and LockDispose objects to keep sends and shutdown apart.
 */
using System;
using System.Threading;
using Furious.Common;

namespace Furious.Communication
{
    /// <summary>
    /// 服务端与客户端的Socket口基类
    /// </summary>
    public abstract class SocketBase : IDisposable
    {
        /// <summary>
        /// 200 * 256 gives 51200 bytes, exposed to subclasses as ReadPageSize.
        /// </summary>
        private const int readPageSize = 200 * 256;
        private readonly log4net.ILog logger;
        private readonly object lockDispose = new object();
        private readonly object lockTrans = new object();
        private bool isStarted = false;
        private bool isDisposing = false;

        protected SocketBase()
        {
            this.logger = log4net.LogManager.GetLogger(this.GetType());
        }

        protected log4net.ILog Logger { get { return this.logger; } }

        protected object LockDispose { get { return this.lockDispose; } }

        protected object LockTrans { get { return this.lockTrans; } }

        public bool IsStarted { get { return this.isStarted; } }

        protected int ReadPageSize { get { return readPageSize; } }

        protected bool IsDisposing { get { return this.isDisposing; } }

        /// <summary>
        /// 当前线程是否为主线程
        /// </summary>
        protected bool IsMainThread
        {
            get
            {
                // Reports false until some code stores a thread under "MainThread" in
                // Global.Instance.
                if (!Global.Instance.ContainsKey("MainThread"))
                    return false;

                return object.Equals(Thread.CurrentThread, Global.Instance["MainThread"]);
            }
        }

        /// <summary>
        /// 开始启动Socket端口
        /// </summary>
        public void Start()
        {
            if (this.isStarted || this.IsDisposing)
                return;

            // The state is checked again after each lock, because another thread may have started
            // or disposed the object in the meantime. Holding LockDispose during OnStart keeps
            // Dispose from marking the object until startup has finished.
            lock(this)
            {
                if (this.isStarted || this.IsDisposing)
                    return;

                lock (this.lockDispose)
                {
                    if (this.isStarted || this.IsDisposing)
                        return;
                    this.isStarted = this.OnStart();
                }
            }
        }

        /// <summary>
        /// 停止Socket端口
        /// </summary>
        public void Stop()
        {
            if (this.isStarted)
            {
                lock(this)
                {
                    if (this.IsStarted)
                    {
                        lock (this.lockTrans)
                        {
                            // IsStarted is cleared before OnStop, so code that reads it during
                            // shutdown already sees the stopped state. Holding LockTrans keeps
                            // OnStop from running in the middle of a send that takes the same
                            // lock.
                            this.isStarted = false;
                            try
                            {
                                this.OnStop();
                            }
                            catch (Exception ex)
                            {
                                // Failures in OnStop are logged and do not escape Stop.
                                this.Logger.Error(ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 销毁资源
        /// </summary>
        public void Dispose()
        {
            if (!this.isDisposing)
            {
                lock (this.lockDispose)
                {
                    if (!this.isDisposing)
                    {
                        this.isDisposing = true;
                        // Disposing an object that never started only sets the flag, and OnStop is
                        // not called.
                        if (!this.IsStarted)
                            return;
                        this.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// 当处理开始时
        /// </summary>
        protected abstract bool OnStart();

        /// <summary>
        /// 当处理停止时
        /// </summary>
        protected abstract void OnStop();
    }
}
