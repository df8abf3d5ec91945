// Written from its callers (002/009/011 FunctionalConfigForm, each naming its app's making-label screen, serial-label
// group node, function-number prefix and query-source service): the Kingdee apps' dialog that lists the app's
// serial-label functions and adds or removes one. A new function is numbered prefix + four digits, opens the app's
// making-label screen (FOpenMode 3) over its query-source service and config file <number>.xml, and is registered
// through the server's IChannelManager as CreateSerialLabelWizardForm registers the generic one.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LabelCloud.Business.AppPlugs;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using ISingleDbAccess = Selvirio.Data.ISingleDbAccess;
using IgnoreCaseHashtable = Selvirio.Common.IgnoreCaseHashtable;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// The four virtual properties throw in the base, so a subclass must override all of them. The
    /// node ID is read on Load, and the other three are read when a function is appended.
    /// </summary>
    public class KdFunctionalConfigBaseForm : SelvirioForm
    {
        /// <summary>
        /// Shows the Functions table through a read-only grid view.
        /// </summary>
        private readonly GridControl gcFunctions = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gvFunctions = new GridView();
        private readonly TextEdit txtCaption = new TextEdit { Dock = DockStyle.Fill };
        private readonly SimpleButton btnAppend = new SimpleButton { Dock = DockStyle.Right, Text = "新增" };
        private readonly SimpleButton btnRemove = new SimpleButton { Dock = DockStyle.Right, Text = "删除" };

        public KdFunctionalConfigBaseForm()
        {
            Width = 560;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            gcFunctions.MainView = gvFunctions;
            gvFunctions.OptionsBehavior.Editable = false;
            var bar = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { txtCaption, btnAppend, btnRemove });
            Controls.Add(gcFunctions);
            Controls.Add(bar);
            // The caption is taken from the text box at click time. Each action runs through
            // Execute.
            btnAppend.Click += (sender, e) => Execute(() => AppendFunctional(txtCaption.Text));
            btnRemove.Click += (sender, e) => Execute(() =>
            {
                // If no row is focused, nothing is removed.
                var row = gvFunctions.GetFocusedDataRow();
                if (row != null) RemoveFunctional(row.GetValue<string>("FNumber"));
            });
            // Skipping the reload in design mode keeps the designer from reaching
            // SerialLabelNodeId or the server.
            Load += (sender, e) => { if (!IsDesignMode) ReloadFunctions(); };
        }

        /// <summary>The app's making-label screen, "Ns.Type, Asm".</summary>
        protected virtual string MakingLabelControlTypeStr { get { throw new NotSupportedException(); } }

        /// <summary>The app's serial-label group node in t_functionalnode.</summary>
        protected virtual Guid SerialLabelNodeId { get { throw new NotSupportedException(); } }

        /// <summary>The prefix of the app's function numbers.</summary>
        protected virtual string SerialFunNumPrex { get { throw new NotSupportedException(); } }

        /// <summary>The container service that reads the app's ERP.</summary>
        protected virtual string QuerySourceServiceName { get { throw new NotSupportedException(); } }

        /// <summary>The LabelCloud server's database (t_functional, t_functionalnode).</summary>
        protected new ISingleDbAccess DbSelvirio
        {
            // Hides the base member with the server's database access, resolved anew on each read.
            get { return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj"); }
        }

        protected DataTable Functions { get; private set; }

        protected void ReloadFunctions()
        {
            // Reads the node's functions by number. The FCaption column is added afterwards and
            // filled with the localized text keyed by each function's number. AcceptChanges then
            // marks those filled values as unchanged before the table is bound.
            Functions = DbSelvirio.ExecuteTable("select FRowID, FNumber, FFullTypeName from t_functional where FNodeID=@nid order by FNumber",
                new IgnoreCaseHashtable { { "@nid", SerialLabelNodeId } });
            Functions.Columns.Add("FCaption", typeof(string));
            foreach (DataRow row in Functions.Rows)
            {
                row["FCaption"] = Global.GetLangAtClient(row.GetValue<string>("FNumber"));
            }
            Functions.AcceptChanges();
            gcFunctions.DataSource = Functions;
        }

        /// <summary>The next free number: the prefix and the highest used number plus one, four digits.</summary>
        protected string GetNextFunctionalNumber()
        {
            // Functions must already be loaded. Example with prefix "KP" and numbers KP0001,
            // KP0007 and KPX: the tails parse to 1, 7 and 0, the max is 7, and the result is
            // "KP0008". With no matching rows the result is prefix + "0001". Past 9999 the number
            // simply grows to five digits.
            var used = Functions.Rows.Cast<DataRow>().Select(r => r.GetValue<string>("FNumber"))
                .Where(n => n.StartsWith(SerialFunNumPrex, StringComparison.OrdinalIgnoreCase))
                .Select(n => { int v; return int.TryParse(n.Substring(SerialFunNumPrex.Length), out v) ? v : 0; });
            return SerialFunNumPrex + ((used.Any() ? used.Max() : 0) + 1).ToString().PadLeft(4, '0');
        }

        protected void AppendFunctional(string caption)
        {
            // An empty caption is rejected, but whitespace passes.
            if (string.IsNullOrEmpty(caption))
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseData_FNameNotEmpty"));
                return;
            }
            var number = GetNextFunctionalNumber();
            // The making-label type string becomes a table. Its "__RAW__" entry is removed, the
            // query service and config file entries are added, and the table is passed back to
            // ConvertClassType to give FFullTypeName.
            var entryInfo = Global.ConvertClassType(MakingLabelControlTypeStr);
            entryInfo.Remove("__RAW__");
            entryInfo["querySvr"] = QuerySourceServiceName;
            entryInfo["configFile"] = number + ".xml";
            var funcInfo = new IgnoreCaseHashtable
            {
                { "FRowID", Guid.NewGuid() }, { "FFullTypeName", Global.ConvertClassType(entryInfo) }, { "FIsGroupExt", false }, { "FOpenMode", 3 }
            };
            // Uses the serial-label permission schema and its default role setting, with one
            // master module, "printLabelModule". The caption is stored under the current language
            // code.
            var permissions = FunctionRoleSettingControl.PermissionSchema(Selvirio.Business.Constants.SerialLabel_Permiession);
            var roleSetting = FunctionRoleSettingControl.DefaultRoleSetting(permissions);
            var modules = new List<IgnoreCaseHashtable> { new IgnoreCaseHashtable { { "key", "printLabelModule" }, { "isMaster", true } } };
            var channelManager = Global.Instance.Container.Resolve<IChannelManager>("ServerObj");
            channelManager.AppendFunctional(GlobalObject.GetDomainNumber(), AppInstanceInfo.GetString("FInstanceKey"), SerialLabelNodeId, number,
                new IgnoreCaseHashtable { { Global.CurrentLangCode, caption } }, funcInfo, permissions, roleSetting, modules);
            // Reloading shows the new function and moves the next number on.
            ReloadFunctions();
        }

        protected void RemoveFunctional(string number)
        {
            // Declining the confirmation leaves the server and the list unchanged.
            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_BaseDataSchema_DeleteInfo1")))
                return;
            var channelManager = Global.Instance.Container.Resolve<IChannelManager>("ServerObj");
            channelManager.RemoveFunctional(GlobalObject.GetDomainNumber(), AppInstanceInfo.GetString("FInstanceKey"), number);
            ReloadFunctions();
        }
    }
}
