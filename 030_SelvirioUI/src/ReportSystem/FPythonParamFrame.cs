// Written from its caller, ReportParamContainerFrame (the settings of a script parameter): the IronPython script
// (T_ReportSystem_Param_Python.FScript) whose result the filter dialog shows as the parameter's read-only value.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI.ReportSystem
{
    public class FPythonParamFrame : ReportSystemFrameBase
    {
        private readonly MemoEdit txtScript = new MemoEdit { Dock = DockStyle.Fill };

        public FPythonParamFrame()
        {
            this.Text = "Python 脚本参数";
            this.Controls.Add(this.txtScript);
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            this.RegisterEditor("FScript", "FScript", "EditValue", this.txtScript);
        }
    }
}
