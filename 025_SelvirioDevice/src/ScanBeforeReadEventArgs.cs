/*
 * Carries the scanned text to BeforeReadNotify handlers before ReadNotify fires. Cancel starts
 * false; a handler that sets it true makes DeviceScanStream skip ReadNotify for that scan.
 */
using System;

namespace Selvirio.Device
{
    /// <summary>
    /// 读取前触发数据
    /// </summary>
    public class ScanBeforeReadEventArgs : EventArgs
    {
        public ScanBeforeReadEventArgs(string text)
        {
            this.Cancel = false;
            this.Data = new ScanContext(text);
        }

        /// <summary>
        /// 读取数据前，取消
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public IScanContext Data { get; private set; }
    }
}
