using System.Windows.Forms;

namespace Selvirio.UI
{
    /// <summary>
    /// Written for the build: the row of buttons at the foot of the dialogs written from their callers (right to
    /// left, in the order given), and their captioned rows.
    /// </summary>
    internal static class DialogButtons
    {
        public static FlowLayoutPanel Create(params Control[] buttons)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            panel.Controls.AddRange(buttons);
            return panel;
        }

        /// <summary>OK (runs confirm) and Cancel, the form's CancelButton, at the form's foot.</summary>
        public static void AddOkCancel(Form form, System.Action confirm)
        {
            var btnOk = new Button { Text = "确定" };
            btnOk.Click += (sender, e) => confirm();
            var btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            form.Controls.Add(Create(btnCancel, btnOk));
            form.CancelButton = btnCancel;
        }

        /// <summary>A captioned editor in the next row of a two-column layout.</summary>
        public static void AddRow(TableLayoutPanel layout, string caption, Control editor)
        {
            editor.Dock = DockStyle.Top;
            layout.Controls.Add(new Label { Text = caption, AutoSize = true });
            layout.Controls.Add(editor);
        }
    }
}
