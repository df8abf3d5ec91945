/*
 * Edits the dynamic-source configuration of one functional record passed in as functionalInfo.
 * OnLoad loads or creates that record's T_DynamicSource row and its layout row, resolves the
 * master SmartSource, builds the navigation tree, and fills the toolbar. Each tree node carries
 * its type, caption and DataRowView in the FType, FCaption and FObject columns. Focusing a node
 * shows one property frame per node type in the right panel; frames are created on first use and
 * then reused. While EditMode is true, the tree is locked and the toolbar offers only Save and
 * Undo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using Furious.Common;
using Furious.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Selvirio.Business;
using Selvirio.Business.Metadata;

namespace Selvirio.UI
{
    public partial class DynamicBuilderForm : SelvirioForm, IFrameContainer
    {
        #region Declare DynamicNodeType
        /// <summary>
        /// Values are stored in each node's FType column and cast back by CurrentNodeType. They are
        /// also the keys of both frame dictionaries. None is returned when there is no node or
        /// FType is DBNull, and no frame type is mapped to it.
        /// </summary>
        protected enum DynamicNodeType
        {
            DynamicSource = 0,
            MasterSource = 1,
            ChildSource = 2,
            MasterViewNode = 3,
            MasterColumnNode = 4, //MasterViewNode Column Node
            MasterLayoutNode = 5,
            LayoutColumnNode = 6,
            ChildViewNode = 7,
            ChildColumnNode = 8,
            None
        }
        #endregion

        #region Declare Variable
        /// <summary>
        /// Backing bag for Properties; MasterSource lives in it under the key "ChoiceSmartSource".
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// Record given to the constructor. FRowID filters dsDynamic and becomes FFunctionalID of a
        /// new dynamic row, FOwnerID feeds OwnerID, and the whole table is handed to every frame.
        /// </summary>
        private readonly IgnoreCaseHashtable functionalInfo;
        /// <summary>
        /// DynamicSource, MasterSource, ChildSource and None have no entry here, so focusing those
        /// nodes hides the previous frame and shows none.
        /// </summary>
        private readonly Dictionary<DynamicNodeType, Type> treeNodeFrameTypes = new Dictionary<DynamicNodeType, Type>
        {
            { DynamicNodeType.MasterViewNode, typeof(GridViewPropertyFrame) },
            { DynamicNodeType.ChildViewNode, typeof(GridViewPropertyFrame) },
            { DynamicNodeType.MasterLayoutNode, typeof(LayoutPropertyFrame) },
            { DynamicNodeType.MasterColumnNode, typeof(GridViewColumnFrame) },
            { DynamicNodeType.ChildColumnNode, typeof(GridViewColumnFrame) },
            { DynamicNodeType.LayoutColumnNode, typeof(LayoutColumnFrame) }
        };
        /// <summary>
        /// Cache of one frame per node type, filled in treeList_FocusedNodeChanged; all nodes of
        /// the same type share the same frame instance.
        /// </summary>
        private readonly Dictionary<DynamicNodeType, FrameBase> treeNodeFrameIns = new Dictionary<DynamicNodeType, FrameBase>();
        /// <summary>
        /// Explicit edit flag; the EditMode getter also reports true while the current frame has
        /// unsaved changes.
        /// </summary>
        private bool editMode;
        /// <summary>
        /// Frame shown in the right panel, or null when the focused node type has no frame or after
        /// a new master source is chosen.
        /// </summary>
        private FrameBase currentFrame;

        /// <summary>
        /// These three services are created lazily by their properties on first access.
        /// </summary>
        private IBarcodeService barcodeService;
        private IHelper commHelper;
        private SmartSourceBuilder smartSourceBuilder;
        #endregion

        #region Property
        /// <summary>
        /// Unboxing requires FOwnerID to hold a Guid, so DBNull or another type throws; Guid.Empty
        /// falls back to the fixed GUID below.
        /// </summary>
        public Guid OwnerID => (Guid) functionalInfo["FOwnerID"] != Guid.Empty
            ? (Guid) functionalInfo["FOwnerID"]
            : new Guid("00000000-0000-0000-0000-000000000001");
        public IgnoreCaseHashtable Properties => properties;

        /// <summary>
        /// Null until InitializeDataSource finds a master query row or the user confirms a choice
        /// in OnChoiceSource.
        /// </summary>
        public SmartSource MasterSource
        {
            get { return (SmartSource)Properties["ChoiceSmartSource"]; }
            set { Properties["ChoiceSmartSource"] = value; }
        }

        public SmartSourceBuilder SmartSourceBuilder
        {
            // Created on first access, so callers never receive null from this property.
            get { return smartSourceBuilder ?? (smartSourceBuilder = new SmartSourceBuilder()); }
        }

        /// <summary>
        /// True if either the flag is set or the current frame's HasChanged reports pending edits.
        /// </summary>
        public bool EditMode
        {
            get
            {
                // The flag wins; the frame is consulted only when the flag is false.
                if (editMode) return true;

                return currentFrame != null && currentFrame.HasChanged;
            }
            // The toolbar is rebuilt only when the flag actually changes. A true EditMode coming
            // from HasChanged alone does not pass through here.
            set
            {
                if (!Equals(editMode, value))
                {
                    editMode = value;
                    ReBuildActions();
                }
            }
        }

        /// <summary>
        /// Selection index 0 is the selected node that every Current* property below reads from.
        /// </summary>
        public TreeListNode CurrentTreeNode => treeList.Selection[0];

        protected DynamicNodeType CurrentNodeType
        {
            get
            {
                // FType holds a DynamicNodeType boxed in the node data array, so the cast only
                // unboxes it.
                if (CurrentTreeNode != null && CurrentTreeNode["FType"] != DBNull.Value)
                    return (DynamicNodeType)CurrentTreeNode["FType"];
                return DynamicNodeType.None;
            }
        }

        public IBarcodeService BarcodeService => barcodeService ?? (barcodeService = ProxyFactory.ResolveProxy<IBarcodeService>());

        /// <summary>
        /// FObject is the third element of every node's data array, a DataRowView in every node
        /// this form creates.
        /// </summary>
        public object CurrentNodeObject => CurrentTreeNode != null ? CurrentTreeNode["FObject"] : null;

        public DataRowView CurrentRowView => CurrentNodeObject as DataRowView;

        public IHelper CommHelper => commHelper ?? (commHelper = new Helper());

        public DataRow CurrentRow => CurrentRowView != null ? CurrentRowView.Row : null;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the record and builds controls; no data is loaded until OnLoad.
        /// </summary>
        public DynamicBuilderForm(IgnoreCaseHashtable functionalInfo)
        {
            this.functionalInfo = functionalInfo;
            InitializeComponent();
        }
        #endregion

        #region Form Initialize

        /// <summary>
        /// Images are added after the designer's keyed images, and GetImageIndex looks them up by
        /// key. InitializeTreeList needs dsDynamic.CurrentRowView and MasterSource, so data must be
        /// loaded first. The toolbar is built last because it depends on both.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Report_Properties, "DynamicSource");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Grid, "GridPage");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Card, "CardPage");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Table, "MasterViewNode");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Column, "MasterColumnNode");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Layout, "MasterLayoutNode");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Column, "LayoutColumnNode");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Table_Link, "ChildViewsNode");
            imageSmall.AddImage(Selvirio.UI.Properties.Resources.Simg_Column, "ChildColumnNode");
            imageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_SearchField, "SearchColumn");
            imageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_SmartColumn, "MetadataNode");
            imageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_LookupColumn, "ChildColumnNode");

            // Loads the rows and MasterSource that the tree-building step below depends on.
            InitializeDataSource();
            InitializeTreeList();
            ReBuildActions();
        }

        /// <summary>
        /// Loads this functional record's dynamic row and its layout row, then loads all smart
        /// sources and rebuilds MasterSource from the master query, if one exists.
        /// </summary>
        private void InitializeDataSource()
        {
            //Initialize SmartSource
            dsDynamic.DbAccess = DbSelvirio;
            // Doubling single quotes keeps the value inside the SQL literal; for example, ab'c
            // becomes FFunctionalID='ab''c'.
            dsDynamic.SourceScript.WhereBase = string.Format("FFunctionalID='{0}'", Convert.ToString(functionalInfo["FRowID"]).Replace("'", "''"));
            dsDynamic.ReloadRecords();

            // Guarantees a dynamic row exists, because the layout row and every later filter use
            // its FRowID.
            DataRowView drvDynamic = InitializedsDynamicRowView();
            InitializedsLayoutRowView((Guid)drvDynamic["FRowID"]);
            // Moves the position onto that row so that dsDynamic.CurrentRowView, used by
            // GetMasterQuery and the tree builders, refers to it.
            dsDynamic.Position = dsDynamic.Find("FRowID", drvDynamic["FRowID"]);

            //Initialize MasterSmartSource
            dsSmartSource.DbAccess = DbSelvirio;
            dsSmartSource.ReloadRecords();

            // The master query is the row with no FParentQuery. Without it, or without its
            // T_SmartSource row, MasterSource stays null and the tree shows no master or child
            // nodes.
            DataRowView drvQuery = GetMasterQuery();
            if (drvQuery != null)
            {
                // Quotes are doubled here as in the dsDynamic filter above.
                IgnoreCaseHashtable drSource = DbSelvirio.ExecuteDbRecord(
                    string.Format(@"SELECT * FROM T_SmartSource WHERE FRowID='{0}'", Convert.ToString(drvQuery["FSmartSourceID"]).Replace("'", "''")));
                if (drSource != null)
                    MasterSource = SmartSourceBuilder.CreateSmartSource((Guid)drSource["FRowID"], SmartSourceBuilder.RecordSetting, OwnerID);
            }
        }

        /// <summary>
        /// Returns the current loaded row if the filtered load found any. Otherwise it adds a new
        /// row with a new GUID, the functional FRowID and the Barcode report type, then ends the
        /// edit and calls AcceptChanges on dsDynamic.
        /// </summary>
        private DataRowView InitializedsDynamicRowView()
        {
            if (dsDynamic.CurrentView.Count > 0)
                return dsDynamic.CurrentRowView;

            DataRowView newDynamicView = dsDynamic.AddNew();
            newDynamicView["FRowID"] = Guid.NewGuid();
            newDynamicView["FFunctionalID"] = functionalInfo["FRowID"];
            newDynamicView["FReportType"] = ReportTemplateType.Barcode;
            newDynamicView.EndEdit();
            dsDynamic.AcceptChanges();

            return newDynamicView;
        }

        /// <summary>
        /// Returns the current layout row, re-pointing its FDynamicID to dynamicId when they
        /// differ. Otherwise it creates a row with no smart source and an empty FBaseEditType. The
        /// return value is not used by InitializeDataSource.
        /// </summary>
        private DataRowView InitializedsLayoutRowView(Guid dynamicId)
        {
            if (dsLayout.CurrentView.Count > 0)
            {
                if (!Equals(dsLayout.CurrentRowView["FDynamicID"], dynamicId))
                {
                    dsLayout.CurrentRowView["FDynamicID"] = dynamicId;
                    dsLayout.CurrentRowView.EndEdit();
                    dsLayout.AcceptChanges();
                }
                return dsLayout.CurrentRowView;
            }

            DataRowView newDrv = dsLayout.AddNew();
            newDrv["FRowID"] = Guid.NewGuid();
            newDrv["FDynamicID"] = dynamicId;
            newDrv["FSmartSourceID"] = DBNull.Value;
            newDrv["FBaseEditType"] = string.Empty;
            newDrv.EndEdit();
            dsLayout.AcceptChanges();

            return newDrv;
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch; it is used both at load and after a new master
        /// source is chosen.
        /// </summary>
        private void InitializeTreeList()
        {
            treeList.Nodes.Clear();

            DataRowView dynamicRowView = dsDynamic.CurrentRowView;
            TreeListNode dynamicNode = CreateDynamicNode(dynamicRowView);
            if (dynamicNode != null)
                dynamicNode.ExpandAll();
        }

        /// <summary>
        /// The data array order matches the tree columns FType, FCaption, FObject. Parent -1 makes
        /// a root node. Focusing the root fires treeList_FocusedNodeChanged, which selects the
        /// frame and rebuilds the toolbar.
        /// </summary>
        public TreeListNode CreateDynamicNode(DataRowView dynamicRowView)
        {
            // A null row yields no tree at all; InitializeTreeList checks for that null before
            // expanding.
            if (dynamicRowView == null) return null;

            TreeListNode rootNode = treeList.AppendNode(new object[] {
                DynamicNodeType.DynamicSource,
                CommonHelper.GetLocalName(functionalInfo),
                dynamicRowView
            }, -1);
            rootNode.ImageIndex = rootNode.SelectImageIndex = GetImageIndex("DynamicSource");

            CreatePropertyNodes(dynamicRowView, rootNode);
            treeList.SetFocusedNode(rootNode);
            return rootNode;
        }

        /// <summary>
        /// Both group nodes carry the dynamic row as their object. Their node types have no frame,
        /// so focusing them only changes the toolbar.
        /// </summary>
        public List<TreeListNode> CreatePropertyNodes(DataRowView dynamicRowView, TreeListNode dynamicNode)
        {
            List<TreeListNode> nodes = new List<TreeListNode>();
            //Master Source Nodes
            TreeListNode gridPageNode = treeList.AppendNode(
                new object[]
                    {
                        DynamicNodeType.MasterSource,
                        Selvirio.UI.Properties.Resources.DynamicBuilderForm_MasterSourceView,
                        dynamicRowView
                    }, dynamicNode);
            gridPageNode.ImageIndex = gridPageNode.SelectImageIndex = GetImageIndex("GridPage");
            CreateMasterNodes(gridPageNode);

            //Child Source Nodes
            TreeListNode cardPageNode = treeList.AppendNode(
                new object[]
                    {
                        DynamicNodeType.ChildSource,
                        Selvirio.UI.Properties.Resources.DynamicBuilderForm_ChildSourceView,
                        dynamicRowView
                    }, dynamicNode);
            cardPageNode.ImageIndex = cardPageNode.SelectImageIndex = GetImageIndex("CardPage");
            CreateChildGridNodes(cardPageNode);

            nodes.Add(gridPageNode);
            nodes.Add(cardPageNode);

            return nodes;
        }

        /// <summary>
        /// Returns null and leaves the group empty when there is no MasterSource or no master
        /// query. The layout node is still added when GetMasterLayout returns null.
        /// </summary>
        public List<TreeListNode> CreateMasterNodes(TreeListNode gridNode)
        {
            if (MasterSource == null) return null;

            DataRowView gridRowView = GetMasterQuery();
            DataRowView layoutRowView = GetMasterLayout();
            if (gridRowView == null) return null;
            List<TreeListNode> nodes = new List<TreeListNode>();
            TreeListNode gridViewNode = treeList.AppendNode(
                new object[]
                    {
                        DynamicNodeType.MasterViewNode,
                        Selvirio.UI.Properties.Resources.DynamicBuilderForm_GridConfig,
                        gridRowView
                    }, gridNode);
            gridViewNode.ImageIndex = gridViewNode.SelectImageIndex = GetImageIndex("MasterViewNode");
            CreateGridColumnsNode(gridRowView, gridViewNode, true);

            TreeListNode layoutNode = treeList.AppendNode(
                new object[]
                    {
                        DynamicNodeType.MasterLayoutNode,
                        Selvirio.UI.Properties.Resources.DynamicBuilderForm_InfoConfig,
                        layoutRowView
                    }, gridNode);
            layoutNode.ImageIndex = layoutNode.SelectImageIndex = GetImageIndex("MasterLayoutNode");

            nodes.Add(gridViewNode);
            nodes.Add(layoutNode);

            return nodes;
        }

        /// <summary>
        /// Child queries are those whose FParentQuery is the master query's FRowID within the
        /// current dynamic row, ordered by FOrder.
        /// </summary>
        public List<TreeListNode> CreateChildGridNodes(TreeListNode groupGridNode)
        {
            if (MasterSource == null) return null;

            DataRowView gridRowView = GetMasterQuery();
            if (gridRowView == null) return null;

            List<TreeListNode> nodes = new List<TreeListNode>();
            string filter = string.Format(
                "(FParentQuery = '{0}') And (FDynamicID = '{1}') ",
                gridRowView["FRowID"], dsDynamic.CurrentRowView["FRowID"]);
            // DataViewRowState.CurrentRows leaves out rows that are deleted but not yet committed.
            DataView childViewQuery = new DataView(dsQuery.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView childQueryRowView in childViewQuery)
            {
                TreeListNode gridViewNode = treeList.AppendNode(
                    new object[]
                        {
                            DynamicNodeType.ChildViewNode,
                            CommHelper.GetLocalName(childQueryRowView),
                            childQueryRowView
                        }, groupGridNode);
                gridViewNode.ImageIndex = gridViewNode.SelectImageIndex = GetImageIndex("ChildViewsNode");
                CreateGridColumnsNode(childQueryRowView, gridViewNode, false);
                nodes.Add(gridViewNode);
            }

            return nodes;
        }

        /// <summary>
        /// Lists the column rows whose FQueryID is the query's FRowID, reusing the sort of
        /// dsColumn's current view, and appends one node per row.
        /// </summary>
        public List<TreeListNode> CreateGridColumnsNode(DataRowView gridRowView, TreeListNode gridNode, bool isMaster)
        {
            List<TreeListNode> nodes = new List<TreeListNode>();
            DataView gridColumns = new DataView(dsColumn.CurrentTable,
                string.Format("FQueryID = '{0}'", gridRowView["FRowID"]),
                dsColumn.CurrentView.Sort, DataViewRowState.CurrentRows);
            foreach (DataRowView columnRowView in gridColumns)
            {
                TreeListNode node = CreateGridColumnNode(columnRowView, gridNode, isMaster);
                if (node != null)
                    nodes.Add(node);
            }

            return nodes;
        }

        /// <summary>
        /// isMaster chooses both the node type, which decides the frame used, and the image.
        /// </summary>
        public TreeListNode CreateGridColumnNode(DataRowView columnRowView, TreeListNode gridNode, bool isMaster)
        {
            TreeListNode columnNode = treeList.AppendNode(
                new object[]
                    {
                        isMaster ? DynamicNodeType.MasterColumnNode : DynamicNodeType.ChildColumnNode,
                        CommonHelper.GetLocalName(columnRowView),
                        columnRowView
                    }, gridNode);
            columnNode.ImageIndex = columnNode.SelectImageIndex = GetImageIndex(isMaster ? "MasterColumnNode" : "ChildColumnNode");
            return columnNode;
        }

        /// <summary>
        /// Removes the node when its row is missing, deleted or detached. Otherwise it only
        /// refreshes the caption; the node type and image are left unchanged.
        /// </summary>
        public void ReBuildTreeNode(DevExpress.XtraTreeList.Nodes.TreeListNode currentNode)
        {
            if (currentNode == null) return;
            DataRowView rowView = currentNode["FObject"] as DataRowView;

            //如果节点已为删除状态则将其从Tree中移除
            if (rowView == null || rowView.Row == null
                || rowView.Row.RowState == DataRowState.Deleted || rowView.Row.RowState == DataRowState.Detached)
            {
                treeList.DeleteNode(currentNode);
                return;
            }

            currentNode["FCaption"] = CommonHelper.GetLocalName(rowView);
        }
        #endregion
 
        /// <summary>
        /// The right-hand panel of the split container, with the tree in Panel1, is exposed as the
        /// container's Parent.
        /// </summary>
        public Control Parent
        {
            get
            {
                return splitContainerControl1.Panel2;
            }
        }

        /// <summary>
        /// Clears and re-creates every toolbar link from the current state. In edit mode only Save
        /// and Undo are offered. Otherwise the buttons depend on the focused node and frame, with
        /// Exit always last.
        /// </summary>
        public void ReBuildActions()
        {
            toolBar.ItemLinks.Clear();
            if (EditMode)
            {
                BarBaseButtonItem save = new BarButtonItem(barManager, Selvirio.UI.Properties.Resources.DocumentBase_Save, GetImageIndex("Save"));
                save.ItemClick += OnSave;
                toolBar.ItemLinks.Add(save).BeginGroup = true;
                BarBaseButtonItem undo = new BarButtonItem(barManager, Selvirio.UI.Properties.Resources.DocumentBase_Undo, GetImageIndex("Undo"));
                undo.ItemClick += OnUndo;
                toolBar.ItemLinks.Add(undo);
            }
            else
            {
                //ChoiceSourceItem
                if (MasterSource == null || CanChangingMasterSource())
                {
                    // The source-choosing button appears only on the root node, and only while no
                    // master source exists or CanChangingMasterSource allows it. Exceptions from
                    // that check propagate to the caller.
                    if (CurrentNodeType == DynamicNodeType.DynamicSource)
                    {
                        BarBaseButtonItem choiceSource = new BarButtonItem(barManager,
                           Selvirio.UI.Properties.Resources.DynamicBuilderForm_ConfigSmartSource,
                           GetImageIndex("ConfigSmartSource"));
                        choiceSource.ItemClick += OnChoiceSource;
                        toolBar.ItemLinks.Add(choiceSource);
                    }
                }

                //LayoutCustomization
                if (currentFrame is LayoutPropertyFrame)
                {
                    LayoutPropertyFrame layoutFrame = (LayoutPropertyFrame)currentFrame;
                    // The caption toggles between the close and show texts according to the
                    // frame's current ShowCustomization state.
                    BarBaseButtonItem showLayoutItem = new BarButtonItem(barManager,
                        layoutFrame.ShowCustomization
                            ? Selvirio.UI.Properties.Resources.DynamicBuilderForm_CloseLayout
                            : Selvirio.UI.Properties.Resources.DynamicBuilderForm_ShowLayout, GetImageIndex("Layout"));
                    showLayoutItem.ItemClick += OnShowCustomization;
                    toolBar.ItemLinks.Add(showLayoutItem);
                }

                //Delete Column
                if (currentFrame is GridViewColumnFrame)
                {
                    BarBaseButtonItem deleteItem = new BarButtonItem(barManager,
                        Selvirio.UI.Properties.Resources.DynamicBuilderForm_RemoveColumn, GetImageIndex("DeleteColumn"));
                    deleteItem.ItemClick += OnDeleteGridColumn;
                    toolBar.ItemLinks.Add(deleteItem);
                }

                //Column Sort
                if (currentFrame is GridViewColumnFrame || currentFrame is LayoutColumnFrame
                    || (currentFrame is GridViewPropertyFrame && !((GridViewPropertyFrame)currentFrame).IsMaster))
                {
                    // MoveDown starts a button group only when no MoveUp precedes it. On a first
                    // sibling, for example, only MoveDown is shown and it opens the group.
                    bool hasMoveUp = false;
                    if (CurrentTreeNode != null && CurrentTreeNode.PrevNode != null)
                    {
                        BarBaseButtonItem moveUp = new BarButtonItem(barManager,
                            Selvirio.UI.Properties.Resources.DynamicBuilderForm_MoveUp, GetImageIndex("MoveUp"));
                        moveUp.ItemClick += OnMoveUp;
                        toolBar.ItemLinks.Add(moveUp).BeginGroup = hasMoveUp = true;
                    }
                    if (CurrentTreeNode != null && CurrentTreeNode.NextNode != null)
                    {
                        BarBaseButtonItem moveDown = new BarButtonItem(barManager,
                            Selvirio.UI.Properties.Resources.DynamicBuilderForm_MoveDown, GetImageIndex("MoveDown"));
                        moveDown.ItemClick += OnMoveDown;
                        toolBar.ItemLinks.Add(moveDown).BeginGroup = !hasMoveUp;
                    }
                }
                // Exit closes the form directly; it is added only outside edit mode, so Save or
                // Undo are the only actions while changes are pending.
                BarBaseButtonItem exit = new BarButtonItem(barManager, Selvirio.UI.Properties.Resources.DocumentBase_Close, GetImageIndex("Exit"));
                exit.ItemClick += (sender, e) => Close();
                toolBar.ItemLinks.Add(exit).BeginGroup = true;
            }

            // Every link, including those created above, is set to show both caption and glyph.
            foreach (BarItemLink item in toolBar.ItemLinks)
                item.UserPaintStyle = BarItemPaintStyle.CaptionGlyph;
        }

        /// <summary>
        /// ChangingMasterSource must CanChangingMasterSource()
        /// </summary>
        /// <returns>true: Can Changing MasterSource || false</returns>
        public bool CanChangingMasterSource()
        {
            // Returns true when there is no layout row or no master source. It throws when the
            // builder has no record for MasterSource or dsDynamic has no rows. It returns false as
            // soon as any query row of this functional record has at least one column row.
            if (dsLayout.CurrentRowView == null) return true;
            if (MasterSource == null) return true;
            if (SmartSourceBuilder != null && SmartSourceBuilder[MasterSource] == null)
                throw new Exception("In SmartSourceBuilder, Can't Find MasterSource Record!");
            //Master Source Has Upload
            if (dsDynamic.CurrentTable == null || dsDynamic.CurrentTable.Rows.Count <= 0)
                throw new Exception("Initialize dsDynamicSource.CurrentRowView Is Fail!");
            // The dynamic row is matched by FFunctionalID rather than by position; only the first
            // match is checked.
            DataView drvDynamic = new DataView(dsDynamic.CurrentTable,
                string.Format("FFunctionalID = '{0}'", functionalInfo["FRowID"]),
                string.Empty, DataViewRowState.CurrentRows);
            //Master Source Upload
            if (drvDynamic.Count > 0)
            {
                DataView drvQuery = new DataView(dsQuery.CurrentTable,
                    string.Format("FDynamicID = '{0}'", drvDynamic[0]["FRowID"]),
                    string.Empty, DataViewRowState.CurrentRows);
                if (drvQuery.Count > 0)
                {
                    foreach (DataRowView query in drvQuery)
                    {
                        DataView drvColumn = new DataView(dsColumn.CurrentTable,
                                                    string.Format("FQueryID = '{0}'", query["FRowID"]),
                                                    string.Empty, DataViewRowState.CurrentRows);
                        // A single column row under any query is enough to lock the master source.
                        if (drvColumn.Count > 0) return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces all query rows of the current dynamic row. First it deletes each query's column
        /// rows and then the query. Next it adds a master query with FOrder 0 and no parent, then
        /// one child query per entry of MasterSource.Childs. Only the direct Childs collection is
        /// iterated. For example, two children give rows ordered 0, 1 and 2.
        /// </summary>
        public void UpdateQueryData()
        {
            // The builder field is read directly below. It is already created by then, because
            // both paths that set MasterSource go through the SmartSourceBuilder property.
            if (MasterSource == null) throw new Exception("MasterSource Is Null, UpdateQueryData Fail!");
            //清空记录
            DataView dvQuerys = new DataView(dsQuery.CurrentTable, string.Format("FDynamicID = '{0}'", dsDynamic.CurrentRowView["FRowID"]), string.Empty, DataViewRowState.CurrentRows);
            foreach (DataRowView dvQuery in dvQuerys)
            {
                DataView dvColumns = new DataView(dsColumn.CurrentTable, string.Format("FQueryID = '{0}'", dvQuery["FRowID"]), string.Empty, DataViewRowState.CurrentRows);
                // Column rows are deleted while their query row is still present, so the FQueryID
                // filter still finds them.
                foreach (DataRowView dvColumn in dvColumns) dvColumn.Delete();
                dvQuery.Delete();
            }

            //添加Master数据视图
            DataRowView drvQuery = dsQuery.CurrentView.AddNew();
            drvQuery["FRowID"] = Guid.NewGuid();
            drvQuery["FDynamicID"] = (Guid)dsDynamic.CurrentRowView["FRowID"];
            drvQuery["FSmartSourceID"] = smartSourceBuilder[MasterSource]["FRowID"];
            drvQuery["FChsName"] = smartSourceBuilder[MasterSource]["FChsName"];
            drvQuery["FChtName"] = smartSourceBuilder[MasterSource]["FChtName"];
            drvQuery["FEnName"] = smartSourceBuilder[MasterSource]["FEnName"];
            drvQuery["FParentQuery"] = DBNull.Value;
            drvQuery["FOrder"] = 0;
            drvQuery.EndEdit();

            //统一的DynamicSource直接或间接扩展出来的Child
            int order = 1;
            foreach (SmartSource child in MasterSource.Childs)
            {
                DataRowView drv = dsQuery.CurrentView.AddNew();
                drv["FRowID"] = Guid.NewGuid();
                drv["FDynamicID"] = (Guid)dsDynamic.CurrentRowView["FRowID"];
                drv["FSmartSourceID"] = smartSourceBuilder[child]["FRowID"];
                drv["FChsName"] = smartSourceBuilder[child]["FChsName"];
                drv["FChtName"] = smartSourceBuilder[child]["FChtName"];
                drv["FEnName"] = smartSourceBuilder[child]["FEnName"];
                // Each child points at the master query's new FRowID, which is what GetMasterQuery
                // and CreateChildGridNodes later filter on.
                drv["FParentQuery"] = drvQuery["FRowID"];
                drv["FOrder"] = order++;
                drv.EndEdit();
            }

            // Commits the deletions and additions through dsDynamic, the parent of dsQuery and
            // dsColumn.
            dsDynamic.AcceptChanges();
        }

        /// <summary>
        /// Collapsing is refused while edits are pending, keeping the focused node visible.
        /// </summary>
        private void treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            e.CanCollapse = !EditMode;
        }

        /// <summary>
        /// Re-focusing the same node is ignored. Any other change is refused with a message while
        /// edits are pending.
        /// </summary>
        private void treeList_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (Equals(e.Node, e.OldNode)) return;
            if (EditMode)
            {
                LtMessageBox.MessageInfo(Selvirio.UI.Properties.Resources.BarcodeSource_NavTree_CanNotChangeNode);
                e.CanFocus = false;
            }
        }

        /// <summary>
        /// Hides and disables the previous frame. On first use of a node type that has a frame
        /// class, it creates the frame, fills its shared Properties and initializes it with the
        /// node's row. Later visits reuse the cached frame and push the new row through
        /// UpdateEditorValues. BuilderSource is captured at creation, and OnChoiceSource discards
        /// only the cached layout frame.
        /// </summary>
        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (Equals(e.Node, e.OldNode)) return;
            if (CurrentTreeNode == null) return;

            if (currentFrame != null) currentFrame.Enabled = currentFrame.Visible = false;
            bool isNew = false;
            if (!treeNodeFrameIns.ContainsKey(CurrentNodeType))
            {
                // The inner re-check repeats the outer test inside the lock before creating a
                // frame.
                lock (this)
                {
                    if (!treeNodeFrameIns.ContainsKey(CurrentNodeType) && treeNodeFrameTypes.ContainsKey(CurrentNodeType))
                    {
                        FrameBase frmBase = (FrameBase)Activator.CreateInstance(treeNodeFrameTypes[CurrentNodeType]);
                        frmBase.Properties["DynamicSource"] = dsDynamic;
                        frmBase.Properties["LayoutSource"] = dsLayout;
                        frmBase.Properties["QuerySource"] = dsQuery;
                        frmBase.Properties["ColumnSource"] = dsColumn;
                        frmBase.Properties["SmartSource"] = dsSmartSource;
                        frmBase.Properties["SmartRelation"] = dsSmartRelation;
                        frmBase.Properties["SmartColumn"] = dsSmartColumn;
                        frmBase.Properties["BuilderSource"] = MasterSource;
                        frmBase.Properties["ImageSmall"] = imageSmall;
                        frmBase.Properties["OwnerID"] = OwnerID;
                        frmBase.Properties["FunctionalInfo"] = functionalInfo;
                        frmBase.Properties["SmartSourceBuilder"] = SmartSourceBuilder;
                        frmBase.Properties["CommHelper"] = CommHelper;
                        frmBase.Initialization(CurrentNodeObject, this);
                        treeNodeFrameIns.Add(CurrentNodeType, frmBase);
                        currentFrame = frmBase;
                        isNew = true;
                    }
                }
            }

            // For node types without a frame class, the lookup yields null, so no frame is shown
            // and the frame-specific buttons disappear.
            if (!isNew)
            {
                currentFrame = treeNodeFrameIns.ContainsKey(CurrentNodeType) ? treeNodeFrameIns[CurrentNodeType] : null;
                if (currentFrame != null) currentFrame.UpdateEditorValues(CurrentNodeObject);
            }

            if (currentFrame != null)
                currentFrame.Enabled = currentFrame.Visible = true;

            ReBuildActions();
        }

        #region BarEvents

        /// <summary>
        /// Lets the user pick a master source. On OK it regenerates the query rows, clears the
        /// saved layout stream and edit type, drops the cached layout frame and rebuilds the tree,
        /// which focuses the root again. On cancel only the toolbar is rebuilt.
        /// </summary>
        private void OnChoiceSource(object sender, ItemClickEventArgs e)
        {
            using (SelectSmartSourceForm choiceForm = new SelectSmartSourceForm())
            {
                // Uses the raw FOwnerID, not OwnerID, so the fixed GUID fallback does not apply to
                // the dialog.
                choiceForm.Properties["OwnerId"] = (Guid)functionalInfo["FOwnerID"];
                choiceForm.Properties["DsSmartSource"] = dsSmartSource;
                choiceForm.Properties["DsSmartColumn"] = dsSmartColumn;
                choiceForm.Properties["DsSmartRelation"] = dsSmartRelation;
                choiceForm.Properties["SmartSourceBuilder"] = SmartSourceBuilder;
                choiceForm.Properties["CommHelper"] = CommHelper;
                choiceForm.SelectInstance = false;
                choiceForm.ShowDialog();
                if (choiceForm.DialogResult != DialogResult.OK) return;
                MasterSource = choiceForm.ChoiceSource;
                UpdateQueryData();
                // Cleared before the tree rebuild so that the refocus starts without a previous
                // frame to hide.
                currentFrame = null;

                //Update dsLayout
                dsLayout.CurrentRowView["FLayoutStream"] = new byte[0];
                dsLayout.CurrentRowView["FBaseEditType"] = string.Empty;
                dsLayout.CurrentRowView.EndEdit();
                dsLayout.AcceptChanges();
                //Clear defaultLayoutFrm
                if (treeNodeFrameIns.ContainsKey(DynamicNodeType.MasterLayoutNode))
                    treeNodeFrameIns.Remove(DynamicNodeType.MasterLayoutNode);
                InitializeTreeList();
            }
            ReBuildActions();
        }

        /// <summary>
        /// When customization is open, the layout is saved before it closes. The toolbar is rebuilt
        /// so the button caption flips.
        /// </summary>
        private void OnShowCustomization(object sender, ItemClickEventArgs e)
        {
            if (!(currentFrame is LayoutPropertyFrame)) return;

            LayoutPropertyFrame layoutFrame = (LayoutPropertyFrame)currentFrame;
            if (layoutFrame.ShowCustomization) layoutFrame.SaveLayoutInfo();
            layoutFrame.ShowCustomization = !layoutFrame.ShowCustomization;
            ReBuildActions();
        }

        /// <summary>
        /// Commits dsDynamic before the frame's own changes, then refreshes the node caption, or
        /// removes the node if its row was deleted. Errors are shown to the user and leave the
        /// toolbar unchanged.
        /// </summary>
        protected void OnSave(object sender, ItemClickEventArgs e)
        {
            try
            {
                dsDynamic.AcceptChanges(true);
                currentFrame.AcceptChanges();
                ReBuildTreeNode(CurrentTreeNode);
                ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>
        /// Cancels the frame's edits before dsDynamic's, then refreshes the node and toolbar.
        /// </summary>
        protected void OnUndo(object sender, ItemClickEventArgs e)
        {
            currentFrame.CancelChanges();
            dsDynamic.CancelChanges();
            ReBuildTreeNode(CurrentTreeNode);
            ReBuildActions();
        }

        /// <summary>
        /// Only master or child column nodes and child view nodes that have a previous sibling are
        /// reordered; anything else returns unchanged.
        /// </summary>
        protected void OnMoveUp(object sender, ItemClickEventArgs e)
        {
            if (CurrentTreeNode == null || CurrentTreeNode.PrevNode == null
                || (CurrentNodeType != DynamicNodeType.MasterColumnNode
                    && CurrentNodeType != DynamicNodeType.ChildColumnNode
                    && CurrentNodeType != DynamicNodeType.ChildViewNode)) return;

            Cursor savedCursor = Cursor;
            try
            {
                Cursor = Cursors.AppStarting;

                TreeListNode currentNode = CurrentTreeNode;
                TreeListNode prevNode = CurrentTreeNode.PrevNode;

                // Columns are ordered by FDisplayOrder and child queries by FOrder.
                string sFieldName = (CurrentNodeType == DynamicNodeType.ChildColumnNode
                                     || CurrentNodeType == DynamicNodeType.MasterColumnNode)
                                        ? "FDisplayOrder" : "FOrder";
                // A null order counts as 0.
                int intCurrentOrder = ((DataRowView)currentNode["FObject"])[sFieldName] == DBNull.Value
                                      ? 0 : (int)((DataRowView)currentNode["FObject"])[sFieldName];
                int intPrevOrder = ((DataRowView)prevNode["FObject"])[sFieldName] == DBNull.Value
                                   ? 0 : (int)((DataRowView)prevNode["FObject"])[sFieldName];
                // Equal orders would not change anything, so the current value is bumped first.
                // With both at 3, the previous row gets 4 and the current row gets 3, putting the
                // current row first.
                if (intCurrentOrder == intPrevOrder) intCurrentOrder++;
                ((DataRowView)prevNode["FObject"])[sFieldName] = intCurrentOrder;
                ((DataRowView)currentNode["FObject"])[sFieldName] = intPrevOrder;
                dsDynamic.AcceptChanges();

                // Node contents are exchanged rather than the nodes themselves, so the tree order
                // matches the swapped values.
                SwapNodeSort(currentNode, prevNode);

                // Child column nodes stay under their old parent node, so both subtrees are
                // rebuilt to match the rows now attached to each node.
                if (CurrentNodeType == DynamicNodeType.ChildViewNode)
                {
                    currentNode.Nodes.Clear();
                    prevNode.Nodes.Clear();

                    CreateGridColumnsNode((DataRowView)prevNode["FObject"], prevNode, false);
                    CreateGridColumnsNode((DataRowView)currentNode["FObject"], currentNode, false);
                }

                // The moved row now sits in prevNode, so focus and the frame's editors follow it
                // there.
                treeList.FocusedNode = prevNode;
                currentFrame.UpdateEditorValues(prevNode["FObject"]);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = savedCursor;
            }
        }

        /// <summary>
        /// Mirrors OnMoveUp with the next sibling. When orders are equal, the next value is bumped:
        /// with both at 3, the next row gets 3 and the current row gets 4, putting the current row
        /// second.
        /// </summary>
        protected void OnMoveDown(object sender, ItemClickEventArgs e)
        {
            if (CurrentTreeNode == null || CurrentTreeNode.NextNode == null
                || (CurrentNodeType != DynamicNodeType.MasterColumnNode
                    && CurrentNodeType != DynamicNodeType.ChildColumnNode
                    && CurrentNodeType != DynamicNodeType.ChildViewNode)) return;

            Cursor savedCursor = Cursor;
            try
            {
                Cursor = Cursors.AppStarting;

                TreeListNode currentNode = CurrentTreeNode;
                TreeListNode nextNode = CurrentTreeNode.NextNode;

                string sFieldName = (CurrentNodeType == DynamicNodeType.ChildColumnNode || CurrentNodeType == DynamicNodeType.MasterColumnNode)
                                     ? "FDisplayOrder" : "FOrder";
                int intCurrentOrder = ((DataRowView)currentNode["FObject"])[sFieldName] == DBNull.Value
                                      ? 0 : (int)((DataRowView)currentNode["FObject"])[sFieldName];
                int intNextOrder = ((DataRowView)nextNode["FObject"])[sFieldName] == DBNull.Value
                                   ? 0 : (int)((DataRowView)nextNode["FObject"])[sFieldName];
                if (intCurrentOrder == intNextOrder) intNextOrder++;
                ((DataRowView)nextNode["FObject"])[sFieldName] = intCurrentOrder;
                ((DataRowView)currentNode["FObject"])[sFieldName] = intNextOrder;
                dsDynamic.AcceptChanges();

                SwapNodeSort(currentNode, nextNode);

                if (CurrentNodeType == DynamicNodeType.ChildViewNode)
                {
                    currentNode.Nodes.Clear();
                    nextNode.Nodes.Clear();

                    CreateGridColumnsNode((DataRowView)nextNode["FObject"], nextNode, false);
                    CreateGridColumnsNode((DataRowView)currentNode["FObject"], currentNode, false);
                }

                treeList.FocusedNode = nextNode;
                currentFrame.UpdateEditorValues(nextNode["FObject"]);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = savedCursor;
            }
        }

        /// <summary>
        /// Deletes the focused column row and commits dsColumn. ReBuildTreeNode then sees the row
        /// as deleted or detached and removes its node. Any failure cancels the pending dsColumn
        /// changes without a message.
        /// </summary>
        protected void OnDeleteGridColumn(object sender, ItemClickEventArgs e)
        {
            if (!(currentFrame is GridViewColumnFrame)) return;
            try
            {
                CurrentRowView.Delete();
                dsColumn.AcceptChanges();
                ReBuildTreeNode(CurrentTreeNode);
            }
            catch
            {
                dsColumn.CancelChanges();
            }
        }
        #endregion

        #region Help Methods
        /// <summary>
        /// Swaps row, caption, image and expanded state between two nodes of the same type. Nodes
        /// of different types, or null arguments, are left as they are. Child nodes are not moved.
        /// BeginUpdate and EndUpdate in finally keep the tree from redrawing halfway through the
        /// swap.
        /// </summary>
        protected void SwapNodeSort(TreeListNode node1, TreeListNode node2)
        {
            if (node1 == null || node2 == null) return;
            if (node1["FType"] == null || node2["FType"] == null) return;
            if ((DynamicNodeType)node1["FType"] != (DynamicNodeType)node2["FType"]) return;

            try
            {
                treeList.BeginUpdate();

                //exchange property
                int savedImageIndex = node1.ImageIndex;
                DynamicNodeType savedType = (DynamicNodeType)node1["FType"];
                DataRowView savedObject = (DataRowView)node1["FObject"];
                string savedCaption = node1["FCaption"].ToString();
                bool savedExpanded = node1.Expanded;

                node1["FObject"] = node2["FObject"];
                node1["FNodeType"] = node2["FNodeType"];
                node1["FCaption"] = node2["FCaption"];
                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
                node1.Expanded = node2.Expanded;

                node2["FObject"] = savedObject;
                node2["FCaption"] = savedCaption;
                node2["FNodeType"] = savedType;
                node2.ImageIndex = node2.SelectImageIndex = savedImageIndex;
                node2.Expanded = savedExpanded;
            }
            finally
            {
                treeList.EndUpdate();
            }
        }

        /// <summary>
        /// Looks the image up by key and returns its position in the collection, or -1 when the key
        /// is missing.
        /// </summary>
        protected int GetImageIndex(string key)
        {
            return imageSmall.Images[key] != null ? imageSmall.Images.IndexOf(imageSmall.Images[key]) : -1;
        }

        /// <summary>
        /// The master query is the current dynamic row's query with a null FParentQuery; the lowest
        /// FOrder wins, and null is returned when there is none. It requires
        /// dsDynamic.CurrentRowView to be set.
        /// </summary>
        protected DataRowView GetMasterQuery()
        {
            string filter = string.Format("(FParentQuery Is Null) And (FDynamicID = '{0}') ", dsDynamic.CurrentRowView["FRowID"]);
            DataView masterQuery = new DataView(dsQuery.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            return masterQuery.Count > 0 ? masterQuery[0] : null;
        }
        /// <summary>
        /// Returns the first layout row of the current dynamic row, or null when there is none.
        /// </summary>
        protected DataRowView GetMasterLayout()
        {
            string filter = string.Format("(FDynamicID = '{0}') ", dsDynamic.CurrentRowView["FRowID"]);
            DataView masterQuery = new DataView(dsLayout.CurrentTable, filter, string.Empty, DataViewRowState.CurrentRows);
            return masterQuery.Count > 0 ? masterQuery[0] : null;
        }
        #endregion
    }
}
