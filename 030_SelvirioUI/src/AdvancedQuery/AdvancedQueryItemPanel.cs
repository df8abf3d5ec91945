/*
 * One numbered row of the advanced query list, with a painted circle showing the row's number, a
 * query expression editor and a delete button. Each row keeps the collection that built it and
 * copies that collection's query fields into its editor when constructed. The delete button hands
 * the row back to the collection for removal, and the collection sets SequenceValue, which
 * relabels the button and repaints the circle.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selvirio.UI.AdvancedQuery
{
    [ToolboxItem(false)]
    public partial class AdvancedQueryItemPanel : XtraUserControl
    {
        private readonly AdvancedQueryItemPanelCollection queryItemPanels;

        public AdvancedQueryItemPanelCollection QueryItemPanels
        {
            get
            {
                return queryItemPanels;
            }
        }

        public QueryFieldCollection QueryFields
        {
            get
            {
                return queryItemPanels.QueryFields;
            }
        }

        /// <summary>
        /// Starts at 1 but is overwritten by the collection's Add with the row's one-based
        /// position.
        /// </summary>
        private int sequenceValue = 1;

        public int SequenceValue
        {
            get
            {
                return sequenceValue;
            }
            set
            {
                sequenceValue = value;
                // The number is appended to the button's caption, so row 3 shows the caption
                // followed by 3; Invalidate repaints the circle with the new number.
                deleteButton.Text = "删除" + sequenceValue;
                sequencePictureBox.Invalidate();
            }
        }

        public AdvancedQueryItemPanel(AdvancedQueryItemPanelCollection queryItemPanels)
        {
            InitializeComponent();
            this.queryItemPanels = queryItemPanels;
            // Without fields the editor stays empty; otherwise each field is copied into the
            // editor's own collection before its selection editor is filled.
            if (QueryFields != null)
            {
                foreach (QueryField queryField in QueryFields)
                {
                    queryExpressionPanel.QueryFields.Add(queryField);
                }
                queryExpressionPanel.FillSelectFieldEditor();
            }
        }

        private void sequencePictureBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The box sits at (0,0) and is 25 by 25, so this gives the rectangle (2,2,21,21) with
            // a 2-pixel margin.
            Rectangle circle = new Rectangle(sequencePictureBox.Left + 2, sequencePictureBox.Top + 2, sequencePictureBox.Width - 4, sequencePictureBox.Height - 4);
            LinearGradientBrush brush = new LinearGradientBrush(circle, Color.SkyBlue, Color.White, LinearGradientMode.Vertical);
            brush.SetBlendTriangularShape(0.5F);
            g.FillEllipse(brush, circle);
            g.DrawEllipse(Pens.Blue, circle);
            Font font = new Font(this.Font.FontFamily, 12, FontStyle.Bold, GraphicsUnit.Pixel);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            // Shifts the text down by half the spare height to centre the number; a 15-pixel line
            // height would move it (21-15)/2 = 3 down.
            circle.Offset(0, (circle.Height - font.Height) / 2);
            g.DrawString(sequenceValue.ToString(), font, Brushes.Black, circle, format);
        }

        private void deleteButton_Click(object sender, System.EventArgs e)
        {
            queryItemPanels.Remove(this);
        }

        public QueryExpressionPanel QueryExpressionPanel
        {
            get
            {
                return this.queryExpressionPanel;
            }
        }
    }
}
