// Written from its callers: the base of the ERP plug-ins' label-making controls (004 KdMakingLabelControl, 007
// K3cMakingLabelControl, 015 U8AppMakingLabelControl) and the control MakingLabelControlFormHelperBase's helpers work on.
// It is LabelDocumentBase's label screen (query-source grid, label grid, preview, the actions Append, LabelFolder,
// InputSource, ImportSource, ExportSource, DeleteSource, Print, CodeRule, Help and the label buttons) over the LabelCloud
// IMakingLabelController that a plug-in hands in (PrintLabelController). Its own parts: the query rows listed when the
// function opens, shared rows hidden by chkHideShare, the making window BuildSerialLabelForm, and the print state of the
// printed labels reported back to the controller.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using ActionInfo = Selvirio.Common.ActionInfo;

namespace Selvirio.UI
{
    public class MakingLabelControlBase : LabelDocumentBase
    {
        protected CheckEdit chkHideShare;

        public MakingLabelControlBase()
        {
            this.chkHideShare = new CheckEdit();
            this.chkHideShare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkHideShare.Location = new Point(this.gpSource.Width - 100, 2);
            this.chkHideShare.Width = 95;
            this.chkHideShare.Text = "隐藏已共享";
            this.chkHideShare.CheckedChanged += (sender, e) => ApplyHideShare();
            this.gpSource.Controls.Add(this.chkHideShare);
            this.chkHideShare.BringToFront();
        }

        /// <summary>
        /// The plug-in's label controller; without an override it is resolved by the function's "controller" argument.
        /// </summary>
        protected new virtual IMakingLabelController PrintLabelController
        {
            get { return GlobalObject.Container.Resolve<IMakingLabelController>(ControllerKey); }
        }

        /// <summary>
        /// The document's controller is the plug-in's (MakingLabelControllerBase serves both contracts).
        /// </summary>
        protected override IPrintLabelController GetPrintLabelController()
        {
            return (IPrintLabelController)PrintLabelController;
        }

        public ActionInfo AppendActionInfo(ActionGroupType group, string key, string caption, Image image)
        {
            return AppendActionInfo((int)group, key, caption, image);
        }

        /// <summary>
        /// The function opens with its query rows listed.
        /// </summary>
        protected override void OnInitializationDataSource()
        {
            base.OnInitializationDataSource();
            FillQueryTable(QueryLabelSourceByHelpers(new IgnoreCaseHashtable()));
            ApplyHideShare();
        }

        /// <summary>
        /// New labels are completed and saved in the making window, over the plug-in's controller.
        /// </summary>
        protected override Form CreateLabelForm(IgnoreCaseHashtable codeRules)
        {
            return new BuildSerialLabelForm(FuncNum, CurrentFunctionalInfo.Caption, TargetDomainNum, PrintLabelController, StoreBinding, FunctionConfig, codeRules, this.CurrentHelpers);
        }

        /// <summary>
        /// The printed labels' print state (domain, user, time, count) is reported back to the controller.
        /// </summary>
        protected override void PreviewFrame_OnMelnomexReportPrinted(object sender, EventArgs e)
        {
            base.PreviewFrame_OnMelnomexReportPrinted(sender, e);
            try
            {
                var recordKeys = gvStore.GetSelectedRows().Select(h => ((DataRowView)gvStore.GetRow(h)).GetValue<Guid>("__ROWID__")).ToList();
                PrintLabelController.ReportPrintState(TargetDomainNum, FuncNum, CurrPassport.Properties.GetString("DomainNumber"),
                    CurrPassport.Properties.GetString("DomainName"), CurrPassport.Properties.GetString("UserName"),
                    CurrPassport.Properties.GetString("LoginMail"), recordKeys);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// With chkHideShare checked, rows already shared with a supplier are hidden.
        /// </summary>
        private void ApplyHideShare()
        {
            if (this.QueryBinding == null)
                return;
            bool hide = this.chkHideShare.Checked && this.QueryTable != null && this.QueryTable.Columns.Contains("__ShareDomainNumber__");
            this.QueryBinding.Filter = hide ? "__ShareDomainNumber__ IS NULL OR __ShareDomainNumber__ = ''" : null;
        }
    }
}
