// Plain stand-in for the plug-in's barcode component (Melnomex.StimulsoftPlug.BarcodePlug.StiBarcodePlus):
// ReportService registers it with the designer's services; it keeps its text like any text component and
// renders no barcode image.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Melnomex.StimulsoftPlug.BarcodePlug
{
    public class StiBarcodePlus : StiText
    {
        public StiBarcodePlus()
            : base(RectangleD.Empty, string.Empty)
        {
        }
    }
}
