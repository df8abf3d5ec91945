// Written from its callers (RequestStateForm: the domain that accepted an invitation; MySuppliersControl: "view contact"
// of a supplier record): shows a partner domain and its contacts (IPartnerShip.GetPartnerLinkmans).
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    public class PartnerDetailForm : SelvirioForm
    {
        private readonly string partnerDomainNumber;
        private readonly string partnerDomainName;
        private LabelControl lblPartner;
        private GridControl gridControl1;
        private GridView gridView1;
        private SimpleButton btnClose;

        /// <summary>
        /// The partner seen from the given (own) domain.
        /// </summary>
        public PartnerDetailForm(string domainNumber, string partnerDomainNumber)
        {
            // Only the number is known here, so the label shows the number alone.
            this.partnerDomainNumber = partnerDomainNumber;
            InitializeComponent();
        }

        /// <summary>
        /// The partner of a partner record (FNumber, FName).
        /// </summary>
        public PartnerDetailForm(IgnoreCaseHashtable partnerInfo)
        {
            this.partnerDomainNumber = partnerInfo.GetString("FNumber");
            this.partnerDomainName = partnerInfo.GetString("FName");
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer no server call is made.
            if (IsDesignMode)
            {
                return;
            }
            // For example, number "A01" with name "North" shows "A01 North"; with no name it shows
            // "A01".
            lblPartner.Text = string.IsNullOrEmpty(partnerDomainName) ? partnerDomainNumber : string.Format("{0} {1}", partnerDomainNumber, partnerDomainName);
            Execute(() =>
            {
                // The service is resolved under the "ServerObj" key, and the contacts are read
                // once each time the form loads.
                DataTable linkmans = GlobalObject.Container.Resolve<IPartnerShip>("ServerObj").GetPartnerLinkmans(partnerDomainNumber);
                gridControl1.DataSource = linkmans;
                // This runs after binding, so the column widths fit the contact rows.
                gridView1.BestFitColumns();
            });
        }

        /// <summary>
        /// The fill grid is added first, so the label and button added after it claim their edges
        /// before the grid fills what is left. When shown modally, the button's Cancel result
        /// closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPartner = new LabelControl();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.btnClose = new SimpleButton();
            this.SuspendLayout();

            this.lblPartner.Dock = DockStyle.Top;
            this.lblPartner.Padding = new Padding(8);
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.OptionsBehavior.Editable = false;
            this.btnClose.Dock = DockStyle.Bottom;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };

            this.ClientSize = new System.Drawing.Size(520, 320);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblPartner);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "合作伙伴";
            this.ResumeLayout(false);
        }
    }
}
