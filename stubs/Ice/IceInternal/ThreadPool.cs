// Part of the ZeroC Ice stand-in: the dispatch thread pool (Ice.ThreadPool.Server.* for requests
// arriving at an adapter's endpoints, Ice.ThreadPool.Client.* for callbacks arriving over outgoing
// connections). It grows from Size up to SizeMax threads while every thread is busy.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace IceInternal
{
    /// <summary>
    /// Threads are only ever added here; unlike Ice, whose pool lets threads above Size exit after
    /// they sit idle for its ThreadIdleTime, this stub never shrinks back.
    /// </summary>
    internal sealed class ThreadPool
    {
        private readonly string name;
        private readonly int sizeMax;
        private readonly Queue<Action> queue = new Queue<Action>();
        private int threads;
        private int idle;
        private bool destroyed;

        public ThreadPool(string name, int size, int sizeMax)
        {
            this.name = name;
            size = Math.Max(size, 1);
            this.sizeMax = Math.Max(sizeMax, size);
            lock (queue)
            {
                for (var i = 0; i < size; i++)
                    startThread();
            }
        }

        public void execute(Action work)
        {
            lock (queue)
            {
                if (destroyed)
                    return;
                queue.Enqueue(work);
                if (idle > 0)
                {
                    idle--;
                    Monitor.Pulse(queue);
                }
                else if (threads < sizeMax)
                {
                    startThread();
                }
            }
        }

        public void destroy()
        {
            lock (queue)
            {
                destroyed = true;
                queue.Clear();
                Monitor.PulseAll(queue);
            }
        }

        private void startThread()
        {
            threads++;
            var thread = new Thread(run) { IsBackground = true, Name = name + "-" + threads };
            thread.Start();
        }

        private void run()
        {
            while (true)
            {
                Action work;
                lock (queue)
                {
                    while (queue.Count == 0 && !destroyed)
                    {
                        idle++;
                        Monitor.Wait(queue);
                    }
                    if (destroyed)
                        return;
                    work = queue.Dequeue();
                }
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Ice: exception in thread pool " + name + ": " + ex);
                }
            }
        }
    }
}
