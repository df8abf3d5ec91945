// Written for the build from its caller (PrintSettingForm, the template node of a remote print item whose
// template type is 0): the item's own templates (T_ReportTemplate rows owned by the item, as "DesignTemplate"
// saves them), checked in a list when the item prints them (T_PrintSetting_Config_Template rows).
// RefrushColumns reads the templates again after the designer has run.
using System;
using System.Data;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI.PrintSetting
{
    public class PrivateTemplateFrame : FrameBase
    {
        private readonly CheckedListBox lstTemplates = new CheckedListBox { CheckOnClick = true, Dock = DockStyle.Fill };
        /// <summary>
        /// This flag is set while the list is rebuilt, so checks made by filling add or delete no
        /// Template rows.
        /// </summary>
        private bool fillingTemplates;

        public PrivateTemplateFrame()
        {
            lstTemplates.ItemCheck += OnTemplateCheck;
            Controls.Add(lstTemplates);
        }

        public SmartSource Configs { get { return GetProperitesObject<SmartSource>("Configs"); } }
        public SmartSource Template { get { return GetProperitesObject<SmartSource>("Template"); } }

        public override bool HasChanged
        {
            get { return base.HasChanged || Template.HasChanged; }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            RefrushColumns();
        }

        /// <summary>
        /// This is public so it can run again after the designer has saved templates. The checks
        /// still come from the Template rows.
        /// </summary>
        public void RefrushColumns()
        {
            fillingTemplates = true;
            lstTemplates.Items.Clear();
            // The templates are read from the database each time; only those owned by the current
            // config are listed.
            DataTable templates = DbSelvirio.ExecuteTable("SELECT FRowID, FNumber, FName FROM T_ReportTemplate WHERE FOwnerID = @FOwnerID ORDER BY FNumber",
                new IgnoreCaseHashtable { { "@FOwnerID", Configs.CurrentRowView["FRowID"] } });
            foreach (DataRow template in templates.Rows)
                lstTemplates.Items.Add(new TemplateItem(template), FindTemplate(template["FRowID"]) != null);
            fillingTemplates = false;
        }

        private DataRowView FindTemplate(object templateId)
        {
            foreach (DataRowView row in Template.CurrentView)
                if (Equals(row["FTemplateID"], templateId)) return row;
            return null;
        }

        private void OnTemplateCheck(object sender, ItemCheckEventArgs e)
        {
            // Checks raised while filling the list are ignored.
            if (fillingTemplates) return;
            DataRow template = ((TemplateItem)lstTemplates.Items[e.Index]).Row;
            if (e.NewValue == CheckState.Checked)
            {
                DataRowView row = Template.AddNew();
                row["FRowID"] = Guid.NewGuid();
                row["FConfigID"] = Configs.CurrentRowView["FRowID"];
                row["FTemplateID"] = template["FRowID"];
                // The order comes from the view's count when the row is added; deleted rows leave
                // gaps.
                row["FOrder"] = Template.CurrentView.Count;
                row.EndEdit();
            }
            else
            {
                // Unchecking deletes the Template row that names this template.
                FindTemplate(template["FRowID"]).Delete();
            }
            FrameContainer.ReBuildActions();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // Template rows are reverted, and then the list is read again.
            Template.CancelChanges();
            RefrushColumns();
        }

        private sealed class TemplateItem
        {
            public readonly DataRow Row;
            public TemplateItem(DataRow row) { Row = row; }
            /// <summary>
            /// For example, number "T01" with name "Box" shows "T01 Box".
            /// </summary>
            public override string ToString() { return string.Format("{0} {1}", Row["FNumber"], Row["FName"]); }
        }
    }
}
