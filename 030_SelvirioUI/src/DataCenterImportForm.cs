// Written for the build from its caller (FunctionalTreeForm, "import a whole solution" on a root node, with the
// *.sfs file chosen): reads the functions DataCenterExportForm wrote and has each one's load adapter import it
// (ImportFunctionl, as the single import does) under the group it came from, which must exist here.
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// The file's Functional elements are listed all checked, and Import gives the checked ones to
    /// their adapters, which write into one shared T_Functional source that is accepted or
    /// cancelled as a whole.
    /// </summary>
    public class DataCenterImportForm : SelvirioForm
    {
        private readonly string fileName;
        private readonly CheckedListBox lstFunctionals = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public DataCenterImportForm(string fileName)
        {
            this.fileName = fileName;
            Text = "导入解决方案";
            Width = 420;
            Height = 420;
            // The items are the XmlElements themselves, and each is shown by its FChsName
            // attribute.
            lstFunctionals.Format += (sender, e) => e.Value = ((XmlElement)e.ListItem).GetAttribute("FChsName");
            var btnImport = new Button { Text = "导入" };
            btnImport.Click += (sender, e) =>
            {
                // The dialog closes with OK only when Import returns true; after a failure it
                // stays open.
                if (Import()) DialogResult = DialogResult.OK;
            };
            var btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
            Controls.Add(lstFunctionals);
            Controls.Add(DialogButtons.Create(btnClose, btnImport));
            CancelButton = btnClose;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsDesignMode) return;
            var solution = new XmlDocument();
            // The file is read when the form loads, so a missing or malformed file throws here
            // rather than in the constructor.
            solution.Load(fileName);
            foreach (XmlElement item in solution.DocumentElement.SelectNodes("Functional"))
            {
                lstFunctionals.Items.Add(item, true);
            }
        }

        public bool Import()
        {
            // The view is sorted by FRowID because DataView.Find searches the sort key; it returns
            // -1 when the group is absent.
            var nodes = new DataView(DbSelvirio.ExecuteTable("SELECT * FROM T_FunctionalNode"), string.Empty, "FRowID", DataViewRowState.CurrentRows);
            var functionals = new SmartSource { Key = "dsFunctional", TableName = "T_Functional", DbAccess = DbSelvirio,
                SourceScript = new SqlScript("SELECT * FROM T_Functional", null, "FOrder") };
            var key = new SmartColumn { FieldName = "FRowID", FullName = "FRowID" };
            functionals.Columns.Add(key);
            functionals.PrimaryColumns.Add(key);
            // The source is keyed on FRowID and filled with every T_Functional row in FOrder order
            // before any adapter adds to it.
            functionals.ReloadRecords();
            try
            {
                foreach (XmlElement item in lstFunctionals.CheckedItems)
                {
                    DataExchangeDocument document = DataExchangeDocument.LoadDocumentByHex(item.GetAttribute("Document"));
                    ILoadAdapter adapter = DataCenterExportForm.ExchangeAdapter(document.LoadAdapterKey);
                    int node = nodes.Find(new Guid(item.GetAttribute("FNodeID")));
                    // The first function with no exchanging adapter or no matching group ends the
                    // import, so AcceptChanges is never reached for any checked function.
                    if (adapter == null || node < 0)
                    {
                        LtMessageBox.MessageError("无法导入功能: {0}", item.GetAttribute("FChsName"));
                        return false;
                    }
                    adapter.ImportFunctionl(nodes[node], functionals, document);
                }
                // This runs once, after every checked function has been imported.
                functionals.AcceptChanges(true);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception drops the changes that all the adapters made to the shared source,
                // then shows the exception's message.
                functionals.CancelChanges();
                LtMessageBox.MessageError(ex.Message);
                return false;
            }
        }
    }
}
