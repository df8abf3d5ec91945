// Written for the build from its callers (GridViewPropertyFrame, BarcodeSourceStoreMappingFrame): the
// preview of a search bar in the designers — one caption and text box per search field, in the order set.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
    public class BarcodeSourceSearchPanel : XtraUserControl
    {
        private readonly List<string> searchFields = new List<string>();
        private readonly FlowLayoutPanel fieldsPanel = new FlowLayoutPanel();

        public BarcodeSourceSearchPanel()
        {
            this.fieldsPanel.Dock = DockStyle.Fill;
            this.fieldsPanel.WrapContents = false;
            this.Controls.Add(this.fieldsPanel);
        }

        public void SetSearchFields(List<string> fields)
        {
            this.searchFields.Clear();
            this.searchFields.AddRange(fields);
        }

        /// <summary>
        /// Rebuilds the preview from the fields last set.
        /// </summary>
        public void InitializeField()
        {
            this.fieldsPanel.Controls.Clear();
            foreach (string field in this.searchFields)
            {
                this.fieldsPanel.Controls.Add(new Label { Text = field, AutoSize = true, Anchor = AnchorStyles.Left });
                this.fieldsPanel.Controls.Add(new TextEdit { Width = 100 });
            }
        }
    }
}
