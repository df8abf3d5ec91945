/*
 * Adds a package detail tab to a DynamicBarcodeForm. A child SmartSource, PackageEntry, is joined
 * to StoreSource where FParentID equals FRowID. A toggle action swaps the grid and card tabs for
 * the detail tab. Subclasses must set PackageEntry before the data sources are initialized and
 * PackageDetailView before the first search. While the detail tab is shown, OnlyShowPackageDetail
 * disables every action except the toggle.
 */
namespace Selvirio.UI.Functionals
{
    #region Using
    using System;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using Furious.Data;
    using Selvirio.K3ErpBusiness;
    using Selvirio.Business;
    #endregion
    
    /// <summary>
    /// 送货标签视图窗体
    /// </summary>
    public partial class PackageViewForm : DynamicBarcodeForm
    {
        #region Key
        /// <summary>
        /// 查看明细动作口令
        /// </summary>
        private const string DetailActionKey = "PackageDetail";
        /// <summary>
        /// 查看明细动作显示名称
        /// </summary>
        private readonly string DetailActionCaption = Properties.Resources.PackageViewForm_PackageDetail;
        /// <summary>
        /// 只显示明细动作是否启用
        /// </summary>
        private bool OnlyShowPackageDetail = false;
        #endregion

        #region Property
        /// <summary>
        /// 包装标签详细视图
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView PackageDetailView { get; set; }
        /// <summary>
        /// 送货标签详细数据
        /// </summary>
        protected SmartSource PackageEntry { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public PackageViewForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Implement DynamicBarcodeForm
        /// <summary>
        /// 子类实现初始化
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The window title comes from the functional's caption and replaces the designer text.
            this.Text = CurrentFunctionalInfo.Caption;
        }
        
        /// <summary>
        /// 初始化数据链接
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            // 绑定数据源连接
            StoreSource.Childs.Add(PackageEntry);
            PackageEntry.ParentSource = StoreSource;
            PackageEntry.DbAccess = StoreSource.DbAccess;
            // Child rows belong to the current store row where PackageEntry.FParentID equals
            // StoreSource.FRowID, so both sources need these columns. The child also uses the
            // parent's DbAccess.
            PackageEntry.Relation.CurrentColumns.Add(PackageEntry.Columns["FParentID"]);
            PackageEntry.Relation.ParentColumns.Add(StoreSource.Columns["FRowID"]);
            // 查询之后，调整列宽
            searchPanel.OnSearched += searchPanel_OnSearched;
        }


        /// <summary>
        /// 查询之后，调整列宽
        /// </summary>
        void searchPanel_OnSearched(object sender, EventArgs e)
        {
            // A subclass that never sets PackageDetailView fails here on its first search instead
            // of silently skipping the resize.
            if (PackageDetailView == null)
                throw new NullReferenceException("PackageDetailView");
            PackageDetailView.BestFitColumns();
        }

        /// <summary>
        /// 初始化动作组
        /// </summary>
        /// <param name="actionGroups">动作组</param>
        protected override void OnInitializationActionGroups(System.Collections.Generic.List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);

            // Goes in at index 2 of the base list, which must already hold at least two groups or
            // Insert throws.
            actionGroups.Insert(2, new ActionInfoGroup()
            {
                new ActionInfo()
                {
                    Key = DetailActionKey,
                    Caption = DetailActionCaption,
                    Glyph = Properties.Resources.DocumentBase_Grid,
                    DisplayCaptionInBar = true,
                    Shortcut = Shortcut.None
                }
            });
        }

        /// <summary>
        /// 初始化动作处理器
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler(DetailActionKey, PackageDetailActionHandler);
        }
        #endregion

        #region EditMode
        /// <summary>
        /// 编辑模式改变事件
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Editing hides and disables the detail tab. Leaving edit mode shows it again,
            // whatever the toggle state.
            tabpageDetail.PageVisible = tabpageDetail.PageEnabled = !EditMode;
        }
        #endregion

        #region ActionEvent
        /// <summary>
        /// 动作启用事件
        /// </summary>
        /// <param name="actionInfo">动作信息</param>
        /// <returns>true:启用动作，false:禁用动作</returns>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // Any other action is refused while only the detail tab is shown, so the user must
            // return first. Otherwise the base decides.
            if(!actionInfo.Key.Equals(DetailActionKey))
            {
                if (OnlyShowPackageDetail && !actionInfo.Key.Equals(DetailActionKey))
                    return false;
                return base.OnCanUseAction(actionInfo);
            }                

            // The toggle stays enabled in detail mode so the user can get back.
            if (OnlyShowPackageDetail)
                return true;
            if (EditMode)
                return false;
            var canuse = false;
            // Detail needs no more than one selected store row. With 3 rows selected, canuse stays
            // false and the action is disabled.
            if (StoreQueryView.SelectedRowsCount <= 1)
                canuse = true;
            return canuse && base.OnCanUseAction(actionInfo);
        }
        /// <summary>
        /// 明细动作处理事件
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="actionArgs">参数</param>
        private void PackageDetailActionHandler(object sender, ActionEventArgs actionArgs)
        {
            // 改变动作显示命令
            bool show = actionArgs.ActionInfo.Caption == DetailActionCaption;
            // The caption doubles as the toggle state. On the first click it equals
            // DetailActionCaption, so show is true and the caption switches to the return text.
            // The next click finds the other caption, so show is false and the detail caption
            // comes back.
            actionArgs.ActionInfo.Caption = show ? Properties.Resources.PackageViewForm_ReturnPackage : DetailActionCaption;
            // 改变显示
            tabpageDetail.PageEnabled = tabpageDetail.PageVisible = show;
            // The grid and card tabs are the inverse of the detail tab, so the two views never
            // show together. The flag set below then makes OnCanUseAction block every other
            // action.
            tabPageGrid.PageEnabled = tabPageGrid.PageVisible = !show;
            tabPageCard.PageEnabled = tabPageCard.PageVisible = !show;
            // 明细动作是否启用
            OnlyShowPackageDetail = show;
            // 刷新当前功能窗体
            FunctionalContainer.BuildCurrentUI();
        }
        #endregion
    }
}
