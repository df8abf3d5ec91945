/*
 * Shows metadata tables in a two-level DevExpress tree: one root node per catalog row, each with
 * child nodes for the metadata rows read while that catalog is current. The catalog and metadata
 * sources load on first access and are cached in the Properties dictionary. The metadata query
 * keeps only rows whose FOwnerID equals OwnerFileter, so that filter must be set before the first
 * load. OnLoad builds the tree at run time, and InitializeSource fills it before attaching the
 * tree's handlers. Depending on DoubleInvoke, a double click or a focus change on a table node
 * stores its FRowID as EditValue and raises OnEditValueChanged; catalog nodes never do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Furious.Data;
using Selvirio.Business;
using Furious.Common;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// 数据表／视图选择器
    /// </summary>
    [ToolboxItem(true)]
    public class MetadataTableSelector : FrameBase
    {
        #region - Constructors -

        /// <summary>
        /// 创建一个MetadataTableSelector类的实例
        /// </summary>
        public MetadataTableSelector()
        {
            InitializeComponent();
        }

        #endregion

        #region - Override Methods -

        /// <summary>
        /// 加载时初始化数据
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A Site is present when the control is hosted by a designer, so the database load and
            // tree build run only in a live form.
            if (this.DesignMode || this.Site != null)
            {
                return;
            }
            InitializeSource();
        }

        #endregion

        #region - DataMembers -

        private ImageCollection imageSmall;
        /// <summary>
        /// Backing delegate for OnEditValueChanged; NodeSelected invokes it directly.
        /// </summary>
        private EventHandler editValueChanged;
        /// <summary>
        /// Changed by NodeSelected and by the EditValue setter; stays Guid.Empty until one of them
        /// runs.
        /// </summary>
        private Guid editValue = Guid.Empty;

        #endregion

        #region - Event Define -

        /// <summary>
        /// 数据值变更
        /// </summary>
        public event EventHandler OnEditValueChanged
        {
            add
            {
                this.editValueChanged += value;
            }
            remove
            {
                this.editValueChanged -= value;
            }
        }

        #endregion

        #region - Protected Property -

        /// <summary>
        /// 通用帮助类
        /// </summary>
        protected IHelper CommHelper 
        {
            get 
            { 
            
                // Resolved from the container on every access rather than cached.
                return  ContainerAdapter.Resolve<IHelper>(); 

            }
        }

        #endregion

        #region - Properties -

        /// <summary>
        /// 获取或设作为Filter的OwnerId
        /// </summary>
        public Guid OwnerFileter { get; set; }
        
        /// <summary>
        /// 获取或设置编辑器是否通过响应双击事件。
        /// </summary>
        public bool DoubleInvoke { get; set; }

        /// <summary>
        /// 获取或设置元数据表的RowId
        /// </summary>
        public Guid EditValue
        {
            get { return editValue; }
            // Moves the metadata source's position to the row whose FRowID matches, then stores
            // the value; this triggers the lazy load of MetadataSource and does not raise
            // OnEditValueChanged.
            set
            {
                (MetadataSource as BindingSource).Position =
                    (MetadataSource as BindingSource).Find("FRowID", value);
                editValue = value;
            }
        }

        /// <summary>
        /// 获取树状控件
        /// </summary>
        public DevExpress.XtraTreeList.TreeList TreeList
        {
            get { return this.treeList; }
        }

        /// <summary>
        /// 获取当前数据行的记录
        /// </summary>
        public IgnoreCaseHashtable ValueRecord
        {
            get
            {
                // Filters the whole CurrentTable rather than the current view, so the row is found
                // whichever catalog is current.
                DataView dataView = new DataView(MetadataSource.CurrentTable,
                    string.Format("FRowID = '{0}'", EditValue), string.Empty, DataViewRowState.CurrentRows);
                // Yields null when no row has that FRowID; otherwise the helper converts the row
                // into a case-insensitive hashtable.
                return dataView.Count > 0 ? CommHelper.GetHashtableByRow(dataView[0]) : null;
            }
        }

        /// <summary>
        /// 获取一个值以判断是否为实体表
        /// </summary>
        public bool IsPhysical
        {
            // Each read of ValueRecord builds a new DataView and hashtable, so this getter can run
            // the lookup up to three times.
            get
            {
                if (ValueRecord == null)
                {
                    return false;
                }
                // Only an FTableType of exactly 1 counts as physical; DBNull or any other number
                // gives false, matching how CreateMetadata picks the node type.
                return ValueRecord["FTableType"] != DBNull.Value && (int)ValueRecord["FTableType"] == 1;
            }
        }

        /// <summary>
        /// 获取查看的分类数据源
        /// </summary>
        public SmartSource CatalogSource
        {
            get
            {
                // The cached instance in Properties is returned, so the database is queried only
                // on the first access.
                if (this.Properties["CatalogSource"] is SmartSource)
                {
                    return this.Properties["CatalogSource"] as SmartSource;
                }

                // The connection is assigned before ReloadRecords because the designer does not
                // set one on dsCatalog.
                dsCatalog.DbAccess = DbSelvirio;
                dsCatalog.ReloadRecords();
                this.Properties["CatalogSource"] = dsCatalog;
                return this.Properties["CatalogSource"] as SmartSource;
            }
        }

        /// <summary>
        /// 返回当前元数据表的SmartSource对象
        /// </summary>
        public SmartSource MetadataSource
        {
            get
            {
                if (this.Properties["MetadataSource"] is SmartSource)
                {
                    return this.Properties["MetadataSource"] as SmartSource;
                }

                // WhereBase is set only on this first load; changing OwnerFileter later has no
                // effect while the cached source remains in Properties.
                dsMetadata.SourceScript.WhereBase = 
                    string.Format("FOwnerID = '{0}'", OwnerFileter);
                dsMetadata.DbAccess = DbSelvirio;
                dsMetadata.ReloadRecords();
                this.Properties["MetadataSource"] = dsMetadata;
                return this.Properties["MetadataSource"] as SmartSource;
            }
        }

        /// <summary>
        /// ImageList，树节点中显示的图片
        /// </summary>
        public ImageCollection ImageSmall
        {
            // The icons are looked up by the keys Catalog, Physical and Logical, so a collection
            // assigned through the setter needs those same keys.
            get
            {
                if (this.Properties["ImageSmall"] is ImageCollection)
                {
                    // Keeps the field in step with a collection supplied from outside.
                    return imageSmall = this.Properties["ImageSmall"] as ImageCollection;
                }

                imageSmall = new ImageCollection();
                imageSmall.AddImage(Resources.Common_FunctionalNode, "Catalog");
                imageSmall.AddImage(Resources.Simg_Table, "Physical");
                imageSmall.AddImage(Resources.Simg_Table_Link, "Logical");
                this.Properties["ImageSmall"] = imageSmall;
                return imageSmall;
            }
            set
            {
                this.Properties["ImageSmall"] = value;
            }
        }

        #endregion

        #region - Methods -

        /// <summary>
        /// 通过指定的表元数据的SourceID来获取该表在当前SmartSource中DataRowView
        /// </summary>
        /// <param name="sourceId">SourceID(RowID)</param>
        /// <returns></returns>
        public DataRowView GetMetadataTableInfo(Guid sourceId)
        {
            // Same lookup as ValueRecord but for an arbitrary id, returning the raw row, or null
            // when no row matches.
            DataView dataView = new DataView(MetadataSource.CurrentTable,
                string.Format("FRowID = '{0}'", sourceId), 
                string.Empty, DataViewRowState.CurrentRows);
            return dataView.Count > 0 ? dataView[0] : null;
        }
        
        /// <summary>
        /// 初始化元数据数据源
        /// </summary>
        public void InitializeSource()
        {
            // CatalogSource and MetadataSource are first touched here, which loads both from the
            // database.
            this.treeList.SelectImageList = ImageSmall;
            // Clearing first lets the tree be rebuilt without duplicate catalog nodes.
            this.treeList.Nodes.Clear();
            foreach (DataRowView dataRow in CatalogSource.CurrentView)
            {
                this.CreateRootNode(dataRow);
            }
            // Each call attaches both handlers again, so they are attached once per call.
            this.treeList.DoubleClick += this.TreeListDoubleClick;
            this.treeList.FocusedNodeChanged += this.TreeListFocusedNodeChanged;
        }

        /// <summary>
        /// Create the Root for the node
        /// </summary>
        /// <param name="rootRow">DataRowView</param>
        private void CreateRootNode(DataRowView rootRow)
        {
            // The value array follows the column order FType, FCaption, FObject; NodeSelected
            // reads FType and FObject back by field name. The parent -1 makes this a root node.
            TreeListNode node = this.treeList.AppendNode
                (new object[] 
                {   
                    MetadataNodeType.Catalog,
                    ContainerAdapter.Resolve<IHelper>().GetLocalName(rootRow),
                    rootRow 
                }, -1);
            node.ImageIndex = node.SelectImageIndex = ImageSmall.Images.IndexOf(ImageSmall.Images["Catalog"]);
            (CatalogSource as BindingSource).Position = (CatalogSource as BindingSource).Find("FRowID", rootRow["FRowID"]);
            // The catalog position was moved to this row just above so that
            // MetadataSource.CurrentView is read while this catalog is current; dsMetadata is
            // declared as a child of dsCatalog, joined by FCatalogID to the catalog FRowID.
            node.Nodes.Clear();
            foreach (DataRowView dataRow in MetadataSource.CurrentView)
            {
                this.CreateMetadata(node, dataRow);
            }
            // Each catalog starts expanded so its tables are visible at once.
            node.Expanded = true;
        }

        /// <summary>
        /// Create the metadata for the catalog node
        /// </summary>
        /// <param name="catalogNode">catalog node</param>
        /// <param name="rowView">current row in view</param>
        private void CreateMetadata(TreeListNode catalogNode, DataRowView rowView)
        {
            // For example, FTableType 1 gives a SourceTable node with the Physical icon; 2 or
            // DBNull gives a LogicalTable node with the Logical icon.
            bool isPhysical = ((rowView["FTableType"] != DBNull.Value) && ((int)rowView["FTableType"] == 1));
            TreeListNode node = this.treeList.AppendNode
                (new object[] 
                {   
                    isPhysical ? MetadataNodeType.SourceTable : MetadataNodeType.LogicalTable,
                    ContainerAdapter.Resolve<IHelper>().GetLocalName(rowView), 
                    rowView 
                }, catalogNode);
            // The same index is used for both images, so the icon does not change when the node is
            // selected.
            node.ImageIndex = node.SelectImageIndex = isPhysical ?
                ImageSmall.Images.IndexOf(ImageSmall.Images["Physical"]) :
                ImageSmall.Images.IndexOf(ImageSmall.Images["Logical"]);
        }

        /// <summary>
        /// TreeList双击事件
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">EventArgs</param>
        private void TreeListDoubleClick(object sender, EventArgs e)
        {
            // With DoubleInvoke set, only a double click confirms a choice; the focus handler
            // below then does nothing.
            if (this.treeList.Selection.Count <= 0 || !DoubleInvoke)
            {
                return;
            }
            this.NodeSelected(e);
        }

        /// <summary>
        /// Focused node changed之事件
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">EventArgs</param>
        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // With DoubleInvoke cleared, moving the focus alone changes the value, and double
            // clicks are ignored.
            if (this.treeList.Selection.Count <= 0 || DoubleInvoke)
            {
                return;
            }
            this.NodeSelected(e);
        }

        /// <summary>
        /// 当前节点选中时的链式反应
        /// </summary>
        /// <param name="e">EventArgs</param>
        private void NodeSelected(EventArgs e)
        {
            // Only the first selected node is used, even when several are selected.
            MetadataNodeType nodeType = (MetadataNodeType)this.treeList.Selection[0]["FType"];
            DataRowView rowView = (DataRowView)this.treeList.Selection[0]["FObject"];
            // Catalog nodes are skipped, so EditValue always refers to a table row.
            if ((nodeType == MetadataNodeType.SourceTable) ||
                (nodeType == MetadataNodeType.LogicalTable))
            {
                // Writes the field rather than the EditValue property, so the metadata source
                // position is not moved here.
                this.editValue = (Guid)rowView["FRowID"];
                if (this.editValueChanged != null)
                {
                    // Listeners receive the original tree event arguments passed through as
                    // EventArgs.
                    this.editValueChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources
        /// should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, then lets the base class release the
            // rest.
            if( disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region - Designer generated code -

        /// <summary>
        /// Only the caption column is visible; the type and object columns hold the values
        /// NodeSelected reads back.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        /// <summary>
        /// dsCatalog is the parent source; dsMetadata uses manual fill and is loaded through
        /// MetadataSource.
        /// </summary>
        private Furious.Data.SmartSource dsCatalog;
        private Furious.Data.SmartSource dsMetadata;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        /// <summary>
        /// dsMetadata's key column; the EditValue setter, ValueRecord and GetMetadataTableInfo all
        /// look rows up by it.
        /// </summary>
        private Furious.Data.SmartColumn dsColumnFRowID;
        /// <summary>
        /// Holds the value that decides between a physical and a logical table node.
        /// </summary>
        private Furious.Data.SmartColumn dsColumnFTableType;
        /// <summary>
        /// Links each metadata row to its catalog's FRowID in the parent-child relation.
        /// </summary>
        private Furious.Data.SmartColumn dsColumnFCatalogID;
        private Furious.Data.SmartColumn dsColumnFTableName;
        /// <summary>
        /// Column used by the owner filter that MetadataSource applies on first load.
        /// </summary>
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.tlcType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dsCatalog = new Furious.Data.SmartSource();
            this.dsMetadata = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFTableType = new Furious.Data.SmartColumn();
            this.dsColumnFCatalogID = new Furious.Data.SmartColumn();
            this.dsColumnFTableName = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCatalog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMetadata)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcType,
            this.tlcCaption,
            this.tlcObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.Size = new System.Drawing.Size(310, 283);
            this.treeList.TabIndex = 1;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.DotDot;
            // 
            // tlcType
            // 
            this.tlcType.FieldName = "FType";
            this.tlcType.Name = "tlcType";
            // 
            // tlcCaption
            // 
            this.tlcCaption.FieldName = "FCaption";
            this.tlcCaption.Name = "tlcCaption";
            this.tlcCaption.Visible = true;
            this.tlcCaption.VisibleIndex = 0;
            // 
            // tlcObject
            // 
            this.tlcObject.FieldName = "FObject";
            this.tlcObject.Name = "tlcObject";
            // 
            // dsCatalog
            // 
            this.dsCatalog.Childs.Add(this.dsMetadata);
            this.dsCatalog.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6});
            this.dsCatalog.Key = "dsCatalog";
            this.dsCatalog.LimitLoadRecords = 200000;
            this.dsCatalog.OwnerControl = null;
            this.dsCatalog.ParentSource = null;
            this.dsCatalog.PrimaryColumns.Add(this.smartColumn1);
            this.dsCatalog.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FOrder,\r\n  FVersionID\r\nFROM " +
                    "\r\n  T_Metadata_Catalog\r\n  ", null, "FOrder");
            this.dsCatalog.TableCaption = "元数据分类";
            this.dsCatalog.TableName = "T_Metadata_Catalog";
            // 
            // dsMetadata
            // 
            this.dsMetadata.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFTableType,
            this.dsColumnFCatalogID,
            this.dsColumnFTableName,
            this.dsColumnFOwnerID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFVersionID});
            this.dsMetadata.Fill = Furious.Data.FillMode.Manual;
            this.dsMetadata.Key = "dsMetadata";
            this.dsMetadata.LimitLoadRecords = 20000;
            this.dsMetadata.OwnerControl = null;
            this.dsMetadata.ParentSource = this.dsCatalog;
            this.dsMetadata.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMetadata.Relation.CurrentColumns.Add(this.dsColumnFCatalogID);
            this.dsMetadata.Relation.ParentColumns.Add(this.smartColumn1);
            this.dsMetadata.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FTableType\r\n      ,FCatalogID\r\n      ,FTableName" +
                    "\r\n      ,FOwnerID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r\n      ,F" +
                    "VersionID\r\nFROM V_MetadataTable", "", "");
            this.dsMetadata.TableCaption = "物理数据表";
            this.dsMetadata.TableName = "T_Metadata_SourceTable";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFTableType
            // 
            this.dsColumnFTableType.FieldAlias = null;
            this.dsColumnFTableType.FieldName = "FTableType";
            this.dsColumnFTableType.FullName = "FTableType";
            // 
            // dsColumnFCatalogID
            // 
            this.dsColumnFCatalogID.FieldAlias = null;
            this.dsColumnFCatalogID.FieldName = "FCatalogID";
            this.dsColumnFCatalogID.FullName = "FCatalogID";
            // 
            // dsColumnFTableName
            // 
            this.dsColumnFTableName.FieldAlias = null;
            this.dsColumnFTableName.FieldName = "FTableName";
            this.dsColumnFTableName.FullName = "FTableName";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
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
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = "FRowID";
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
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
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FOrder";
            this.smartColumn5.FullName = "FOrder";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FVersionID";
            this.smartColumn6.FullName = "FVersionID";
            // 
            // MetadataTableSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Name = "MetadataTableSelector";
            this.Size = new System.Drawing.Size(310, 283);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCatalog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMetadata)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
