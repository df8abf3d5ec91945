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

        /// <summary>
        /// A function's permissions (key → caption key) as IChannelManager and ICooperationService take them,
        /// captioned in the user's language.
        /// </summary>
        public static IList<IgnoreCaseHashtable> PermissionSchema(IgnoreCaseHashtable permissions)
        {
            var schema = new List<IgnoreCaseHashtable>();
            foreach (var item in permissions)
            {
                schema.Add(new IgnoreCaseHashtable
                {
                    { "FPermissionKey", item.Key },
                    { "FCaptions", new IgnoreCaseHashtable { { Global.CurrentLangCode, Global.GetLangAtClient(item.Value.ToString()) } } }
                });
            }
            return schema;
        }

        /// <summary>The default role table of those permissions when no page is shown: every one allowed.</summary>
        public static DataTable DefaultRoleSetting(IList<IgnoreCaseHashtable> permissionSchema)
        {
            var captions = new IgnoreCaseHashtable();
            foreach (var p in permissionSchema)
                captions[p.GetString("FPermissionKey")] = p.GetValue<IgnoreCaseHashtable>("FCaptions")[Global.CurrentLangCode];
            using (var control = new FunctionRoleSettingControl(captions))
            {
                return control.GetRoleSettingTable();
            }
        }
    }
}
