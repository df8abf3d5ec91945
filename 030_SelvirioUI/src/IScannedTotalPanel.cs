/*
 * Contract for a scan-total display: CreateShowControl supplies the control from XML editor
 * properties, and Initialize, Run and Reset drive it, with Run receiving the ScannedTotalInfo.
 */
using System.Windows.Forms;
using Selvirio.Business.Terminals;

namespace Selvirio.UI
{
    /// <summary>
    /// 扫描统计接口
    /// </summary>
    public interface IScannedTotalPanel
    {
        /// <summary>
        /// 创建扫描统计信息展示控件
        /// </summary>
        /// <param name="editInfo">从xml中读取的控件属性集合</param>
        /// <returns></returns>
        Control CreateShowControl(EditorInfo editInfo);

        string Title { get; }

        void Initialize();

        void Run(ScannedTotalInfo scannedTotalInfo);

        void Reset();
    }
}
