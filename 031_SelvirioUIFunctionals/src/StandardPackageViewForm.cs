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
        }

        /// <summary>
        /// 窗体初始化事件
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            // Runs after base.OnInitialization, so the base window gets this grid view and data
            // source only after its own setup has finished.
            this.PackageDetailView = this.gridView1;

            // The base window reads packing rows through this source.
            this.PackageEntry = this.dsPackageEntry;
        }
    }
}
