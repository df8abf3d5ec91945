/*
 * MainForm is the tabbed MDI shell shown after sign-in. OnLoad reads the signed-in user's auth
 * info from the Passport in GlobalObject and writes it into the title and status bar. It then
 * builds the navigation tree and main menu recursively from the user's functional groups fetched
 * from the service. Next it tags the fixed toolbar buttons with FunctionalInfo objects that carry
 * a permission key, and disables each toolbar button whose key matches no functional the user
 * received. Clicks on tree nodes, menu items and buttons resolve or create an IFunctional, then
 * pass it to the base class's Register and Active.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using Furious;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;
using DevExpress.XtraTreeList.Nodes;
using System.Text.RegularExpressions;
using Furious.Authentication;

namespace Selvirio.UI.AppClient
{
    public partial class MainForm : XtraMainForm
    {
        /// <summary>
        /// The base class drives its bar handling through this, so it must return the designer's
        /// barManager, which also owns every menu item created here.
        /// </summary>
        protected override BarManager CurrentBarManager
        {
            get
            {
                return barManager;
            }
        }

        /// <summary>
        /// Returns the tabbed MDI manager that hosts each activated functional as a tab.
        /// </summary>
        protected override DevExpress.XtraTabbedMdi.XtraTabbedMdiManager CurrentMdiManager
        {
            get
            {
                return xtraMdi;
            }
        }

        /// <summary>
        /// Only builds the designer controls; nothing that needs the Passport or the service runs
        /// until OnLoad.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Publishes this form under the "MainForm" key so that code holding GlobalObject can
            // reach it.
            GlobalObject["MainForm"] = this;

            // Raw resource text; the formatted caption set below replaces it, so this text stays
            // only if the auth-info cast throws.
            bsiLabelAccount.Caption = Resources.MainForm_LableAccount;

            // This cast needs GlobalObject["Passport"] to be a Passport whose AuthInfo is an
            // SelvirioAuthInfo. Anything else throws here, before any menu is built.
            authInfo = (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo;
            // The signed-in user is the name LoginForm signs in with (UserId); UserName is not set by it.
            Text = string.Format("{0} - [{1}, {2}]", GlobalObject["ApplicationTitle"], authInfo.UserId, authInfo.ErpAccountName);
            // The resource string is a format whose {0} receives the ERP account name;
            // bsiLabelUser works the same way with UserId.
            bsiLabelAccount.Caption = string.Format(Resources.MainForm_LableAccount, authInfo.ErpAccountName);
            bsiLabelUser.Caption = string.Format(Resources.MainForm_LableUser, authInfo.UserId);

            // The flat list of the user's functionals is kept only to drive the toolbar filtering
            // below.
            List<FunctionalInfo> extendFunctionals = InitializeFunctions();
            // Must run before the filter: FilterBarSystemFunctionals skips any button whose Tag is
            // not a FunctionalInfo, and the Tags are set here.
            InitializeTools();
            FilterBarSystemFunctionals(extendFunctionals);
        }

        /// <summary>
        /// Fetches the user's group tree for all three client types combined as flags, then builds
        /// both the flat list and the tree/menu from the same result.
        /// </summary>
        private List<FunctionalInfo> InitializeFunctions()
        {
            ISelvirioService service = ProxyFactory.ResolveProxy<ISelvirioService>();
            FuncationalGroupInfo funcationalGroupInfo = service.GetFunctionalsByUser(authInfo,
                ClientType.SelvirioErp | ClientType.SelvirioPhone | ClientType.SelvirioWeb);

            // Clearing drops the designer-loaded images, so glyph indices start at 0 and follow
            // the order in which CreateSubMenu adds them.
            imageResource.Images.Clear();
            treeList.BeginUpdate();
            barManager.BeginUpdate();

            List<FunctionalInfo> extendFunctionals = new List<FunctionalInfo>();
            AddGroupFunctionals(extendFunctionals, funcationalGroupInfo);

            // Null parents mean the root level: nodes go into treeList.Nodes and items into
            // barMainMenu. The root Clear also removes the designer's placeholder nodes.
            CreateSubMenu(funcationalGroupInfo, null, null);

            // Wired to MouseClick, so a single click on a node opens its functional.
            treeList.MouseClick += NavTreeNodeMouseDoubleClick;
            treeList.ExpandAll();
            // Updates end in reverse order of BeginUpdate, so the menu and tree repaint once after
            // all items exist.
            barManager.EndUpdate();
            treeList.EndUpdate();
            return extendFunctionals;
        }

        /// <summary>
        /// Only links on the barSystem toolbar are checked. btnImportXls is tagged but linked only
        /// in subMenuSystem, so it is never disabled here.
        /// </summary>
        private void FilterBarSystemFunctionals(List<FunctionalInfo> extendFunctionals)
        {
            List<BarItemLink> disabledBarItemLinks = new List<BarItemLink>();
            foreach (BarItemLink barItemLink in barSystem.ItemLinks)
            {
                FunctionalInfo finfo = barItemLink.Item.Tag as FunctionalInfo;
                if (finfo == null)
                {
                    continue;
                }
                if (!finfo.Properties.ContainsKey("FunctionalPermissionKey"))
                {
                    continue;
                }
                string functionKey = finfo.Properties["FunctionalPermissionKey"].ToString();
                // A link stays enabled when any functional's Key equals its permission key,
                // ignoring case. Example: btnRole carries "Ex_Desktop_UserRoleManager"; if no
                // functional has that Key, btnRole is disabled.
                if (extendFunctionals.Find(x => !string.IsNullOrEmpty(x.Key) && x.Key.Equals(functionKey, StringComparison.CurrentCultureIgnoreCase)) == null)
                {
                    disabledBarItemLinks.Add(barItemLink);
                }
            }
            DisabledBarItems(disabledBarItemLinks);
        }

        private void DisabledBarItems(List<BarItemLink> barItems)
        {
            foreach (BarItemLink item in barItems)
            {
                // Disables the BarItem, not the link, so every link to that item is disabled,
                // including its entry in the system sub-menu.
                item.Item.Enabled = false;
            }
        }

        /// <summary>
        /// Depth-first flattening that collects functionals only, never groups. It applies no FType
        /// check, so functionals under groups that CreateSubMenu skips still count during
        /// filtering.
        /// </summary>
        private void AddGroupFunctionals(List<FunctionalInfo> functionals, FuncationalGroupInfo groupInfo)
        {
            foreach (FunctionalInfo funcitonal in groupInfo.ChildFunctionals)
            {
                functionals.Add(funcitonal);
            }
            foreach (FuncationalGroupInfo childGroup in groupInfo.ChildGroups)
            {
                AddGroupFunctionals(functionals, childGroup);
            }
        }

        /// <summary>
        /// 生成导航树节点
        /// </summary>
        /// <param name="parentGroup"></param>
        /// <param name="parentNode"></param>
        private void CreateSubMenu(FuncationalGroupInfo parentGroup, TreeListNode parentNode, BarSubItem parentMenu)
        {
            // Existing children and menu links are cleared first, so each call rebuilds its level
            // from parentGroup.
            TreeListNodes subNodes = parentNode == null ? treeList.Nodes : parentNode.Nodes;
            subNodes.Clear();
            if (parentMenu != null)
            {
                parentMenu.ClearLinks();
            }

            // 填充组节点
            foreach (FuncationalGroupInfo funcNode in parentGroup.ChildGroups)
            {
                // Groups with no FType value are always shown.
                if (funcNode.Properties["FType"] != null)
                {
                    // The group is skipped when its FType bits are a subset of the phone-client
                    // flag. An FType equal to that flag is skipped, and so is an FType of 0,
                    // because 0 & x == 0. A value that also has any other bit set is kept. A
                    // skipped group's whole subtree is left out of both the tree and the menu.
                    int funcType = (int)funcNode.Properties["FType"];
                    // 判断此功能适用于那种客户端，SelvirioFuncTypeErpClient，如果是不适用于此类型的客户端则放弃此功能。
                    if ((funcType & (int)SelvirioFuncType.SelvirioFuncTypePhoneClient) == funcType)
                    {
                        continue;
                    }
                }

                // Column values are the caption and the group object; the group lands in FObject,
                // so the click handler ignores clicks on group nodes.
                TreeListNode node = parentNode == null
                    ? treeList.AppendNode(new object[] { funcNode.Caption, funcNode }, -1)
                    : treeList.AppendNode(new object[] { funcNode.Caption, funcNode }, parentNode);
                int imageIndex = -1;
                if (funcNode.Glyph != null)
                {
                    imageResource.Images.Add(funcNode.Glyph);
                    // Tree and barManager share imageResource, so one index serves both the node
                    // and the menu item; -1 means no image.
                    imageIndex = node.SelectImageIndex = node.ImageIndex = imageResource.Images.Count - 1;
                }
                // Hides the node when FShowInNavBar is DBNull or false. The menu sub-item is still
                // created, so such groups stay reachable from the main menu.
                node.Visible = funcNode.Properties["FShowInNavBar"] != DBNull.Value && funcNode.Properties.GetValue<bool>("FShowInNavBar");
                BarSubItem item = new BarSubItem(barManager, funcNode.Caption, imageIndex);
                item.Tag = funcNode;

                // 递归搜索子功能组
                BarSubItem barSubItem = item;
                if (parentMenu != null)
                {
                    parentMenu.AddItem(barSubItem);
                }
                else
                {
                    barMainMenu.AddItem(barSubItem);
                }

                // Recurses with this node and sub-menu as parents, so nesting in the tree and in
                // the menu mirrors the group tree.
                CreateSubMenu(funcNode, node, barSubItem);
            }

            // 填充子功能节点
            foreach (FunctionalInfo funcNode in parentGroup.ChildFunctionals)
            {
                // Functionals get no FType or FShowInNavBar check; each one becomes a visible leaf
                // node and a menu button.
                TreeListNode node = parentNode == null
                    ? treeList.AppendNode(new object[] { funcNode.Caption, funcNode }, -1)
                    : treeList.AppendNode(new object[] { funcNode.Caption, funcNode }, parentNode);
                int imageIndex = -1;
                if (funcNode.Glyph != null)
                {
                    imageResource.Images.Add(funcNode.Glyph);
                    imageIndex = node.SelectImageIndex = node.ImageIndex = imageResource.Images.Count - 1;
                }
                BarButtonItem item = new BarButtonItem(barManager, funcNode.Caption, imageIndex);
                // Menu buttons load through MainMenuBarItemClick, which finds the functional in
                // the item's Tag.
                item.ItemClick += MainMenuBarItemClick;
                item.Tag = funcNode;

                if (parentMenu != null)
                {
                    parentMenu.AddItem(item);
                }
                else
                {
                    barMainMenu.AddItem(item);
                }
            }
        }

        /// <summary>
        /// 获取功能加载适配器
        /// </summary>
        /// <param name="funcAdapterType">功能类型(Id)</param>
        /// <returns>功能适配器(加载器)</returns>
        private ILoadAdapter GetLoadAdapter(Guid funcAdapterType)        
        {
            //根据不同的功能类型ID来查找对应的加载器
            //注意父子加载器之间的依赖关系()
            ILoadAdapter loadAdapter = ContainerAdapter.Resolve<ILoadAdapter>(funcAdapterType.ToString());

            // An unknown FFuncType Guid raises a FuriousException; both click handlers catch it
            // and show it.
            if (loadAdapter == null)
            {
                throw new FuriousException(Resources.MainForm_LoadAdapter_CanNotFindAdapter, funcAdapterType);
            }

            return loadAdapter;
        }

        #region Instance Members

        /// <summary>
        /// 用户登录所在的帐套
        /// </summary>
        private SelvirioAuthInfo authInfo;

        /// <summary>
        /// 帐套库的Db操作类
        /// </summary>
        protected ISingleDbAccess SelvirioDbAccess
        {
            get
            {
                // Double-checked creation: the first read resolves the proxy once under the lock,
                // and later reads return the same instance without locking.
                if (selvirioDbAccess == null)
                {
                    lock (this)
                    {
                        if (selvirioDbAccess == null)
                        {
                            selvirioDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
                        }
                    }
                }
                return selvirioDbAccess;
            }
        }
        private ISingleDbAccess selvirioDbAccess;

        /// <summary>
        /// 导航栏 - 当双击节点对应的功能
        /// </summary>
        /// <param name="sender">动作源</param>
        /// <param name="e">事件处理</param>
        private void NavTreeNodeMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Hit-tests the click point; clicks on empty space or on group nodes return through
            // the checks below.
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.Location);
            if (hitInfo.Node == null)
            {
                return;
            }
            if (hitInfo.Node["FObject"] == null)
            {
                return;
            }
            if (!(hitInfo.Node["FObject"] is FunctionalInfo))
            {
                return;
            }

            //功能对象
            FunctionalInfo fun = (FunctionalInfo)hitInfo.Node["FObject"];
            //设置鼠标为等待状态
            var oldCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                // Loads and registers only when no functional with this Id is registered yet;
                // otherwise the existing one is just activated.
                if (!Functionals.ContainsKey(fun.Id))
                {
                    // 获取功能适配器
                    ILoadAdapter loadAdapter = GetLoadAdapter(fun.Properties.GetValue<Guid>("FFuncType"));

                    //执行"LoadAdapter"类型的LoadFunctional方法来动态加载FunctionaL对象                
                    IFunctional functional = loadAdapter.LoadFunctional(fun);

                    Register(functional);
                }

                Active(fun.Id);
            }
            catch (Exception ex)
            {
                // Any failure in loading, registering or activating is logged and shown with its
                // stack trace, and the cursor is restored in finally.
                Logger.Error(ex);
                LtMessageBox.MessageError("{0}\r\n{1}", ex.Message, ex.StackTrace);
            }
            finally
            {
                Cursor = oldCursor;
            }
        }

        /// <summary>
        /// 点击菜单栏Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainMenuBarItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            if (e.Item.Tag == null)
            {
                return;
            }
            if (!(e.Item.Tag is FunctionalInfo))
            {
                return;
            }

            //功能对象
            FunctionalInfo fun = (FunctionalInfo)e.Item.Tag;
            //设置鼠标为等待状态
            var defaultCursor = Cursor;
            try
            {
                // Unlike the tree handler, this does not check Functionals, so every click loads
                // and registers the functional again before activating it.
                Cursor = Cursors.WaitCursor;
                // 获取功能适配器
                ILoadAdapter loadAdapter = GetLoadAdapter(fun.Properties.GetValue<Guid>("FFuncType"));
                //执行"LoadAdapter"类型的LoadFunctional方法来动态加载FunctionaL对象                
                IFunctional functional = loadAdapter.LoadFunctional(fun);

                Register(functional);
                Active(fun.Id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError("{0}\r\n{1}", ex.Message, ex.StackTrace);
            }
            finally
            {
                Cursor = defaultCursor;
            }
        }

        private FunctionalInfo CreatePermissionFunctionInfo(FunctionalInfo functionalInfo, string permissionKey)
        {
            // Mutates and returns the same instance; FilterBarSystemFunctionals later reads this
            // property key.
            functionalInfo.Properties["FunctionalPermissionKey"] = permissionKey;
            return functionalInfo;
        }

        /// <summary>
        /// 初始化工具栏
        /// </summary>
        private void InitializeTools()
        {

            FunctionalInfo fun;

            #region Erp Accounts
            // Each run makes a fresh Guid, so these Ids never match server-side functional Ids;
            // Key names the tool, and the permission key is what gets matched.
            fun = CreatePermissionFunctionInfo(new FunctionalInfo
            {
                Id = Guid.NewGuid(),
                Key = "Func_Accounts",
                Caption = GetCaptionFromMenuItem(btnAccount.Caption),
                Glyph = btnAccount.Glyph
            }, "Ex_Desktop_AccountBrowser");
            LinkButtonItemClick(fun, btnAccount);

            #endregion

            #region User Roles
            fun = CreatePermissionFunctionInfo(new FunctionalInfo
            {
                Id = Guid.NewGuid(),
                Key = "Func_Roles",
                Caption = GetCaptionFromMenuItem(btnRole.Caption),
                Glyph = btnRole.Glyph
            }, "Ex_Desktop_UserRoleManager");
            LinkButtonItemClick(fun, btnRole);
            #endregion

            #region Online user
            fun = CreatePermissionFunctionInfo(new FunctionalInfo
            {
                Id = Guid.NewGuid(),
                Key = "Func_OnlineUserInfo",
                Caption = GetCaptionFromMenuItem(btnUserOnline.Caption),
                Glyph = btnRole.Glyph
            }, "Ex_Desktop_CurrentSessionInfo");
            LinkButtonItemClick(fun, btnUserOnline);
            #endregion
            #region System Users
            fun = CreatePermissionFunctionInfo(new FunctionalInfo
            {
                Id = Guid.NewGuid(),
                Key = "Func_Users",
                Caption = GetCaptionFromMenuItem(btnUser.Caption),
                Glyph = btnUser.Glyph
            }, "Ex_Desktop_UserManager");
            LinkButtonItemClick(fun, btnUser);
            #endregion


            #region Importxls
            fun = CreatePermissionFunctionInfo(new FunctionalInfo
            {
                Id = Guid.NewGuid(),
                Key = "Func_ImportXls",
                Caption = GetCaptionFromMenuItem(btnImportXls.Caption),
                Glyph = btnImportXls.Glyph
            }, "Ex_Desktop_ImportXls");
            LinkButtonItemClick(fun, btnImportXls);
            #endregion
        }


        /// <summary>
        /// 从按钮标题获取功能名称
        /// </summary>
        /// <param name="sourceCaption">按钮标题:用户角色管理(&R)...</param>
        /// <returns></returns>
        private static string GetCaptionFromMenuItem(string sourceCaption)
        {
            // Deletes from the first "(" that is followed by a ")" through the end. "用户角色管理(&R)…"
            // becomes "用户角色管理"; "条形码导入" has no parentheses and stays unchanged.
            return Regex.Replace(sourceCaption, @"\(.+\).*", string.Empty);
        }

        /// <summary>
        /// 注册按钮事件方法
        /// </summary>
        /// <param name="info">功能信息</param>
        /// <param name="item">按钮</param>
        private void LinkButtonItemClick(FunctionalInfo info, BarButtonItem item)
        {
            // The Tag is both the payload for BarButtonItemClick and what
            // FilterBarSystemFunctionals inspects.
            item.Tag = info;
            item.ItemClick += BarButtonItemClick;
        }

        /// <summary>
        /// 加载功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            //设置鼠标等待状态
            Cursor oldCursor = Cursor.Current;
            // The type check sits inside try, so an early return still restores Cursor.Current.
            // There is no catch, so a failure in CreateFunctional, Register or Active propagates
            // to the bar manager.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (e.Item.Tag == null || !(e.Item.Tag is FunctionalInfo))
                {
                    return;
                }
                FunctionalInfo fun = (FunctionalInfo)e.Item.Tag;
                IFunctional functional = CreateFunctional(fun);
                Register(functional);
                Active(fun.Id);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }
        #endregion

        #region Tools

        /// <summary>
        /// 切换用户
        /// </summary>
        /// <param name="sender">动作源</param>
        /// <param name="e">事件处理</param>
        private void BtnChangeUserItemClick(object sender, ItemClickEventArgs e)
        {
            // Closes this form first, then starts a new process of the same executable.
            Close();
            System.Diagnostics.Process.Start(System.Windows.Forms.Application.ExecutablePath);
        }

        /// <summary>
        /// 功能清单固定
        /// </summary>
        /// <param name="sender">动作源</param>
        /// <param name="e">事件处理</param>
        private void BtnFunctionalTreeItemClick(object sender, ItemClickEventArgs e)
        {
            // Visible switches to AutoHide; any other state, including Hidden, switches to
            // Visible.
            dockPanel1.Visibility = dockPanel1.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Visible
                                    ? DevExpress.XtraBars.Docking.DockVisibility.Visible
                                    : DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
        }
        #endregion

        #region Help

        /// <summary>
        /// 关于
        /// </summary>
        /// <param name="sender">动作源</param>
        /// <param name="e">事件处理</param>
        private void BtnAboutItemClick(object sender, ItemClickEventArgs e)
        {
            // Re-reads the auth info through the same cast chain as OnLoad. string.Concat of a
            // null property yields an empty string, so a missing license description shows as
            // blank.
            String licInfo = string.Concat(((AuthenticationInfo)(SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo).Properties["CurrentLicenseDescription"]);
            AboutBoxForm aboutBoxForm = new AboutBoxForm(licInfo,this);
            // Modal, so the main form waits until the about box closes.
            aboutBoxForm.ShowDialog();
        }

        /// <summary>
        /// 退出系统
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件处理</param>
        private void btnExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
