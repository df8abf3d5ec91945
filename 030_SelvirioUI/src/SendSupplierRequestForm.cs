// Written for the build from its caller (MySuppliersControl's "SendRequest" action): the suppliers a user
// invites, one row each (company, contact, phone, mail); Send hands the rows to IPartnerShip.SendInvitation,
// which records each invitation and mails it.
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.Unity;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// Modal form whose grid edits a local four-column table; Send hands the whole table to the
    /// partner service.
    /// </summary>
    public class SendSupplierRequestForm : SelvirioForm
    {
        /// <summary>
        /// The table the grid binds to; Partners returns this same instance, and Send passes it to
        /// SendInvitation.
        /// </summary>
        private readonly DataTable partners = new DataTable("Partners");
        private readonly GridControl gridPartners = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView viewPartners = new GridView();

        public SendSupplierRequestForm()
        {
            Text = "SendRequest";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 320);
            foreach (string column in new[] { "FName", "FLinkMan", "FPhone", "FEmail" })
            {
                partners.Columns.Add(column, typeof(string));
                // Each name adds both a string column and a visible grid column bound to it by
                // FieldName. VisibleIndex reads Columns.Count before the add, giving indexes 0 to
                // 3 in the listed order.
                viewPartners.Columns.Add(new GridColumn { FieldName = column, Caption = column, Visible = true, VisibleIndex = viewPartners.Columns.Count });
            }
            viewPartners.OptionsView.ShowGroupPanel = false;
            // Shows an empty row at the bottom; typing into it adds a new supplier row to
            // partners.
            viewPartners.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            gridPartners.MainView = viewPartners;
            viewPartners.GridControl = gridPartners;
            gridPartners.DataSource = partners;

            // Right-to-left flow puts btnCancel, added first, at the far right, with Send to its
            // left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new SimpleButton { Text = Properties.Resources.DocumentBase_Close, DialogResult = DialogResult.Cancel };
            var btnSend = new SimpleButton { Text = "Send" };
            btnSend.Click += OnSend;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnSend);
            Controls.Add(gridPartners);
            Controls.Add(buttons);
            CancelButton = btnCancel;
        }

        /// <summary>The rows the user entered.</summary>
        public DataTable Partners
        {
            get { return partners; }
        }

        /// <summary>
        /// Resolved from the container under "ServerObj" on every access.
        /// </summary>
        protected IPartnerShip PartnerService
        {
            get { return GlobalObject.Container.Resolve<IPartnerShip>("ServerObj"); }
        }

        private void OnSend(object sender, EventArgs e)
        {
            // Commits the cell still being edited into its row; without this, the last typed value
            // would be missing from what is sent.
            viewPartners.PostEditor();
            try
            {
                PartnerService.SendInvitation(partners);
                // Closes the form with OK only after SendInvitation returns. On a
                // SelvirioException the form stays open with its rows, so the user can retry;
                // other exceptions are not caught here.
                DialogResult = DialogResult.OK;
            }
            catch (Selvirio.Common.SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }
    }
}
