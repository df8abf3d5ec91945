/*
 * Holds the scanned text with a private setter, exposed through IScanContext so other code can
 * read it but not replace it.
 */
namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备触发数据项
    /// </summary>
    internal class ScanContext : IScanContext
    {
        public ScanContext(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// 输出数据
        /// </summary>
        public string Text { get; private set; }
    }
}
