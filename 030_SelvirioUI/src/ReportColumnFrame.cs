/*
 * Edits one report column's three title fields, its bound field name and a display flag.
 * RegisterEditors ties each field key to an editor's EditValue, while UpdateValue writes the four
 * text editors directly; the properties read shared objects from the inherited Properties store by
 * key.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using Furious.Data;


namespace Selvirio.UI
{
    public partial class ReportColumnFrame : FrameBase
    {
        public ReportColumnFrame()
        {
            InitializeComponent();
        }

        public ImageCollection ImageSmall
        {
            get
            {
                // The stored object is cast directly, so a value of another type under this key
                // throws InvalidCastException.
                return (ImageCollection)this.Properties["ImageSmall"];
            }
        }

        public SmartSource ReportSource
        {
            get
            {
                return (SmartSource)this.Properties["ReportSource"];
            }
        }

        public SmartSource ReportColumnSource
        {
            get
            {
                return (SmartSource)this.Properties["ReportColumnSource"];
            }
        }
    
        public override void RegisterEditors()
        {
            // Base registrations run first, then this frame adds its five editors.
            base.RegisterEditors();
            this.RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", txtEnName);
            this.RegisterEditor("FName", "FName", "EditValue", txtName);
            this.RegisterEditor("FIsDisplayColumn", "FIsDisplayColumn", "EditValue", chkDisplay);
        }


        /// <summary>
        /// Arguments go in order to txtChsName, txtChtName, txtEnName and txtName; chkDisplay is
        /// left unchanged.
        /// </summary>
        public void UpdateValue(string chsName, string chtName, string enName, string name)
        {
            txtChsName.EditValue = chsName;
            txtChtName.EditValue = chtName;
            txtEnName.EditValue = enName;
            txtName.EditValue = name;
        }
    
    }
}
