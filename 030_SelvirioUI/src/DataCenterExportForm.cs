// Written for the build from its caller (FunctionalTreeForm, "export the whole solution" on a root node): writes the
// functions whose load adapter supports data exchange into one solution file (*.sfs), each function's exchange
// document made by its adapter (ExportFunctionl, as the single export makes a *.sfi) and kept in the file as
// DataExchangeDocument's hex form, beside the group it belongs to. DataCenterImportForm reads it back.
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class DataCenterExportForm : SelvirioForm
    {
        private readonly CheckedListBox lstFunctionals = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public DataCenterExportForm()
        {
            Text = "导出解决方案";
            Width = 420;
            Height = 420;
            lstFunctionals.Format += (sender, e) => e.Value = CommonHelper.GetLocalName((DataRow)e.ListItem);
            var btnExport = new Button { Text = "导出" };
            btnExport.Click += (sender, e) =>
            {
                var dlg = new SaveFileDialog { FileName = "MelnomexSolution.sfs", Filter = "Melnomex Solution Format|*.sfs" };
                if (dlg.ShowDialog() != DialogResult.OK) return;
                Export(dlg.FileName);
                DialogResult = DialogResult.OK;
            };
            var btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
            Controls.Add(lstFunctionals);
            Controls.Add(DialogButtons.Create(btnClose, btnExport));
            CancelButton = btnClose;
        }

        /// <summary>The adapter of a function's FFuncType when it exchanges data, else null.</summary>
        internal static ILoadAdapter ExchangeAdapter(string adapterKey)
        {
            try
            {
                var adapter = ContainerAdapter.Resolve<ILoadAdapter>(adapterKey);
                return adapter != null && adapter.IsSupportDataExchange ? adapter : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Furious.IContainerAdapter ContainerAdapter
        {
            get { return Furious.Common.Global.Instance.ContainerAdapter; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsDesignMode) return;
            foreach (DataRow functional in DbSelvirio.ExecuteTable("SELECT * FROM T_Functional ORDER BY FOrder").Rows)
            {
                if (ExchangeAdapter(functional["FFuncType"].ToString()) != null) lstFunctionals.Items.Add(functional, true);
            }
        }

        public void Export(string fileName)
        {
            var solution = new XmlDocument();
            solution.AppendChild(solution.CreateElement("Solution"));
            foreach (DataRow functional in lstFunctionals.CheckedItems)
            {
                string adapterKey = functional["FFuncType"].ToString();
                DataExchangeDocument document = DataExchangeDocument.CreateDocument(adapterKey);
                ExchangeAdapter(adapterKey).ExportFunctionl(document, (Guid)functional["FRowID"], (Guid)functional["FOwnerID"]);
                XmlElement item = solution.CreateElement("Functional");
                item.SetAttribute("FNodeID", functional["FNodeID"].ToString());
                item.SetAttribute("FChsName", functional["FChsName"].ToString());
                item.SetAttribute("Document", document.GetDocumentDataByHex());
                solution.DocumentElement.AppendChild(item);
            }
            solution.Save(fileName);
        }
    }
}
