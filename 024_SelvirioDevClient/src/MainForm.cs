/*
 * Builds the main window's left navigation bar from the main menu and links each menu button to a
 * FunctionalInfo descriptor, so that choosing it opens a view in the tabbed MDI area. On load,
 * OnLoad sets the title from Global.Instance, CreateNavBar copies every top-level submenu into a
 * nav group, and InitFunctionalInfos puts a FunctionalInfo in each linked button's Tag and
 * subscribes its click. A nav item click replays the matching button's click, so both the menu and
 * the nav bar end in BarButtonItemClick. That handler passes the descriptor to CreateFunctional,
 * then Register and Active.
 */
namespace Selvirio.DevClient {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using Selvirio.UI;
    using Furious.Common;
    using Selvirio.Business;
    using DevExpress.Utils;
    using DevExpress.XtraNavBar;
    using System.Text.RegularExpressions;
    using Selvirio.DevClient.Properties;

    public class MainForm : XtraMainForm {
        /// <summary>
        /// Owns the components built with it in InitializeComponent (barManager, dockManager,
        /// xtraTabbedMdiManager and the tooltip controller), so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        public MainForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the current BarManager.
        /// </summary>
        /// <value>The current bar manager.</value>
        protected override BarManager CurrentBarManager {
            // Hands the designer-built barManager to the base form, which declares this property.
            get { return barManager; }
        }

        /// <summary>
        /// Gets the current mdi manager.
        /// </summary>
        /// <value>The current mdi manager.</value>
        protected override DevExpress.XtraTabbedMdi.XtraTabbedMdiManager CurrentMdiManager {
            // Hands the designer-built tabbed MDI manager to the base form, which declares this
            // property.
            get { return xtraTabbedMdiManager; }
        }

        private static string GetCaptionFromMenuItem(string sourceCaption) {
            // Deletes everything from the first "(" that has a later ")" to the end of the string.
            // For example, "系统用户管理(&U)…" becomes "系统用户管理". A caption with no parentheses, such as
            // "物理元数据", is returned unchanged. "()" has no character between the parentheses for .+
            // to match, so it stays.
            return Regex.Replace(sourceCaption, @"\(.+\).*", string.Empty);
        }

        private void CreateNavBar() {
            // Only links whose item is a BarSubItem become groups, so a plain button placed
            // directly on the main menu gets no nav entry.
            foreach (BarItemLink barLinkContainerItem in barMainMenu.ItemLinks) {
                if (barLinkContainerItem.Item is BarSubItem) {
                    NavBarGroup navBarGroup = this.navBar.Groups.Add();
                    navBarGroup.LargeImage = barLinkContainerItem.LargeGlyph;
                    navBarGroup.SmallImage = barLinkContainerItem.Glyph;
                    navBarGroup.Caption = barLinkContainerItem.Caption;

                    // Each link inside the submenu becomes one nav item, in menu order, with its
                    // caption stripped of the accelerator and ellipsis.
                    foreach (BarItemLink barItemLink in ((BarSubItem)barLinkContainerItem.Item).ItemLinks) {
                        var navBarItem = this.navBar.Items.Add();
                        navBarItem.Caption = GetCaptionFromMenuItem(barItemLink.Caption);
                        navBarItem.SmallImage = barItemLink.Glyph;
                        // Keeps the originating bar item so NavBarItemClick can fire that same
                        // item instead of holding its own action.
                        navBarItem.Tag = barItemLink.Item;
                        navBarItem.LinkClicked += NavBarItemClick;
                        navBarGroup.ItemLinks.Add(navBarItem);
                    }
                    //展开
                    navBarGroup.Expanded = true;
                    //增加到导航
                    this.navBar.Groups.Add(navBarGroup);
                }
            }
        }

