// Written for the build from its caller (PreviewFrame): the template explorer shown in the preview's
// popup — the print templates (T_ReportTemplate) of one owner under a root titled by the caller; picking
// one raises OnSelectTemplate and GetCurrentTemplateRecord hands back its row (FName, FBytes).
using System;
using System.Data;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    public class TemplateFrame : UserControl
    {
        private readonly TreeView tvTemplates = new TreeView();

        public event EventHandler OnSelectTemplate;

        public TemplateFrame(Selvirio.Business.Languages lang, Guid templateOwnerId, string rootTitle)
        {
            this.tvTemplates.Dock = DockStyle.Fill;
            this.tvTemplates.HideSelection = false;
            this.Controls.Add(this.tvTemplates);
            this.tvTemplates.NodeMouseDoubleClick += (sender, e) =>
            {
                if (e.Node.Tag is DataRow && this.OnSelectTemplate != null)
                {
                    this.OnSelectTemplate(this, EventArgs.Empty);
                }
            };

            TreeNode root = this.tvTemplates.Nodes.Add(rootTitle);
            if (this.DesignMode)
            {
                return;
            }
            // The templates are where the host keeps its database: the older server's (its Furious container) or, in the
            // LabelCloud client, which has none, its server's ("ServerObj").
            const string sql = "SELECT * FROM T_ReportTemplate WHERE FOwnerID=@FOwnerID ORDER BY FName";
            DataTable templates = Global.Instance.ContainerAdapter != null
                ? Global.Instance.ContainerAdapter.Resolve<IProxyFactory>().ResolveProxy<ISingleDbAccess>()
                    .ExecuteTable(sql, new IgnoreCaseHashtable { { "@FOwnerID", templateOwnerId } })
                : Selvirio.Common.Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj")
                    .ExecuteTable(sql, new Selvirio.Common.IgnoreCaseHashtable { { "@FOwnerID", templateOwnerId } });
            foreach (DataRow row in templates.Rows)
            {
                root.Nodes.Add(new TreeNode(Convert.ToString(row["FName"])) { Tag = row });
            }
            root.Expand();
        }

        /// <summary>
        /// The row of the selected template, or null when no template is selected.
        /// </summary>
        public DataRow GetCurrentTemplateRecord()
        {
            return this.tvTemplates.SelectedNode == null ? null : this.tvTemplates.SelectedNode.Tag as DataRow;
        }
    }
}
