/*
 * Runs a dialog for picking a top-level SmartSource configuration, and optionally an instance, for
 * one owner. The caller fills the case-insensitive Properties table before the form loads. OnLoad
 * then registers the icons and calls InitializeDataSource, which fills the owner and instance
 * combos and builds the source tree from DsSmartSource rows. The tree is built recursively by
 * CreateSourceNode, which labels each node with GetSmartSourceName. On OK, BtnOKClick checks the
 * selection, asks SmartSourceBuilder to build a SmartSource, and writes ChoiceSource and
 * InstanceRecord back into Properties for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Furious.Common;
using Furious.Data;

using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// 选择 SmartSource 配置的窗体。
    /// </summary>
    public sealed class SelectSmartSourceForm : SelvirioForm
    {
        /// <summary>
        /// Holds the V_Erp rows for the current owner. It fills the owner combo and is passed to
        /// GetAvailableOwnerFilter every time the tree filters rows.
        /// </summary>
        DataTable erpTable;//owner细化

        #region 属性
        /// <summary>
        /// All inputs and outputs pass through this table. OwnerId, DsSmartSource, CommHelper and
        /// SmartSourceBuilder must be set before the form loads, because OnLoad reads them at once.
        /// </summary>
        internal Furious.Common.IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }
        /// <summary>
        /// Output: the SmartSource built by BtnOKClick. It is only assigned when the build
        /// succeeds.
        /// </summary>
        internal SmartSource ChoiceSource
        {
            get { return (SmartSource)Properties["ChoiceSource"]; }
            set { Properties["ChoiceSource"] = value; }
        }
        /// <summary>
        /// Output: the chosen instance row copied into a hashtable. It is only set when
        /// SelectInstance is true.
        /// </summary>
        internal IgnoreCaseHashtable InstanceRecord
        {
            get { return (IgnoreCaseHashtable)this.Properties["InstanceRecord"]; }
            set { this.Properties["InstanceRecord"] = value; }
        }
        /// <summary>
        /// CurrentTable supplies every tree row. It needs the FRowID, FParentSourceID, FOwnerID,
        /// FOrder and FTableName columns.
        /// </summary>
        private SmartSource DsSmartSource
        {
            get { return (SmartSource)Properties["DsSmartSource"]; }
        }
        internal SmartSourceBuilder SmartSourceBuilder
        {
            get
            {
                SmartSourceBuilder smartSourceBuilder = (SmartSourceBuilder)Properties["SmartSourceBuilder"];
                return smartSourceBuilder;
            }
            set { Properties["SmartSourceBuilder"] = value; }
        }
        internal bool SelectInstance
        {
            // Reads back the combo's Enabled flag, which is set together with Visible but does not
            // depend on whether the form has been shown yet.
            get { return icbInstance.Enabled; }
            // Set this before the form loads, because InitializeDataSource reads it. Hiding the
            // instance row moves the group box up and makes it taller, so its bottom edge stays
            // nearly fixed: 65+196=261 shown, 38+222=260 hidden.
            set
            {
                lblInstance.Enabled = lblInstance.Visible = value;
                icbInstance.Enabled = icbInstance.Visible = value;
                groupSource.Location = value ? new Point(13, 65) : new Point(13, 38);
                groupSource.Height = value ? 196 : 222;
            }
        }

        private Guid OwnerId
        {
            get
            {
                // An empty OwnerId is swapped for a fixed non-empty Guid. If the key is missing,
                // unboxing null throws.
                return (Guid)Properties["OwnerId"] == Guid.Empty ? Guid.Parse("00000000-0000-0000-0000-000000000001") : (Guid)Properties["OwnerId"];
            }
        }
        private IHelper CommHelper
        {
            get { return (IHelper)Properties["CommHelper"]; }
        }
        #endregion
        #region 构造函数与窗体事件
        internal SelectSmartSourceForm()
        {
            InitializeComponent();
        }
        readonly Furious.Common.IgnoreCaseHashtable properties = new Furious.Common.IgnoreCaseHashtable();
        /// <summary>
        /// The icons must be added before InitializeDataSource runs, because it looks up image
        /// indices by these keys.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            imageSmall.AddImage(Resources.Component_SmartSource_Icon, "ComponentIcon");
            imageSmall.AddImage(Resources.Simg_Column, "Owner");
            imageSmall.AddImage(Resources.Simg_Field, "Field");
            imageSmall.AddImage(Resources.Simg_Table, "Table");
            imageSmall.AddImage(global::Selvirio.UI.Properties.SourceResources.Common_SmartSource, "SmartSource");
            imageSmall.AddImage(global::Selvirio.UI.Properties.SourceResources.Common_ParentSmartSource, "ParentSmartSource");
            icbOwner.Properties.SmallImages = imageSmall;
            tlConfig.ColumnsImageList = tlConfig.SelectImageList = imageSmall;
            InitializeDataSource();
        }
        internal void InitializeDataSource()
        {
            // The query is filtered on the resolved OwnerId, so the combo only lists the rows of
            // that owner.
            erpTable = DbSelvirio.ExecuteTable(string.Format("Select * From V_Erp WHERE FRowID = '{0}'", OwnerId));
            icbOwner.Properties.Items.Clear();
            foreach (DataRow row in erpTable.Rows)
            {
                icbOwner.Properties.Items.Add(new ImageComboBoxItem(row["FName"].ToString(), row["FRowID"], imageSmall.Images.IndexOf(imageSmall.Images["Field"])));
            }
            // Selects the last item. With no rows, Count-1 gives -1, which leaves the combo with
            // no selection.
            icbOwner.SelectedIndex = icbOwner.Properties.Items.Count - 1;
            if (SelectInstance)
            {
                Furious.Common.IgnoreCaseHashtable param = new Furious.Common.IgnoreCaseHashtable();
                param["@FRowID"] = OwnerId;
                // Loads the owner's instances through the ISmartDbAccess proxy.
                DataTable tbInstance = ProxyFactory.ResolveProxy<ISmartDbAccess>().ExecuteTable("AppClient_SourceTable_ErpInstance", param);
                icbInstance.Properties.Items.Clear();
                foreach (DataRow instanceRow in tbInstance.Rows)
                {
                    // The whole DataRow is stored as the item value. BtnOKClick checks for that
                    // type and later converts the row to a hashtable.
                    icbInstance.Properties.Items.Add(new ImageComboBoxItem(instanceRow["FName"].ToString(), instanceRow,
                        imageSmall.Images.IndexOf(imageSmall.Images["Instance"])));
                }
                icbInstance.SelectedIndex = icbInstance.Properties.Items.Count - 1;
            }

            tlConfig.Nodes.Clear();

            // Roots are rows with no parent whose owner passes the filter, sorted by FOrder. Each
            // root then brings in its own subtree.
            DataView rootView = new DataView(DsSmartSource.CurrentTable,
                string.Format("FParentSourceID Is Null And ({0}) ", ContainerAdapter.Resolve<IHelper>().GetAvailableOwnerFilter(erpTable, OwnerId, "FOwnerID")),
                "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView sourceRowView in rootView)
            {
                CreateSourceNode(sourceRowView, null,
                    imageSmall.Images.IndexOf(imageSmall.Images["ParentSmartSource"]),
                    imageSmall.Images.IndexOf(imageSmall.Images["SmartSource"]));
            }
        }
        /// <summary>
        /// Adds one node, then recurses depth-first into children whose FParentSourceID equals this
        /// row's FRowID. The value order FType, FCaption, FObject matches the tree's column order.
        /// A root gets parentImageIndex and every descendant gets childImageIndex.
        /// </summary>
        internal TreeListNode CreateSourceNode(DataRowView rowView, TreeListNode parentNode, int parentImageIndex, int childImageIndex)
        {
            TreeListNode node = tlConfig.AppendNode(new object[] { 
                parentNode == null ? SelectedNodeType.ParentSource : SelectedNodeType.ChildSource,
                GetSmartSourceName(rowView), rowView }, parentNode);
            node.ImageIndex = node.SelectImageIndex = parentNode == null ? parentImageIndex : childImageIndex;

            // Children pass through the same owner filter as roots, so a child of another owner is
            // left out even if its parent is shown.
            string filter = string.Format("FParentSourceID = '{0}' And ({1})", (Guid)rowView["FRowID"], ContainerAdapter.Resolve<IHelper>().GetAvailableOwnerFilter(erpTable, OwnerId, "FOwnerID"));
            DataView sourceDataView = new DataView(DsSmartSource.CurrentTable, filter, "FOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView sourceRowView in sourceDataView)
            {
                CreateSourceNode(sourceRowView, node, parentImageIndex, childImageIndex);
            }
            return node;
        }
        /// <summary>
        /// Example: local name "Orders" and table "T_Order" give "Orders[T_Order]". With only one
        /// of them, that value is used on its own. With neither, the fixed text "SmartSource" is
        /// returned.
        /// </summary>
        internal string GetSmartSourceName(DataRowView sourceRowView)
        {
            string localName = CommHelper.GetLocalName(sourceRowView);
            if (localName != null && sourceRowView["FTableName"] != DBNull.Value)
            {
                return string.Format("{0}[{1}]", localName, sourceRowView["FTableName"]);
            }
            else if (localName != null)
            {
                return string.Format("{0}", localName);
            }
            else if (sourceRowView["FTableName"] != DBNull.Value)
            {
                return string.Format("{0}", sourceRowView["FTableName"]);
            }
            return "SmartSource";
        }
        private void BtnOKClick(object sender, EventArgs e)
        {
            try
            {
                // Only a root source is accepted. An empty tree, no selection, or a ChildSource
                // node all raise the invalid-parent message.
                if (tlConfig.Nodes.Count <= 0 || tlConfig.Selection == null || tlConfig.Selection.Count <= 0 ||
                    (SelectedNodeType)tlConfig.Selection[0]["FType"] == SelectedNodeType.ChildSource)
                {
                    throw new Exception(Resources.SelectSmartSourceForm_ParentSmartSourceInvalid);
                }
                if (SelectInstance)
                {
                    if (icbInstance.SelectedItem == null || !(icbInstance.SelectedItem is ImageComboBoxItem) || !(((ImageComboBoxItem)icbInstance.SelectedItem).Value is DataRow))
                    {
                        throw new Exception(Resources.SelectSmartSourceForm_InstanceInvalid);
                    }
                }
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageInfo(ex.Message);
                // btnOK has DialogResult.OK. Resetting it to None keeps the dialog open so the
                // user can correct the selection.
                this.DialogResult = DialogResult.None;
                return;
            }
            // Both record collections are emptied before the build, so the builder starts from no
            // records.
            SmartSourceBuilder.SourceRecords.Clear();
            SmartSourceBuilder.ColumnRecords.Clear();
            // FObject holds the DataRowView that CreateSourceNode stored for this node.
            DataRowView resultRowView = (DataRowView)tlConfig.Selection[0]["FObject"];
            try
            {
                this.ChoiceSource = SmartSourceBuilder.CreateSmartSource((Guid)resultRowView["FRowID"], null, OwnerId);
                if (SelectInstance)
                {
                    // This cast is safe to reach because the validation above already confirmed
                    // the item value is a DataRow.
                    InstanceRecord = CommHelper.GetHashtableByRow(((DataRow)((ImageComboBoxItem)icbInstance.SelectedItem).Value));
                }
            }
            catch (Exception ex)
            {
                // A failed build is logged and shown to the user, and the dialog stays open.
                // ChoiceSource keeps whatever value it had before.
                LtMessageBox.MessageError(Resources.SelectSmartSourceForm_Failed);
                Logger.Error(ex);
                base.DialogResult = DialogResult.None;
            }
        }
        #endregion
        #region Windows 窗体设计器代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns imageSmall.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSmartSourceForm));
            this.tlConfig = new DevExpress.XtraTreeList.TreeList();
            this.tlcType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.groupSource = new DevExpress.XtraEditors.GroupControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.icbOwner = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblOwner = new DevExpress.XtraEditors.LabelControl();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.lblInstance = new DevExpress.XtraEditors.LabelControl();
            this.icbInstance = new DevExpress.XtraEditors.ImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tlConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSource)).BeginInit();
            this.groupSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbInstance.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlConfig
            // 
            this.tlConfig.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcType,
            this.tlcCaption,
            this.tlcObject});
            this.tlConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlConfig.Location = new System.Drawing.Point(2, 23);
            this.tlConfig.Name = "tlConfig";
            this.tlConfig.OptionsBehavior.Editable = false;
            this.tlConfig.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlConfig.OptionsView.ShowColumns = false;
            this.tlConfig.OptionsView.ShowHorzLines = false;
            this.tlConfig.OptionsView.ShowIndentAsRowStyle = true;
            this.tlConfig.OptionsView.ShowIndicator = false;
            this.tlConfig.OptionsView.ShowVertLines = false;
            this.tlConfig.Size = new System.Drawing.Size(399, 171);
            this.tlConfig.TabIndex = 2;
            this.tlConfig.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            // 
            // tlcType
            // 
            this.tlcType.FieldName = "FType";
            this.tlcType.MinWidth = 10;
            this.tlcType.Name = "tlcType";
            // 
            // tlcCaption
            // 
            this.tlcCaption.FieldName = "FCaption";
            this.tlcCaption.MinWidth = 35;
            this.tlcCaption.Name = "tlcCaption";
            this.tlcCaption.Visible = true;
            this.tlcCaption.VisibleIndex = 0;
            this.tlcCaption.Width = 700;
            // 
            // tlcObject
            // 
            this.tlcObject.FieldName = "FObject";
            this.tlcObject.Name = "tlcObject";
            // 
            // groupSource
            // 
            this.groupSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSource.Controls.Add(this.tlConfig);
            this.groupSource.Location = new System.Drawing.Point(13, 65);
            this.groupSource.Name = "groupSource";
            this.groupSource.Size = new System.Drawing.Size(403, 196);
            this.groupSource.TabIndex = 3;
            this.groupSource.Text = "SmartSource 配置";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(339, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(243, 267);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确认(&OK)";
            this.btnOK.Click += new System.EventHandler(this.BtnOKClick);
            // 
            // icbOwner
            // 
            this.icbOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.icbOwner.Location = new System.Drawing.Point(69, 11);
            this.icbOwner.Name = "icbOwner";
            this.icbOwner.Properties.ReadOnly = true;
            this.icbOwner.Size = new System.Drawing.Size(347, 21);
            this.icbOwner.TabIndex = 9;
            // 
            // lblOwner
            // 
            this.lblOwner.Location = new System.Drawing.Point(15, 14);
            this.lblOwner.Name = "lblOwner";
            this.lblOwner.Size = new System.Drawing.Size(48, 14);
            this.lblOwner.TabIndex = 101;
            this.lblOwner.Text = "所属级别";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // lblInstance
            // 
            this.lblInstance.Location = new System.Drawing.Point(15, 41);
            this.lblInstance.Name = "lblInstance";
            this.lblInstance.Size = new System.Drawing.Size(48, 14);
            this.lblInstance.TabIndex = 102;
            this.lblInstance.Text = "实例账套";
            // 
            // icbInstance
            // 
            this.icbInstance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.icbInstance.Location = new System.Drawing.Point(69, 38);
            this.icbInstance.Name = "icbInstance";
            this.icbInstance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbInstance.Size = new System.Drawing.Size(347, 21);
            this.icbInstance.TabIndex = 103;
            // 
            // SelectSmartSourceForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(428, 298);
            this.Controls.Add(this.icbInstance);
            this.Controls.Add(this.lblInstance);
            this.Controls.Add(this.lblOwner);
            this.Controls.Add(this.icbOwner);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupSource);
            this.KeyPreview = true;
            this.Name = "SelectSmartSourceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择 SmartSource 配置";
            ((System.ComponentModel.ISupportInitialize)(this.tlConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSource)).EndInit();
            this.groupSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbInstance.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        DevExpress.XtraTreeList.TreeList tlConfig;
        /// <summary>
        /// FieldName values match the keys read through tlConfig.Selection. Only the caption column
        /// is visible; the type and object columns carry data only.
        /// </summary>
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcType;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcCaption;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        DevExpress.XtraEditors.GroupControl groupSource;
        private System.ComponentModel.IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private ImageComboBoxEdit icbOwner;
        private LabelControl lblOwner;
        private ImageCollection imageSmall;
        private LabelControl lblInstance;
        private ImageComboBoxEdit icbInstance;
    }
}