        /// <summary>
        /// Casts the stored item to BarButtonItem and calls PerformClick, which raises its
        /// ItemClick. The nav bar therefore reaches BarButtonItemClick only for buttons that
        /// InitFunctionalInfos has linked.
        /// </summary>
        private static void NavBarItemClick(object sender, NavBarLinkEventArgs e) {
            ((BarButtonItem)e.Link.Item.Tag).PerformClick();
        }

        /// <summary>
        /// Stores the descriptor in the button's Tag, where BarButtonItemClick reads it, and
        /// subscribes that handler. Each call adds another subscription, so linking the same button
        /// twice would run the handler twice per click.
        /// </summary>
        private void LinkButtonItemClick(FunctionalInfo info, BarButtonItem item) {
            item.Tag = info;
            item.ItemClick += BarButtonItemClick;
        }

        private void BarButtonItemClick(object sender, ItemClickEventArgs e) {
            // Saves the current cursor so the finally block can restore it even if creating or
            // registering the view throws.
            Cursor current = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                // Buttons without a FunctionalInfo in Tag fall through, leaving only the cursor
                // change and restore.
                if (e.Item.Tag != null && e.Item.Tag is FunctionalInfo) {
                    var info = (FunctionalInfo)e.Item.Tag;
                    // The created control is registered first, then activated by the descriptor's
                    // Id, which is the Guid assigned in InitFunctionalInfos.
                    var control = CreateFunctional(info);
                    Register(control);
                    Active(info.Id);
                }
            } finally {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Builds one descriptor per linked button. The Key string selects the view, the caption is
        /// the menu caption with "(&amp;X)…" removed, and the glyph is the button's own image.
        /// Every load assigns fresh Guid values, so an Id is not stable across runs.
        /// </summary>
        private void InitFunctionalInfos() {
            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_Icons",
                Caption = GetCaptionFromMenuItem(btnIcons.Caption),
                Glyph = btnIcons.Glyph,
            }, btnIcons);
            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_Accounts",
                Caption = GetCaptionFromMenuItem(btnAccount.Caption),
                Glyph = btnAccount.Glyph,
            }, btnAccount);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_Roles",
                Caption = GetCaptionFromMenuItem(btnRole.Caption),
                Glyph = btnRole.Glyph,
            }, btnRole);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_Users",
                Caption = GetCaptionFromMenuItem(btnUser.Caption),
                Glyph = btnUser.Glyph,
            }, btnUser);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_Metadata",
                Caption = GetCaptionFromMenuItem(btnMdSource.Caption),
                Glyph = btnMdSource.Glyph,
            }, btnMdSource);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_FuncTree",
                Caption = GetCaptionFromMenuItem(btnFunctionalTree.Caption),
                Glyph = btnFunctionalTree.Glyph,
            }, btnFunctionalTree);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_SchemaTemplate",
                Caption = GetCaptionFromMenuItem(btnPermissionTemplate.Caption),
                Glyph = btnPermissionTemplate.Glyph,
            }, btnPermissionTemplate);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_SqlScript",
                Caption = GetCaptionFromMenuItem(btnSqlScript.Caption),
                Glyph = btnSqlScript.Glyph,
            }, btnSqlScript);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_MetadataLogical",
                Caption = GetCaptionFromMenuItem(btnMdLogical.Caption),
                Glyph = btnMdLogical.Glyph,
            }, btnMdLogical);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_MetadataSmartSource",
                Caption = GetCaptionFromMenuItem(btnMdSmartSource.Caption),
                Glyph = btnMdSmartSource.Glyph,
            }, btnMdSmartSource);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_DbInfo",
                Caption = GetCaptionFromMenuItem(btnMdTableInfo.Caption),
                Glyph = btnMdTableInfo.Glyph,
            }, btnMdTableInfo);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_CodeRule",
                Caption = GetCaptionFromMenuItem(btnCodeRule.Caption),
                Glyph = btnCodeRule.Glyph,
            }, btnCodeRule);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_ReportTemplate",
                Caption = GetCaptionFromMenuItem(btnReportTemplate.Caption),
                Glyph = btnReportTemplate.Glyph,

            }, btnReportTemplate);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_SqlScriptClient",
                Caption = GetCaptionFromMenuItem(btnSqlClient.Caption),
                Glyph = btnSqlClient.Glyph,

            }, btnSqlClient);

            LinkButtonItemClick(new FunctionalInfo {
                Id = Guid.NewGuid(),
                Key = "Func_PrintSetting",
                Caption = GetCaptionFromMenuItem(btnPrintSetting.Caption),
                Glyph = btnPrintSetting.Glyph,

            }, btnPrintSetting);
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(EventArgs e) {
            // The base OnLoad runs before the nav bar and links are built.
            base.OnLoad(e);
            // Replaces the designer caption "MainForm" with the value stored under
            // "ApplicationTitle", cast directly to string.
            this.Text = (string)Global.Instance["ApplicationTitle"];
            // Reads the menu structure that InitializeComponent built. The Tag values it sets on
            // nav items are independent of the button Tags that InitFunctionalInfos sets next.
            CreateNavBar();
            InitFunctionalInfos();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only a managed dispose releases the container and its components. The base class
            // still runs on both paths.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.subMenuSystem = new DevExpress.XtraBars.BarSubItem();
            this.btnIcons = new DevExpress.XtraBars.BarButtonItem();
            this.btnFunctionalTree = new DevExpress.XtraBars.BarButtonItem();
            this.btnPermissionTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnCodeRule = new DevExpress.XtraBars.BarButtonItem();
            this.btnReportTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintSetting = new DevExpress.XtraBars.BarButtonItem();
            this.subMenuAccount = new DevExpress.XtraBars.BarSubItem();
            this.btnAccount = new DevExpress.XtraBars.BarButtonItem();
            this.btnRole = new DevExpress.XtraBars.BarButtonItem();
            this.btnUser = new DevExpress.XtraBars.BarButtonItem();
            this.btnPerssionList = new DevExpress.XtraBars.BarButtonItem();
            this.subMenuMetadata = new DevExpress.XtraBars.BarSubItem();
            this.btnMdSource = new DevExpress.XtraBars.BarButtonItem();
            this.btnMdLogical = new DevExpress.XtraBars.BarButtonItem();
            this.btnMdSmartSource = new DevExpress.XtraBars.BarButtonItem();
            this.btnMdTableInfo = new DevExpress.XtraBars.BarButtonItem();
            this.btnSqlClient = new DevExpress.XtraBars.BarButtonItem();
            this.btnSqlScript = new DevExpress.XtraBars.BarButtonItem();
            this.barTool = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpNav = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.navBar = new DevExpress.XtraNavBar.NavBarControl();
            this.xtraTabbedMdiManager = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.dpNav.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMainMenu,
            this.barTool});
            this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("系统设置", new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0")),
            new DevExpress.XtraBars.BarManagerCategory("帐套管理", new System.Guid("e2b47511-a2cb-47c3-9c85-ba601eaa626a"))});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.subMenuSystem,
            this.btnAccount,
            this.btnRole,
            this.btnUser,
            this.btnIcons,
            this.btnFunctionalTree,
            this.btnPermissionTemplate,
            this.btnPerssionList,
            this.subMenuAccount,
            this.subMenuMetadata,
            this.btnMdSource,
            this.btnMdLogical,
            this.btnPrintSetting,
            this.btnMdSmartSource,
            this.btnMdTableInfo,
            this.btnSqlClient,
            this.btnSqlScript,
            this.btnCodeRule,
            this.btnReportTemplate});
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.MaxItemId = 32;
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.subMenuSystem),
            new DevExpress.XtraBars.LinkPersistInfo(this.subMenuAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.subMenuMetadata)});
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            this.barMainMenu.Text = "Main menu";
            // 
            // subMenuSystem
            // 
            this.subMenuSystem.Caption = "系统设置";
            this.subMenuSystem.Glyph = GraphicRes.MainForm_NavGroup_Small;
            this.subMenuSystem.Id = 3;
            this.subMenuSystem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnIcons),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFunctionalTree),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnPermissionTemplate, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCodeRule),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReportTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintSetting)});
            this.subMenuSystem.Name = "subMenuSystem";
            // 
            // btnIcons
            // 
            this.btnIcons.Caption = "图标资源管理(&I)…";
            this.btnIcons.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnIcons.Glyph = GraphicRes.MainForm_Icons;
            this.btnIcons.Id = 10;
            this.btnIcons.Name = "btnIcons";
            // 
            // btnFunctionalTree
            // 
            this.btnFunctionalTree.Caption = "功能清单管理(&F)…";
            this.btnFunctionalTree.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnFunctionalTree.Glyph = GraphicRes.MainForm_FunctionalTree;
            this.btnFunctionalTree.Id = 8;
            this.btnFunctionalTree.Name = "btnFunctionalTree";
            // 
            // btnPermissionTemplate
            // 
            this.btnPermissionTemplate.Caption = "权限模板管理(&T)…";
            this.btnPermissionTemplate.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnPermissionTemplate.Glyph = GraphicRes.MainForm_PermissionTemplate;
            this.btnPermissionTemplate.Id = 9;
            this.btnPermissionTemplate.Name = "btnPermissionTemplate";
            // 
            // btnCodeRule
            // 
            this.btnCodeRule.Caption = "编码规则设置(&C)";
            this.btnCodeRule.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnCodeRule.Glyph = GraphicRes.Common_Plugin;
            this.btnCodeRule.Id = 20;
            this.btnCodeRule.Name = "btnCodeRule";
            // 
            // btnReportTemplate
            // 
            this.btnReportTemplate.Caption = "公共报表模板(&R)";
            this.btnReportTemplate.CategoryGuid = new System.Guid("6155b944-5ad6-4d79-b32b-5b57372654a0");
            this.btnReportTemplate.Glyph = GraphicRes.Simg_Report;
            this.btnReportTemplate.Id = 21;
            this.btnReportTemplate.Name = "btnReportTemplate";
            // 
            // btnPrintSetting
            // 
            this.btnPrintSetting.Caption = "远程打印设置";
            this.btnPrintSetting.Glyph = GraphicRes.world_link;
            this.btnPrintSetting.Id = 31;
            this.btnPrintSetting.Name = "btnPrintSetting";
            // 
            // subMenuAccount
            // 
            this.subMenuAccount.Caption = "帐套设置";
            this.subMenuAccount.Glyph = GraphicRes.MainForm_NavGroup_Small;
            this.subMenuAccount.Id = 14;
            this.subMenuAccount.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRole),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPerssionList)});
            this.subMenuAccount.Name = "subMenuAccount";
            // 
            // btnAccount
            // 
            this.btnAccount.Caption = "帐套连接设置(&A)…";
            this.btnAccount.CategoryGuid = new System.Guid("e2b47511-a2cb-47c3-9c85-ba601eaa626a");
            this.btnAccount.Glyph = GraphicRes.MainForm_ErpAccount;
            this.btnAccount.Id = 4;
            this.btnAccount.Name = "btnAccount";

            // 
            // btnRole
            // 
            this.btnRole.Caption = "用户角色及权限(&R)…";
            this.btnRole.CategoryGuid = new System.Guid("e2b47511-a2cb-47c3-9c85-ba601eaa626a");
            this.btnRole.Glyph = GraphicRes.MainForm_Roles;
            this.btnRole.Id = 5;
            this.btnRole.Name = "btnRole";
            // 
            // btnUser
            // 
            this.btnUser.Caption = "系统用户管理(&U)…";
            this.btnUser.CategoryGuid = new System.Guid("e2b47511-a2cb-47c3-9c85-ba601eaa626a");
            this.btnUser.Glyph = GraphicRes.MainForm_User;
            this.btnUser.Id = 6;
            this.btnUser.Name = "btnUser";
            // 
            // btnPerssionList
            // 
            this.btnPerssionList.Caption = "权限清单查阅(&P)…";
            this.btnPerssionList.CategoryGuid = new System.Guid("e2b47511-a2cb-47c3-9c85-ba601eaa626a");
            this.btnPerssionList.Glyph = GraphicRes.MainForm_PermissionView;
            this.btnPerssionList.Id = 7;
            this.btnPerssionList.Name = "btnPerssionList";
            // 
            // subMenuMetadata
            // 
            this.subMenuMetadata.Caption = "元数据";
            this.subMenuMetadata.Id = 16;
            this.subMenuMetadata.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMdSource),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMdLogical),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMdSmartSource),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMdTableInfo, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSqlClient),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSqlScript)});
            this.subMenuMetadata.Name = "subMenuMetadata";
            // 
            // btnMdSource
            // 
            this.btnMdSource.Caption = "物理元数据";
            this.btnMdSource.Glyph = GraphicRes.Metadata_Source;
            this.btnMdSource.Id = 17;
            this.btnMdSource.Name = "btnMdSource";
            // 
            // btnMdLogical
            // 
            this.btnMdLogical.Caption = "逻辑元数据";
            this.btnMdLogical.Glyph = GraphicRes.Metadata_Logical;
            this.btnMdLogical.Id = 18;
            this.btnMdLogical.Name = "btnMdLogical";
            // 
            // btnMdSmartSource
            // 
            this.btnMdSmartSource.Caption = "Smart Source 设置";
            this.btnMdSmartSource.Glyph = GraphicRes.Metadata_SmartSource;
            this.btnMdSmartSource.Id = 28;
            this.btnMdSmartSource.Name = "btnMdSmartSource";
            // 
            // btnMdTableInfo
            // 
            this.btnMdTableInfo.Caption = "数据库管理";
            this.btnMdTableInfo.Glyph = GraphicRes.MainForm_TableInfos;
            this.btnMdTableInfo.Id = 29;
            this.btnMdTableInfo.Name = "btnMdTableInfo";
            // 
            // btnSqlClient
            // 
            this.btnSqlClient.Caption = "数据库客户端";
            this.btnSqlClient.Glyph = Properties.Resources.Common_SqlClient;
            this.btnSqlClient.Id = 30;
            this.btnSqlClient.Name = "btnSqlClient";
            // 
            // btnSqlScript
            // 
            this.btnSqlScript.Caption = "数据库访问脚本";
            this.btnSqlScript.Glyph = GraphicRes.Metadata_Script;
            this.btnSqlScript.Id = 19;
            this.btnSqlScript.Name = "btnSqlScript";

            // 
            // barTool
            // 
            this.barTool.BarName = "Toolbar";
            this.barTool.DockCol = 0;
            this.barTool.DockRow = 1;
            this.barTool.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTool.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFunctionalTree),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnIcons),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPermissionTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAccount, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRole),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPerssionList)});
            this.barTool.Text = "Toolbar";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1008, 54);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 730);
            this.barDockControlBottom.Size = new System.Drawing.Size(1008, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 54);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 676);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1008, 54);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 676);
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpNav});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dpNav
            // 
            this.dpNav.Controls.Add(this.dockPanel1_Container);
            this.dpNav.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpNav.ID = new System.Guid("d7f4165b-389d-46dc-b737-11e8b74807df");
            this.dpNav.Location = new System.Drawing.Point(0, 54);
            this.dpNav.Name = "dpNav";
            this.dpNav.OriginalSize = new System.Drawing.Size(200, 200);
            this.dpNav.Size = new System.Drawing.Size(200, 676);
            this.dpNav.Text = "功能导航栏";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.dockPanel1_Container.Controls.Add(this.navBar);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(194, 648);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // navBar
            // 
            this.navBar.ActiveGroup = null;
            this.navBar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.navBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBar.Location = new System.Drawing.Point(0, 0);
            this.navBar.Name = "navBar";
            this.navBar.OptionsNavPane.ExpandedWidth = 194;
            this.navBar.Size = new System.Drawing.Size(194, 648);
            this.navBar.TabIndex = 0;
            this.navBar.Text = "navBarControl1";
            // 
            // xtraTabbedMdiManager
            // 
            this.xtraTabbedMdiManager.MdiParent = this;
            this.xtraTabbedMdiManager.ToolTipController = this.defaultToolTipController.DefaultController;
            // 
            // defaultToolTipController
            // 
            this.defaultToolTipController.DefaultController.Appearance.Options.UseTextOptions = true;
            this.defaultToolTipController.DefaultController.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.defaultToolTipController.DefaultController.Rounded = true;
            this.defaultToolTipController.DefaultController.ShowBeak = true;
            // 
            // splitterControl1
            // 
            this.splitterControl1.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.splitterControl1.Location = new System.Drawing.Point(200, 54);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(6, 676);
            this.splitterControl1.TabIndex = 6;
            this.splitterControl1.TabStop = false;
            // 
            // MainForm
            // 
            this.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.Default;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 730);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.dpNav);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.Controls.SetChildIndex(this.barDockControlTop, 0);
            this.Controls.SetChildIndex(this.barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.barDockControlRight, 0);
            this.Controls.SetChildIndex(this.barDockControlLeft, 0);
            this.Controls.SetChildIndex(this.dpNav, 0);
            this.Controls.SetChildIndex(this.splitterControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.dpNav.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarDockControl barDockControlLeft;

        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        private DevExpress.XtraBars.BarDockControl barDockControlBottom;

        private DevExpress.XtraBars.BarDockControl barDockControlTop;

        /// <summary>
        /// The main menu and toolbar bars belong to this manager, and the base form reaches it
        /// through CurrentBarManager.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager;

        /// <summary>
        /// The main menu whose submenus CreateNavBar turns into navigation groups.
        /// </summary>
        private DevExpress.XtraBars.Bar barMainMenu;

        private DevExpress.XtraBars.BarSubItem subMenuSystem;

        private DevExpress.XtraBars.BarButtonItem btnAccount;
        private DevExpress.XtraBars.BarButtonItem btnRole;
        private DevExpress.XtraBars.BarButtonItem btnUser;
        private DevExpress.XtraBars.BarButtonItem btnPerssionList;


        private DevExpress.XtraBars.BarButtonItem btnFunctionalTree;
        private DevExpress.XtraBars.BarButtonItem btnPermissionTemplate;

        private DevExpress.XtraBars.BarButtonItem btnIcons;

        private DevExpress.XtraBars.BarSubItem subMenuAccount;

        /// <summary>
        /// MDI parent for the views that BarButtonItemClick opens. It uses the shared rounded,
        /// word-wrapping tooltip controller.
        /// </summary>
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager;

        private DevExpress.XtraBars.Bar barTool;

        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dpNav;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        /// <summary>
        /// Empty at design time. Its groups and items are created at load by CreateNavBar.
        /// </summary>
        private NavBarControl navBar;

        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DefaultToolTipController defaultToolTipController;

        private BarSubItem subMenuMetadata;
        private BarButtonItem btnMdSource;
        private BarButtonItem btnMdLogical;
        private BarButtonItem btnSqlScript;
        private BarButtonItem btnCodeRule;
        private BarButtonItem btnReportTemplate;
        private BarButtonItem btnMdSmartSource;
        private BarButtonItem btnMdTableInfo;
        private BarButtonItem btnSqlClient;
        private BarButtonItem btnPrintSetting;
    }
}
