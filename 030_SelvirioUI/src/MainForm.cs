/*
 * Main menu form shown after login. On load it registers each ILoadAdapter type listed in
 * T_LoadAdapter with FAdapterType 2 under its FRowID. It then asks ISelvirioService for the
 * logged-in user's functional tree, using the Passport in GlobalObject, and builds a TreeView of
 * groups and functionals plus a final exit entry. Picking a leaf by mouse or Enter resolves the
 * loader named by the item's FFuncType, loads and caches the IFunctional by id the first time, and
 * activates it. As IFunctionalContainer the form holds the id-to-functional map and the current
 * functional.
 */
using System;
using Furious;
using System.Windows.Forms;
using Furious.Authentication;
using Selvirio.Business;
using System.Collections.Generic;
using System.Threading;
using Furious.Common;
using Furious.Unity;

namespace Selvirio.UI
{
    public partial class MainForm : SelvirioForm, IFunctionalContainer
    {
        /// <summary>
        /// Row of the adapter whose type name contains CompactLoadAdapter's name, the last one if
        /// several match; InitializeFunctions reads its FRowID for the exit entry, so such a row
        /// must exist.
        /// </summary>
        private IgnoreCaseHashtable compactLoadAdapterInfo;
        public MainForm()
        {
            GlobalObject["MainForm"] = this;
            InitializeComponent();
        }

        /// <summary>
        /// Loaded functionals keyed by FunctionalInfo.Id; Register and UnRegister change it, Active
        /// and CreateFunctional read it.
        /// </summary>
        private readonly Dictionary<Guid, IFunctional> functionals = new Dictionary<Guid, IFunctional>();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Order matters: adapters must be registered and compactLoadAdapterInfo set before the
            // menu is built and any node is opened.
            InitializeLoadAdapter();
            InitializeFunctions();
        }

        private void InitializeLoadAdapter()
        {
            var tbl = DbSelvirio.ExecuteDbRecords("SELECT FRowID, FFullTypeName FROM T_LoadAdapter WHERE FAdapterType=2");
            foreach (IgnoreCaseHashtable row in tbl)
            {
               // Each type is registered container-controlled, one instance per container, under
               // the row id as a string, the same string nodes later pass to Resolve through
               // FFuncType.
               Global.Instance.UnityContainer.RegisterType(typeof(Selvirio.Business.ILoadAdapter), Type.GetType(row.GetValue<string>("FFullTypeName")),LifetimePolicy.ContainerControlled, row.GetValue<Guid>("FRowID").ToString());
                if (row.GetValue<string>("FFullTypeName").IndexOf(typeof(CompactLoadAdapter).Name, StringComparison.CurrentCultureIgnoreCase) != -1)
                    compactLoadAdapterInfo = row;
            }
        }

        private void InitializeFunctions()
        {
            ISelvirioService service = ContainerAdapter.Resolve<ISelvirioService>();
            // The cast needs the Passport that a successful login put in GlobalObject.
            SelvirioAuthInfo authInfo = (SelvirioAuthInfo)((Passport)GlobalObject["Passport"]).AuthInfo;
            FuncationalGroupInfo groupInfo = service.GetFunctionalsByUser(authInfo, ClientType.Windows);
            // Images are cleared and appended one by one; each node takes Count - 1 right after
            // its image is added, so indices stay in step with the list.
            imageResource.Images.Clear();
            treeList.BeginUpdate();
            CreateSubMenu(groupInfo, null);
            imageResource.Images.Add(Selvirio.UI.Properties.Resources.Simg_Exit);
            TreeNode exitNode = new TreeNode(Selvirio.UI.Properties.Resources.MainForm_InitializeFunctions_Exit);
            exitNode.ImageIndex = exitNode.SelectedImageIndex = imageResource.Images.Count - 1;
            FunctionalInfo functional = new FunctionalInfo();
            functional.Caption = "退出系统";
            functional.Id = Guid.NewGuid();
            functional.Key = "ExitSystem";
            // The exit entry is an ordinary FunctionalInfo: FFuncType picks the compact adapter's
            // registration, FFullTypeName names ExitFunctional, and Id is new on each run.
            functional.Properties["FFuncType"] = compactLoadAdapterInfo["FRowID"];
            functional.Properties["FFullTypeName"] = typeof(ExitFunctional).AssemblyQualifiedName;
         
            exitNode.Tag = functional;
            treeList.Nodes.Add(exitNode);
            treeList.AfterSelect += TreeListAfterSelect;
            treeList.KeyDown += TreeListEnterPressed;
            treeList.ExpandAll();
            treeList.EndUpdate();
            treeList.Invalidate();
            // Set in code, so the event's action is not ByMouse and TreeListAfterSelect opens
            // nothing.
            treeList.SelectedNode = treeList.Nodes[0];
        }

