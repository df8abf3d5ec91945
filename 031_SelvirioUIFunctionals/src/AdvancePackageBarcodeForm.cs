/*
 * Shows package label rows in a detail grid bound to the packageEntry source, and adds a
 * package-condition action on top of PackageViewForm. The constructor passes the designer-built
 * source to PackageEntry, and OnInitialization passes viewPackageDetail to PackageDetailView, so
 * the base class can link the rows and fit the columns.
 */
namespace Selvirio.UI.Functionals
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevExpress.XtraTab;
    using DevExpress.XtraTreeList;
    using Furious.Data;
    using Selvirio.K3ErpBusiness;
    using Selvirio.Business;
    #endregion
    /// <summary>
    /// 高级条码箱标签列表
    /// </summary>
    public partial class AdvancePackageBarcodeForm : PackageViewForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AdvancePackageBarcodeForm()
        {
            InitializeComponent();
            // PackageViewForm.OnInitializationDataSources adds PackageEntry to StoreSource and
            // reads its FParentID column, so PackageEntry must point at the source that
            // InitializeComponent builds.
            this.PackageEntry = dsPackageEntry;
        }

        /// <summary>
        /// 初始化功能菜单
        /// </summary>
        /// <param name="actionGroups">菜单组</param>        
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // Inserted at index 4 of the list the base has built; PackageViewForm itself puts its
            // detail group at index 2.
            actionGroups.Insert(4, new ActionInfoGroup()
            {
                new ActionInfo()
                {
                    Key = "PackageCondition",
                    Caption = Properties.Resources.AdvancePackageBarcodeForm_PackageCondition,
                    Glyph = Properties.Resources.Simg_Lock,
                    DisplayCaptionInBar = true,
                    Shortcut = Shortcut.None
                }
            });
           
        }

        /// <summary>
        /// 动作启用事件
        /// </summary>
        /// <param name="actionInfo">动作信息</param>
        /// <returns>true:启用动作，false:禁用动作</returns>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // The base check still applies, so this action is also disabled while PackageViewForm
            // shows only the detail tab.
            if (actionInfo.Key.Equals("PackageCondition"))
                return HasPermission("CanAddCondition") && !EditMode && base.OnCanUseAction(actionInfo);
            return base.OnCanUseAction(actionInfo);
        }

        /// <summary>
        /// 初始化动作处理器
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();

            ActionHandlers.Add("PackageCondition", new ActionHandler(PackageCondition));
        }

        /// <summary>
        ///  设置包装控制条件
        ///  例如：多个包装标签的物料内码和计量单位必须一致或默认包装控制
        /// </summary>
        private void PackageCondition(object sender, ActionEventArgs e)
        {
            var frm = new AdvancePackageConditionForm();
            frm.CurrentFunctional = this.CurrentFunctionalInfo;
            frm.SettingDataSource = MasterSource;            
            // The dialog edits conditions on MasterSource and receives the current functional
            // info; its result is not read here.
            frm.ShowDialog();
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // Must be set before any search runs, or searchPanel_OnSearched in PackageViewForm
            // throws.
            PackageDetailView = this.viewPackageDetail;
        }
    }
}
