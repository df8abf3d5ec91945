/*
 * An XtraForm whose constructor only builds the designer-declared data source, source manager and
 * search panel.
 */
using System.Windows.Forms;
using Furious;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.AdvancedQuery;

namespace Selvirio.UI.Functionals
{
    public partial class SelvirioControlsForm : DevExpress.XtraEditors.XtraForm
    {
        public SelvirioControlsForm()
        {
            // Until this runs, smartSource1, smartSourceManager1 and searchPanel1 stay null, so
            // later constructor code must follow it.
            InitializeComponent();
        }
    }
}