        void TreeListEnterPressed(object sender, KeyEventArgs e)
        {
            // Mirrors TreeListAfterSelect for the Enter key: empty, untagged and group nodes are
            // ignored, and a DBNull tag asks for confirmation before closing the form.
            if (e.KeyCode == Keys.Return)
            {
                if (treeList.SelectedNode == null) return;
                if (treeList.SelectedNode.Tag == null) return;
                if (treeList.SelectedNode.Tag is FuncationalGroupInfo) return;
                if (treeList.SelectedNode.Tag == DBNull.Value && LtMessageBox.MessageQuestion(Selvirio.UI.Properties.Resources.MainForm_TreeListAfterSelect_IsExit))
                {
                    this.Close();
                    return;
                }
                var funcInfo = (FunctionalInfo)treeList.SelectedNode.Tag;
                var tempCursorState = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // Queued to run after this key event; the wait cursor set above stays until the
                // load and activation finish.
                this.BeginInvoke((ThreadStart)(() =>
                {

                    if (!functionals.ContainsKey(funcInfo.Id))
                    {
                        var loadAdapter = ContainerAdapter.Resolve<ILoadAdapter>(funcInfo.Properties.GetValue<Guid>("FFuncType").ToString());
                        IFunctional functional = loadAdapter.LoadFunctional(funcInfo);
                        this.Register(functional);
                    }
                    Cursor.Current = tempCursorState;
                    this.Active(funcInfo.Id);
                    // Moving the selection to the parent lets the same leaf be picked again; for a
                    // top-level leaf Parent is null and the selection is cleared.
                    treeList.SelectedNode = treeList.SelectedNode.Parent;
                }));
            }
        }

        /// <summary>
        /// Recursive: clears the target collection, then adds each subgroup after filling it with
        /// its own children, then adds the functional leaves.
        /// </summary>
        private void CreateSubMenu(FuncationalGroupInfo parentGroup, TreeNode parentNode)
        {
            TreeNodeCollection parentCollection = parentNode == null ? treeList.Nodes : parentNode.Nodes;
            parentCollection.Clear();
            foreach (FuncationalGroupInfo subGroup in parentGroup.ChildGroups)
            {
                TreeNode childNode = new TreeNode(subGroup.Caption);
                childNode.Tag = subGroup;
                if (subGroup.Glyph != null)
                {
                    imageResource.Images.Add(subGroup.Glyph);
                    childNode.SelectedImageIndex = childNode.ImageIndex = imageResource.Images.Count - 1;
                }
                CreateSubMenu(subGroup, childNode);
                parentCollection.Add(childNode);
            }
            foreach (FunctionalInfo fi in parentGroup.ChildFunctionals)
            {
                TreeNode childNode = new TreeNode(fi.Caption);
                childNode.Tag = fi;
                if (fi.Glyph != null)
                {
                    imageResource.Images.Add(fi.Glyph);
                    childNode.SelectedImageIndex = childNode.ImageIndex = imageResource.Images.Count - 1;
                }
                parentCollection.Add(childNode);
            }
        }


