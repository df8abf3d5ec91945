// Written from its caller, ReportParamContainerFrame (the settings of a value parameter): a value parameter has none
// beyond its name and data type, which the container edits; the user types its value in the filter dialog.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI.ReportSystem
{
    public class ValueParamFrame : ReportSystemFrameBase
    {
        public ValueParamFrame()
        {
            this.Text = "值参数";
            this.Controls.Add(new LabelControl { Text = "查询时由用户输入参数值，数据类型即查询参数类型。", Location = new System.Drawing.Point(12, 12) });
        }
    }
}
