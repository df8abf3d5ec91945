// Written for the build from its caller (001 StandardPackageForm.RemotePrint): picks one of the print sources
// (T_PrintSetting_Config rows) that belong to a function's owner; SelectedItem gives its id and number.
using System;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class SelectPrintSourceForm : Form
    {
        private readonly ListBox sources = new ListBox { Dock = DockStyle.Fill };

        public SelectPrintSourceForm(ISingleDbAccess dbAccess, Guid ownerId, IHelper helper)
        {
            IgnoreCaseHashtable arguments = new IgnoreCaseHashtable();
            arguments["@FOwnerID"] = ownerId;
            foreach (IgnoreCaseHashtable record in dbAccess.ExecuteDbRecords("select * from T_PrintSetting_Config where FOwnerID = @FOwnerID", arguments))
            {
                sources.Items.Add(new PrintSourceItem { Id = (Guid)record["FRowID"], ItemNumber = record.GetString("FNumber"), Caption = helper.GetLocalName(record) });
            }
            Button ok = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            Controls.Add(sources);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public PrintSourceItem SelectedItem
        {
            get { return sources.SelectedItem as PrintSourceItem; }
        }

        /// <summary>
        /// Selects the source of that number, if it is listed.
        /// </summary>
        public void SetItemByNumber(string number)
        {
            foreach (PrintSourceItem item in sources.Items)
            {
                if (string.Equals(item.ItemNumber, number, StringComparison.CurrentCultureIgnoreCase))
                {
                    sources.SelectedItem = item;
                }
            }
        }

        public class PrintSourceItem
        {
            public Guid Id { get; set; }

            public string ItemNumber { get; set; }

            public string Caption { get; set; }

            public override string ToString()
            {
                return Caption;
            }
        }
    }
}
