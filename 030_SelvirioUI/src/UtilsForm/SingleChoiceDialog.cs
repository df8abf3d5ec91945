using System;
using System.Windows.Forms;
using Selvirio.Business.PrintService;
using Selvirio.UI.Properties;
using Furious.Common;

namespace Selvirio.UI.UtilsForm
{
    /// <summary>
    /// 打印点击事件参数
    /// </summary>
    public class PrintClickEventArgs : EventArgs
    {
        /// <summary>
        /// 选择的打印模板
        /// </summary>
        public SimpleTemplateInfo SelectedTemplate { get; set; }

        /// <summary>
        /// 选择的打印机
        /// </summary>
        public SimplePrinterInfo SelectedPrinter { get; set; }

        /// <summary>
        /// 打印占位符参数
        /// </summary>
        public IgnoreCaseHashtable CalcArguments { get; set; }

        /// <summary>
        /// 是否调用成功
        /// </summary>
        public bool Success { get; set; }
    }

    /// <summary>
    /// 简易打印机信息
    /// </summary>
    public class SimplePrinterInfo
    {
        /// <summary>
        /// 打印机Id
        /// </summary>
        public Guid PrinterId { get; set; }

        /// <summary>
        /// 打印机名称
        /// </summary>
        public string PrinterName { get; set; }
    }
}