        private void TreeListAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only mouse picks open a functional; arrow-key moves do not, and Enter is handled by
            // TreeListEnterPressed.
            if (e.Action != TreeViewAction.ByMouse) return;
            if (e.Node == null) return;
            if (e.Node.Tag == null) return;
            if (e.Node.Tag is FuncationalGroupInfo) return;
            if (e.Node.Tag == DBNull.Value && LtMessageBox.MessageQuestion(Selvirio.UI.Properties.Resources.MainForm_TreeListAfterSelect_IsExit))
            {
                this.Close();
                return;
            }
            var funcInfo = (FunctionalInfo)e.Node.Tag;
            var tempCursorState = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.BeginInvoke((ThreadStart)(() =>
            {

                if (!functionals.ContainsKey(funcInfo.Id))
                {
                    var loadAdapter = ContainerAdapter.Resolve<ILoadAdapter>(funcInfo.Properties.GetValue<Guid>("FFuncType").ToString());
                    IFunctional functional = loadAdapter.LoadFunctional(funcInfo);
                    this.Register(functional);
                }
                Cursor.Current = tempCursorState;
                this.Active(funcInfo.Id);
                treeList.SelectedNode = treeList.SelectedNode.Parent;
            }));
        }

        private IFunctional currentFunctional;
        public IFunctional CurrentFunctional
        {
            get
            {
                return this.currentFunctional;
            }
        }

        public void BuildCurrentUI()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The check is repeated inside the lock; a duplicate id is ignored and the first
        /// functional registered keeps its slot.
        /// </summary>
        public void Register(IFunctional functional)
        {
            if (!functionals.ContainsKey(functional.CurrentFunctionalInfo.Id))
            {
                lock (this)
                {
                    if (!functionals.ContainsKey(functional.CurrentFunctionalInfo.Id))
                        functionals.Add(functional.CurrentFunctionalInfo.Id, functional);
                }
            }
        }

        /// <summary>
        /// An id that is not registered is a no-op.
        /// </summary>
        public void UnRegister(Guid functionalId)
        {
            if (functionals.ContainsKey(functionalId))
            {
                lock (this)
                {
                    if (functionals.ContainsKey(functionalId))
                        functionals.Remove(functionalId);
                }
            }
        }

        /// <summary>
        /// An unknown id leaves the current functional unchanged and activates nothing.
        /// </summary>
        public void Active(Guid functionalId)
        {
            if (this.functionals.ContainsKey(functionalId))
            {
                this.currentFunctional = this.functionals[functionalId];
                this.currentFunctional.Active();
            }
        }

        /// <summary>
        /// Returns the cached instance when present; otherwise it resolves IFunctional by Key and
        /// initializes it with this form as container, without registering it.
        /// </summary>
        public IFunctional CreateFunctional(FunctionalInfo functionalInfo)
        {
            if (functionals.ContainsKey(functionalInfo.Id))
                return functionals[functionalInfo.Id];
            var functional = ContainerAdapter.Resolve<IFunctional>(functionalInfo.Key);
            if (functional == null)
                throw new FuriousException("Invalid FunctionalKey:{0}", functionalInfo.Key);
            functional.Initialization(functionalInfo, this);
            return functional;
        }

        /// <summary>
        /// Built-in functional behind the exit node; activating it asks for confirmation and then
        /// ends the application.
        /// </summary>
        private class ExitFunctional : IFunctional
        {
            public ExitFunctional()
            {
                this.IsReleased = false;
            }

            /// <summary>
            /// Set by Release; once true, Active ignores calls.
            /// </summary>
            public bool IsReleased { get; private set; }

            public FunctionalInfo CurrentFunctionalInfo { get; private set; }

            public IFunctionalContainer FunctionalContainer { get; private set; }

            public IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; private set; }

            public IFormHelper CurrentHelper
            {
                get { return null; }
            }

            public bool OnCanUseAction(ActionInfo actionInfo)
            {
                return true;
            }

            public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
            {
                this.CurrentFunctionalInfo = functionalInfo;
                this.FunctionalContainer = container;
            }

            public void Active()
            {
                // Does nothing once released; otherwise a confirmed prompt exits the application
                // (the start then logs out) and, on Windows CE only, kills the process, as
                // ApplicationRun.Dispose does.
                if (!this.IsReleased && LtMessageBox.MessageQuestion("是否退出系统!"))
                {
                  
                   System.Windows.Forms.Application.Exit();
                    if (Environment.OSVersion.Platform == PlatformID.WinCE)
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }

            /// <summary>
            /// Always succeeds and turns later Active calls into no-ops.
            /// </summary>
            public bool Release()
            {
                this.IsReleased = true;
                return true;
            }
        }
    }
}
