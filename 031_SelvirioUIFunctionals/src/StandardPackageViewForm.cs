using System.Windows.Forms;

using Furious.Data;
using Selvirio;

namespace Selvirio.UI.Functionals
{
    public partial class StandardPackageViewForm : PackageViewForm
    {
        public StandardPackageViewForm()
        {
            InitializeComponent();
            // The base window links PackageEntry to its store while it initializes, so it is set here,
            // before that (as AdvancePackageBarcodeForm does).
            this.PackageEntry = this.dsPackageEntry;
        }

        /// <summary>
        /// 窗体初始化事件
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The base window's search handler sizes this view's columns.
            this.PackageDetailView = this.gridView1;
        }
    }
}
