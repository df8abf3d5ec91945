using System.Windows.Forms;

namespace Selvirio.UI
{
    /// <summary>
    /// Written for the build: the row of buttons at the foot of the dialogs written from their callers (right to
    /// left, in the order given).
    /// </summary>
    internal static class DialogButtons
    {
        public static FlowLayoutPanel Create(params Control[] buttons)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            panel.Controls.AddRange(buttons);
            return panel;
        }
    }
}
