// Written for the build from its caller (ModelInfoFrame.OnAddPara): the dialog that fills a new
// T_SystemParameters_Value row (key, names, type, value, tips) before the frame shows it.
using System;
using System.Data;
using System.Windows.Forms;
using Furious.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// The text editors are bound to the caller's row and write to it as the user types, so those
    /// edits are in the row even if the dialog is cancelled. Only the type is held back and written
    /// on OK.
    /// </summary>
    public class SystemParameterValueForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly DataRowView row;
        private readonly ComboBox cbbParaType = new ComboBox();
        private readonly TableLayoutPanel layout = new TableLayoutPanel();

        public SystemParameterValueForm(DataRowView row, SmartSource paraTypes)
        {
            this.row = row;
            this.Text = "System Parameter";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Width = 420;
            this.Height = 300;
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            // The layout has two columns, so each AddRow call fills a caption cell and then an
            // editor cell. The four text fields come first and the Type row comes last.
            AddField("FParameterKey", "Key");
            AddField("FChsName", "Name");
            AddField("FParaValue", "Value");
            AddField("FParaValueTips", "Tips");

            cbbParaType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbbParaType.DisplayMember = "FChsName";
            // With FRowID as the value member, SelectedValue is the id of the chosen type row, and
            // that id is what ends up in FParaTypeID.
            cbbParaType.ValueMember = "FRowID";
            cbbParaType.DataSource = paraTypes.CurrentView;
            AddRow("Type", cbbParaType);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.Add(layout);
            this.Controls.Add(buttons);
            // FParaTypeID is written only when the dialog closes with OK and a type is selected.
            // With an empty type list, the row keeps whatever FParaTypeID it had.
            this.FormClosing += (s, e) =>
            {
                if (this.DialogResult == DialogResult.OK && cbbParaType.SelectedValue != null)
                {
                    this.row["FParaTypeID"] = cbbParaType.SelectedValue;
                }
            };
        }

        private void AddField(string fieldName, string caption)
        {
            TextBox textBox = new TextBox { Dock = DockStyle.Fill };
            // OnPropertyChanged pushes every keystroke into the row, and formatting is on so the
            // bound values convert between text and the column type.
            textBox.DataBindings.Add("Text", row, fieldName, true, DataSourceUpdateMode.OnPropertyChanged);
            AddRow(caption, textBox);
        }

        private void AddRow(string caption, Control editor)
        {
            editor.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = caption, AutoSize = true });
            layout.Controls.Add(editor);
        }
    }
}
