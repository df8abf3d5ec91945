/*
 * Shows a label document grid that can share selected label rows with a supplier domain and take
 * them back, and lets a different domain view only the rows it created. Most behaviour branches on
 * whether the target domain equals the logged-in domain: only then are the share columns shown,
 * editing allowed and the print, code-rule, share and unshare actions enabled. The share and
 * unshare handlers copy the selected grid rows into a cloned table, send that table to the
 * cooperation service, and then update and commit the matching local rows. A certification flag
 * per creating domain is added both to the store grid and to barcode query results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    internal class ShareLabelDocumentControl : LabelDocumentBase
    {
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.CheckEdit chkHideShare;
        private IContainer components;

        public ShareLabelDocumentControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A different logged-in domain always passes. For the own domain it passes while the
        /// print-label module's expiry date has not been reached; after expiry it passes only below
        /// 1000 labels. For example, 999 passes and 1000 shows the over-limit message and fails. A
        /// missing module row also fails.
        /// </summary>
        protected internal override bool CheckLicenses(System.Data.DataTable moduleInfos)
        {
            if (!Equals(CurrPassport.Properties.GetString("DomainNumber"), TargetDomainNum)) {
                return true;
            }
            // 企业自已使用，判断企业是否过期
            var modulePortal = GlobalObject.Container.Resolve<IModulePortal>("ServerObj");
            var modules = modulePortal.GetModuleInfos(TargetDomainNum, null);
            var userDomain = modules.Select("FModuleKey='printLabelModule'");
            if (userDomain.Length == 0) {
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }
            var now = GlobalObject.GetCurrentTime();
            if (userDomain[0].GetValue<DateTime>("FExpDate") >= now) {
                return true;
            }

            var count = GlobalObject.Container.Resolve<IDomainService>("ServerObj").GetDomainLabelCount(TargetDomainNum);
            if (count < 1000L) {
                return true;
            }
            LtMessageBox.MessageError(
                $"客户企业域({TargetDomainNum})已产生{count}行有效标签数据，超出试用1000行的访问，如需继续使用请让购买年套餐");
            return false;
        }

        /// <summary>
        /// Share fields and the certification column appear only when the domain is viewing its own
        /// data.
        /// </summary>
        protected override bool IsDisplayShareFields => Equals(CurrPassport.Properties.GetString("DomainNumber"), TargetDomainNum);

        /// <summary>
        /// Resolved from the container on every access rather than kept in a field.
        /// </summary>
        protected ICooperationService CooperService => GlobalObject.Container.Resolve<ICooperationService>("ServerObj");

        /// <summary>
        /// When the hide-shared box is ticked, the share-domain key is put into the filter with a
        /// null value before the base query runs.
        /// </summary>
        protected override DataTable QueryLabelSource(IgnoreCaseHashtable filterArgs)
        {
            if (chkHideShare.Checked)
            {
                filterArgs["__ShareDomainNumber__"] = null;
            }
            return base.QueryLabelSource(filterArgs);
        }


        /// <summary>
        /// These keys match the ones appended in OnInitializationActionGroups and gated in
        /// OnCanUseAction.
        /// </summary>
        protected override void OnInitializationActionHandle()
        {
            base.OnInitializationActionHandle();
            RegisterActionHandler("NewShareData", OnShareDataAction);
            RegisterActionHandler("UnShareData", OnUnShareDataAction);
        }

        /// <summary>
        /// The base method is never called here. For the own domain no helpers are added. For
        /// another domain, helpers registered under the function number plus "_Share" are created,
        /// so "F01" looks up "F01_Share", and null results are skipped.
        /// </summary>
        protected override void OnInitFormHelper()
        {
            if (Equals(GlobalObject.GetDomainNumber(), TargetDomainNum))
            {
                return;
            }
            var channelMgr = GlobalObject.Container.Resolve<IChannelManager>("ServerObj");
            var extensionTypes = channelMgr.GetFunctionalHelpers(TargetDomainNum, FuncNum + "_Share");
            foreach (var extensionType in extensionTypes)
            {
                var helper = CreateFormHelper(TargetDomainNum, FuncNum + "_Share", extensionType);
                if (helper != null)
                {
                    CurrentHelpers.Add(helper);
                }
            }
        }

        /// <summary>
        /// Picks the help topic for the client-share view or the operator view by comparing the
        /// target and logged-in domains.
        /// </summary>
        protected override string GetHelpKey()
        {
            if (!Equals(TargetDomainNum, CurrPassport.Properties.GetString("DomainNumber")))
            {
                return "CooperationApp_Order#CooperationApp_ClientShareLabel";
            }
            else
            {
                return "CooperationApp_Order#CooperationApp_Oper";
            }
        }


        /// <summary>
        /// Only selected rows that already carry a share domain number are recalled. If none
        /// qualify, the handler stops after a message. Otherwise the user confirms the copied rows
        /// in a grid dialog before the service is called.
        /// </summary>
        private void OnUnShareDataAction(object sender, ActionEventArgs e)
        {
            var selectIndexes = gvSource.GetSelectedRows();
            if (selectIndexes.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectShareData"));
                return;
            }
            // The column must exist before the clone below and before the flag is cleared on local
            // rows after the service succeeds.
            if (QueryTable.Columns["__ShareUnreadFlag__"] == null)
            {
                QueryTable.Columns.Add("__ShareUnreadFlag__", typeof(bool));
            }
            // Cloned after the column is added, so the recall table carries the unread flag column
            // too.
            var recycleTable = QueryTable.Clone();
            var shareRow = new List<DataRow>();
            foreach (var index in selectIndexes)
            {
                var row = (DataRowView)gvSource.GetRow(index);
                if (string.IsNullOrEmpty(row.GetValue<string>("__ShareDomainNumber__")))
                {
                    continue;
                }
                shareRow.Add(row.Row);
                var rcRow = recycleTable.NewRow();
                foreach (DataColumn column in recycleTable.Columns)
                {
                    rcRow[column.ColumnName] = row[column.ColumnName];
                }
                // The copy sent to the service has its share fields blanked, which describes the
                // rows as they should be after the recall.
                rcRow["__ShareDomainNumber__"] = string.Empty;
                rcRow["__ShareDomainName__"] = string.Empty;
                rcRow["__ShareTime__"] = DBNull.Value;
                rcRow.EndEdit();
                recycleTable.Rows.Add(rcRow);
            }
            if (recycleTable.Rows.Count == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_ShareLabel_NotUnShareData"));
                return;
            }
            if (!LtMessageBox.MessageGrid(recycleTable, Global.GetLangAtClient("Global_ShareLabel_ConfirmUnShare"), true))
            {
                return;
            }
            try
            {
                // Local rows change only after this call returns. A SelvirioException leaves them
                // untouched and shows its message, and other exception types are not caught here.
                CooperService.RecycleQuerySource(GlobalObject.GetDomainNumber(), FuncNum, recycleTable);
                foreach (var row in shareRow)
                {
                    row["__ShareUnreadFlag__"] = false;
                    row["__ShareDomainNumber__"] = string.Empty;
                    row["__ShareDomainName__"] = string.Empty;
                    row["__ShareTime__"] = DBNull.Value;
                    row.EndEdit();
                }
                // Commits the cleared fields so the grid's table has no pending changes.
                QueryTable.AcceptChanges();
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_RecycleDataOK"), recycleTable.Rows.Count);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>
        /// Asks for one supplier, copies every selected row into a cloned table stamped with that
        /// supplier's number and name, marks the local rows as shared, and sends the table to the
        /// cooperation service.
        /// </summary>
        private void OnShareDataAction(object sender, ActionEventArgs e)
        {
            var selectIndexes = gvSource.GetSelectedRows();
            if (selectIndexes.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectShareData"));
                return;
            }

            var form = new SupplierSelectionForm { SingleSelelct = true, SerialLabelFunctionalKey = FuncNum };
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var supplierKeys = form.GetSelectedSupplier();
            // The selected supplier is read by its "FNumber" and "FName" entries; a null or empty
            // result cancels without changing anything.
            if (supplierKeys == null || supplierKeys.Count == 0)
            {
                return;
            }
            // The unread flag is set only when the query table already has that column, for
            // example after an earlier unshare added it.
            var hasUnread = QueryTable.Columns["__ShareUnreadFlag__"] != null;
            var shareTable = QueryTable.Clone();
            var time = GlobalObject.GetCurrentTime();

            foreach (var index in selectIndexes)
            {
                var row = (DataRowView)gvSource.GetRow(index);
                var shareRow = shareTable.NewRow();
                // Values are copied before the local unread flag and share time change, so the
                // outgoing row keeps the earlier values of both.
                foreach (DataColumn column in shareTable.Columns)
                {
                    shareRow[column.ColumnName] = row[column.ColumnName];
                }
                if (hasUnread)
                {
                    row["__ShareUnreadFlag__"] = true;
                    row.EndEdit();
                }
                // The chained assignment writes the supplier number into both the local row and
                // the outgoing copy.
                row["__ShareDomainNumber__"] = shareRow["__ShareDomainNumber__"] = supplierKeys["FNumber"];
                row["__ShareDomainName__"] = shareRow["__ShareDomainName__"] = supplierKeys["FName"];
                row["__ShareTime__"] = time;
                shareRow.EndEdit();
                shareTable.Rows.Add(shareRow);
            }
            // Local rows are marked and committed before the service call, so an exception from
            // the call leaves them marked as shared.
            QueryTable.AcceptChanges();
            try
            {
                var currDomain = CurrPassport.Properties.GetString("DomainNumber");
                var supplierDomain = supplierKeys.GetString("FNumber");
                CooperService.ShareQuerySource(currDomain, FuncNum, supplierDomain, shareTable);
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_SendDataOK"), shareTable.Rows.Count);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>
        /// Both share actions go into group 6 with the same image.
        /// </summary>
        protected override void OnInitializationActionGroups(IList<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            AppendActionInfo(6, "NewShareData", Global.GetLangAtClient("Global_BarcodePrintControlBase_ShareData"),
                Resources.Img_B_018);
            AppendActionInfo(6, "UnShareData", Global.GetLangAtClient("Global_BarcodePrintControlBase_UnShareData"),
                Resources.Img_B_018);
        }

        /// <summary>
        /// For the four listed keys the base result must also hold, the target must be the own
        /// domain, and the permission of the same name must be granted. For example, Print in
        /// another domain's view is disabled even if the base allows it. Other keys keep the base
        /// result.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var currDomain = Equals(TargetDomainNum, GlobalObject.GetDomainNumber());
            var rt = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Print":
                    rt = rt && currDomain && HasPermission("Print");
                    break;
                case "CodeRule":
                    rt = rt && currDomain && HasPermission("CodeRule");
                    break;
                case "NewShareData":
                    rt = rt && currDomain && HasPermission("NewShareData");
                    break;
                case "UnShareData":
                    rt = rt && currDomain && HasPermission("UnShareData");
                    break;
            }
            return rt;
        }

        /// <summary>
        /// Data can only be edited when viewing the own domain.
        /// </summary>
        protected override bool CanEditSource => Equals(TargetDomainNum, GlobalObject.GetDomainNumber());

        /// <summary>
        /// With no targetDomain argument no filter is added. When it names another domain, the
        /// query is limited to rows created by the logged-in domain.
        /// </summary>
        protected override void AppendLabelQueryFilter(IgnoreCaseHashtable currFilter)
        {
            var currDomain = CurrPassport.Properties.GetString("DomainNumber");
            var targetDomain = FunctionalArgs.GetString("targetDomain");
            if (string.IsNullOrEmpty(targetDomain))
            {
                return;
            }
            if (!targetDomain.Equals(currDomain))
            {
                currFilter["__CreateDomainNumber__"] = currDomain;
            }
        }

        /// <summary>
        /// In the own-domain view, adds a read-only certification column first in the store grid.
        /// True shows image 0 and false shows image 1, which are the colour and grayscale apply
        /// icons. A matching bool column is added to the bound table.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            if (!IsDisplayShareFields)return;
            var imageList = new RepositoryItemImageComboBox()
            {
                SmallImages = imageCollection1,
                LargeImages = imageCollection1
            };
            imageList.Items.Add(new ImageComboBoxItem("", true, 0));
            imageList.Items.Add(new ImageComboBoxItem("", false, 1));
            var col1 = gvStore.Columns.Add();
            col1.FieldName = "__FIsCharts__";
            col1.Visible = true;
            col1.VisibleIndex = 0;
            col1.Caption = @"认证";
            col1.OptionsColumn.ReadOnly = true;
            col1.OptionsColumn.AllowEdit = false;
            col1.ColumnEdit = imageList;
            col1.Width = 50;
            ((DataView)StoreBinding.DataSource).Table.AddColumn("__FIsCharts__", typeof(bool));
        }

        /// <summary>
        /// Looks up each creating domain's honors once, caching the result in a case-insensitive
        /// dictionary, and sets the flag when they contain "charter". Rows with no creating domain
        /// keep the column's default. AcceptChanges leaves the added values uncommitted-free for
        /// later edits.
        /// </summary>
        protected override void ExtendBarcodeResult(DataTable barcodeResult)
        {
            base.ExtendBarcodeResult(barcodeResult);
            if (barcodeResult == null || IsDisplayShareFields == false) return;
            barcodeResult.AddColumn("__FIsCharts__", typeof(bool));
            var charList = new IgnoreCaseDictionary<bool>();
            foreach (DataRow row in barcodeResult.Rows)
            {
                var domainNumber = row.ConvertTo<string>("__CreateDomainNumber__");
                if (string.IsNullOrEmpty(domainNumber)) continue;
                if (!charList.ContainsKey(domainNumber))
                {
                    var honor = DomainService.GetDomainHonor(domainNumber).Contains("charter");
                    charList.Add(domainNumber, honor);
                }
                row["__FIsCharts__"] = charList[domainNumber];
                row.EndEdit();
            }
            barcodeResult.AcceptChanges();
        }

        /// <summary>
        /// Places the hide-shared checkbox inside the source group, top-right anchored; its state
        /// is read in QueryLabelSource. Also fills the two-image collection used by the
        /// certification column.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShareLabelDocumentControl));
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.chkHideShare = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gpSource)).BeginInit();
            this.gpSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideShare.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gpSource
            // 
            this.gpSource.Controls.Add(this.chkHideShare);
            this.gpSource.Controls.SetChildIndex(this.chkHideShare, 0);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.InsertGalleryImage("apply_16x16.png", "images/actions/apply_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/actions/apply_16x16.png"), 0);
            this.imageCollection1.Images.SetKeyName(0, "apply_16x16.png");
            this.imageCollection1.InsertGalleryImage("apply_16x16.png", "grayscaleimages/actions/apply_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("grayscaleimages/actions/apply_16x16.png"), 1);
            this.imageCollection1.Images.SetKeyName(1, "apply_16x16.png");
            // 
            // chkHideShare
            // 
            this.chkHideShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkHideShare.Location = new System.Drawing.Point(624, 2);
            this.chkHideShare.Name = "chkHideShare";
            this.chkHideShare.Properties.Caption = "隐藏已共享数据";
            this.chkHideShare.Size = new System.Drawing.Size(119, 19);
            this.chkHideShare.TabIndex = 37;
            // 
            // ShareLabelDocumentControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "ShareLabelDocumentControl";
            ((System.ComponentModel.ISupportInitialize)(this.gpSource)).EndInit();
            this.gpSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideShare.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
