/*
 * Lists anti-fake label functional entries from the server's t_functional table in a grid and lets
 * the user refresh, add, remove or configure them, or open help. OnInitialization registers
 * toolbar actions by key, and the same keys are mapped to handlers; OnCanUseAction enables Remove
 * and Config only when the grid has a focused row, and Remove only for a master admin as well.
 * OnRefresh runs on load and after a successful append or remove, rebinding the grid and
 * rebuilding the toolbar. Focus changes also rebuild the toolbar, so the enabled states follow the
 * selected row.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using Selvirio.Business;
using DevExpress.XtraGrid;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using System.Drawing;
using Selvirio.UI.Properties;
using Microsoft.Practices.Unity;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using ActionHandler = Selvirio.Common.ActionHandler;

#endregion

namespace Selvirio.UI
{
    /// <summary>
    /// 企业管理-标签管理Control
    /// </summary>
    public class AntiFakeLabelManagerControl : MdiChildControl
    {
        private System.ComponentModel.IContainer components;
        private GridControl gridControl1;
        private GridView gridView1;

        /// <summary>
        /// Read from the global store on every access; the explicit cast throws if the stored entry
        /// is not a Passport.
        /// </summary>
        protected Passport CurrPassport
        {
            get { return (Passport) Global.Instance["Passport"]; }
        }

        public AntiFakeLabelManagerControl()
        {
            InitializeComponent();
            // Data is first loaded from the Load event rather than the constructor, once the
            // control is being shown.
            Load += AntiFakeLabelManagerControl_Load;
        }

        private void AntiFakeLabelManagerControl_Load(object sender, EventArgs e)
        {
            // Null event args are passed, which is harmless because OnRefresh never reads its
            // arguments.
            OnRefresh(sender, null);
            // Subscribed after the first load so that each later focus change rebuilds the
            // toolbar, and OnCanUseAction re-checks Remove and Config against the new row.
            gridView1.FocusedRowChanged += GridView1_FocusedRowChanged;
        }

        private void GridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            FunctionalContainer.BuildCurrentUI();
        }

        #region Overrides

        /// <summary>
        /// 控制初始化事件,Application框架使用该方法注册功能权限点
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            // Action groups are cleared and refilled first, and then handlers are registered under
            // the same keys used here.
            OnInitializationActionGroups(CurrentFunctionalInfo.ActionGroups);
            OnInitializationActionHandle();

            #region

            //初始化表格
            gridView1.Columns.Clear();
            // FNumber shows the raw functional key, while FCaption is overwritten in OnRefresh
            // with the localized name for that key.
            gridView1.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn() { FieldName = "FNumber", Caption = "功能标识", Visible = true });
            gridView1.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn() { FieldName = "FCaption", Caption = "功能名称", Visible = true });
            GridViewHelper.SetOddEvenRowStyleByGlobal(gridView1);
            GridViewHelper.SetOrderColumnVisibleByGlobal(gridView1);

            #endregion
        }
        /// <summary>
        /// 注册工具栏以及菜单按钮
        /// </summary>

        private void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            // Clearing first keeps a repeated initialization from adding the buttons a second
            // time.
            actionGroups.Clear();
            AppendActionInfo(1, "Refresh", Global.GetLangAtClient("Global_Common_Refrush"), Resources.Img_B_013);
            AppendActionInfo(2, "Append", Global.GetLangAtClient("AntiFakeLabelManagerControl_Append"), Resources.Img_B_001);
            AppendActionInfo(2, "Remove", Global.GetLangAtClient("AntiFakeLabelManagerControl_Remove"), Resources.Img_B_003);
            AppendActionInfo(3, "Config", Global.GetLangAtClient("AntiFakeLabelManagerControl_Config"), Resources.Img_B_051);
            AppendActionInfo(99, "Help", Global.GetLangAtClient("Global_Func_Help"), Resources.Img_B_039);
        }

        /// <summary>
        /// 注册工具栏可使用状态事件
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // The base result is kept and only narrowed for Remove and Config; every other key
            // returns it unchanged.
            var uselt = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Remove":
                    var row = gridView1.GetFocusedRow() as DataRowView;
                    // Remove needs both a focused DataRowView and the IsMasterAdmin flag set on
                    // the passport.
                    uselt = uselt && row != null && CurrPassport.Properties.GetValue<bool>("IsMasterAdmin");
                    break;
                case "Config":
                    var drv = gridView1.GetFocusedRow() as DataRowView;
                    uselt = uselt && drv != null;
                    break;
            }
            return uselt;
        }

        #endregion

        #region ActionHandlers
        /// <summary>
        /// 注册工具栏控制
        /// </summary>

        protected void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            // Re-registering an existing key replaces its handler instead of adding a second
            // entry.
            if (ActionHandlers.ContainsKey(actionKey))
            {
                ActionHandlers[actionKey] = handler;
            }
            else
            {
                ActionHandlers.Add(actionKey, handler);
            }
        }

        private void OnInitializationActionHandle()
        {
            RegisterActionHandler("Refresh", OnRefresh);
            RegisterActionHandler("Append", OnAppend);
            RegisterActionHandler("Remove", OnRemove);
            RegisterActionHandler("Config", OnConfig);
            RegisterActionHandler("Help", (sender, e) => LtMessageBox.OnlineHelp("AntifakeApp_Index#AntifakeApp_Setting"));
        }
        /// <summary>
        /// 筛选防伪标签功能
        /// </summary>

        private void OnRefresh(object sender, ActionEventArgs e)
        {
            var db = SelvirioControl.GlobalObject.Container.Resolve<ISingleDbAccess>("ServerObj");

            // AND binds tighter than OR, so the type filter narrows only the AntiFake_% prefix
            // match. A number matching %_AntiFake is selected whatever its FFullTypeName is.
            // FNumber is selected a second time as FCaption so that the loop below has a column to
            // overwrite.
            const string sql =
                @"select FRowID, FNumber, FNumber as FCaption from t_functional where FNumber like @num1 OR FNumber LIKE @num2 and FFullTypeName like @type";
            IgnoreCaseHashtable ht = new IgnoreCaseHashtable();
            ht.Add("@num1", "%_AntiFake");
            ht.Add("@num2", "AntiFake_%");
            ht.Add("@type", "Selvirio.UI.AntiFakeDocumentControl, Selvirio.UI%");
            var dt = db.ExecuteTable(sql, ht);
            // Each row's FCaption is replaced by the client-language text looked up with its
            // FNumber as the key.
            foreach (DataRowView dr in dt.DefaultView)
            {
                dr["FCaption"] = Global.GetLangAtClient(dr.GetValue<string>("FNumber"));
                dr.EndEdit();
            }
            // Accepting changes marks the localized captions as original values, so the bound
            // table holds no pending edits.
            dt.AcceptChanges();
            gridControl1.DataSource = dt;
            // Column auto-width is turned off in InitializeComponent, so this call is what sizes
            // the columns to their content.
            gridView1.BestFitColumns();
            // The toolbar is rebuilt because the newly bound data may change the focused row.
            FunctionalContainer.BuildCurrentUI();
        }

        /// <summary>
        /// 创建防伪标签功能
        /// </summary>
        private void OnAppend(object sender, ActionEventArgs e)
        {
            var frm = new AntiFakeLabelCreateWizardForm() { FunctionalInfo = this.FunctionalInfo };
            // The grid is reloaded only when the wizard reports OK.
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            this.OnRefresh(sender, e);
        }
        /// <summary>
        /// 删除防伪标签功能
        /// </summary>

        private void OnRemove(object sender, ActionEventArgs e)
        {
            var drv = gridView1.GetFocusedRow() as DataRowView;
            if (drv == null)
            {
                LtMessageBox.MessageInfo("请选择删除功能点");
                return;
            }

            // The confirmation warns that deleting the entry also deletes the label data already
            // generated for it.
            if (!LtMessageBox.MessageQuestion("是否删除选中防伪标签功能？\r\n【警告】删除该功能点会连已生成的防伪标签数据一同删除！请谨慎操作。"))
                return;

            // The admin flag is checked again when the action runs, apart from the toolbar's
            // enabled state.
            if (!CurrPassport.Properties.GetValue<bool>("IsMasterAdmin"))
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_SerialLabelManager_CantDeleteLabel"));
                return;
            }

            string funkey = drv.GetValue<string>("FNumber");
            // The domain number serves as the group id for the query-setting cleanup. The query
            // setting is cleared first, and then the functional entry is removed from the channel
            // under this domain and the instance key.
            string groupid = CurrPassport.Properties.GetString("DomainNumber");


            //删除防伪查询设置
            Global.Instance.Container.Resolve<IAntiFakePortal>("ServerObj").ClearAntiFakeQuerySetting(groupid, funkey);
            //删除渠道
            Global.Instance.Container.Resolve<LabelCloud.Business.AppPlugs.IChannelManager>("ServerObj").RemoveFunctional(CurrPassport.Properties.GetString("DomainNumber"), AppInstanceInfo.GetString("FInstanceKey"), funkey);

            // This is reached only after both server calls return. The reload then drops the
            // removed entry from the grid.
            LtMessageBox.MessageInfo("删除成功");
            this.OnRefresh(sender, e);
        }
        /// <summary>
        /// 打开防伪标签设置页
        /// </summary> 

        private void OnConfig(object sender, ActionEventArgs e)
        {
            var drv = gridView1.GetFocusedRow() as DataRowView;
            if (drv == null)
            {
                LtMessageBox.MessageInfo("请选择删除功能点");
                return;
            }
            string funkey = drv.GetValue<string>("FNumber");
            // Both values are read from FNumber, so the settings form receives the same string as
            // its number and as its key.
            string number = drv.GetValue<string>("FNumber");
            var frm = new AntiFakeViewSettingForm(number, funkey) { FunctionalInfo = this.FunctionalInfo };
            // The dialog result is ignored and the grid is not reloaded after configuring.
            frm.ShowDialog();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills the control, with group panel, focused-cell highlight and column
        /// auto-width disabled; columns are added in OnInitialization.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.Location = new Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new Size(690, 550);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // AntiFakeLabelManagerControl
            // 
            this.Appearance.Font = new Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Name = "AntiFakeLabelManagerControl";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
