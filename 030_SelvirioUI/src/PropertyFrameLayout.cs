// Written for the build: lays out the captioned editors of the property frames written from their callers
// (TableInfoPropertyFrame, FieldInfoPropertyFrame) — one caption and editor per row.
using System.Windows.Forms;

namespace Selvirio.UI
{
    internal static class PropertyFrameLayout
    {
        public static void Build(Control owner, string[] captions, Control[] editors)
        {
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 0; i < editors.Length; i++)
            {
                layout.Controls.Add(new Label { Text = captions[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                editors[i].Dock = DockStyle.Fill;
                layout.Controls.Add(editors[i], 1, i);
            }
            owner.Controls.Add(layout);
        }
    }
}
