/*
 * Carries one scan's decoded text, plus a BarcodeType number, to ScanReceived handlers.
 */
using System;

namespace Selvirio.Device.Instances
{
    public class ScanReceiveArgs:EventArgs
    {
        public string Text { get; set; }
        public int BarcodeType { get; set; }
    }
}
