/*
 * Base for a service with a start, stop and dispose lifecycle, where subclasses supply the work in
 * OnBegin, OnEnd and OnDispose. Each public method checks its flag, then checks it again under one
 * shared lock, so concurrent callers cannot run a hook twice for the same change of state. Once
 * the object is disposed, Begin throws and End does nothing.
 */
using System;
using log4net;

namespace Selvirio.Device
{
    public abstract class SyncService : MarshalByRefObject
    {
        private readonly object Lock_Dispose = new object();
        private bool isBegin;
        private bool isDispose;

        /// <summary>
        /// 服务已经被启动
        /// </summary>
        public bool IsStart
        {
            get { return isBegin; }
        }

        /// <summary>
        /// 服务对象已经被Dispose
        /// </summary>
        public bool IsDispose
        {
            get { return isDispose; }
        }

        /// <summary>
        /// 处置
        /// </summary>
        public void Dispose()
        {
            if (isDispose)
            {
                return;
            }
            if (!isDispose)
            {
                lock (Lock_Dispose)
                {
                    if (!isDispose)
                    {
                        // The flag is set only after OnDispose returns, so if OnDispose throws,
                        // the object is not marked disposed and a later Dispose calls it again.
                        // Dispose does not call OnEnd.
                        OnDispose();
                        isDispose = true;
                    }
                }
            }
            else
                throw new Exception("服务还未启动");
        }

        /// <summary>
        /// 服务功能，开启后台线程功能
        /// </summary>
        public void Begin()
        {
            if (isDispose)
                throw new Exception("该对象已被Dispose");
            if (!isBegin)
            {
                lock (Lock_Dispose)
                {
                    if (isDispose)
                        throw new Exception("该对象已被Dispose");
                    if (!isBegin)
                    {

                        // If OnBegin throws, isBegin stays false and Begin can be tried again.
                        OnBegin();
                        isBegin = true;
                    }
                }
            }
        }

        /// <summary>
        /// 服务功能，关闭后台线程功能
        /// </summary>
        public void End()
        {
            if (isDispose)
                return;
            if (isBegin)
            {
                lock (Lock_Dispose)
                {
                    if (isDispose)
                        return;
                    if (isBegin)
                    {
                        // In the same way, isBegin stays true if OnEnd throws.
                        OnEnd();
                        isBegin = false;
                    }
                }
            }
        }

        protected abstract void OnDispose();

        protected abstract void OnBegin();

        protected abstract void OnEnd();
    }
}
