using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Selvirio.UI
{
    /// <summary>
    /// The print window a document opens for the data it prints, by function (or print setting) id
    /// and caption. Written from its callers: it shows the data set to print, one table at a time.
    /// The choice of a print template and the printing itself are not woven (see README).
    /// </summary>
    public class TemplateForm : XtraForm
    {
        public TemplateForm(Guid templateOwnerId, string caption, DataSet dataSource)
        {
            Text = caption;
            Width = 800;
            Height = 600;
            var grid = new GridControl { Dock = DockStyle.Fill };
            var view = new GridView(grid);
            grid.MainView = view;
            if (dataSource != null && dataSource.Tables.Count > 0)
            {
                grid.DataSource = dataSource.Tables[0];
            }
            Controls.Add(grid);
        }

        /// <summary>
        /// The label screens' form: the template owner is their print setting key; the flag and the
        /// function record go with the template choice, which is not written.
        /// </summary>
        public TemplateForm(Guid templateOwnerId, string caption, DataSet dataSource, bool isLabelDocument,
            Selvirio.Common.IgnoreCaseHashtable functionalInfo)
            : this(templateOwnerId, caption, dataSource)
        {
        }
    }
}
