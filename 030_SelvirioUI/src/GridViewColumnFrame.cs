/*
 * Holds the editor panel for one grid column: captions in three languages, the bound field name,
 * and whether the column is shown and searchable. RegisterEditors ties each field key to a
 * control's EditValue through the base class, while UpdateValue writes straight into the controls.
 * The three properties cast objects stored under fixed keys in the inherited Properties bag.
 */
#pragma warning disable 1591

using System.Data.Common;
using Furious.Data;

namespace Selvirio.UI
{
    public partial class GridViewColumnFrame : FrameBase
    {
        public GridViewColumnFrame()
        {
            // Creates the controls that RegisterEditors and UpdateValue reference; without it
            // those fields are null.
            InitializeComponent();
        }

        public DevExpress.Utils.ImageCollection ImageSmall
        {
            get
            {
                // The cast throws InvalidCastException if another type is stored under this key.
                return (DevExpress.Utils.ImageCollection)this.Properties["ImageSmall"];
            }
        }

        public SmartSource DynamicSource
        {
            get
            {
                return (SmartSource)this.Properties["DynamicSource"];
            }
        }

        public SmartSource ColumnSource
        {
            get
            {
                return (SmartSource)this.Properties["ColumnSource"];
            }
        }


        public override void RegisterEditors()
        {
            base.RegisterEditors();

            RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            // FAlias is bound to txtName, the box labelled as the bound field.
            RegisterEditor("FAlias", "FAlias", "EditValue", this.txtName);
            RegisterEditor("FIsDisplayColumn", "FIsDisplayColumn", "EditValue", this.chkDisplay);
            RegisterEditor("FIsSearchColumn", "FIsSearchColumn", "EditValue", this.chkSearch);
        }

        public void UpdateValue(string chsName,string chtName,string enName,string name)
        {
            txtChsName.EditValue = chsName;
            txtChtName.EditValue = chtName;
            txtEnName.EditValue = enName;
            txtName.EditValue = name;
            // Display is always switched on here, while the search box keeps its current state.
            chkDisplay.EditValue = true;
        }
    }
}

#pragma warning restore 1591
