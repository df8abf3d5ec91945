/*
 * Edits the barcode settings of one functional point, given by functionalId. The master source
 * (T_BarcodeSource, filtered by that ID) has child sources for query columns, store columns,
 * property groups and copy mappings. The left tree shows the master row, the list of query columns
 * and the list of store columns. Focusing a node shows a frame for its node type in the right
 * panel; one frame is created per type and reused. Edit mode is nothing more than
 * dsMaster.HasChanged, and while it is true the form will not close, the tree cannot collapse,
 * focus cannot move, and the toolbar shows Save and Undo instead of Close.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using Furious;
using Furious.Data;
using Furious.Design;
using Furious.Common;
using DevExpress.XtraEditors;
using Selvirio.Business;

namespace Selvirio.UI
{
    public partial class BarcodeSourceForm : SelvirioForm, IFrameContainer
    {
        /// <summary>
        /// Values are stored in each node's FNodeType cell and cast back from it. Image indexes are
        /// set apart from these values: StoreColumnNode has value 4 but uses image 5.
        /// </summary>
        protected enum TreeNodeType
        {
            MasterNode,
            QueryColumnListNode,
            QueryColumnNode,
            StoreSettingNode,
            StoreColumnNode
        }

        /// <summary>
        /// Filters the master query and is written into FFunctionalID when a default master row has
        /// to be created.
        /// </summary>
        private readonly Guid functionalId;
        private FrameBase currentFrame;

        /// <summary>
        /// Set in FocusedNodeChanged to the node that lost focus, so OnUndo can move focus there
        /// before it removes the node of a discarded new row.
        /// </summary>
        private TreeListNode previousNode; //前一个节点, 进行编辑状态的节点切换,为能返回进入编辑模式前的节点
        /// <summary>
        /// Its "CurrentRecord" property is handed to every frame as "FunctionalRecord".
        /// </summary>
        private ActionInfo currentActionInfo;

        /// <summary>
        /// Frames are built with Activator.CreateInstance, so each type listed here needs a public
        /// parameterless constructor and must derive from FrameBase.
        /// </summary>
        private readonly Dictionary<TreeNodeType, Type> treeNodeFrameTypes = new Dictionary<TreeNodeType, Type>
                                                                                {
                                                                                   {TreeNodeType.MasterNode, typeof(BarcodeBaseInfoFrame)},
                                                                                   {TreeNodeType.QueryColumnListNode, typeof(BarcodeSourceQueryColumnsFrame)},
                                                                                   {TreeNodeType.QueryColumnNode, typeof(BarcodeSourceQueryColumnInfoFrame)},
                                                                                   {TreeNodeType.StoreSettingNode, typeof(BarcodeSourceStoreMappingFrame)},
                                                                                   {TreeNodeType.StoreColumnNode, typeof(BarcodeSourceStoreColumnInfoFrame)}
                                                                                };
        /// <summary>
        /// Frames created so far, keyed by node type. All QueryColumnNode nodes share one frame,
        /// and so do all StoreColumnNode nodes; a reused frame is refilled through
        /// UpdateEditorValues.
        /// </summary>
        private readonly Dictionary<TreeNodeType, FrameBase> treeNodeFrameIns = new Dictionary<TreeNodeType, FrameBase>();

        public BarcodeSourceForm(Guid functionalId,ActionInfo currentActionInfo)
        {
            this.functionalId = functionalId;
            this.currentActionInfo = currentActionInfo;
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the tree reads dsMaster.CurrentRowView, so the data must load first, and
        /// the toolbar depends on EditMode.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeDataSource();
            InitializeTreeList();
            ReBuildActions();
        }

        /// <summary>
        /// Closing is cancelled with a message while there are unsaved changes; the user must save
        /// or undo first.
        /// </summary>
        private void BarcodeSourceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (EditMode)
            {
                LtMessageBox.MessageInfo(Properties.Resources.BarcodeSource_Info_CanNotClose);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 编辑模式
        /// </summary>
        protected bool EditMode
        {
            get { return dsMaster.HasChanged; }
        }

        #region Tree Accessor

        internal TreeListNode CurrentTreeNode
        {
            get
            {
                return treeList.Selection[0];
            }
        }

        protected TreeNodeType CurrentNodeType
        {
            // The cast works because InitializeTreeList and the Build methods put a TreeNodeType
            // value in the first cell of every node.
            get { return (TreeNodeType)CurrentTreeNode["FNodeType"]; }
        }

        protected object CurrentNodeObject
        {
            get { return CurrentTreeNode["FObject"]; }
        }

        protected DataRowView CurrentRowView
        {
            // Every node built here stores a DataRowView in FObject: the master and the two list
            // nodes hold the master row, and column nodes hold their own row.
            get { return CurrentNodeObject as DataRowView; }
        }

        protected DataRow CurrentRow
        {
            get { return CurrentRowView == null ? null : CurrentRowView.Row; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Commits the sources, then the frame, then rebuilds the toolbar, which now shows Close
        /// because HasChanged is false. A column node's caption is refreshed because its names may
        /// have been edited. If a step throws, the error is shown and the toolbar is left as it
        /// was.
        /// </summary>
        protected void OnSave(object sender, ItemClickEventArgs e)
        {
            try
            {
                dsMaster.AcceptChanges(true);
                currentFrame.AcceptChanges();
                ReBuildActions();

                switch (CurrentNodeType)
                {
                    case TreeNodeType.QueryColumnNode:
                    case TreeNodeType.StoreColumnNode:
                        CurrentTreeNode["FCaption"] = CommonHelper.GetLocalName((DataRowView)CurrentNodeObject);
                        break;
                }
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>
        /// After cancelling, a row that was new (Added or Detached) has nothing to show. Focus
        /// therefore returns to previousNode and the node is deleted. Focus moves first so the
        /// deleted node is not the focused one. EditMode is already false by then, so
        /// BeforeFocusNode does not block the move.
        /// </summary>
        protected void OnUndo(object sender, ItemClickEventArgs e)
        {
            dsMaster.CancelChanges();
            currentFrame.CancelChanges();
            ReBuildActions();

            if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
            {
                TreeListNode currentTreeNode = CurrentTreeNode;
                treeList.FocusedNode = previousNode;
                treeList.DeleteNode(currentTreeNode);
            }
        }
        #endregion

        #region DataSource

        /// <summary>
        /// The access object is set before the filter, and RecordLoaded is hooked before
        /// ReloadRecords, so that the first load can create a default row. Both source IDs are
        /// validated by the same handler.
        /// </summary>
        private void InitializeDataSource()
        {
            dsMaster.DbAccess = DbSelvirio;
            // Restricts the master source to the record of this functional point; the Guid is
            // formatted into the clause as text.
            dsMaster.SourceScript.WhereBase = string.Format("T_BarcodeSource.FFunctionalID='{0}'", functionalId);
            dsMaster.SourceEvents.RecordLoaded += dsMaster_RecordLoaded;
            dsMaster.AddValidation("FQuerySourceID", OnMasterSaveValidation);
            dsMaster.AddValidation("FStoreSourceID", OnMasterSaveValidation);
            dsMaster.ReloadRecords();
        }

        /// <summary>
        /// Rejects a query source equal to the store source. Each branch compares the incoming
        /// value with the current value of the other column. Guid.Empty means not set and is always
        /// accepted. Example: store source is X and the user picks X as query source, so a
        /// FuriousException is thrown.
        /// </summary>
        private void OnMasterSaveValidation(DataColumn column, object value)
        {
            if (string.Equals(column.ColumnName, "FQuerySourceID", StringComparison.InvariantCultureIgnoreCase))
            {
                if ((Guid)value == Guid.Empty)
                    return;
                if ((Guid)value == (Guid)dsMaster.CurrentRowView["FStoreSourceID"])
                    throw new FuriousException(Properties.Resources.BarcodeSource_Info_SourceError);
            }
            else if (string.Equals(column.ColumnName, "FStoreSourceID", StringComparison.InvariantCultureIgnoreCase))
            {
                if ((Guid)value == Guid.Empty)
                    return;
                if ((Guid)value == (Guid)dsMaster.CurrentRowView["FQuerySourceID"])
                    throw new FuriousException(Properties.Resources.BarcodeSource_Info_SourceError);
            }
        }

        /// <summary>
        /// Runs after loading; returns at once when a record exists. Otherwise it adds a row with
        /// empty source IDs, which keeps every node but the master blocked in BeforeFocusNode until
        /// both IDs are chosen.
        /// </summary>
        private void dsMaster_RecordLoaded(object sender, SourceEventArgs e)
        {
            if (e.Source.CurrentView.Count > 0)
                return;

            DataRowView newRow = dsMaster.AddNew();
            newRow["FRowID"] = Guid.NewGuid();
            newRow["FFunctionalID"] = functionalId;
            newRow["FQuerySourceID"] = Guid.Empty;
            newRow["FStoreSourceID"] = Guid.Empty;
            newRow["FReportType"] = 0;

            // The localized names are copied from the functional point's own record.
            IgnoreCaseHashtable functionalData = DbSelvirio.ExecuteDbRecord("SELECT * FROM T_Functional WHERE FRowID='{0}'", functionalId);
            newRow["FChsName"] = functionalData["FChsName"];
            newRow["FChtName"] = functionalData["FChtName"];
            newRow["FEnName"] = functionalData["FEnName"];
            newRow.EndEdit();
            // Committing the default row at once keeps HasChanged, and so EditMode, false when the
            // form opens.
            dsMaster.AcceptChanges();
        }
        #endregion

        #region TreeList

        /// <summary>
        ///  Structure:
        ///  BarCodeSourceNode (T_BarCodeSource)
        ///      ├BarCodeQueryColumnsNode
        ///      │      ├QueryColumn1 (T_BarCodeSource_QueryColumn)
        ///      │      ├...
        ///      │     └QueryColumnN
        ///      └BarCodeStoreSettingNode
        ///                  ├StoreColumn1 (T_BarCodeSource_StoreColumn)
        ///                  ├...
        ///                  └StoreColumnN
        ///  </summary>
        private void InitializeTreeList()
        {
            // Removes the placeholder nodes added in InitializeComponent before the real structure
            // is built.
            treeList.Nodes.Clear();

            //MasterNode
            TreeListNode rootNode = treeList.AppendNode(new object[] { TreeNodeType.MasterNode, 
                                                            string.Format(Properties.Resources.BarcodeSource_SettingFormCaption, 
                                                                            CommonHelper.GetLocalName(dsMaster.CurrentRowView)), 
                                                        dsMaster.CurrentRowView }, -1);
            rootNode.ImageIndex = rootNode.SelectImageIndex = 0;

            //QueryColumnListNode
            TreeListNode queryColumnsNode = treeList.AppendNode(new object[] { TreeNodeType.QueryColumnListNode,
                                                                        Properties.Resources.BarcodeSource_NavTree_QueryColumns,
                                                                        dsMaster.CurrentRowView }, rootNode);
            queryColumnsNode.ImageIndex = queryColumnsNode.SelectImageIndex = 1;

            // dsQueryColumn.CurrentView follows the relation FBarcodeSourceID to FRowID, so it
            // lists the columns of the current master row.
            BuildQueryColumnNodes(queryColumnsNode);

            //StoreSettingNode
            TreeListNode storeSettingNode = treeList.AppendNode(new object[] { TreeNodeType.StoreSettingNode,
                                                                        Properties.Resources.BarcodeSource_NavTree_StoreSetting,
                                                                        dsMaster.CurrentRowView }, rootNode);
            storeSettingNode.ImageIndex = storeSettingNode.SelectImageIndex = 3;

            BuildStoreChildNodes(storeSettingNode);

            //MasterNodeExpand
            rootNode.Expanded = true;
        }

        /// <summary>
        /// Clears the existing children first, so calling this again rebuilds the list instead of
        /// appending duplicates.
        /// </summary>
        public void BuildQueryColumnNodes(TreeListNode queryColumnsNode)
        {
            queryColumnsNode.Nodes.Clear();
            TreeListNode currentNode;
            foreach (DataRowView queryColumnRow in dsQueryColumn.CurrentView)
            {
                currentNode = treeList.AppendNode(new object[] { TreeNodeType.QueryColumnNode,
                                                                        CommonHelper.GetLocalName(queryColumnRow),
                                                                        queryColumnRow }, queryColumnsNode);
                currentNode.ImageIndex = currentNode.SelectImageIndex = 2;
            }

            queryColumnsNode.Expanded = true;
        }

        /// <summary>
        /// Same pattern as BuildQueryColumnNodes, over the rows of dsStoreColumn, with image 5.
        /// </summary>
        public void BuildStoreChildNodes(TreeListNode storeSettingNode)
        {
            storeSettingNode.Nodes.Clear();
            TreeListNode currentNode;
            foreach (DataRowView storeColumnRow in dsStoreColumn.CurrentView)
            {
                currentNode = treeList.AppendNode(new object[] { TreeNodeType.StoreColumnNode,
                                                                    CommonHelper.GetLocalName(storeColumnRow),
                                                                    storeColumnRow }, storeSettingNode);
                currentNode.ImageIndex = currentNode.SelectImageIndex = 5;
            }

            storeSettingNode.Expanded = true;
        }

        #endregion

        #region IFrameContainer Members

        /// <summary>
        /// Frames are hosted in the right panel of the split container; the tree sits in the left
        /// panel.
        /// </summary>
        Control IFrameContainer.Parent
        {
            get { return splitContainerControl1.Panel2; }
        }
        #endregion

        /// <summary>
        /// Rebuilt after loading, saving, undoing and every focus change. Image indexes 10, 11 and
        /// 12 are the Save, Undo and Exit images of the shared image collection.
        /// </summary>
        public void ReBuildActions()
        {
            toolBar.ItemLinks.Clear();
            BarButtonItem actionButton;
            if (EditMode)
            {
                actionButton = new BarButtonItem(barManager, Properties.Resources.DocumentBase_Save, 10);
                actionButton.ItemClick += OnSave;
                toolBar.ItemLinks.Add(actionButton).BeginGroup = true;

                actionButton = new BarButtonItem(barManager, Properties.Resources.DocumentBase_Undo, 11);
                actionButton.ItemClick += OnUndo;
                toolBar.ItemLinks.Add(actionButton);
            }
            else
            {
                actionButton = new BarButtonItem(barManager, Properties.Resources.DocumentBase_Close, 12);
                actionButton.ItemClick += (sender, e) => Close();
                toolBar.ItemLinks.Add(actionButton).BeginGroup = true;
            }
            // Shows both caption and image on each button.
            foreach (BarItemLink barItemLink in toolBar.ItemLinks)
                barItemLink.UserPaintStyle = BarItemPaintStyle.CaptionGlyph;
        }

        private void treeList_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
        {
            // Collapsing is refused while there are unsaved changes.
            e.CanCollapse = !EditMode;
        }

        /// <summary>
        /// Checks run in this order: refocusing the same node does nothing; unsaved changes block
        /// any move; the master node can always be focused; any other node needs both the query
        /// source and the store source to be set on the master row.
        /// </summary>
        private void treeList_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            if (Equals(e.Node, e.OldNode))
                return;

            if (EditMode)
            {
                LtMessageBox.MessageInfo(Properties.Resources.BarcodeSource_NavTree_CanNotChangeNode);
                e.CanFocus = false;
                return;
            }

            if (e.Node != null && (TreeNodeType)e.Node["FNodeType"] == TreeNodeType.MasterNode)
                return;

            if ((Guid)dsMaster.CurrentRowView["FQuerySourceID"] == Guid.Empty)
            {
                LtMessageBox.MessageInfo(Properties.Resources.BarcodeSource_Info_QueryEmpty);
                e.CanFocus = false;
                return;
            }

            if ((Guid)dsMaster.CurrentRowView["FStoreSourceID"] == Guid.Empty)
            {
                LtMessageBox.MessageInfo(Properties.Resources.BarcodeSource_Info_StoreEmpty);
                e.CanFocus = false;
            }
        }

        /// <summary>
        /// Remembers the old node, hides the current frame, then creates or reuses the frame for
        /// the new node type, shows it and rebuilds the toolbar.
        /// </summary>
        private void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            //没有发生变化
            if (Equals(e.Node, e.OldNode))
                return;

            //无当前节点
            if (CurrentTreeNode == null)
                return;

            previousNode = e.OldNode;

            if (currentFrame != null)
                currentFrame.Enabled = currentFrame.Visible = false;

            bool frameisnew = false;
            if (!treeNodeFrameIns.ContainsKey(CurrentNodeType))
            {
                // The key is checked again inside the lock before the frame is created.
                lock (this)
                    if (!treeNodeFrameIns.ContainsKey(CurrentNodeType))
                    {
                        FrameBase fi = (FrameBase)Activator.CreateInstance(treeNodeFrameTypes[CurrentNodeType]);
                        // Each frame gets every shared source by name, so all frames work on the
                        // same data and the same change tracking.
                        fi.Properties["dsMaster"] = dsMaster;
                        fi.Properties["dsCopyMapping"] = dsCopyMapping;
                        fi.Properties["dsProperyGroup"] = dsProperyGroup;
                        fi.Properties["dsQueryColumn"] = dsQueryColumn;
                        fi.Properties["dsStoreColumn"] = dsStoreColumn;
                        fi.Properties["FunctionalRecord"] = currentActionInfo.Properties["CurrentRecord"];   //取得当前功能点记录信息
                        // Only a new frame is initialized with the node object and this container;
                        // a reused frame gets UpdateEditorValues below instead.
                        fi.Initialization(CurrentNodeObject, this);
                        treeNodeFrameIns.Add(CurrentNodeType, fi);
                        currentFrame = fi;
                        frameisnew = true;
                    }
            }
            if (!frameisnew)
            {
                currentFrame = treeNodeFrameIns[CurrentNodeType];
                currentFrame.UpdateEditorValues(CurrentNodeObject);
            }

            currentFrame.Enabled = currentFrame.Visible = true;

            ReBuildActions();
        }
    }
}
