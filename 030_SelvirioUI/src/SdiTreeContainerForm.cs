/*
 * Pairs a navigation tree on the left with one editor frame on the right panel of a split
 * container. Subclasses register a frame type per node type and fill the tree through virtual
 * hooks. Each node stores its type, caption and bound object in the FType, FCaption and FObject
 * columns. When focus moves, BeforeFocusNode refuses the move while EditMode is on. Otherwise the
 * change handler updates the data position and calls UpdateCurrentFrame, which creates a frame for
 * a node type once, caches it and reuses it for later nodes of that type. EditMode combines a
 * settable flag with the current frame's change state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace Selvirio.UI
{
    /// <summary>
    /// 带单节点的SDI容器窗体基类
    /// </summary>
    public class SdiTreeContainerForm : SdiContainerForm, IFrameContainer
    {
        //当前的对象编辑界面
        private FrameBase currentFrame;

        //保存上一个获取焦点的节点
        private TreeListNode previousNode;

        //保存当前程序运行状态。为编辑模式或为只读模式
        private bool editMode;

        //记载所有编辑界面所需要的编辑界面类型
        private readonly Dictionary<object, Type> frameEditors = new Dictionary<object, Type>();

        //记载所有编辑界面的实例,为编辑界面的重复利用作准备
        private readonly Dictionary<object, FrameBase> frameInstances = new Dictionary<object, FrameBase>();

        private IContainer components;
        /// <summary>
        /// Protected so subclasses can append nodes directly, as CqsForm does in its tree hook.
        /// </summary>
        protected TreeList treeList;
        protected ImageCollection imageSmall;
        protected SplitContainerControl splitContainer;
        protected GroupControl gpTree;
        /// <summary>
        /// Exposed to the base form through the CurrentBarManager override.
        /// </summary>
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        /// <summary>
        /// 构造一个SDI容器
        /// </summary>
        public SdiTreeContainerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取或设置程序的运行状态
        /// </summary>
        public bool EditMode
        {
            // With the flag false and no frame, the result is false. Once a shown frame reports
            // HasChanged, the result is true while the flag is still false, so setting false alone
            // does not end edit mode while the frame holds changes.
            get
            {
                //如果编辑模式为真或当前编辑界面有改变的状态,则结果为真
                return currentFrame == null ? editMode : (editMode || currentFrame.HasChanged);
            }
            set { editMode = value; }
        }

        /// <summary>
        /// 获取当前编辑界面
        /// </summary>
        protected internal FrameBase CurrentFrame
        {
            get { return currentFrame; }
        }

        /// <summary>
        /// 获取上一个获取焦点的节点
        /// </summary>
        protected internal TreeListNode PreviousNode
        {
            get { return previousNode; }
        }

        /// <summary>
        /// 获取当前的TreeList对象
        /// </summary>
        protected internal TreeList CurrentTreeList
        {
            get { return treeList; }
        }

        /// <summary>
        /// 获取当前的分隔容器
        /// </summary>
        protected SplitContainerControl CurrentSplitContainer
        {
            get { return splitContainer; }
        }

        /// <summary>
        /// 获取当前使用的图标集合
        /// </summary>
        protected internal ImageCollection CurrentImages
        {
            get { return imageSmall; }
        }

        /// <summary>
        /// 获取当前的节点
        /// </summary>
        public TreeListNode CurrentNode
        {
            get { return treeList.FocusedNode; }
        }

        /// <summary>
        /// 获取当前的数据源
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                // Returns null when no node is focused, and also when FObject holds anything other
                // than a DataRow.
                if (CurrentNode == null) return null;
                return CurrentNode["FObject"] != null && CurrentNode["FObject"] is DataRow ? (DataRow)CurrentNode["FObject"] : null;
            }
        }

        /// <summary>
        /// 获取当前的BarManager
        /// </summary>
        protected override BarManager CurrentBarManager
        {
            get { return barManager; }
        }

        /// <summary>
        /// 创建树节点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="nodeType">节点类型</param>
        /// <param name="dataRow">数据源</param>
        /// <param name="imageKey">节点显示的图标关键值</param>
        /// <returns>创建的节点</returns>
        protected TreeListNode CreateTreeNode(TreeListNode parentNode, object nodeType, DataRow dataRow, string imageKey)
        {
            // The caption comes from CommonHelper.GetLocalName for the row.
            return this.CreateTreeNode(parentNode, CommonHelper.GetLocalName(dataRow), nodeType, dataRow, imageKey);
        }

        /// <summary>
        /// 创建树节点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="caption">节点标题</param>
        /// <param name="nodeType">节点类型</param>
        /// <param name="dataRow">数据源</param>
        /// <param name="imageKey">节点显示的图标关键值</param>
        /// <returns></returns>
        protected TreeListNode CreateTreeNode(TreeListNode parentNode, string caption, object nodeType, DataRow dataRow, string imageKey)
        {
            TreeListNode node = treeList.AppendNode(new object[]{nodeType, caption, dataRow}, parentNode);
            // The same image index is used for the normal and the selected state.
            node.SelectImageIndex = node.ImageIndex = this.GetImageIndex(imageKey);
            return node;
        }

        /// <summary>
        /// 根据键获取图标集合里的图片索引
        /// </summary>
        /// <param name="key">图标关键字</param>
        /// <returns></returns>
        protected internal int GetImageIndex(string key)
        {
            // The key is resolved to an image first, then to that image's position in the
            // collection.
            Image image = imageSmall.Images[key];
            return imageSmall.Images.IndexOf(image);
        }

        protected override void OnInitializationControls()
        {
            // The tree is cleared before editors are registered and nodes are built. This also
            // drops the two empty placeholder nodes that InitializeComponent appends.
            base.OnInitializationControls();

            //首先清除树里的所有节点
            treeList.ClearNodes();

            //初始化当前窗体可以使用的编辑界面窗体
            this.OnInitializationFrameEditors();

            //初始化树及树内的节点
            this.OnInitializationTree();
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        protected virtual void OnInitializationTree()
        {
            // Columns are added in the order FType, FCaption, FObject, and value arrays passed to
            // AppendNode must follow that order; only FCaption is shown.
            treeList.Columns.AddField("FType").Visible = false;
            TreeListColumn column = treeList.Columns.AddField("FCaption");
            treeList.Columns.AddField("FObject").Visible = false;

            column.Visible = true;
            column.VisibleIndex = 0;
        }

        /// <summary>
        /// 初始化视图编辑界面列表
        /// </summary>
        protected virtual void OnInitializationFrameEditors()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (this.DesignMode)
                return;

            // A node already focused at load gets its frame shown by raising the change with a
            // null old node, which never equals a non-null node.
            if (treeList.FocusedNode != null)
                this.RaiseFocusedNodeChanged(null, treeList.FocusedNode);
        }

        /// <summary>
        /// 注册帧编辑器
        /// </summary>
        /// <param name="editorTypeTag">编辑类型标识</param>
        /// <param name="editorType">编辑类型</param>
        protected void RegisterFrameEditor(object editorTypeTag, Type editorType)
        {
            // Registering a tag again replaces its type, but a frame already created for that tag
            // stays in frameInstances and keeps being reused.
            if (frameEditors.ContainsKey(editorTypeTag))
            {
                frameEditors[editorTypeTag] = editorType;
                return;
            }

            frameEditors.Add(editorTypeTag, editorType);
        }

        /// <summary>
        /// 挂载事件
        /// </summary>
        protected override void OnInitializationEvents()
        {
            base.OnInitializationEvents();

            if (this.DesignMode)
                return;

            // Hooked only outside design mode. BeforeFocusNode runs first and can cancel the move;
            // FocusedNodeChanged then switches frames.
            treeList.BeforeFocusNode += this.TreeListBeforeFocusNode;
            treeList.FocusedNodeChanged += this.TreeListFocusedNodeChanged;
        }

        /// <summary>
        /// 更新当前的编辑界面
        /// </summary>
        /// <param name="curNode"></param>
        private void UpdateCurrentFrame(TreeListNode curNode)
        {
            // The node's FType value is the key into both dictionaries; a node without one returns
            // here, leaving the current frame and the actions as they were.
            object editType = curNode["FType"];
            if (editType == null)
                return;

            bool isExists = frameInstances.ContainsKey(editType);
            // On the first visit of a type, a registered type is created through its parameterless
            // constructor, given its properties once and cached. An unregistered type leaves no
            // current frame.
            if (!isExists)
                if (frameEditors.ContainsKey(editType))
                {
                    var frame = (FrameBase)Activator.CreateInstance(frameEditors[editType]);
                    this.OnInitializationFrameProperites(frame);

                    frameInstances.Add(editType, frame);
                    this.currentFrame = frame;
                }
                else
                {
                    this.currentFrame = null;
                }
            else
                this.currentFrame = frameInstances[editType];

            if (this.currentFrame != null)
            {

                // Every switch, to a new or a reused frame, stores the node in the frame's
                // properties and lets subclasses refresh them.
                this.currentFrame.Properties["CurrentNode"] = curNode;
                this.OnUpdateFrameProperites(this.currentFrame);

                // A cached frame only reloads its editors from FObject; a new one is fully
                // initialized with FObject and this container.
                if (isExists)
                    this.currentFrame.UpdateEditorValues(curNode["FObject"]);
                else
                    this.currentFrame.Initialization(curNode["FObject"], this);

                // The frame is shown, docked to fill the right panel and focused on its first tab
                // stop.
                currentFrame.Visible = currentFrame.Enabled = true;
                currentFrame.Dock = DockStyle.Fill;
                currentFrame.Parent = splitContainer.Panel2;
                currentFrame.Focus();
                currentFrame.SelectNextControl(currentFrame, true, true, true, true);
            }

            // Rebuilt last, so action availability reflects the frame now shown and its share of
            // EditMode.
            this.ReBuildActions();
        }

        /// <summary>
        /// 树列表焦点改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var oldNode = e.OldNode;
            var curNode = e.Node;
            this.RaiseFocusedNodeChanged(oldNode, curNode);
        }

        /// <summary>
        /// 触发焦点改变的动作
        /// </summary>
        /// <param name="oldNode"></param>
        /// <param name="curNode"></param>
        private void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode curNode)
        {
            // Refocusing the same node does nothing, while a null old node with a non-null new one
            // always proceeds.
            if (object.Equals(oldNode, curNode))
                return;

            var oldCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // PreviousNode is recorded even when no node is focused now; the early return
                // below still restores the cursor in finally.
                this.previousNode = oldNode;
                if (curNode == null)
                    return;

                // Subclasses move their data sources to the node before the frame reads the node's
                // object.
                this.OnUpdateDataSourcePosition(curNode);

                // The panel is hidden when the editor type changes or there is no old node; a node of
                // the same type reuses the same instance, which UpdateCurrentFrame shows again.
                if (this.currentFrame != null && (oldNode == null || !object.Equals(oldNode["FType"], curNode["FType"])))
                    currentFrame.Visible = currentFrame.Enabled = false;

                this.UpdateCurrentFrame(curNode);
            }
            finally
            {
                this.Cursor = oldCursor;
            }
        }

        /// <summary>
        /// 执行焦点改变之前的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeListBeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (e.Node == e.OldNode)
                return;

            // While EditMode is on, the move is refused with a message, so the user must leave
            // edit mode before switching nodes.
            if (this.EditMode)
            {
                LtMessageBox.MessageExclamation(Properties.Resources.LogicalTableForm_CannotChangeNode);
                e.CanFocus = false;
            }
        }

        /// <summary>
        /// 当焦点节点变化时更新对应数据源的位置
        /// </summary>
        /// <param name="curNode">当前焦点节点</param>
        protected virtual void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
        }

        /// <summary>
        /// 当初始化帧属性时
        /// </summary>
        /// <param name="frame">编辑帧</param>
        protected virtual void OnInitializationFrameProperites(FrameBase frame)
        {
        }

        /// <summary>
        /// 当帧属性发生改变时
        /// </summary>
        /// <param name="frameBase">编辑帧</param>
        protected virtual void OnUpdateFrameProperites(FrameBase frameBase)
        {
        }

        //实现IFrameContainer的属性
        Control IFrameContainer.Parent
        {
            // Frames hosted through IFrameContainer see the right panel as their parent, not the
            // form's own parent.
            get { return splitContainer.Panel2; }
        }

        protected override void Dispose(bool disposing)
        {
            // This disposes the image collection and bar manager, both created with components as
            // their container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(SdiTreeContainerForm));
            treeList = new TreeList();
            imageSmall = new ImageCollection(components);
            splitContainer = new SplitContainerControl();
            gpTree = new GroupControl();
            barManager = new BarManager(components);
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((ISupportInitialize)(treeList)).BeginInit();
            ((ISupportInitialize)(imageSmall)).BeginInit();
            ((ISupportInitialize)(splitContainer)).BeginInit();
            splitContainer.SuspendLayout();
            ((ISupportInitialize)(gpTree)).BeginInit();
            gpTree.SuspendLayout();
            ((ISupportInitialize)(barManager)).BeginInit();
            SuspendLayout();
            // 
            // treeList
            // 
            treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            treeList.ColumnsImageList = imageSmall;
            treeList.Dock = DockStyle.Fill;
            treeList.Location = new Point(2, 23);
            treeList.Name = "treeList";
            treeList.BeginUnboundLoad();
            treeList.AppendNode(new object[0], -1);
            treeList.AppendNode(new object[0], 0);
            treeList.EndUnboundLoad();
            treeList.OptionsBehavior.Editable = false;
            treeList.OptionsMenu.EnableColumnMenu = false;
            treeList.OptionsMenu.EnableFooterMenu = false;
            treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            treeList.OptionsView.ShowColumns = false;
            treeList.OptionsView.ShowHorzLines = false;
            treeList.OptionsView.ShowIndentAsRowStyle = true;
            treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowVertLines = false;
            treeList.SelectImageList = imageSmall;
            treeList.Size = new Size(196, 375);
            treeList.TabIndex = 1;
            treeList.TreeLineStyle = LineStyle.Percent50;
            // 
            // imageSmall
            // 
            imageSmall.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Location = new Point(0, 0);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(gpTree);
            splitContainer.Panel1.Text = "Panel1";
            splitContainer.Panel2.Text = "Panel2";
            splitContainer.Size = new Size(575, 400);
            splitContainer.SplitterPosition = 200;
            splitContainer.TabIndex = 2;
            splitContainer.Text = "splitContainer";
            // 
            // gpTree
            // 
            gpTree.Controls.Add(treeList);
            gpTree.Dock = DockStyle.Fill;
            gpTree.Location = new Point(0, 0);
            gpTree.Name = "gpTree";
            gpTree.Size = new Size(200, 400);
            gpTree.TabIndex = 0;
            // 
            // barManager
            // 
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Size = new Size(575, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 400);
            barDockControlBottom.Size = new Size(575, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Size = new Size(0, 400);
            // 
            // barDockControlRight
            // 
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(575, 0);
            barDockControlRight.Size = new Size(0, 400);
            // 
            // SdiTreeContainerForm
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(575, 400);
            Controls.Add(splitContainer);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "SdiTreeContainerForm";
            Text = "SdiTreeContainerForm";
            ((ISupportInitialize)(treeList)).EndInit();
            ((ISupportInitialize)(imageSmall)).EndInit();
            ((ISupportInitialize)(splitContainer)).EndInit();
            splitContainer.ResumeLayout(false);
            ((ISupportInitialize)(gpTree)).EndInit();
            gpTree.ResumeLayout(false);
            ((ISupportInitialize)(barManager)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
