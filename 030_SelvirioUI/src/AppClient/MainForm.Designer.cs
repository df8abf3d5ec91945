namespace Selvirio.UI.AppClient
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barSystem;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraMdi;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraBars.BarStaticItem bsiLabelAccount;
        private DevExpress.XtraBars.BarStaticItem bsiLabelUser;
        private DevExpress.XtraBars.BarSubItem subMenuSystem;
        private DevExpress.XtraBars.BarButtonItem btnRole;
        private DevExpress.XtraBars.BarButtonItem btnUser;
        private DevExpress.XtraBars.BarButtonItem btnFunctionalTree;
        private DevExpress.XtraBars.BarButtonItem btnPermissionTemplate;
        private DevExpress.XtraBars.BarButtonItem btnIcons;
        private DevExpress.XtraBars.BarButtonItem btnChangeUser;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnExit;
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNodeCaption;
        private DevExpress.Utils.ImageCollection imageResource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colObject;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem btnUserOnline;
        private DevExpress.XtraBars.BarButtonItem btnImportXls;
        public DevExpress.XtraBars.BarButtonItem btnAccount;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.colNodeCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageResource = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barSystem = new DevExpress.XtraBars.Bar();
            this.btnFunctionalTree = new DevExpress.XtraBars.BarButtonItem();
            this.btnChangeUser = new DevExpress.XtraBars.BarButtonItem();
            this.btnAccount = new DevExpress.XtraBars.BarButtonItem();
            this.btnRole = new DevExpress.XtraBars.BarButtonItem();
            this.btnUser = new DevExpress.XtraBars.BarButtonItem();
            this.btnUserOnline = new DevExpress.XtraBars.BarButtonItem();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.subMenuSystem = new DevExpress.XtraBars.BarSubItem();
            this.btnPermissionTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnIcons = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportXls = new DevExpress.XtraBars.BarButtonItem();
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.bsiLabelAccount = new DevExpress.XtraBars.BarStaticItem();
            this.bsiLabelUser = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.xtraMdi = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageResource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraMdi)).BeginInit();
            this.SuspendLayout();
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(60, 97);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(75, 23);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel1});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.ID = new System.Guid("54da600d-292b-41b9-b655-3e48dae15902");
            this.dockPanel1.Location = new System.Drawing.Point(0, 52);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanel1.Size = new System.Drawing.Size(200, 376);
            this.dockPanel1.Text = "系统导航";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.treeList);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(194, 348);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // treeList
            // 
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colNodeCaption,
            this.colObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            "系统功能清单",
            null}, -1);
            this.treeList.AppendNode(new object[] {
            "条形码基础设置",
            null}, 0);
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageResource;
            this.treeList.Size = new System.Drawing.Size(194, 348);
            this.treeList.TabIndex = 1;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            // 
            // colNodeCaption
            // 
            this.colNodeCaption.Caption = "节点名称";
            this.colNodeCaption.FieldName = "FCaption";
            this.colNodeCaption.MinWidth = 71;
            this.colNodeCaption.Name = "colNodeCaption";
            this.colNodeCaption.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colNodeCaption.Visible = true;
            this.colNodeCaption.VisibleIndex = 0;
            // 
            // colObject
            // 
            this.colObject.Caption = "功能信息";
            this.colObject.FieldName = "FObject";
            this.colObject.Name = "colObject";
            // 
            // imageResource
            // 
            this.imageResource.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageResource.ImageStream")));
            // 
            // barManager
            // 
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barSystem,
            this.barMainMenu,
            this.bar3});
            this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("系统功能", new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0")),
            new DevExpress.XtraBars.BarManagerCategory("状态栏", new System.Guid("08c46e05-3175-4f7a-9d88-dbceabe98ddc"))});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barManager.Images = this.imageResource;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bsiLabelAccount,
            this.bsiLabelUser,
            this.subMenuSystem,
            this.btnAccount,
            this.btnRole,
            this.btnUser,
            this.btnChangeUser,
            this.btnPermissionTemplate,
            this.btnIcons,
            this.btnFunctionalTree,
            this.btnAbout,
            this.btnExit,
            this.barButtonItem1,
            this.barButtonItem2,
            this.barStaticItem1,
            this.barStaticItem2,
            this.btnUserOnline,
            this.btnImportXls});
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.MaxItemId = 22;
            this.barManager.StatusBar = this.bar3;
            // 
            // barSystem
            // 
            this.barSystem.BarName = "Tools";
            this.barSystem.DockCol = 0;
            this.barSystem.DockRow = 1;
            this.barSystem.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barSystem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFunctionalTree),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnChangeUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAccount, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRole),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUserOnline, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout)});
            this.barSystem.Text = "Tools";
            // 
            // btnFunctionalTree
            // 
            this.btnFunctionalTree.Caption = "功能清单固定(&F)…";
            this.btnFunctionalTree.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnFunctionalTree.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_FunctionalTree;
            this.btnFunctionalTree.Id = 8;
            this.btnFunctionalTree.Name = "btnFunctionalTree";
            toolTipTitleItem5.Text = "功能清单固定";
            superToolTip3.Items.Add(toolTipTitleItem5);
            this.btnFunctionalTree.SuperTip = superToolTip3;
            this.btnFunctionalTree.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnFunctionalTreeItemClick);
            // 
            // btnChangeUser
            // 
            this.btnChangeUser.Caption = "切换登录用户(&C)…";
            this.btnChangeUser.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnChangeUser.Description = "切换登录用户";
            this.btnChangeUser.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_ChangeUser;
            this.btnChangeUser.GlyphDisabled = global::Selvirio.UI.Properties.GraphicRes.MainForm_ChangeUser_Gray;
            this.btnChangeUser.Id = 11;
            this.btnChangeUser.Name = "btnChangeUser";
            toolTipTitleItem6.Text = "切换登录用户";
            superToolTip4.Items.Add(toolTipTitleItem6);
            this.btnChangeUser.SuperTip = superToolTip4;
            this.btnChangeUser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnChangeUserItemClick);
            // 
            // btnAccount
            // 
            this.btnAccount.Caption = "Erp帐套查看(&A)…";
            this.btnAccount.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnAccount.Description = "Erp帐套查看";
            this.btnAccount.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_ErpAccount;
            this.btnAccount.GlyphDisabled = global::Selvirio.UI.Properties.GraphicRes.MainForm_ErpAccount_Gray;
            this.btnAccount.Id = 4;
            this.btnAccount.Name = "btnAccount";
            toolTipTitleItem12.Text = "Erp帐套查看";
            superToolTip9.Items.Add(toolTipTitleItem12);
            this.btnAccount.SuperTip = superToolTip9;
            // 
            // btnRole
            // 
            this.btnRole.Caption = "用户角色管理(&R)…";
            this.btnRole.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnRole.Description = "用户角色管理";
            this.btnRole.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_Roles;
            this.btnRole.GlyphDisabled = global::Selvirio.UI.Properties.GraphicRes.MainForm_Roles_Gray;
            this.btnRole.Id = 5;
            this.btnRole.Name = "btnRole";
            toolTipTitleItem13.Text = "用户角色管理";
            superToolTip11.Items.Add(toolTipTitleItem13);
            this.btnRole.SuperTip = superToolTip11;
            // 
            // btnUser
            // 
            this.btnUser.Caption = "系统用户管理(&U)…";
            this.btnUser.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnUser.Description = "系统用户管理";
            this.btnUser.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_User;
            this.btnUser.GlyphDisabled = global::Selvirio.UI.Properties.GraphicRes.MainForm_User_Gray;
            this.btnUser.Id = 6;
            this.btnUser.Name = "btnUser";
            toolTipTitleItem14.Text = "系统用户管理";
            superToolTip12.Items.Add(toolTipTitleItem14);
            this.btnUser.SuperTip = superToolTip12;
            // 
            // btnUserOnline
            // 
            this.btnUserOnline.Caption = "在线用户(&L)";
            this.btnUserOnline.Glyph = global::Selvirio.UI.Properties.Resources.OnlineUser;
            this.btnUserOnline.GlyphDisabled = global::Selvirio.UI.Properties.GraphicRes.MainForm_UserOnline_Gray;
            this.btnUserOnline.Id = 18;
            this.btnUserOnline.Name = "btnUserOnline";
            toolTipTitleItem15.Text = "在线用户";
            superToolTip13.Items.Add(toolTipTitleItem15);
            this.btnUserOnline.SuperTip = superToolTip13;
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "关于系统(&O)…";
            this.btnAbout.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnAbout.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_About;
            this.btnAbout.Id = 12;
            this.btnAbout.Name = "btnAbout";
            toolTipTitleItem17.Text = "关于系统";
            superToolTip17.Items.Add(toolTipTitleItem17);
            this.btnAbout.SuperTip = superToolTip17;
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnAboutItemClick);
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.subMenuSystem)});
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            this.barMainMenu.Text = "Main menu";
            // 
            // subMenuSystem
            // 
            this.subMenuSystem.Caption = "系统功能";
            this.subMenuSystem.Id = 3;
            this.subMenuSystem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRole, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnChangeUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPermissionTemplate, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnIcons),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFunctionalTree),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportXls),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExit)});
            this.subMenuSystem.Name = "subMenuSystem";
            // 
            // btnPermissionTemplate
            // 
            this.btnPermissionTemplate.Caption = "权限模板管理(&T)…";
            this.btnPermissionTemplate.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnPermissionTemplate.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_PermissionTemplate;
            this.btnPermissionTemplate.Id = 9;
            this.btnPermissionTemplate.Name = "btnPermissionTemplate";
            // 
            // btnIcons
            // 
            this.btnIcons.Caption = "图标资源管理(&I)…";
            this.btnIcons.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnIcons.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_Icons;
            this.btnIcons.Id = 10;
            this.btnIcons.Name = "btnIcons";
            // 
            // btnImportXls
            // 
            this.btnImportXls.Caption = "条形码导入";
            this.btnImportXls.Glyph = global::Selvirio.UI.Properties.Resources.ImportXls;
            this.btnImportXls.Id = 21;
            this.btnImportXls.Name = "btnImportXls";
            // 
            // btnExit
            // 
            this.btnExit.Caption = "退出系统(&X)";
            this.btnExit.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnExit.Glyph = global::Selvirio.UI.Properties.GraphicRes.MainForm_Exit;
            this.btnExit.Id = 13;
            this.btnExit.Name = "btnExit";
            this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExit_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiLabelAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiLabelUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem2)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // bsiLabelAccount
            // 
            this.bsiLabelAccount.Caption = "AccountText";
            this.bsiLabelAccount.CategoryGuid = new System.Guid("08c46e05-3175-4f7a-9d88-dbceabe98ddc");
            this.bsiLabelAccount.Id = 0;
            this.bsiLabelAccount.Name = "bsiLabelAccount";
            this.bsiLabelAccount.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bsiLabelUser
            // 
            this.bsiLabelUser.Caption = "UserText";
            this.bsiLabelUser.CategoryGuid = new System.Guid("08c46e05-3175-4f7a-9d88-dbceabe98ddc");
            this.bsiLabelUser.Id = 2;
            this.bsiLabelUser.Name = "bsiLabelUser";
            this.bsiLabelUser.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "开发商:示例软件有限公司";
            this.barStaticItem1.Id = 16;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "电话:400-000-0000";
            this.barStaticItem2.Id = 17;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(729, 52);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 428);
            this.barDockControlBottom.Size = new System.Drawing.Size(729, 29);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 52);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 376);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(729, 52);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 376);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "软件开发商:示例软件有限公司";
            this.barButtonItem1.Id = 14;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "支持电话:400-000-0000";
            this.barButtonItem2.Id = 15;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // xtraMdi
            // 
            this.xtraMdi.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraMdi.MdiParent = this;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(200, 52);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(6, 376);
            this.splitterControl1.TabIndex = 7;
            this.splitterControl1.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 457);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.standaloneBarDockControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Controls.SetChildIndex(this.barDockControlTop, 0);
            this.Controls.SetChildIndex(this.barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.barDockControlRight, 0);
            this.Controls.SetChildIndex(this.barDockControlLeft, 0);
            this.Controls.SetChildIndex(this.standaloneBarDockControl1, 0);
            this.Controls.SetChildIndex(this.dockPanel1, 0);
            this.Controls.SetChildIndex(this.splitterControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageResource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraMdi)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
