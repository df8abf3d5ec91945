using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// The last page of the function wizards: which of the function's permissions the domain's
    /// roles get by default. Written from its caller (CreateSerialLabelWizardForm), which hands
    /// in the permissions (key → caption) and passes GetRoleSettingTable to IChannelManager.AppendFunctional.
    /// </summary>
    public class FunctionRoleSettingControl : SelvirioControl
    {
        private readonly DataTable roleSetting = new DataTable("RolePermission");

        public FunctionRoleSettingControl(IgnoreCaseHashtable permissions)
        {
            roleSetting.Columns.Add("FPermissionKey", typeof(string));
            roleSetting.Columns.Add("FPermissionName", typeof(string));
            roleSetting.Columns.Add("FIsAllow", typeof(bool));
            foreach (KeyValuePair<string, object> item in permissions)
            {
                roleSetting.Rows.Add(item.Key, item.Value, true);
            }
            var grid = new GridControl { Dock = DockStyle.Fill };
            var view = new GridView(grid);
            grid.MainView = view;
            grid.DataSource = roleSetting;
            view.Columns.AddField("FPermissionName").Visible = true;
            view.Columns.AddField("FIsAllow").Visible = true;
            Controls.Add(grid);
        }

        public DataTable GetRoleSettingTable()
        {
            return roleSetting.Copy();
        }
    }
}
