/*
 * Shows and edits a category's Chinese, traditional Chinese and English names in three text boxes.
 * RegisterEditors hands each box to the base class's RegisterEditor with a field key and its
 * EditValue property. UpdateValue fills all three boxes at once and locks or unlocks them
 * together.
 */
namespace Selvirio.UI
{
    public partial class CatalogFrame : FrameBase
    {
        public CatalogFrame()
        {
            InitializeComponent();
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();

            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
        }

        public void UpdateValue(string chsName, string chtName, string enName)
        {
            // Leaves the boxes editable when no read-only flag is given.
            this.UpdateValue(chsName, chtName, enName, false);
        }

        public void UpdateValue(string chsName, string chtName, string enName, bool readOnly)
        {
            this.txtChtName.EditValue = chtName;
            this.txtChsName.EditValue = chsName;
            this.txtEnName.EditValue =  enName;
            this.ReadOnly = readOnly;
        }

        public bool ReadOnly
        {
            set
            {
                // The property is write-only, and the chained assignment gives all three boxes the
                // same value.
                this.txtChsName.Properties.ReadOnly =
                this.txtChtName.Properties.ReadOnly =
                this.txtEnName.Properties.ReadOnly = value;
            }
        }
    }
}
