// Written for the build from its caller (BarcodeSourceStoreMappingFrame): names a property group of the
// barcode source (T_BarcodeSource_ProperyGroup row); OK writes the names into the row, the caller ends or
// cancels its edit.
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    /// <summary>
    /// A dialog that edits one group's three names. OK writes the editors back into the given row,
    /// and Cancel leaves the row untouched.
    /// </summary>
    public class BarcodeSourceGroupForm : XtraForm
    {
        /// <summary>
        /// The names are matched to the editors by index, so the two arrays must stay the same
        /// length and order.
        /// </summary>
        private static readonly string[] NameFields = { "FChsName", "FChtName", "FEnName" };
        private readonly DataRowView groupInfo;
        private readonly TextEdit[] editors = { new TextEdit(), new TextEdit(), new TextEdit() };

        public BarcodeSourceGroupForm(DataRowView groupInfo)
        {
            this.groupInfo = groupInfo;
            Text = Properties.Resources.BarcodeDocument_PropertiesModifyGroup;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 140);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new SimpleButton { Text = Properties.Resources.DocumentBase_Undo, DialogResult = DialogResult.Cancel };
            var btnOk = new SimpleButton { Text = Properties.Resources.DocumentBase_Save };
            btnOk.Click += OnOk;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            var fields = new Panel { Dock = DockStyle.Fill };
            // PropertyFrameLayout lays out one caption and editor per field, in array order.
            PropertyFrameLayout.Build(fields, NameFields, editors);
            Controls.Add(fields);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // A DBNull field loads as null, so the editor shows empty.
            for (int i = 0; i < NameFields.Length; i++)
                editors[i].EditValue = groupInfo[NameFields[i]] == DBNull.Value ? null : groupInfo[NameFields[i]];
        }

        private void OnOk(object sender, EventArgs e)
        {
            for (int i = 0; i < NameFields.Length; i++)
                groupInfo[NameFields[i]] = editors[i].EditValue ?? DBNull.Value;
            // The OK button has no DialogResult of its own, so the values are written before this
            // line closes the dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
