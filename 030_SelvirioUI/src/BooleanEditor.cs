/*
 * Makes a check box usable as a parameter editor: ParamValue passes straight through to EditValue,
 * and the caption text is cleared once loaded.
 */
using System.Windows.Forms;

namespace Selvirio.UI
{
    public class BooleanEditor : DevExpress.XtraEditors.CheckEdit, IEditor
    {
        protected override void OnLoaded()
        {
            base.OnLoaded();

            this.Text = string.Empty;
        }

        #region IEditor 成员

        public object ParamValue
        {
            get { return this.EditValue; }
            set { this.EditValue = value; }
        }

        #endregion
    }
}
