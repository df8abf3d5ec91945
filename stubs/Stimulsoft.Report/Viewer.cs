// Stand-in for Stimulsoft.Report.Viewer's StiViewerControl: an empty control showing no pages; its one
// Print button raises ClickPrintButton, which the program handles. The Show* switches are kept, not used.
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    public class StiViewerControl : UserControl
    {
        public StiViewerControl()
        {
            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            toolStrip.Items.Add(new ToolStripButton("Print", null, (sender, e) => OnClickPrintButton(e)));
            Controls.Add(toolStrip);
        }

        public event EventHandler ClickPrintButton;

        public StiReport Report { get; set; }

        public bool ShowBookmarksPanel { get; set; }

        public bool ShowEditor { get; set; }

        public bool ShowEditorTool { get; set; }

        public bool ShowOpen { get; set; }

        public bool ShowPageDesign { get; set; }

        public bool ShowPageNew { get; set; }

        public bool ShowPageDelete { get; set; }

        public bool ShowThumbsPanel { get; set; }

        public bool ShowSendEMail { get; set; }

        public bool ShowSendEMailDocumentFile { get; set; }

        public bool ShowCloseButton { get; set; }

        /// <summary>Readies the report's rendered pages for showing (no pages are drawn here).</summary>
        public void PreparePreview()
        {
        }

        protected virtual void OnClickPrintButton(EventArgs e)
        {
            var handler = ClickPrintButton;
            if (handler != null)
                handler(this, e);
        }
    }
}
