namespace Selvirio.UI.Functionals
{
    using System.Data;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// The box header shown above the box entries of PackageDetailViewForm: one caption and value
    /// per column of the current box row. Written from its caller (Current, RefreshUI).
    /// </summary>
    public class PackageHeadView : XtraUserControl
    {
        private readonly TableLayoutPanel layout;

        public PackageHeadView()
        {
            Dock = DockStyle.Top;
            AutoSize = true;
            layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4 };
            Controls.Add(layout);
        }

        /// <summary>
        /// The box row the header shows; RefreshUI puts it on screen.
        /// </summary>
        public DataRowView Current { get; set; }

        public void RefreshUI()
        {
            layout.SuspendLayout();
            layout.Controls.Clear();
            if (Current != null)
            {
                foreach (DataColumn column in Current.Row.Table.Columns)
                {
                    layout.Controls.Add(new LabelControl { Text = column.Caption, AutoSize = true });
                    layout.Controls.Add(new LabelControl { Text = Current[column.ColumnName].ToString(), AutoSize = true });
                }
            }
            layout.ResumeLayout();
        }
    }
}
