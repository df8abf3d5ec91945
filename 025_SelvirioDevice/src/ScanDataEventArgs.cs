/*
 * Event data that wraps received scan text in a ScanContext and exposes it read-only through Data
 * as an IScanContext.
 */
using System;

namespace Selvirio.Device
{
    public class ScanDataEventArgs : EventArgs
    {
        private IScanContext _Data;

        public ScanDataEventArgs(string text)
        {
            Data = new ScanContext(text);
        }

        public IScanContext Data
        {
            get { return _Data; }
            private set { _Data = value; }
        }
    }
}
