/*
 * Binds one check box to the enable attribute of /funcExt/orderMode inside the current function
 * row's FExtConfig XML. UpdateEditorValues parses that XML into extConfig and sets the box.
 * AcceptChanges writes the box back into extConfig, the row and t_functional, then passes it to
 * IOrderModeService. CancelChanges reloads from the row. Because extConfig is shared,
 * AcceptChanges relies on an earlier UpdateEditorValues having filled it.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// The order-mode page of a share function in ShareLabelSettingControl: whether suppliers make its
    /// labels against the client's order bills (IOrderModeService), kept in the function's FExtConfig
    /// (/funcExt/orderMode@enable) like the other share pages keep theirs. Written from its caller.
    /// </summary>
    public class ShareLabelBillModeFrame : FrameBase
    {
        private readonly CheckEdit chkOrderMode = new CheckEdit { Dock = DockStyle.Top, Text = "按订单协作" };
        private XmlDocument extConfig;

        public ShareLabelBillModeFrame()
        {
            chkOrderMode.EditValueChanged += (sender, e) =>
            {
                // The Checked set during loading also raises this event, and IsUpdating stops that
                // from counting as a user change.
                if (IsUpdating) return;
                // Marks a pending change for the container; UpdateEditorValues clears it again
                // after loading.
                hasUnDefaultAction = true;
                FrameContainer.ReBuildActions();
            };
            Controls.Add(chkOrderMode);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            var text = ((DataRow)Current).GetValue<string>("FExtConfig");
            extConfig = new XmlDocument { XmlResolver = null };
            // A null or empty FExtConfig starts from an empty funcExt element, so the attribute
            // reads as false.
            extConfig.LoadXml(string.IsNullOrEmpty(text) ? "<funcExt />" : text);
            chkOrderMode.Checked = extConfig.GetAttributies("/funcExt/orderMode", false).GetValue<bool>("enable");
            hasUnDefaultAction = false;
        }

        public override void AcceptChanges()
        {
            var row = (DataRow)Current;
            extConfig.SetAttributes("/funcExt/orderMode", new IgnoreCaseHashtable { { "enable", chkOrderMode.Checked } });
            row["FExtConfig"] = extConfig.OuterXml;
            // The same XML goes to the database by the row's FRowID through parameters, alongside
            // the in-memory row. The order-mode service is then told by domain and function
            // number.
            Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj").ExecuteNonQuery(
                "update t_functional set FExtConfig=@extCnf where FRowID=@rid", new IgnoreCaseHashtable { { "@extCnf", extConfig.OuterXml }, { "@rid", row["FRowID"] } });
            GlobalObject.Container.Resolve<IOrderModeService>("ServerObj").SetFunctionalOrderModeEnable(GlobalObject.GetDomainNumber(), row.GetValue<string>("FNumber"), chkOrderMode.Checked);
            base.AcceptChanges();
        }

        public override void CancelChanges()
        {
            // Reloading from the unchanged row discards the box's state and resets
            // hasUnDefaultAction before the base cancel runs.
            UpdateEditorValues(Current);
            base.CancelChanges();
        }
    }
}
