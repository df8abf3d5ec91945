/*
 * A service add-in that forwards each notification from INotifyService to every registered
 * decoder. Decoders are keyed by name. Start subscribes and Stop unsubscribes, and decoders may be
 * added or removed at any time. One lock guards the decoder table during both changes and
 * dispatch, so adding or removing waits for a broadcast in progress to finish.
 */
using System;
using System.Collections.Generic;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Selvirio.Business;
using log4net;

namespace LabelCloud.Business.Messages
{
    public class Radio : IServiceAddin
    {
        public void Start()
        {
            NotifyService.OnNotify += NotifyService_OnNotify;
        }

        public void Stop()
        {
            NotifyService.OnNotify -= NotifyService_OnNotify;
        }

        /// <summary>
        /// An empty key or null decoder is ignored silently; an existing key is replaced by the new
        /// decoder.
        /// </summary>
        public void AddDecoder(string key, IDecoder decoder)
        {
            if (string.IsNullOrEmpty(key) || decoder == null)
                return;
            lock (NotifyDecoderLockObj)
            {
                NotifyDecoder[key] = decoder;
            }
        }

        /// <summary>
        /// Removing an unknown or empty key does nothing.
        /// </summary>
        public void RemoveDecoder(string key)
        {
            if (string.IsNullOrEmpty(key))
                return;
            lock (NotifyDecoderLockObj)
            {
                if (!NotifyDecoder.ContainsKey(key))
                    return;
                NotifyDecoder.Remove(key);
            }
        }

        protected ILog logger = LogManager.GetLogger(typeof(Radio));
        protected Object NotifyDecoderLockObj = new Object();
        protected readonly IgnoreCaseDictionary<IDecoder> NotifyDecoder = new IgnoreCaseDictionary<IDecoder>();
        /// <summary>
        /// Resolved when Radio is constructed, so INotifyService must already be registered in the
        /// container.
        /// </summary>
        protected INotifyService NotifyService = Global.Instance.Container.Resolve<INotifyService>();
        
        /// <summary>
        /// Decoders run one after another under the lock. Each failure is caught so the remaining
        /// decoders still receive the notification: disposed decoders are skipped silently,
        /// SelvirioException is logged as a warning, and anything else as an error.
        /// </summary>
        private void NotifyService_OnNotify(IgnoreCaseHashtable arguments)
        {
            lock (NotifyDecoderLockObj)
            {
                foreach (var decoder in NotifyDecoder)
                {
                    try
                    {
                        decoder.Value.ReceiveNotify(arguments);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    catch (SelvirioException ex)
                    {
                        logger.Warn(ex);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
            }
        }
    }
}
