/*
 * Edits one report parameter. RegisterEditors pairs the FChsName, FChtName, FEnName, FName and
 * FParamDataType fields with four text editors and a type combo, and UpdateValue can overwrite the
 * four text editors directly. Shared objects such as the image collection and the report sources
 * are read by key from the inherited Properties dictionary. A host must therefore place ImageSmall
 * there before OnInitialization runs, because that step fills the type combo from it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    public partial class ReportParamsFrame : FrameBase
    {
        public ReportParamsFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read casts the Properties entry again with no caching, so a replaced entry is seen
        /// on the next read, and an entry of another type throws InvalidCastException.
        /// </summary>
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

        protected override void OnInitialization()
        {
            base.OnInitialization();

            InitializationFieldType(icbFieldType);
        }

        private void InitializationFieldType(DevExpress.XtraEditors.ImageComboBoxEdit imageComboBox)
        {
            imageComboBox.Properties.SmallImages = this.ImageSmall;
            // Clearing first keeps the list at exactly eight entries even if initialization runs
            // more than once.
            imageComboBox.Properties.Items.Clear();
            // Each item shows the enum name, e.g. "Bool", and stores the FieldType value itself as
            // the item value. All eight items share one image, whose index comes from looking up
            // the "FieldType" key in ImageSmall.
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.Bool.ToString(), FieldType.Bool, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.Integer.ToString(), FieldType.Integer, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.Currency.ToString(), FieldType.Currency, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.Decimal.ToString(), FieldType.Decimal, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.Percent.ToString(), FieldType.Percent, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.String.ToString(), FieldType.String, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.Date.ToString(), FieldType.Date, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
            imageComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(FieldType.DateTime.ToString(), FieldType.DateTime, this.ImageSmall.Images.IndexOf(this.ImageSmall.Images["FieldType"])));
		}

        public override void RegisterEditors()
        {
            base.RegisterEditors();

            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            this.RegisterEditor("FName", "FName", "EditValue", this.txtName);
            // The combo's EditValue is the FieldType of the chosen item, so FParamDataType must
            // hold matching FieldType values for an item to appear selected.
            this.RegisterEditor("FParamDataType", "FParamDataType", "EditValue", this.icbFieldType);
        }

        /// <summary>
        /// Only the four text editors are written; the type combo is left untouched. All four
        /// arguments are strings, so swapping their order is not caught by the compiler.
        /// </summary>
        public void UpdateValue(string chsName, string chtName, string enName, string name)
        {
            this.txtChsName.EditValue = chsName;
            this.txtChtName.EditValue = chtName;
            this.txtEnName.EditValue = enName;
            this.txtName.EditValue = name;
        }
    }
}
