/*
 * Shows a tree of objects on the left and an editor panel for the focused node on the right. Each
 * tree node holds three values in the columns FType, FCaption and FObject. When focus moves to a
 * node, its FType value is looked up among the registered editor types, and the editor is created
 * once per type, cached, and reused for later nodes of that type. OnInitialization calls the
 * subclass hooks in a fixed order before any of this can run. While EditMode reads true, the tree
 * refuses focus changes. Helper methods copy, move and swap nodes together with their rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Selvirio.Business;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
	/// <summary>
	/// 主界面由两部构成，左侧树状导航，右侧编辑面板。
	/// 树状导航包括两部份：一部份是由封闭的UI中定义构成，一部份由开放的实现构成。
	/// 右侧编辑面板由树状选中对象而定，不同的对象将显示不同的用户界面，
	/// 并将已加载的编辑面板缓存，以避免再次加载。
	/// </summary>
	public class MdiContainerForm : MdiChildForm, IFrameContainer
	{
		/// <summary>
		/// 当前编辑对象
		/// </summary>
		private FrameBase				currentFrame;
		/// <summary>
		/// 之前选中的树节点
		/// </summary>
		private TreeListNode		previousNode;
		/// <summary>
		/// 用于存放编辑面板
		/// </summary>
		private readonly			Dictionary<object, Type>		frameEditors = new Dictionary<object, Type>();
		/// <summary>
		/// 用于存放编辑面板
		/// </summary>
		private readonly			Dictionary<object, FrameBase>	frameInstances = new Dictionary<object, FrameBase>();
		/// <summary>
		/// 编辑模式
		/// </summary>
		private bool				editMode;

		/// <summary>
		/// MdiContainerForm
		/// </summary>
		public MdiContainerForm()
		{
			// Only builds the controls; the tree columns, editors and event handlers are set up
			// later by OnInitialization.
			this.InitializeComponent();
		}

		/// <summary>
		/// 编辑模式
		/// </summary>
		public bool EditMode
		{
			// Combines the stored flag with the frame's own change state. For example, with the
			// flag false but the current frame reporting HasChanged, this returns true and
			// TreeListBeforeFocusNode blocks the switch.
			get
			{
				// 仅仅切换不同的节点是并不意味着相应的数据已经发生了修改
				if (currentFrame == null)
					return this.editMode;
				else
					return this.editMode || currentFrame.HasChanged;
			}
			set
			{
				// Setting false clears only the flag, so EditMode can still read true while the
				// current frame reports HasChanged.
				this.editMode = value;
			}
		}

		/// <summary>
		/// 获取指定Key的图标序号
		/// </summary>
		/// <param name="key">标识</param>
		/// <returns>序号值</returns>
		protected int GetImageIndex(string key)
		{
			// Resolves the key to the image object and then to its position, because nodes store
			// an image index rather than a key.
			return this.imageSmall.Images.IndexOf(this.imageSmall.Images[key]);
		}

		/// <summary>
		/// 获取当前编辑对象
		/// </summary>
		protected FrameBase CurrentFrame
		{
			get { return currentFrame; }
		}

		/// <summary>
		/// 获取前一个树节点
		/// </summary>
		protected TreeListNode PreviousNode
		{
			get { return previousNode; }
		}

		/// <summary>
		/// 设置集合操作处理器
		/// </summary>
		/// <param name="actionKey">集合操作Key</param>
		/// <param name="handler">集合操作处理器</param>
		protected void RegisterActionHandler(string actionKey, ActionHandler handler)
		{
			// A repeated key replaces the earlier handler instead of throwing, so the last
			// registration wins.
			if ( this.ActionHandlers.ContainsKey(actionKey) == true )
				this.ActionHandlers[actionKey] = handler;
			else
				this.ActionHandlers.Add(actionKey, handler);
		}

		/// <summary>
		/// 获取左侧主树面板，
		/// </summary>
		protected TreeList CurrentTreeList
		{
			get { return this.treeList; }
		}

		/// <summary>
		/// 获取SplitContainerControl控件
		/// </summary>
		protected DevExpress.XtraEditors.SplitContainerControl CurrentSplitContainer
		{
			get { return this.splitContainer; }
		}

		/// <summary>
		/// 获取ImageCollection图片集合
		/// </summary>
		protected ImageCollection CurrentImages
		{
			get { return this.imageSmall; }
		}

        /// <summary>
        /// 获取当前选中的节点
        /// </summary>
        public TreeListNode CurrentNode
        {
            // Null when the tree has no focused node.
            get { return this.treeList.FocusedNode; }
        }

        /// <summary>
        /// 获取当前节点中的数据行
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                if (this.CurrentNode == null)
                    return null;
                // Yields a row only when FObject actually holds a DataRow; nodes built with a null
                // row or another object give null.
                if (this.CurrentNode["FObject"] != null && this.CurrentNode["FObject"] is DataRow)
                    return (DataRow) this.CurrentNode["FObject"];
                return null;
            }
        }

        /// <summary>
        /// Load事件发生时要注意UI的初始化。
        /// 因此这里需要处理初始化的操作，包括：
        /// 1. 调用OnInitializationDataSources，初始化数据结构
        /// 2. 调用OnInitializationImages，初始化图标控件
        /// 3. 调用OnInitializationActionGroups，初始化操作集合栏
        /// 4. 调用OnInitializationActionHandlers，初始化动作处理器
        /// 5. 调用OnInitializationFrameEditors，初始化编辑器
        /// 6. 调用OnInitializationTree，初始化树状列表
        /// 7. 调用OnInitializationEvents，初始化特殊事件，如TreeFocusNodeChanged事件
        /// 8. 调用BuildCurrentUI，重建UI界面。
        /// </summary>
        protected override void OnInitialization()
        {
            // Images come before the tree because node creation needs GetImageIndex, and editors
            // come before it because focus changes look up frameEditors. Events are attached only
            // after the tree is filled, so focus moves during filling never reach
            // UpdateCurrentFrame.
            this.OnInitializationDataSources();
            this.OnInitializationImages();
            this.OnInitializationActionGroups(this.CurrentFunctionalInfo.ActionGroups);
            this.OnInitializationActionHandlers();
            this.OnInitializationFrameEditors();
            this.OnInitializationTree();
            this.OnInitializationEvents();
            this.BuildCurrentUI();
        }

		/// <summary>
		/// 构建一个TreeListNode。
		/// 节点类型被存入TreeListNode的FType中。
		/// 节点标题取自数据行的本地名称，存入TreeListNode的FCaption中。
		/// 数据行被存入TreeListNode的FObject中。
		/// </summary>
		/// <param name="parentNode">所属树节点</param>
        /// <param name="nodeType">节点类型，一般为枚举类型。</param>
		/// <param name="dataRow">节点类型为数据行</param>
		/// <param name="imageKey">图片Key</param>
		/// <returns>返回TreeListNode</returns>
        protected TreeListNode CreateTreeNode(TreeListNode parentNode, object nodeType, DataRow dataRow, string imageKey)
        {
            // The caption comes from CommonHelper.GetLocalName of the row.
            return this.CreateTreeNode(parentNode, CommonHelper.GetLocalName(dataRow), nodeType, dataRow, imageKey);
        }

		/// <summary>
		/// 构建一个TreeListNode。
		/// 节点类型被存入TreeListNode的FType中。
		/// 节点标题被存入TreeListNode的FCaption中。
		/// 数据行被存入TreeListNode的FObject中。
		/// </summary>
		/// <param name="parentNode">所属树节点</param>
        /// <param name="caption">节点标题</param>
        /// <param name="nodeType">节点类型，一般为枚举类型。</param>
		/// <param name="dataRow">节点类型为数据行</param>
		/// <param name="imageKey">图片Key</param>
		/// <returns>返回TreeListNode</returns>
		protected TreeListNode CreateTreeNode(TreeListNode parentNode, string caption, object nodeType, DataRow dataRow, string imageKey)
		{
			// Turns the image key into an index and delegates to the index overload, which does
			// the actual append.
			return this.CreateTreeNode(parentNode, caption, nodeType, dataRow, this.GetImageIndex(imageKey));
		}

        /// <summary>
        /// 构建一个TreeListNode。
        /// 节点类型被存入TreeListNode的FType中。
        /// 节点标题取自数据行的本地名称，存入TreeListNode的FCaption中。
        /// 数据行被存入TreeListNode的FObject中。
        /// </summary>
        /// <param name="parentNode">所属树节点</param>
        /// <param name="nodeType">节点类型，一般为枚举类型。</param>
        /// <param name="dataRow">节点类型为数据行</param>
        /// <param name="imageIndex">图片序号</param>
        /// <returns>返回TreeListNode</returns>
        protected TreeListNode CreateTreeNode(TreeListNode parentNode, object nodeType, DataRow dataRow, int imageIndex)
        {
            return this.CreateTreeNode(parentNode, CommonHelper.GetLocalName(dataRow), nodeType, dataRow, imageIndex);
        }

		/// <summary>
		/// 构建一个TreeListNode。
		/// 节点类型被存入TreeListNode的FType中。
		/// 节点标题被存入TreeListNode的FCaption中。
		/// 数据行被存入TreeListNode的FObject中。
		/// </summary>
		/// <param name="parentNode">所属树节点</param>
		/// <param name="caption">节点标题</param>
		/// <param name="nodeType">节点类型，一般为枚举类型。</param>
		/// <param name="dataRow">节点类型为数据行</param>
		/// <param name="imageIndex">图片序号</param>
		/// <returns>返回TreeListNode</returns>
		protected TreeListNode CreateTreeNode(TreeListNode parentNode, string caption, object nodeType, DataRow dataRow, int imageIndex)
		{
			// The array order must match the column order added in OnInitializationTree: FType,
			// FCaption, FObject.
			TreeListNode node = this.treeList.AppendNode(new object[] { nodeType, caption, dataRow}, parentNode);
			// The same image is used whether or not the node is selected.
			node.SelectImageIndex = node.ImageIndex = imageIndex;
			return node;
		}

		/// <summary>
		/// 加载UI控件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// A node can already have focus before the focus events fire. Passing null as the old
			// node makes RaiseFocusedNodeChanged treat this as a real change and show that node's
			// editor.
			if (!this.DesignMode)
			{
				if (treeList.FocusedNode != null)
					RaiseFocusedNodeChanged(null, treeList.FocusedNode);
			}
		}

		/// <summary>
		/// 注册特定单位的编辑器
		/// </summary>
		/// <param name="editorTypeTag">
		/// 编辑器的类型，一般是一个枚举类型，
		/// 如果与选中的树节点的单位类型一致，就使用对应编辑器
		/// </param>
		/// <param name="editorType">编辑器类型</param>
		protected void RegisterFrameEditor(object editorTypeTag, Type editorType)
		{
			// Follows the same rule as action handlers: registering a tag again replaces its
			// editor type.
			if ( this.frameEditors.ContainsKey(editorTypeTag) == true )
				this.frameEditors[editorTypeTag] = editorType;
			else
				this.frameEditors.Add(editorTypeTag, editorType);
		}

		/// <summary>
		/// 子类可以重载该方法实现编辑器的注册操作。
		/// 使用RegisterFrameEditor(editorTypeTag, editorType)完成编辑器的注册操作。
		/// </summary>
		protected virtual void OnInitializationFrameEditors()
		{
		}

		/// <summary>
		/// 子类需要重载该方法并返回图标列表
		/// </summary>
		protected virtual void OnInitializationImages()
		{
		}

		/// <summary>
		/// 子类需要重载该方法并完成数据服务的注册。使用DataServiceContainer.Register(指定名字，数据服务类)。
		/// </summary>
		protected virtual void OnInitializationDataSources()
		{
		}

		/// <summary>
		/// 一般情况下告别要重载该方法。
		/// </summary>
		protected virtual void OnInitializationTree()
		{
			// The values passed to AppendNode are matched to columns by this order; only FCaption
			// is shown.
			treeList.Columns.AddField("FType").Visible = false;
			TreeListColumn column0 = treeList.Columns.AddField("FCaption");
			treeList.Columns.AddField("FObject").Visible = false;
			column0.Visible = true;
			column0.VisibleIndex = 0;
		}

		/// <summary>
		/// 子类重载该方法用于在此方法中定义所有使用到的动作处理器。
		/// 将所有出现在底部操作列表中的动作处理器添加动作处理器的集合中。
		/// 使用的是RegisterActionHandler(actionKey, new ActionHandler(处理方法));
		/// 如 RegisterActionHandler(MdiActionKey.ACTION_CLEARTABLE_CLEANBUILD, new ActionHandler(OnCleanBuild));
		/// </summary>
		protected virtual void OnInitializationActionHandlers()
		{
		}

		/// <summary>
		/// 初始化特殊事件，如TreeFocusNodeChanged事件。
		/// </summary>
		protected virtual void OnInitializationEvents()
		{
			// In the designer no handlers are attached, so focus changes there never create
			// editors.
			if (this.DesignMode) return;
			// 树节点检查
			this.treeList.BeforeFocusNode += new BeforeFocusNodeEventHandler(this.TreeListBeforeFocusNode);
			// 树节点变化引发当前节点的显示变化
			this.treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.TreeListFocusedNodeChanged);
		}

		/// <summary>
		/// 可以重载该方法用于当切换树节点时更新DataSource的位置。
		/// 
		/// 如果还在编辑状态，就不会触发这个事件。
		/// </summary>
		/// <param name="curNode"></param>
		protected virtual void OnUpdateDataSourcePosition(TreeListNode curNode)
		{
		}

		/// <summary>
		/// 当创建专用的编辑器时调用该方法。可以在此之前设置编辑器的基本操作。
		/// 如动作、当前的RawData等。
		/// </summary>
		/// <param name="frame"></param>
		protected virtual void OnInitializationFrameProperites(FrameBase frame)
		{
		}

		/// <summary>
		/// 当更新当前编辑面板后调用该方法。
		/// </summary>
		/// <param name="frameBase"></param>
		protected virtual void OnUpdateFrameProperites(FrameBase frameBase)
		{
		}

		/// <summary>
		/// 当前节点的值发生变化后，引发更新当前的编辑器。
		/// </summary>
		/// <param name="curNode"></param>
		private void UpdateCurrentFrame(TreeListNode curNode)
		{
			// A node without a type returns early, which leaves currentFrame as it was and skips
			// ReBuildActions.
			object treeNodeType = curNode["FType"];
			if (treeNodeType == null)
				return;
			// 如果该项编辑器实例不存在
			bool instanceExisted = this.frameInstances.ContainsKey(treeNodeType);
			// This is the first visit to a node of this type.
			if (!instanceExisted)
			{
				// 并且编辑类型存在
				if (this.frameEditors.ContainsKey(treeNodeType))
				{
					Type editorType = this.frameEditors[treeNodeType];
					// The registered type needs a public parameterless constructor and must derive
					// from FrameBase, or the cast fails.
					FrameBase newFrame = (FrameBase) Activator.CreateInstance(editorType);
					// 某些编辑器需要和外界交互。
					OnInitializationFrameProperites(newFrame);
					// 将编辑器加入到实例集合中。
					this.frameInstances.Add(treeNodeType, newFrame);
					currentFrame = newFrame;
				}
				else
				{
					// No editor is registered for this type. If the type changed,
					// RaiseFocusedNodeChanged has already hidden the previous frame, so the panel
					// is left empty.
					currentFrame = null;
				}
			}
			else
			{
				// The cached instance is reused, so its controls and state persist between visits
				// to nodes of the same type.
				currentFrame = this.frameInstances[treeNodeType];
			}
			// 如果当前编辑器存在
			if (currentFrame != null)
			{
				// The node is stored before OnUpdateFrameProperites runs, so the hook already sees
				// the new node. Example: with nodes A and B of type X, moving from A to B reuses
				// the X frame and calls UpdateEditorValues with B's row. Moving on to node C of
				// type Y hides the X frame, creates the Y frame and calls Initialization.
				currentFrame.Properties["CurrentNode"] = curNode;
				OnUpdateFrameProperites(currentFrame);
				// 如果是已经存在的对象则更新其编辑器内容
				if (instanceExisted)
					currentFrame.UpdateEditorValues(curNode["FObject"]);
				else
					currentFrame.Initialization(curNode["FObject"], this);
				// Visible and Enabled are set back to true here because a type change disables the
				// previous frame.
				currentFrame.Visible = currentFrame.Enabled = true;
				currentFrame.Dock = DockStyle.Fill;
				currentFrame.Parent = this.splitContainer.Panel2;
				currentFrame.Focus();
				// Moves keyboard focus to the first tab stop inside the frame.
				currentFrame.SelectNextControl(currentFrame, true, true, true, true);
			}
			// 重建集合面板上的按钮
			this.ReBuildActions();
		}

		/// <summary>
		/// 焦点转移
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// Forwards the old and new nodes; RaiseFocusedNodeChanged does the work shared with
			// OnLoad.
			TreeListNode oldNode = e.OldNode;
			TreeListNode curNode = e.Node;
			this.RaiseFocusedNodeChanged(oldNode, curNode);
		}

		/// <summary>
		/// 引发叶子节点改变时更新用户的编辑器
		/// </summary>
		/// <param name="oldNode"></param>
		/// <param name="curNode"></param>
		private void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode curNode)
		{
			// 节点焦点发生变化
			if (object.Equals(oldNode, curNode))
				return;
			// The wait cursor goes on the MDI parent. The finally block restores the saved cursor
			// even on the early return for a null node.
			Cursor backupCursor = this.MdiParent.Cursor;
			try
			{
				this.MdiParent.Cursor = Cursors.WaitCursor;
				// The previous node is recorded even when the new node is null.
				this.previousNode = oldNode;
				// 节点不存在，就终止节点焦点发生变化后的所有操作
				if (curNode == null)
					return;
				// The data source position is updated before the editor is replaced, so the editor
				// is refreshed after the position has moved.
				this.OnUpdateDataSourcePosition(curNode);
				// 如果节点类型发生变化时，当前编辑器已经存在并当前编辑器不可见
				if (this.currentFrame != null && (oldNode == null || !object.Equals(oldNode["FType"], curNode["FType"])))
					currentFrame.Visible = currentFrame.Enabled = false;
				// 依据节点类型更新编辑器
				UpdateCurrentFrame(curNode);
			}
			finally
			{
				this.MdiParent.Cursor = backupCursor;
			}
		}

		/// <summary>
		/// 在编辑状态下禁止用户切换树节点
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeListBeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
		{
			// Refocusing the same node is never blocked.
			if (e.Node == e.OldNode)
				return;
			if (this.EditMode)
			{
				// Shows the warning and cancels the focus change, so the old node stays focused
				// and the current editor remains.
				LtMessageBox.MessageExclamation(Resources.LogicalTableForm_CannotChangeNode);
				e.CanFocus = false;
			}
		}

		#region 初始化功能动作的能力

		/// <summary>
		/// 用于初始化功能动作
		/// </summary>
		/// <param name="actionGroups">群组集合</param>
		protected virtual void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
		{
		}

		/// <summary>
		/// 用于重建操作定义
		/// </summary>
		protected virtual void OnBuildCurrentUI()
		{
			// OnBuildCurrentUI is a virtual hook; subclasses can replace this default rebuild.
			FunctionalContainer.BuildCurrentUI();
		}

		/// <summary>
		/// 用于重建UI
		/// </summary>
		protected void BuildCurrentUI()
		{
			// A single entry point for the virtual hook, used by OnInitialization and
			// ReBuildActions.
			OnBuildCurrentUI();
		}

		#endregion

		#region 树视图快捷操作的帮助方法

		/// <summary>
		/// 将被移动节点及所属于被移动节点的所有需要移动的节点
		/// （symbolTable中FParent指向被移动节点）移动到
		/// 相应的移动目标节点下
		/// </summary>
		/// <param name="parentNode">移动指定目标节点</param>
		/// <param name="moveNode">转移的节点</param>
		protected void MoveTreeNodeToChilds(TreeListNode parentNode, TreeListNode moveNode)
		{
			// Moves a node by copying it rather than reparenting it. A new node gets the same
			// three values and image, the children are copied under it recursively, and the
			// original is then removed.
			TreeListNode node = treeList.AppendNode(new object[] { moveNode["FType"], moveNode["FCaption"], moveNode["FObject"] }, parentNode);
			node.SelectImageIndex = node.ImageIndex = moveNode.ImageIndex;
			List<TreeListNode> childNodes = new List<TreeListNode>();
			// The children are snapshotted first because each recursive call removes a child from
			// moveNode.Nodes, which would change the collection during the loop.
			foreach (TreeListNode childNode in moveNode.Nodes)
				childNodes.Add(childNode);
			foreach (TreeListNode childNode in childNodes)
				MoveTreeNodeToChilds(node, childNode);
			// moveNode must have a parent node, since the original is removed through ParentNode.
			moveNode.ParentNode.Nodes.Remove(moveNode);
			// Expands the target so the moved branch is visible.
			parentNode.ExpandAll();
		}

		/// <summary>
		/// 交换并排两个节点的信息
		/// </summary>
		/// <param name="node1">节点1</param>
		/// <param name="node2">节点2</param>
		/// <param name="orderField">交换字段名</param>
		protected void SwapNodeSort(TreeListNode node1, TreeListNode node2, string orderField)
		{
			// Suspends redraw across the swap; the finally block resumes it even if a step throws.
			treeList.BeginUpdate();
			try
			{
				// 获取node1子节点
                List<TreeListNode> tempChildNodes1 = new List<TreeListNode>();
				// Children are captured before any values change, so each list still holds the
				// original children of its node.
				foreach (TreeListNode childNode in node1.Nodes)
					tempChildNodes1.Add(childNode);

				// 获取node2子节点
				List<TreeListNode> tempChildNodes2 = new List<TreeListNode>();
				foreach (TreeListNode childNode in node2.Nodes)
					tempChildNodes2.Add(childNode);

				// 获取node1节点信息
				var oldType_Node1 = node1.ImageIndex;
				var oldRawType_Node1 = node1["FType"];
				// Both nodes must hold a DataRow in FObject that has orderField.
				var oldObject_Node1 = (DataRow)node1["FObject"];
				var oldCaption_Node1 = node1["FCaption"].ToString();
				var oldSortValue_Node1 = oldObject_Node1[orderField];

				// 节点信息对换
				// SymbolTable中ORDERID值对换
				((DataRow)node1["FObject"])[orderField] = ((DataRow)node2["FObject"])[orderField];
				((DataRow)node2["FObject"])[orderField] = oldSortValue_Node1;

				// 节点对象信息的对换
				node1["FObject"] = node2["FObject"];
				node1["FType"] = node2["FType"];
				node1["FCaption"] = node2["FCaption"];
				node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;

				node2["FObject"] = oldObject_Node1;
				node2["FCaption"] = oldCaption_Node1;
				node2["FType"] = oldRawType_Node1;
				node2.ImageIndex = node2.SelectImageIndex = oldType_Node1;

				// 子节点信息对换
				foreach (TreeListNode childNode in tempChildNodes1)
					MoveTreeNodeToChilds(node2, childNode);

				// Likewise, B's children move under node1, which now holds B.
				foreach (TreeListNode childNode in tempChildNodes2)
					MoveTreeNodeToChilds(node1, childNode);
			}
			finally
			{
				treeList.EndUpdate();
			}
		}

		#endregion

		/// <summary>
		/// This public entry point is also called by UpdateCurrentFrame after every editor switch.
		/// </summary>
		public void ReBuildActions()
		{
			this.BuildCurrentUI();
		}

		#region IFrameContainer接口
		Control IFrameContainer.Parent
		{
			// Editors that ask the container for its parent get the right panel, not the form's
			// own parent.
			get { return splitContainer.Panel2; }
		}
		#endregion

		#region 自动生成的代码
        private System.ComponentModel.IContainer components;
	    protected DevExpress.XtraEditors.SplitContainerControl splitContainer;
	    protected DevExpress.XtraEditors.GroupControl gpTree;
	    protected DevExpress.XtraTreeList.TreeList treeList;
        protected DevExpress.Utils.ImageCollection imageSmall;

        /// <summary>
        /// Disposes the designer components container, which owns imageSmall.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MdiContainerForm));
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.gpTree = new DevExpress.XtraEditors.GroupControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            this.gpTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gpTree);
            this.splitContainer.Panel1.Text = "Panel1";
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(698, 446);
            this.splitContainer.SplitterPosition = 200;
            this.splitContainer.TabIndex = 1;
            this.splitContainer.Text = "splitContainer";
            // 
            // gpTree
            // 
            this.gpTree.Controls.Add(this.treeList);
            this.gpTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpTree.Location = new System.Drawing.Point(0, 0);
            this.gpTree.Name = "gpTree";
            this.gpTree.Size = new System.Drawing.Size(200, 446);
            this.gpTree.TabIndex = 0;
            // 
            // treeList
            // 
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList.ColumnsImageList = this.imageSmall;
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(2, 23);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[0], -1);
            this.treeList.AppendNode(new object[0], 0);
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
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(196, 421);
            this.treeList.TabIndex = 1;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // MdiContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 446);
            this.Controls.Add(this.splitContainer);
            this.Name = "MdiContainerForm";
            this.Text = "MdiContainerForm";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            this.gpTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            this.ResumeLayout(false);

        }

	    #endregion
	}
}
