/*
 * Edits the properties of one report. RegisterEditors pairs the FChsName, FChtName, FEnName,
 * FNumber and FScript fields with three title boxes, a code box and a multi-line script editor on
 * the second tab. The image collection and report sources are read by key from the inherited
 * Properties dictionary on each access.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    public partial class ReportPropertyFrame : FrameBase
    {
        public ReportPropertyFrame()
        {
            InitializeComponent();
        }

        public DevExpress.Utils.ImageCollection ImageSmall
        {
            get { return (DevExpress.Utils.ImageCollection)this.Properties["ImageSmall"]; }
        }

        public SmartSource ReportSource
        {
            get { return (SmartSource)this.Properties["ReportSource"]; }
        }

        public SmartSource ReportColumnSource
        {
            get { return (SmartSource)this.Properties["ReportColumnSource"]; }
        }

        public SmartSource ReportParamSource
        {
            get { return (SmartSource)this.Properties["ReportParamSource"]; }
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();

            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            this.RegisterEditor("FNumber", "FNumber", "EditValue", this.txtNumber);
            // The script is paired with the memo's EditValue, so it travels as plain text with no
            // type list to fill beforehand.
            this.RegisterEditor("FScript", "FScript", "EditValue", this.txtScript);
        }
    }
}
