/*
 * Builds a two-pane page. The left panel holds a tree whose nodes carry a hidden type (FType), a
 * caption and a hidden data object (FObject). The right panel shows an editor frame chosen by the
 * focused node's type. OnInitialization runs a fixed sequence of overridable hooks and then asks
 * the container to rebuild its UI. When focus moves, the frame registered for the new node's type
 * is created once, cached and reused; it is filled from the node's data and shown, and the action
 * UI is rebuilt. Focus changes are refused while EditMode reports true, and helper methods move
 * and swap nodes together with their children.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;
using Selvirio.Common;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Selvirio.UI
{
    /// <summary>
    /// Mdi 子窗体基类
    /// </summary>
    public class MdiContainerControl : MdiChildControl, IFrameContainer
    {
        /// <summary>
        /// Frame shown in the right panel; null before any frame is chosen or when the focused
        /// node's type has no registered editor.
        /// </summary>
        private FrameBase currentFrame = null;
        /// <summary>
        /// Node that had focus before the last change, recorded even when the new focus is null.
        /// </summary>
        private TreeListNode previousNode = null;
        /// <summary>
        /// Explicit edit flag; EditMode also reports true while the current frame has changes.
        /// </summary>
        private bool editMode = false;

        /// <summary>
        /// Finds the image stored under key in imageSmall and returns its position in that
        /// collection.
        /// </summary>
        protected int GetImageIndex(string key)
        {
            return imageSmall.Images.IndexOf(imageSmall.Images[key]);
        }

        #region EditMode
        public bool EditMode
        {
            get
            {
                if (this.currentFrame == null) 
                {
                    return editMode;                
                }
                else
                {
                    // Setting EditMode to false does not clear a frame's changes, so the getter
                    // keeps returning true until HasChanged turns false.
                    return editMode || currentFrame.HasChanged;
                }
            }
            set
            {
                editMode = value;
            }
        }
        #endregion

        #region Ctor
        public MdiContainerControl()
            : base()
        {
            InitializeComponent();            
        }
        #endregion

        #region Current Control Property
        protected FrameBase CurrentFrame
        {
            get { return this.currentFrame; }
        }

        protected TreeListNode PreviousNode
        {
            get { return this.previousNode; }
        }
        #endregion


        protected TreeList CurrentTreeList
        {
            get
            {
                return this.treeList;
            }
        }

        protected DevExpress.XtraEditors.SplitContainerControl CurrentSplitContainer
        {
            get
            {
                return this.splitContainer;
            }
        }

        protected DevExpress.Utils.ImageCollection CurrentImages
        {
            get
            {
                return this.imageSmall;
            }
        }
        /// <summary>
        /// 当前树节点
        /// </summary>
        public TreeListNode CurrentNode
        {
            get
            {
                return this.treeList.FocusedNode;
            }
        }
        /// <summary>
        /// 当前记录
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                // Null when nothing is focused or when the node's FObject cell holds something
                // other than a DataRow.
                if (this.CurrentNode == null)
                {
                    return null;
                }
                else if (this.CurrentNode["FObject"] != null && this.CurrentNode["FObject"] is DataRow)
                {
                    return (DataRow)this.CurrentNode["FObject"];
                }
                else
                {
                    return null;
                }
            }
        }
        #region 初始化支持函数
        /// <summary>
        /// Order matters: action groups exist before BuildCurrentUI, and editors are registered
        /// before events are wired. Events are wired before OnInitializationTree, so focus changes
        /// while a subclass fills the tree already reach UpdateCurrentFrame. This override does not
        /// call the base one, so it does not raise Initializationed.
        /// </summary>
        protected override void OnInitialization()
        {
            this.OnInitializationDataSources();
            this.OnInitializationImages();
            this.OnInitializationActionGroups(this.CurrentFunctionalInfo.ActionGroups);
            this.OnInitializationActionHandlers();
            this.OnInitializationFrameEditors();
            this.OnInitializationEvents();
            this.OnInitializationTree();
            this.BuildCurrentUI();
        }
        #endregion

        #region About Tree
        protected TreeListNode CreateTreeNode(TreeListNode parentNode, object nodeType, DataRow dataRow, string imageField)
        {
            // The caption is the client-language text for the row's FNumber value.
            return CreateTreeNode(parentNode, Global.GetLangAtClient(dataRow["FNumber"].ToString()),
                nodeType, dataRow,
                imageField);
        }

        protected TreeListNode CreateTreeNode(TreeListNode parentNode, string caption,object nodeType, DataRow dataRow, string imageField)
        {
            object glyphBytes = dataRow[imageField];
            // Values are given in the column order FType, FCaption, FObject, the columns that
            // OnInitializationTree ensures.
            TreeListNode newnode = this.treeList.AppendNode(new object[] { nodeType, caption, dataRow }, parentNode);
            // Only a byte array in imageField is read as an image. Each call adds it to imageSmall
            // as a new entry and uses the new index for both normal and selected state. Any other
            // value leaves the node's default image.
            if (glyphBytes is byte[])
            {
                using (MemoryStream stream = new MemoryStream((byte[])glyphBytes))
                {
                    Image image = Image.FromStream(stream);
                    newnode.SelectImageIndex = newnode.ImageIndex = imageSmall.Images.Add(image);
                    return newnode;
                }
            }
            else
            {
                return newnode;
            }
        }

        protected TreeListNode CreateTreeNode(TreeListNode parentNode, string caption, object nodeType, DataRow dataRow, int imageIndex)
        {
            TreeListNode newnode = this.treeList.AppendNode(new object[] { nodeType, caption, dataRow }, parentNode);
            newnode.ImageIndex = newnode.SelectImageIndex = imageIndex;
            return newnode;
        }
        #endregion
        /// <summary>
        /// 注栈FrameEditor
        /// </summary>
        protected void RegisterFrameEditor(object editorTypeTag, Type editorType)
        {
            // The tag is matched against node FType values. Registering a tag again replaces its
            // type, but a frame already created for that tag stays cached and is still reused.
            if (frameEditors.ContainsKey(editorTypeTag))
            {
                frameEditors[editorTypeTag] = editorType;
            }
            else
            {
                frameEditors.Add(editorTypeTag, editorType);
            }
        }

        protected virtual void OnInitializationFrameEditors()
        {
        }
        // 初始空间图片载入
        protected virtual void OnInitializationImages()
        {
        }
        //数据源初始话
        protected virtual void OnInitializationDataSources()
        {            
        }
        // 影藏节点的Type和Object
        protected virtual void OnInitializationTree()
        {
            // Columns are added only if absent, so a subclass or the designer can define them
            // first; FCaption is the only visible one.
            if (this.treeList.Columns.ColumnByFieldName("FType") == null)
            {
                var objColumn = this.treeList.Columns.AddField("FType");
                objColumn.Visible = false;
            }

            if (this.treeList.Columns.ColumnByFieldName("FCaption") == null)
            {
                var captionColumn = this.treeList.Columns.AddField("FCaption");
                captionColumn.Visible = true;
                captionColumn.VisibleIndex = 0;
            }

            if (this.treeList.Columns.ColumnByFieldName("FObject") == null)
            {
                var objColumn = this.treeList.Columns.AddField("FObject");
                objColumn.Visible = false;
            }
        }
        // 操作初始化
        protected virtual void OnInitializationActionHandlers()
        {            
        }
        // 注册事件
        protected virtual void OnInitializationEvents()
        {
            // No tree handlers are attached in the designer.
            if (this.DesignMode)
            {
                return;
            }
            // BeforeFocusNode can stop the move in edit mode; FocusedNodeChanged then swaps the
            // frame.
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.TreeListBeforeFocusNode);
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeListFocusedNodeChanged);
        }
        #region 其它相关函数
        /// <summary>
        /// 更新数据操作对象到节点相关点
        /// </summary>
        /// <param name="curNode"></param>
        protected virtual void OnUpdateDataSourcePosition(TreeListNode curNode)
        {            
        }
        /// <summary>
        /// 初始化Frame对应的窗体
        /// </summary>
        protected virtual void OnInitializationFrameProperites(FrameBase frame)
        { 
        }
        /// <summary>
        /// 当前窗体更新
        /// </summary>
        protected virtual void OnUpdateFrameProperites(FrameBase frameBase)
        {
        }
        /// <summary>
        /// 更新当前窗体
        /// </summary>
        protected void UpdateCurrentFrame(TreeListNode curNode)
        {
            // FType selects the editor; a node with no type leaves the current frame and the
            // actions as they are.
            object glyph = curNode["FType"];

            //为空时（如没有自身节点）,不渲染
            if (glyph == null)
            {
                return;
            }

            // One frame per FType value: the first visit creates it with Activator, which needs a
            // parameterless constructor, and caches it in frameInstances.
            bool hasCreated = frameInstances.ContainsKey(glyph);
            if (!hasCreated)
            {
                if (frameEditors.ContainsKey(glyph))
                {
                    FrameBase frame = (FrameBase)Activator.CreateInstance(frameEditors[glyph]);
                    // The frame gets this control's FunctionalInfo table and the property hook
                    // before it is cached and initialized.
                    frame.FunctionalInfo = this.FunctionalInfo;
                    this.OnInitializationFrameProperites(frame);

                    frameInstances.Add(glyph, frame);                    
                    this.currentFrame = frame;
                }
                else
                {
                    //未知的结点类也使用同一个编辑内容
                    currentFrame = null;
                }                
            }
            else
            {
                this.currentFrame = frameInstances[glyph];
            }

            if (this.currentFrame != null)
            {
                // CurrentNode is stored before OnUpdateFrameProperites so the hook can read it.
                this.currentFrame.Properties["CurrentNode"] = curNode;
                this.OnUpdateFrameProperites(this.currentFrame);

                // A cached frame only reloads its editors from the node's FObject, while a new one
                // runs full Initialization with this control as its container.
                if (hasCreated)
                {
                    this.currentFrame.UpdateEditorValues(curNode["FObject"]);
                }
                else
                {
                    this.currentFrame.Initialization(curNode["FObject"], this);
                }
                
                this.currentFrame.Visible = this.currentFrame.Enabled = true;
                this.currentFrame.Dock = DockStyle.Fill;
                // Parenting to Panel2 on every call puts a reused frame back in the right panel
                // after it was hidden.
                this.currentFrame.Parent = this.splitContainer.Panel2;
                this.currentFrame.Focus();
                // Moves focus into the first tab-stop control inside the frame.
                this.currentFrame.SelectNextControl(this.currentFrame, true, true, true, true);
            }

            // Runs even when no editor matched, so the container's actions follow the newly
            // focused node.
            this.ReBuildActions();
        }
        /// <summary>
        /// 当前树节点发生更变时事件。
        /// </summary>
        private void TreeListFocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {            
            TreeListNode oldNode = e.OldNode;
            TreeListNode node = e.Node;

            RaiseFocusedNodeChanged(oldNode, node);
        }

        private void RaiseFocusedNodeChanged(TreeListNode oldNode,TreeListNode curNode)
        {
            // Nothing happens when focus stays on the same node.
            if (object.Equals(oldNode, curNode))
            {
                return;
            }
            previousNode = oldNode;
            // Losing focus entirely records the old node but leaves the current frame showing.
            if (curNode == null)
            {
                return;
            }
            // Lets a subclass position its data source on the new node before the frame reads it.
            this.OnUpdateDataSourcePosition(curNode);

            //当当前窗体的节点和焦点的节点不同时，将原窗体置为不可见
            if (this.currentFrame != null)
            {
                // The old frame is hidden only when the type changes or there was no old node. For
                // the same type, UpdateCurrentFrame refills that same cached frame, so it stays
                // visible.
                if (oldNode == null || !object.Equals(oldNode["FType"], curNode["FType"]))
                {
                    this.currentFrame.Visible = this.currentFrame.Enabled = false;
                }
            }
            //更新当前窗体
            this.UpdateCurrentFrame(curNode);
        }

        private void TreeListBeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            // Refocusing the node that already has focus skips the edit-mode check.
            if (e.Node == ((FocusedNodeChangedEventArgs)e).OldNode)
            {
                return;
            }
            // While EditMode is true, the user is warned and focus stays on the current node.
            if (this.EditMode)
            {
                LtMessageBox.MessageExclamation(Global.GetLangAtClient("Global_CannotChangeTreeNodeInEditMode"));
                e.CanFocus = false;
            }
        }
        #endregion

        #region 动作构造函数
        protected virtual void OnInitializationActionGroups(System.Collections.Generic.List<ActionInfoGroup> actionGroups)
        {
            
        }

        /// <summary>
        /// The default asks the hosting container to rebuild its UI; ReBuildActions and the end of
        /// OnInitialization both arrive here.
        /// </summary>
        protected virtual void OnBuildCurrentUI()
        {
            FunctionalContainer.BuildCurrentUI();
        }
        protected void BuildCurrentUI()
        {
            this.OnBuildCurrentUI();
        }
        #endregion

        #region 节点支持

        /// <summary>
        /// 移动TreeNode到
        /// </summary>
        protected void MoveTreeNodeToChilds(TreeListNode parentNode, TreeListNode moveNode)
        {
            // Copies the node under parentNode with the same three values and image, then moves
            // its children the same way, depth first. Afterwards the original is removed through
            // its ParentNode, so moveNode needs a parent node.
            TreeListNode newNode = this.treeList.AppendNode(
                new object[] { moveNode["FType"], moveNode["FCaption"], moveNode["FObject"] }, parentNode);
            newNode.SelectImageIndex = newNode.ImageIndex = moveNode.ImageIndex;

            // Children are collected first because each recursive call removes a child from
            // moveNode.Nodes, which would otherwise change while being enumerated.
            List<TreeListNode> moveChilds = new List<TreeListNode>();
            foreach (TreeListNode child in moveNode.Nodes)
            {
                moveChilds.Add(child);
            }

            foreach (TreeListNode child in moveChilds)
            {
                this.MoveTreeNodeToChilds(newNode, child);
            }

            //从原父节点中删除
            moveNode.ParentNode.Nodes.Remove(moveNode);
            // The target branch is expanded so the moved nodes are visible.
            parentNode.ExpandAll();
        }        
        /// <summary>
        /// 交换2个树节点里面的值,允许差异类的信息交换。交换OrderField属性
        /// </summary>
        protected void SwapNodeSort(TreeListNode node1, TreeListNode node2, string orderField)
        {
            // Updates are suspended for the whole swap and resumed in finally, even if a step
            // throws.
            this.treeList.BeginUpdate();
            try
            {
                // Child lists are captured before any node changes because the moves below alter
                // both Nodes collections.
                List<TreeListNode> node1Childs = new List<TreeListNode>();
                List<TreeListNode> node2Childs = new List<TreeListNode>();

                foreach (TreeListNode child in node1.Nodes)
                {
                    node1Childs.Add(child);
                }

                foreach (TreeListNode child in node2.Nodes)
                {
                    node2Childs.Add(child);
                }

                int imageIndex = node1.ImageIndex;
                object imageKey = node1["FType"];
                // Both nodes must hold DataRows in FObject that have the orderField column.
                DataRow newDataRow = (DataRow)node1["FObject"];
                string caption = node1["FCaption"].ToString();

                // The order values of the two rows are exchanged. Example: row A at node1 with
                // order 1 and row B at node2 with order 2 end as A=2 and B=1.
                object orderValue = newDataRow[orderField];

                ((DataRow)node1["FObject"])[orderField] = ((DataRow)node2["FObject"])[orderField];
                ((DataRow)node2["FObject"])[orderField] = orderValue;

                // Then the node contents trade places, so node1 shows row B and node2 shows row A,
                // matching their new order values.
                node1["FObject"] = node2["FObject"];
                node1["FType"] = node2["FType"];
                node1["FCaption"] = node2["FCaption"];
                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;

                node2["FObject"] = newDataRow;
                node2["FCaption"] = caption;
                node2["FType"] = imageKey;
                node2.ImageIndex = node2.SelectImageIndex = imageIndex;

                //对节点儿进行处理
                foreach (TreeListNode child in node1Childs)
                {
                    // Children follow their rows: node1's former children move under node2, which
                    // now holds node1's former row, and the reverse.
                    this.MoveTreeNodeToChilds(node2, child);
                }

                foreach (TreeListNode child in node2Childs)
                {
                    this.MoveTreeNodeToChilds(node1, child);
                }
            }
            finally
            {
                this.treeList.EndUpdate();
            }
        }
        #endregion

        #region 对外服务函数接口
        /// <summary>
        /// Public entry that rebuilds the container UI through BuildCurrentUI.
        /// </summary>
        public void ReBuildActions()
        {
            this.BuildCurrentUI();
        }

        #endregion
        /// <summary>
        /// Explicit interface member: frames asking the container for its Parent get the right
        /// panel, not this control's own parent.
        /// </summary>
        Control IFrameContainer.Parent
        {
            get { return this.splitContainer.Panel2; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MdiContainerControl));
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.gpTree = new DevExpress.XtraEditors.GroupControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.imageSmall = new DevExpress.Utils.ImageCollection();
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
            this.splitContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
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
            this.splitContainer.Size = new System.Drawing.Size(698, 542);
            this.splitContainer.SplitterPosition = 200;
            this.splitContainer.TabIndex = 1;
            this.splitContainer.Text = "splitContainer";
            // 
            // gpTree
            // 
            this.gpTree.Controls.Add(this.treeList);
            this.gpTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpTree.Location = new System.Drawing.Point(0, 0);
            this.gpTree.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gpTree.Name = "gpTree";
            this.gpTree.Size = new System.Drawing.Size(200, 542);
            this.gpTree.TabIndex = 0;
            // 
            // treeList
            // 
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList.ColumnsImageList = this.imageSmall;
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(2, 22);
            this.treeList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeList.Name = "treeList";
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
            this.treeList.Size = new System.Drawing.Size(196, 518);
            this.treeList.TabIndex = 1;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // MdiContainerControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 542);
            this.Controls.Add(this.splitContainer);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MdiContainerControl";
            this.Text = "MdiContainerControl";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            this.gpTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
        /// <summary>
        /// Maps FType values to frame types. frameInstances holds the one created frame per value,
        /// and nothing here removes it, so it is kept for the life of the control.
        /// </summary>
        private readonly Dictionary<object, Type> frameEditors = new Dictionary<object, Type>();
        private readonly Dictionary<object, FrameBase> frameInstances = new Dictionary<object, FrameBase>();

        /// <summary>
        /// Designer-created controls: the left panel holds gpTree with treeList, and the right
        /// panel hosts the frames.
        /// </summary>
        protected DevExpress.XtraEditors.SplitContainerControl splitContainer;
        protected DevExpress.XtraEditors.GroupControl gpTree;
        protected DevExpress.XtraTreeList.TreeList treeList;
        protected DevExpress.Utils.ImageCollection imageSmall;
    }
}
