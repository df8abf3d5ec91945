/*
 * Shows supplier invitation records on three tabs: unanswered, accepted and expired. Each tab's
 * grid is bound to its own DataTable, and all three tables share one schema. The constructor
 * builds the tables, then the grid columns bound to them, then the event handlers. Searching asks
 * the partner service for the current tab's records, using state code 0, 1 or 2, and replaces that
 * tab's rows. Resending sends only the changed rows of the unanswered or expired tab, then
 * searches again. Double-clicking an accepted row opens a modal detail form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using Selvirio.Business;
using Selvirio.Authentication;
using Selvirio.Common;
using LabelCloud.Business;
using DevExpress.Utils;

namespace Selvirio.UI
{
    public partial class RequestStateForm : SelvirioForm
    {
        /// <summary>
        /// Backs the unanswered tab. Its row change tracking, such as ticking FCheck, decides what
        /// resend sends.
        /// </summary>
        private DataTable dtNorRequest;

        /// <summary>
        /// Backs the accepted tab. It has no editable column, so it never feeds resend.
        /// </summary>
        private DataTable dtAppectRequest;

        private DataTable dtOutDateRequest;

        /// <summary>
        /// Resolved from the container under the name "ServerObj" on every access, not cached.
        /// </summary>
        protected IPartnerShip PartnerSrv
        {
            get
            {
                return this.GlobalObject.Container.Resolve<IPartnerShip>("ServerObj");
            }
        }

        /// <summary>
        /// Supplies the "DomainNumber" property used when opening the detail form.
        /// </summary>
        protected Passport CurrPassport
        {
            get
            {
                return (Passport)GlobalObject["Passport"];
            }
        }

        public RequestStateForm()
        {
            InitializeComponent();
            // Must run before InitializeGridControl, which assigns these tables as grid data
            // sources; reversing the calls would bind null.
            InitializeDataSource();
            InitializeGridControl();
            InitializeUiEvents();            
        }

        private void InitializeGridControl()
        {
            List<string> displayFieldNor = new List<string>(){
                "FCheck",
                "FExprTime",
                "FPartnerDomainName",
                "FLinkmanName",
                "FLinkmanTel",
                "FLinkmanMail",
                "FCheckCode",
                "FSendTime"
            };
            // Columns come from this list before the table is bound. The table also carries fields
            // such as FRowID, FOwnerID and FState that the list leaves out.
            CreateGridView(this.gvNorRequests, displayFieldNor);
            this.gcNorRequests.DataSource = this.dtNorRequest;
            this.gvNorRequests.BestFitColumns();


            // No FCheck here, so every column of the accepted grid stays read-only.
            List<string> displayFieldAccept = new List<string>()
            {
                "FPartnerDomainName",
                "FRegDomainNumber",
                "FRegDomainName",
                "FLinkmanName",
                "FLinkmanTel",
                "FLinkmanMail",
                "FStateTime"
            };
            CreateGridView(this.gvAccepRequests, displayFieldAccept);
            this.gcAccepRequests.DataSource = this.dtAppectRequest;
            this.gvAccepRequests.BestFitColumns();


            List<string> displayFieldOutDate = new List<string>()
            {
                "FCheck",
                "FExprTime",
                "FPartnerDomainName",
                "FLinkmanName",
                "FLinkmanTel",
                "FLinkmanMail",
                "FCheckCode",
                "FSendTime"
            };
            
            CreateGridView(this.gvOutDateRequests, displayFieldOutDate);
            this.gcOutDateRequests.DataSource = this.dtOutDateRequest;
            this.gvOutDateRequests.BestFitColumns();

            // Applied last, after all columns exist.
            GridViewHelper.SetStyleByGlobal(gvAccepRequests);
            GridViewHelper.SetStyleByGlobal(gvNorRequests);
            GridViewHelper.SetStyleByGlobal(gvOutDateRequests);
        }

        /// <summary>
        /// Clears and rebuilds the view's columns. Every column is read-only and unfocusable except
        /// FCheck. Fields ending in "Time" (case-insensitive), such as FSendTime, FExprTime and
        /// FStateTime, are shown as year-month-day hour:minute.
        /// </summary>
        private void CreateGridView(GridView gridView, IEnumerable<string> displayField)
        {
            gridView.Columns.Clear();
            foreach (string str in displayField)
            {
                GridColumn col = new GridColumn

                {
                    FieldName = str,
                    Visible = true
                };
                col.OptionsColumn.ReadOnly = true;
                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.AllowFocus = false;

                if (str.EndsWith("Time", StringComparison.InvariantCultureIgnoreCase))
                {
                    col.DisplayFormat.FormatType = FormatType.DateTime;
                    col.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
                }

                // Unlike the "Time" test, this match is case-sensitive.
                if (str.Equals("FCheck"))
                {
                    col.OptionsColumn.ReadOnly = false;
                    col.OptionsColumn.AllowEdit = true;
                    col.OptionsColumn.AllowFocus = true;

                    // A null FCheck value is drawn as a grayed, indeterminate box.
                    var edit = new RepositoryItemCheckEdit() { NullStyle = StyleIndeterminate.Grayed };
                    // Posting on each toggle writes the value to the DataRow at once, so the row
                    // counts as modified without the user leaving the cell. Resend depends on that
                    // change state.
                    edit.CheckedChanged += new EventHandler((sender,e)=>{
                        gridView.PostEditor();
                    });

                    col.ColumnEdit = edit;
                }

                gridView.Columns.Add(col);
            }
        }

        private void InitializeDataSource()
        {
            // Maps each field name to its column type; one schema serves all three tables.
            IgnoreCaseHashtable displayField = new IgnoreCaseHashtable()
            {
                {"FCheck",typeof(bool)},
                {"FRowID",typeof(Guid)},
                {"FOwnerID",typeof(Guid)},
                {"FPartnerDomainName",typeof(string)},
                {"FLinkmanName",typeof(string)},
                {"FLinkmanTel",typeof(string)},
                {"FLinkmanMail",typeof(string)},
                {"FSendTime",typeof(DateTime)},
                {"FCheckCode",typeof(string)},
                {"FState",typeof(int)},
                {"FStateTime",typeof(DateTime)},
                {"FRegDomainNumber",typeof(string)},
                {"FRegDomainName",typeof(string)},
                {"FExprTime",typeof(DateTime)}                
            };
            this.dtNorRequest = this.CreateTableByArgs("T_DomainRelationshipRequest", displayField);
            // Clone copies columns only, so the three tables share a schema but no rows.
            this.dtAppectRequest = this.dtNorRequest.Clone();
            this.dtOutDateRequest = this.dtNorRequest.Clone();
        }
        /// <summary>
        /// Each caption comes from the language key "T_DomainRelRequest_" plus the field name, e.g.
        /// FLinkmanName becomes T_DomainRelRequest_FLinkmanName. Columns stay writable so FCheck
        /// edits reach the rows.
        /// </summary>
        private DataTable CreateTableByArgs(string tableName, IgnoreCaseHashtable args)
        {
            DataTable dataTable = new DataTable(tableName);
            foreach (KeyValuePair<string, object> keyValuePair in args)
            {
                DataColumn col = dataTable.Columns.Add(keyValuePair.Key, (Type)keyValuePair.Value);
                col.Caption = Selvirio.Common.Global.GetLangAtClient(string.Format("T_DomainRelRequest_{0}", keyValuePair.Key));
                col.ReadOnly = false;
            }
            return dataTable;
        }

        private void InitializeUiEvents()
        {
            this.txtKeyword.KeyUp += new KeyEventHandler(txtKeyword_KeyUp);
            this.btnSearch.Click += new EventHandler(btnSearch_Click);
            this.tabGridContiner.SelectedPageChanged += new TabPageChangedEventHandler(tabGridContiner_SelectedPageChanged);
            this.btnClose.Click += new EventHandler(btnClose_Click);
            this.gvAccepRequests.RowClick += new RowClickEventHandler(gvAccepRequests_RowClick);
            this.btnReSend.Click += new EventHandler(btnReSend_Click);
        }

        private void btnReSend_Click(object sender, EventArgs e)
        {
            DataTable data = null;

            // The accepted tab matches neither branch, so data stays null there and the error
            // below is shown.
            if (this.tabGridContiner.SelectedTabPage == this.norRequestPage)
            {
                data = this.dtNorRequest.GetChanges();

            }
            else if (this.tabGridContiner.SelectedTabPage == this.outDatePage)
            {
                data = this.dtOutDateRequest.GetChanges();
            }

            // GetChanges returns null when no row was added, modified or deleted since changes
            // were last accepted.
            if (data == null)
            {
                LtMessageBox.MessageError(Selvirio.Common.Global.GetLangAtClient("Global_RequestState_ErrLimit1"));
                return;
            }

            // The whole changed set is passed, including rows whose FCheck was ticked and then
            // cleared again.
            this.PartnerSrv.SendInvitation(data);
            // Re-queries the current tab, replacing its rows with fresh server data.
            this.btnSearch_Click(sender, e);

        }

        private void gvAccepRequests_RowClick(object sender, RowClickEventArgs e)
        {
            // Acts only on a left double-click.
            if (e.Button != MouseButtons.Left || e.Clicks < 2) return;
            
            // Skips clicks on headers or empty space, where there is no data row to read.
            if (!this.gvAccepRequests.CalcHitInfo(e.Location).InRow) return;

            var dr = (DataRowView)this.gvAccepRequests.GetRow(e.RowHandle);
            // Opens the detail form with the user's own domain number and the clicked row's
            // FRegDomainNumber.
            var frm = new PartnerDetailForm(CurrPassport.Properties.GetString("DomainNumber"), dr.Row.GetValue<string>("FRegDomainNumber"));
            frm.ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally. The button is also
            // the form's CancelButton, so Esc does the same.
            this.DialogResult = DialogResult.Cancel;
        }

        private void tabGridContiner_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // The accepted grid has no FCheck column, so resend has nothing to act on there.
            this.btnReSend.Visible = e.Page != this.appctRequestPage;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            DataTable dataTable;

            if (this.tabGridContiner.SelectedTabPage == this.norRequestPage)
            {
                // State code 0 selects unanswered invitations; 1 and 2 below select accepted and
                // expired.
                dataTable = this.PartnerSrv.ViewInvitaion(txtKeyword.EditValue.ConvertTo<string>(), 0);
                // Rows.Clear removes old rows outright rather than marking them deleted, so
                // earlier FCheck edits drop out of GetChanges.
                this.dtNorRequest.Rows.Clear();
                this.dtNorRequest.Merge(dataTable);
                this.gvNorRequests.BestFitColumns();

            }
            else if (this.tabGridContiner.SelectedTabPage == this.appctRequestPage)
            {
                dataTable = this.PartnerSrv.ViewInvitaion(txtKeyword.EditValue.ConvertTo<string>(), 1);
                this.dtAppectRequest.Rows.Clear();
                this.dtAppectRequest.Merge(dataTable);
                this.gvAccepRequests.BestFitColumns();

            }
            else if (this.tabGridContiner.SelectedTabPage == this.outDatePage)
            {
                dataTable = this.PartnerSrv.ViewInvitaion(txtKeyword.EditValue.ConvertTo<string>(), 2);
                this.dtOutDateRequest.Rows.Clear();
                this.dtOutDateRequest.Merge(dataTable);
                this.gvOutDateRequests.BestFitColumns();

            }
            else
            {
                // Reached only if the selected page is none of the three tabs.
                throw new IndexOutOfRangeException();
            }

        }

        private void txtKeyword_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Enter triggers the search; other keys pass through unchanged.
            if (e.KeyCode != Keys.Return) return;
            this.btnSearch_Click(sender, e);
            e.Handled = true;
        }
    }
}
