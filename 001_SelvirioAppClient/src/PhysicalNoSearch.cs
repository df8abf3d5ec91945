// Written for the build from its caller (StandardPhysicalCount2, its Find button): lists the ERP account's
// stock-count processes (K3 ICStockCheckProcess: FID, FProcessID) and gives the one picked as SelectedPyhcial.
using System.Windows.Forms;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.AppClient
{
    /// <summary>
    /// Lists one entry per row of the stock-check process table, newest FID first, and hands back
    /// the row that was picked. The query runs once, in the constructor, so the list does not
    /// refresh while the dialog stays open.
    /// </summary>
    public class PhysicalNoSearch : Form
    {
        /// <summary>
        /// Holds ProcessItem wrappers rather than raw rows, so the ListBox can show a readable text
        /// while the whole record stays reachable.
        /// </summary>
        private readonly ListBox processes = new ListBox { Dock = DockStyle.Fill };

        public PhysicalNoSearch()
        {
            Text = "盘点方案";
            Button ok = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            Controls.Add(processes);
            Controls.Add(ok);
            AcceptButton = ok;
            // The passport's auth info is cast to SelvirioAuthInfo, and its ErpAccountNumber is
            // the registration name under which the database access is resolved on the next line.
            SelvirioAuthInfo authInfo = (SelvirioAuthInfo)((Passport)Global.Instance["Passport"]).AuthInfo;
            ISingleDbAccess dbAccess = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>(authInfo.ErpAccountNumber);
            foreach (IgnoreCaseHashtable record in dbAccess.ExecuteDbRecords("select FID, FProcessID from ICStockCheckProcess order by FID desc"))
            {
                processes.Items.Add(new ProcessItem(record));
            }
        }

        /// <summary>
        /// Null when nothing is selected, and also when the query returned no rows. Otherwise it is
        /// the whole record, holding both FID and FProcessID.
        /// </summary>
        public IgnoreCaseHashtable SelectedPyhcial
        {
            get { return processes.SelectedItem == null ? null : ((ProcessItem)processes.SelectedItem).Record; }
        }

        private class ProcessItem
        {
            public ProcessItem(IgnoreCaseHashtable record)
            {
                Record = record;
            }

            public IgnoreCaseHashtable Record { get; private set; }

            /// <summary>
            /// ListBox draws each item through ToString, so the list shows FProcessID and not the
            /// hashtable's type name.
            /// </summary>
            public override string ToString()
            {
                return Record.GetString("FProcessID");
            }
        }
    }
}
