/*
 * In-memory queue that fans log entries out to named IDomainLogHandler registrations. Write
 * enqueues under asynLock only while at least one handler name is registered. Start runs a timer
 * that fires PeekLog every 300 ms after a 5 second delay. PeekLog drains the queue, resolves each
 * handler by name and calls HandleIt when CanFollow accepts the entry. The handing flag lets only
 * one drain run at a time. Stop waits until no drain is running and the queue is empty, or no
 * handlers remain, and then disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Selvirio.Business.DataModel;
using Selvirio.Common;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class DomainLogStream : IServiceAddin
    {
        #region 属性
        protected ILog Logger
        {
            get { return LogManager.GetLogger(GetType()); }
        }
        private Timer checker;
        /// <summary>
        /// Set only inside asynLock in PeekLog and cleared in its finally block; it keeps
        /// overlapping timer callbacks from draining the queue at the same time.
        /// </summary>
        private bool handing = false;
        #endregion

        class HandlerArgs
        {
            public DateTime EventTime { get; set; }
            public int MessageType { get; set; }
            public int MessageId { get; set; }
            public string DomainNumber { get; set; }
            public string Message { get; set; }
            public IgnoreCaseHashtable RowLogObj { get; set; }
        }

        private readonly List<string> currHandlers = new List<string>();
        private readonly Queue<HandlerArgs> wattingHandleLogs= new Queue<HandlerArgs>();

        private readonly object asynLock = new object();
        /// <summary>
        /// The given names become the first handler list; with null or no names the list is empty,
        /// and Write drops entries until AddHandler is called.
        /// </summary>
        public DomainLogStream(params string[] handler)
        {
            if (handler != null && handler.Length != 0)
            {
                currHandlers.AddRange(handler);
            }
        }
        public void AddHandler(string handlerName)
        {
            // The unlocked check skips the lock when the name is already present, and the recheck
            // under the lock stops two callers from both adding it.
            if (!currHandlers.Contains(handlerName))
            {
                lock (asynLock)
                {
                    if (!currHandlers.Contains(handlerName))
                    {
                        currHandlers.Add(handlerName);
                    }
                }
            }
        }

        public void RemoveHandler(string handlerName)
        {
            if (currHandlers.Contains(handlerName))
            {
                lock (asynLock)
                {
                    if (currHandlers.Contains(handlerName))
                    {
                        currHandlers.Remove(handlerName);
                    }
                }
            }
        }

        public void Write(int messageType,int messageId,string domainNumber,string message,IgnoreCaseHashtable rawLogObj)
        {
            // With no handlers registered the entry is discarded rather than queued.
            if(currHandlers.Count==0)return;
            var handlerArgs = new HandlerArgs
                {
                    EventTime = DateTime.Now,
                    MessageType=messageType,MessageId=messageId,DomainNumber=domainNumber,Message=message,RowLogObj=rawLogObj
                };
            lock (asynLock)
            {
                wattingHandleLogs.Enqueue(handlerArgs);
            }
        }

        public void Start()
        {
            // The callback first runs 5 seconds after Start and then every 300 ms.
            checker = new Timer(PeekLog, null,new TimeSpan(0,0,5),new TimeSpan(0,0,0,0,300));
        }

        public void Stop()
        {
            // Polls every 200 ms. Entries still queued while handlers exist keep Stop waiting
            // until a timer callback drains them.
            while (handing||(wattingHandleLogs.Count>0 && currHandlers.Count>0))
            {
                Thread.Sleep(200);
            }
            checker?.Dispose();
        }
        private void PeekLog(object state)
        {
            lock (asynLock)
            {
                // Check and set happen under one lock, so only one callback goes past this point.
                if (handing || currHandlers.Count == 0 || wattingHandleLogs.Count==0) return;
                handing = true;
            }
            try
            {
                while (wattingHandleLogs.Count > 0 && currHandlers.Count > 0)
                {
                    HandlerArgs handlerArgs;
                    string[] handlers;
                    lock (asynLock)
                    {
                        if (wattingHandleLogs.Count == 0) break;
                        handlerArgs = wattingHandleLogs.Dequeue();
                        // The handler list is copied for each entry, so AddHandler or
                        // RemoveHandler during a drain takes effect from the next entry on.
                        handlers = currHandlers.ToArray();
                    }
                    if (handlerArgs != null)
                    {
                        foreach (var handlerName in handlers)
                        {
                            try
                            {
                                // Each handler is resolved per entry. A failure in one handler is
                                // logged and the remaining handlers still run: SelvirioException
                                // is logged as a warning with its message only, and other
                                // exceptions as errors.
                                var handler = Global.Instance.Container.Resolve<IDomainLogHandler>(handlerName);
                                if (handler.CanFollow(handlerArgs.MessageType, handlerArgs.MessageId))
                                {
                                    handler.HandleIt(handlerArgs.MessageType, handlerArgs.MessageId, handlerArgs.EventTime, handlerArgs.DomainNumber,
                                                     handlerArgs.Message, handlerArgs.RowLogObj);
                                }
                            }catch(SelvirioException le){
                                Logger.Warn(le.Message);
                            }catch(Exception ex){
                                Logger.Error(ex);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Cleared even if the loop throws, so later timer ticks can still drain the queue.
                handing = false;
            }
        }
    }
}
