/*
 * Edits a tree of system-parameter modules. Rows of T_SystemParameters_Model appear as a tree on
 * the left, and a ModelInfoFrame in the right panel edits the focused module and its parameter
 * values. OnInitialization loads dsParaType and dsMaster, registers four action groups and their
 * handlers, then builds the tree by linking each row's FParentID to its parent's FRowID. Each tree
 * node keeps its DataRowView in the hidden FObject column, which CurrentTreeNode, CurrentRowView
 * and the handlers read back. EditMode (dsMaster.HasChanged) gates focus changes, collapsing and
 * enabled actions, and the add handlers raise isHoldupEditMode to pass that gate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using Selvirio;
using Furious;
using Selvirio.Business;
using Selvirio.UI.Properties;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;


namespace Selvirio.UI
{
    public partial class SystemParameterForm : MdiChildForm, IFrameContainer
    {
        #region - Fields -
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// Module rows (T_SystemParameters_Model) keyed by FRowID; dsParaValue is registered as its
        /// child, with FModelID linked to this source's FRowID.
        /// </summary>
        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartSource dsParaType;
        /// <summary>
        /// Parameter values of the current module, filtered by the FModelID relation to dsMaster
        /// rather than loaded on its own.
        /// </summary>
        private Furious.Data.SmartSource dsParaValue;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn dsColumnFIsSystemType;
        private Furious.Data.SmartColumn dsColumnFValueTypeFullName;
        private Furious.Data.SmartColumn dsColumnFEditorTypeFullName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFModelID;
        private Furious.Data.SmartColumn dsColumnFParameterKey;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn dsColumnFChsDescription;
        private Furious.Data.SmartColumn dsColumnFChtDescription;
        private Furious.Data.SmartColumn dsColumnFEnDescription;
        private Furious.Data.SmartColumn dsColumnFParaTypeID;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn dsColumnFParaValue;
        private Furious.Data.SmartColumn dsColumnFParaValueTips;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFParentID;
        private Furious.Data.SmartColumn dsColumnFModelKey;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFVersionID;

        /// <summary>
        /// 保存树控件中的上一焦点行
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode previousNode;
        /// <summary>
        /// True only while OnAddModel or OnAddSubModel moves focus to the node they just appended.
        /// It lets BeforeFocusNode accept that change even though EditMode is set.
        /// </summary>
        private bool isHoldupEditMode;

        /// <summary>
        /// 模块编辑面板
        /// </summary>
        private ModelInfoFrame modelInfoFrame;
        #endregion


        #region - Cteator -
        public SystemParameterForm() : base()
        {
            InitializeComponent();
        }
        #endregion


        #region - Overrides -
        /// <summary>
        /// The order matters: the tree reads dsMaster.CurrentTable, so data must load first, and
        /// handlers are registered under the same keys the groups declare.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();

            this.InitializationDataSources();
            this.InitializationActionGroups();
            this.InitializationActionHandlers();
            this.InitializationModelTree();
        }
        #endregion


        #region - Private Methods -
        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitializationDataSources()
        {
            //设置数据源
            dsMaster.DbAccess = dsParaType.DbAccess = this.DbSelvirio;
            // Only dsMaster and dsParaType get DbAccess here; dsParaValue is reached as a child of
            // dsMaster.
            dsParaType.ReloadRecords();      //载入系统内置参数格式类型
            dsMaster.ReloadRecords();        //！此时会自动载入数据源dsParaValue
        }

        /// <summary>
        /// 初始化系统模块参数结构树
        /// </summary>
        private void InitializationModelTree()
        {
            // Clears the placeholder nodes the designer appends, so the tree holds only module
            // rows.
            treeList1.Nodes.Clear();

            // Root modules are the rows with a null FParentID; deleted rows are excluded by
            // CurrentRows.
            DataView dv = new DataView(
                dsMaster.CurrentTable, "FParentID IS NULL", "", DataViewRowState.CurrentRows);
            TreeListNode linealNode;
            foreach (DataRowView drv in dv)
            {
                // The three values fill FCaption, FModelKey and the hidden FObject column, in that
                // order; FObject holds the DataRowView every handler reads back. The -1 parent
                // appends at root level.
                linealNode = treeList1.AppendNode(new object[] 
                {
                    CommonHelper.GetLocalName(drv),
                    drv["FModelKey"], drv
                }, -1);
                // Image 0 is the "package" icon and 1 is "package_go", shown when the node is
                // selected.
                linealNode.ImageIndex = 0;
                linealNode.SelectImageIndex = 1;

                this.BuildChildNodes(linealNode);
            }
        }
        /// <summary>
        /// Appends every row whose FParentID equals this node's FRowID, then recurses into each
        /// one. For example, root G1 with child G2 and grandchild G3 yields G1 &gt; G2 &gt; G3, and
        /// the recursion stops at a row with no children.
        /// </summary>
        private void BuildChildNodes(TreeListNode parentNode)
        {
            parentNode.Nodes.Clear();
            // The node's own row comes from the FObject cell that InitializationModelTree or the
            // previous recursion level stored.
            DataRowView parentRowView = (DataRowView)parentNode["FObject"];
            DataView dv = new DataView(
                dsMaster.CurrentTable, string.Format("FParentID='{0}'", parentRowView["FRowID"]), "", DataViewRowState.CurrentRows);
            TreeListNode linealNode;
            foreach (DataRowView drv in dv)
            {
                linealNode = treeList1.AppendNode(
                    new object[] { CommonHelper.GetLocalName(drv), drv["FModelKey"], drv }, parentNode);
                linealNode.ImageIndex = 0;
                linealNode.SelectImageIndex = 1;

                BuildChildNodes(linealNode);
            }
        }

        /// <summary>
        /// 模块树节点折叠前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList1_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
        {
            // While dsMaster has unsaved changes, no branch can collapse, so the node being edited
            // stays visible.
            e.CanCollapse = !this.EditMode;
        }

        /// <summary>
        /// 模块树节点焦点变更通知事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList1_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            // Re-focusing the same node is ignored, so previousNode keeps pointing at the last
            // different node.
            if (object.Equals(e.Node, e.OldNode)) return;
            previousNode = e.OldNode;

            // Leaving the node is refused in EditMode unless an add handler is moving focus
            // itself. A user click during an edit is therefore rejected with a message, and the
            // focus stays on the edited module.
            e.CanFocus = !this.EditMode || isHoldupEditMode;
            if (!e.CanFocus)
            {
                //在编辑模式下，不能改变模块
                LtMessageBox.MessageExclamation(Resources.SystemParameterForm_CanNotChangeModel);
            }
        }

        /// <summary>
        /// 模块树节点焦点变更事件，模块编辑界面次于此事件执行变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // The same guard as BeforeFocusNode; previousNode is what OnUndo returns focus to
            // after discarding a new module.
            if (object.Equals(e.OldNode, e.Node)) return;
            previousNode = e.OldNode;

            if (e.Node == null) return;
            DataRowView drv = (DataRowView)e.Node["FObject"];
            if (drv == null) return;

            // Moves dsMaster's current position to the focused module's row so that sources and
            // editors bound to dsMaster follow the tree.
            dsMaster.Position = this.dsMaster.Find("FRowID", drv["FRowID"]);

            bool isNew = false;
            // The frame is created once, on the first focused node. After that, the same instance
            // is refilled through UpdateEditorValues.
            if (modelInfoFrame == null)
            {
                lock (this)
                {
                    if (modelInfoFrame == null)
                    {
                        modelInfoFrame = new ModelInfoFrame();

                        // The frame gets the three sources through its Properties bag before
                        // Initialization, which is passed this form as its IFrameContainer.
                        modelInfoFrame.Properties["dsMaster"] = this.dsMaster;
                        modelInfoFrame.Properties["dsParaType"] = this.dsParaType;
                        modelInfoFrame.Properties["dsParaValue"] = this.dsParaValue;

                        modelInfoFrame.Initialization(drv, this);
                        isNew = true;
                    }
                }
            }

            if (!isNew)
            {
                modelInfoFrame.UpdateEditorValues(drv);
            }

            #region - Hook Actions（钩住动作） -
            // The action groups are rebuilt after every focus change because OnCanUseAction
            // depends on the focused node and on the frame existing.
            this.FunctionalContainer.BuildCurrentUI();
            #endregion
        }

        /// <summary>
        /// 实现承载控件
        /// </summary>
        Control IFrameContainer.Parent
        {
            // The frame is hosted in the right-hand panel of the split container; the tree fills
            // the left panel.
            get { return this.splitContainerControl1.Panel2; }
        }

        /// <summary>
        /// 重新生成工具栏、菜单栏等动作列表
        /// </summary>
        public void ReBuildActions()
        {
            this.FunctionalContainer.BuildCurrentUI();
        }
        #endregion

        
        #region - Actions -
        /// <summary>
        /// Replaces all action groups with four: root/sub module, parameter, save/undo and exit.
        /// Their keys must match those registered in InitializationActionHandlers and tested in
        /// OnCanUseAction.
        /// </summary>
        private void InitializationActionGroups()
        {
            List<ActionInfoGroup> actionCollection = this.CurrentFunctionalInfo.ActionGroups;
            actionCollection.Clear();

            #region - 基础模型类别 -
            ActionInfoGroup infoGroup1 = new ActionInfoGroup();
            infoGroup1.Add(new ActionInfo("CanAddModel", Resources.SystemParameterForm_Action_AddRootModel, Resources.Simg_AddModel, Shortcut.None, true));
            infoGroup1.Add(new ActionInfo("CanAddSubModel", Resources.SystemParameterForm_Action_AddModel, Resources.Simg_AddModel, Shortcut.None, true));
            infoGroup1.Add(new ActionInfo("CanRemoveModel", Resources.SystemParameterForm_Action_DeleteModel, Resources.Simg_DelModel, Shortcut.None, true));
            #endregion

            #region - 参数类别 -
            ActionInfoGroup infoGroup2 = new ActionInfoGroup();
            infoGroup2.Add(new ActionInfo("CanAddPara", Resources.SystemParameterForm_Action_AddPara, Resources.Simg_AddPara, Shortcut.None, true));
            infoGroup2.Add(new ActionInfo("CanEditPara", Resources.SystemParameterForm_Action_EditPara, Resources.Simg_EditPara, Shortcut.None, true));
            infoGroup2.Add(new ActionInfo("CanRemovePara", Resources.SystemParameterForm_Action_DeletePara, Resources.Simg_DelPara, Shortcut.None, true));
            #endregion

            #region - 操作 -
            ActionInfoGroup infoGroup3 = new ActionInfoGroup();
            infoGroup3.Add(new ActionInfo("Save", Resources.DocumentBase_Save, Resources.Common_Save, Shortcut.None, true));
            infoGroup3.Add(new ActionInfo("Undo", Resources.DocumentBase_Undo, Resources.Common_Undo, Shortcut.None, true));
            #endregion

            #region - 退出类别 -
            ActionInfoGroup infoGroup4 = new ActionInfoGroup();
            infoGroup4.Add(new ActionInfo("Exit", Resources.DocumentBase_Close, Resources.Common_Close, Shortcut.None, true));
            #endregion
            
            #region - AddRange -
            actionCollection.Add(infoGroup1);
            actionCollection.Add(infoGroup2);
            actionCollection.Add(infoGroup3);
            actionCollection.Add(infoGroup4); 
            #endregion
        }
        /// <summary>
        /// Binds each action key declared in InitializationActionGroups to its handler; the three
        /// parameter handlers only forward to modelInfoFrame.
        /// </summary>
        private void InitializationActionHandlers()
        {
            //曾添加根参数
            this.RegisterActionHandler("CanAddModel", new ActionHandler(OnAddModel));
            //曾添加字参数
            this.RegisterActionHandler("CanAddSubModel", new ActionHandler(OnAddSubModel));
            //删除参数
            this.RegisterActionHandler("CanRemoveModel", new ActionHandler(OnRemoveModel));

            //增加动态参数
            this.RegisterActionHandler("CanAddPara", new ActionHandler(OnAddPara));
            this.RegisterActionHandler("CanEditPara", new ActionHandler(OnEditPara));
            this.RegisterActionHandler("CanRemovePara", new ActionHandler(OnRemovePara));

            this.RegisterActionHandler("Save", new ActionHandler(OnSave));
            this.RegisterActionHandler("Undo", new ActionHandler(OnUndo));

            //特殊动作处理
            this.RegisterActionHandler("Exit", new ActionHandler((sender, e) => { this.Close(); }));
        }
        /// <summary>
        /// Adds the handler, or replaces one already stored under the key, so each key keeps
        /// exactly one handler.
        /// </summary>
        private void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            if (this.ActionHandlers.ContainsKey(actionKey))
            {
                this.ActionHandlers[actionKey] = handler;
            }
            else
            {
                this.ActionHandlers.Add(actionKey, handler);
            }
        }
        /// <summary>
        /// Decides which actions are enabled from EditMode, the focused node and the current
        /// module's parameter count. Unknown or empty keys fall back to the base class.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            if (actionInfo == null || string.IsNullOrEmpty(actionInfo.Key))
            {
                return base.OnCanUseAction(actionInfo);
            }

            switch (actionInfo.Key)
            {
                case "Save":
                case "Undo":
                    // Save and Undo are usable only while dsMaster reports changes.
                    return this.EditMode;
                case "CanAddModel":
                    // A root module can be added only with no focused node or with a root focused,
                    // and never during an edit.
                    return !this.EditMode && (CurrentTreeNode == null || CurrentTreeNode.ParentNode == null);
                case "CanAddSubModel":
                    return !this.EditMode && CurrentTreeNode != null;
                case "CanRemoveModel":
                    // Removal needs a focused module with no parameter values (dsParaValue.Count
                    // == 0) and no child nodes. For example, a leaf holding two parameters stays
                    // locked.
                    return !this.EditMode && CurrentTreeNode != null && dsParaValue.Count == 0 && CurrentTreeNode.Nodes.Count == 0;
                case "CanAddPara":
                case "CanEditPara":
                case "CanRemovePara":
                    // Parameter actions are left to the frame, told whether the current module is
                    // a saved row; before the frame exists they are disabled.
                    return modelInfoFrame == null ? false : modelInfoFrame.OnCanUseAction(actionInfo, CurrentRowView != null && !CurrentIsNewRow);
                case "Exit":
                    return !this.EditMode;
                default:
                    return base.OnCanUseAction(actionInfo);
            }
        }

        private void OnAddModel(object sender, ActionEventArgs e)
        {
            // A new root row gets a fresh Guid FRowID and a FVersionID read by a scalar query. Its
            // FParentID is not set, so it builds as a root next time the tree is loaded.
            DataRowView drv = this.dsMaster.AddNew();
            drv["FRowID"] = Guid.NewGuid();
            drv["FVersionID"] = this.DbSelvirio.ExecuteScalar(Properties.SqlResources.Metadata_SqlVersion);

            // Caption and key stay empty until OnSave copies them from the row.
            TreeListNode node = this.treeList1.AppendNode(new object[] { string.Empty, string.Empty, drv }, -1);
            node.ImageIndex = 0;
            node.SelectImageIndex = 1;

            // The flag is raised only around the focus change, because AddNew has started an edit
            // that BeforeFocusNode would otherwise block.
            isHoldupEditMode = true;
            this.treeList1.FocusedNode = node;
            isHoldupEditMode = false;

            //重建工具栏、菜单栏等
            this.FunctionalContainer.BuildCurrentUI();
        }
        private void OnAddSubModel(object sender, ActionEventArgs e)
        {
            DataRowView drv = this.dsMaster.AddNew();
            drv["FRowID"] = Guid.NewGuid();
            // The new module's parent is the focused node's row, and the new node is appended
            // under that node.
            drv["FParentID"] = ((DataRowView)CurrentTreeNode["FObject"])["FRowID"];
            drv["FVersionID"] = this.DbSelvirio.ExecuteScalar(Properties.SqlResources.Metadata_SqlVersion);


            TreeListNode node = this.treeList1.AppendNode(new object[] { string.Empty, string.Empty, drv }, this.CurrentTreeNode);
            node.ImageIndex = 0;
            node.SelectImageIndex = 1;

            isHoldupEditMode = true;
            this.treeList1.FocusedNode = node;
            isHoldupEditMode = false;

            //重建工具栏、菜单栏等
            this.FunctionalContainer.BuildCurrentUI();
        }
        /// <summary>
        /// After confirmation, the focused module's row is deleted and dsMaster.AcceptChanges is
        /// called. Its tree node is then removed. OnCanUseAction has already ensured the module has
        /// no children or parameter values.
        /// </summary>
        private void OnRemoveModel(object sender, ActionEventArgs e)
        {
            if (CurrentTreeNode == null) return;

            if (!LtMessageBox.MessageQuestion(
                Resources.SystemParameterForm_ConfirmDeleteModel, CurrentTreeNode["FCaption"]))
                return;

            CurrentRowView.Delete();
            dsMaster.AcceptChanges();
            this.treeList1.DeleteNode(CurrentTreeNode);
        }

        private void OnAddPara(object sender, ActionEventArgs e)
        {
            if (modelInfoFrame != null)
            {
                modelInfoFrame.OnAddPara(sender, e);
            }
        }
        private void OnEditPara(object sender, ActionEventArgs e)
        {
            if (modelInfoFrame != null)
            {
                modelInfoFrame.OnEditPara(sender, e);
            }
        }
        private void OnRemovePara(object sender, ActionEventArgs e)
        {
            if (modelInfoFrame != null)
            {
                modelInfoFrame.OnRemovePara(sender, e);
            }
        }

        /// <summary>
        /// The master rows are accepted first, then the frame's changes. After that, the focused
        /// node's caption and key are refreshed from its row, which is how a new module's empty
        /// caption gets filled. Any exception is shown as a message instead of propagating.
        /// </summary>
        private void OnSave(object sender, ActionEventArgs e)
        {
            try
            {
                dsMaster.AcceptChanges();
                modelInfoFrame.AcceptChanges();

                CurrentTreeNode["FCaption"] = CommonHelper.GetLocalName((DataRowView)CurrentTreeNode["FObject"]);
                CurrentTreeNode["FModelKey"] = ((DataRowView)CurrentTreeNode["FObject"])["FModelKey"];

                //重建工具栏、菜单栏等
                this.FunctionalContainer.BuildCurrentUI();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageInfo(ex.Message);
            }
        }
        /// <summary>
        /// Both the master and the frame changes are cancelled before the toolbar is rebuilt, so
        /// Save and Undo can turn off once HasChanged clears.
        /// </summary>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            dsMaster.CancelChanges();
            modelInfoFrame.CancelChanges();

            //重建工具栏、菜单栏等
            this.FunctionalContainer.BuildCurrentUI();

            // If the focused row is still detached or added after cancelling, it is a module that
            // was never saved. Its node is captured before focus returns to previousNode, since
            // CurrentTreeNode follows the focus, and then it is deleted.
            if (CurrentRowView.Row.RowState == DataRowState.Detached ||
                 CurrentRowView.Row.RowState == DataRowState.Added)
            {
                TreeListNode currentNode = CurrentTreeNode;
                this.treeList1.FocusedNode = previousNode;
                this.treeList1.DeleteNode(currentNode);
            }
        }
        #endregion

        
        #region - Process Fields -
        /// <summary>
        /// Edit mode is simply whether dsMaster has unsaved changes; no separate flag is kept.
        /// </summary>
        internal bool EditMode
        {
            get { return dsMaster.HasChanged; }
        }
        /// <summary>
        /// True for a row created by AddNew that has not been accepted, whether or not it has been
        /// added to its table yet.
        /// </summary>
        internal bool CurrentIsNewRow
        {
            get
            {
                return CurrentRowView.Row.RowState == DataRowState.Detached ||
                       CurrentRowView.Row.RowState == DataRowState.Added;
            }
        }

        /// <summary>
        /// The first selected node is treated as the current module; the focus changes made in this
        /// form keep it in step with the focused node.
        /// </summary>
        protected TreeListNode CurrentTreeNode
        {
            get
            {
                return this.treeList1.Selection[0];
            }
        }
        protected DataRowView CurrentRowView
        {
            get
            {
                // Returns null when the node's FObject cell holds no DataRowView.
                return CurrentTreeNode["FObject"] as DataRowView;
            }
        }
        #endregion


        #region - Component Designer generated code -
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components held by the designer container, such as imageCollection1, are disposed
            // only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemParameterForm));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsParaValue = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFModelID = new Furious.Data.SmartColumn();
            this.dsColumnFParameterKey = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.dsColumnFChsDescription = new Furious.Data.SmartColumn();
            this.dsColumnFChtDescription = new Furious.Data.SmartColumn();
            this.dsColumnFEnDescription = new Furious.Data.SmartColumn();
            this.dsColumnFParaTypeID = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.dsColumnFParaValue = new Furious.Data.SmartColumn();
            this.dsColumnFParaValueTips = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFParentID = new Furious.Data.SmartColumn();
            this.dsColumnFModelKey = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            this.dsParaType = new Furious.Data.SmartSource();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.dsColumnFIsSystemType = new Furious.Data.SmartColumn();
            this.dsColumnFValueTypeFullName = new Furious.Data.SmartColumn();
            this.dsColumnFEditorTypeFullName = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsParaValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsParaType)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(784, 562);
            this.splitContainerControl1.SplitterPosition = 249;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.BeginUnboundLoad();
            this.treeList1.AppendNode(new object[] {
            null,
            null,
            null}, -1);
            this.treeList1.AppendNode(new object[] {
            null,
            null,
            null}, -1);
            this.treeList1.AppendNode(new object[] {
            null,
            null,
            null}, 1);
            this.treeList1.EndUnboundLoad();
            this.treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.SelectImageList = this.imageCollection1;
            this.treeList1.Size = new System.Drawing.Size(249, 562);
            this.treeList1.TabIndex = 0;
            this.treeList1.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeList1_BeforeCollapse);
            this.treeList1.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList1_BeforeFocusNode);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "模块名称";
            this.treeListColumn1.FieldName = "FCaption";
            this.treeListColumn1.MinWidth = 55;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 92;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "模块标识";
            this.treeListColumn2.FieldName = "FModelKey";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 1;
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "FObject";
            this.treeListColumn3.FieldName = "FObject";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "package");
            this.imageCollection1.Images.SetKeyName(1, "package_go");
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsParaValue);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFParentID,
            this.dsColumnFModelKey,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFVersionID});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FParentID\r\n      ,FModelKey\r\n      ,FChsName\r\n      ,FChtName\r\n      ," +
                    "FEnName\r\n      ,FVersionID\r\n  FROM T_SystemParameters_Model", null, null);
            this.dsMaster.TableCaption = "T_SystemParameters_Model";
            this.dsMaster.TableName = "T_SystemParameters_Model";
            // 
            // dsParaValue
            // 
            this.dsParaValue.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFModelID,
            this.dsColumnFParameterKey,
            this.dsColumnFOwnerID,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.dsColumnFChsDescription,
            this.dsColumnFChtDescription,
            this.dsColumnFEnDescription,
            this.dsColumnFParaTypeID,
            this.smartColumn5,
            this.dsColumnFParaValue,
            this.dsColumnFParaValueTips});
            this.dsParaValue.Key = "smartSource1";
            this.dsParaValue.OwnerControl = this;
            this.dsParaValue.ParentSource = this.dsMaster;
            this.dsParaValue.PrimaryColumns.Add(this.smartColumn1);
            this.dsParaValue.Relation.CurrentColumns.Add(this.dsColumnFModelID);
            this.dsParaValue.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsParaValue.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsParaValue.SourceScript"), null, null);
            this.dsParaValue.TableCaption = "T_SystemParameters_ParaValue";
            this.dsParaValue.TableName = "T_SystemParameters_ParaValue";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFModelID
            // 
            this.dsColumnFModelID.FieldAlias = null;
            this.dsColumnFModelID.FieldName = "FModelID";
            this.dsColumnFModelID.FullName = "FModelID";
            // 
            // dsColumnFParameterKey
            // 
            this.dsColumnFParameterKey.FieldAlias = null;
            this.dsColumnFParameterKey.FieldName = "FParameterKey";
            this.dsColumnFParameterKey.FullName = "FParameterKey";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FChsName";
            this.smartColumn2.FullName = "FChsName";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FChtName";
            this.smartColumn3.FullName = "FChtName";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FEnName";
            this.smartColumn4.FullName = "FEnName";
            // 
            // dsColumnFChsDescription
            // 
            this.dsColumnFChsDescription.FieldAlias = null;
            this.dsColumnFChsDescription.FieldName = "FChsDescription";
            this.dsColumnFChsDescription.FullName = "FChsDescription";
            // 
            // dsColumnFChtDescription
            // 
            this.dsColumnFChtDescription.FieldAlias = null;
            this.dsColumnFChtDescription.FieldName = "FChtDescription";
            this.dsColumnFChtDescription.FullName = "FChtDescription";
            // 
            // dsColumnFEnDescription
            // 
            this.dsColumnFEnDescription.FieldAlias = null;
            this.dsColumnFEnDescription.FieldName = "FEnDescription";
            this.dsColumnFEnDescription.FullName = "FEnDescription";
            // 
            // dsColumnFParaTypeID
            // 
            this.dsColumnFParaTypeID.FieldAlias = null;
            this.dsColumnFParaTypeID.FieldName = "FParaTypeID";
            this.dsColumnFParaTypeID.FullName = "FParaTypeID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FVersionID";
            this.smartColumn5.FullName = "FVersionID";
            // 
            // dsColumnFParaValue
            // 
            this.dsColumnFParaValue.FieldAlias = null;
            this.dsColumnFParaValue.FieldName = "FParaValue";
            this.dsColumnFParaValue.FullName = "FParaValue";
            // 
            // dsColumnFParaValueTips
            // 
            this.dsColumnFParaValueTips.FieldAlias = null;
            this.dsColumnFParaValueTips.FieldName = "FParaValueTips";
            this.dsColumnFParaValueTips.FullName = "FParaValueTips";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFParentID
            // 
            this.dsColumnFParentID.FieldAlias = null;
            this.dsColumnFParentID.FieldName = "FParentID";
            this.dsColumnFParentID.FullName = "FParentID";
            // 
            // dsColumnFModelKey
            // 
            this.dsColumnFModelKey.FieldAlias = null;
            this.dsColumnFModelKey.FieldName = "FModelKey";
            this.dsColumnFModelKey.FullName = "FModelKey";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // dsParaType
            // 
            this.dsParaType.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8,
            this.smartColumn9,
            this.dsColumnFIsSystemType,
            this.dsColumnFValueTypeFullName,
            this.dsColumnFEditorTypeFullName,
            this.smartColumn10});
            this.dsParaType.Key = "smartSource1";
            this.dsParaType.OwnerControl = this;
            this.dsParaType.ParentSource = null;
            this.dsParaType.PrimaryColumns.Add(this.smartColumn6);
            this.dsParaType.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r\n      ,FIsSystemType" +
                    "\r\n      ,FValueTypeFullName\r\n      ,FEditorTypeFullName\r\n      ,FVersionID\r\n  F" +
                    "ROM T_SystemParameters_ParaType", null, null);
            this.dsParaType.TableCaption = "T_SystemParameters_ParaType";
            this.dsParaType.TableName = "T_SystemParameters_ParaType";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FRowID";
            this.smartColumn6.FullName = "FRowID";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FChsName";
            this.smartColumn7.FullName = "FChsName";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FChtName";
            this.smartColumn8.FullName = "FChtName";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FEnName";
            this.smartColumn9.FullName = "FEnName";
            // 
            // dsColumnFIsSystemType
            // 
            this.dsColumnFIsSystemType.FieldAlias = null;
            this.dsColumnFIsSystemType.FieldName = "FIsSystemType";
            this.dsColumnFIsSystemType.FullName = "FIsSystemType";
            // 
            // dsColumnFValueTypeFullName
            // 
            this.dsColumnFValueTypeFullName.FieldAlias = null;
            this.dsColumnFValueTypeFullName.FieldName = "FValueTypeFullName";
            this.dsColumnFValueTypeFullName.FullName = "FValueTypeFullName";
            // 
            // dsColumnFEditorTypeFullName
            // 
            this.dsColumnFEditorTypeFullName.FieldAlias = null;
            this.dsColumnFEditorTypeFullName.FieldName = "FEditorTypeFullName";
            this.dsColumnFEditorTypeFullName.FullName = "FEditorTypeFullName";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldName = "FVersionID";
            this.smartColumn10.FullName = "FVersionID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
            // 
            // SystemParameterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "SystemParameterForm";
            this.Text = "SystemParameterForm";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsParaValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsParaType)).EndInit();
            this.ResumeLayout(false);

        } 
        #endregion
        #endregion
    }
}
