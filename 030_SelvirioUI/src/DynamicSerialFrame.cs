/*
 * Lets a user choose which columns of a metadata source table a serial record uses. A popup tree
 * picks the table, the left list shows that table's columns, the right list shows the serial's
 * chosen columns, and the >> and << buttons move columns between the two lists. Picking a table
 * sets ipceMetadata.EditValue, whose change event reloads the available columns and writes
 * FLinkSourceID onto currentRowView. UpdateEditorValues rebuilds both lists from the database and
 * from SerialColumnSource, and the table selector is disabled while any serial column exists.
 * ImagePopupContainerEdit holds the picked table record and raises EditValueChanged only when its
 * FRowID changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;

using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using DevExpress.XtraEditors.Repository;
using Global = Furious.Common.Global;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI {
    /// <summary>
    /// Images, owner, sources and functional info are all read from the Properties bag, so those
    /// entries must be filled before OnInitialization runs.
    /// </summary>
    public class DynamicSerialFrame : FrameBase {

        /// <summary>
        /// The serial row being edited. ReBuildMetaColumns and ReBuildSerialColumns fall back to
        /// its FLinkSourceID and FRowID when they are passed Guid.Empty.
        /// </summary>
        private DataRowView currentRowView;
        private PopupContainerControl popupContainerControl;
        private System.ComponentModel.IContainer components = null;
        private GroupControl groupSerial;
        private LabelControl lblMetadata;
        private ImagePopupContainerEdit ipceMetadata;
        private SimpleButton btnRight;
        private SimpleButton btnLeft;
        private GroupControl groupUsed;
        private ImageListBoxControl cbbSerialColumns;
        private GroupControl groupMetaColumns;
        private ImageListBoxControl cbbMetaColumns;
        /// <summary>
        /// Cached column records of the chosen source table. ReBuildMetaColumns reloads the cache
        /// only when the table differs, and btnLeft_Click and GetMetaColumns search it.
        /// </summary>
        private readonly List<IgnoreCaseHashtable> metaColumns = new List<IgnoreCaseHashtable>();

        public DynamicSerialFrame() {
            InitializeComponent();
        }

        public IList<IgnoreCaseHashtable> MetaColumns {
            get { return metaColumns; }
            // The setter copies the records into the existing list rather than replacing it, so
            // the readonly field keeps the same instance.
            set {
                metaColumns.Clear();
                metaColumns.AddRange(value);
            }
        }

        public ImageCollection ImageSmall {
            get { return (ImageCollection)Properties["ImageSmall"]; }
        }

        protected IHelper CommHelper {
            get { return ContainerAdapter.Resolve<IHelper>(); }
        }

        protected Guid OwnerID {
            get {
                // An empty owner id is replaced with a fixed non-empty Guid, so the metadata
                // queries and the selector's owner filter always get a concrete value.
                Guid ownerId = (Guid)Properties["OwnerID"];
                if (ownerId == Guid.Empty) {
                    ownerId = new Guid("00000000-0000-0000-0000-000000000001");
                }
                return ownerId;
            }
        }

        /// <summary>
        /// Builds the popup and its table selector on the first read and returns the same instance
        /// afterwards. In design mode it returns null, so no selector is created.
        /// </summary>
        protected PopupContainerControl PopupContainerControl {
            get {
                if (DesignMode) {
                    return null;
                }

                if (popupContainerControl == null) {
                    MetadataTableSelector frame = GetFunctionalTreeFrame();
                    frame.Parent = popupContainerControl;
                    frame.Dock = DockStyle.Fill;
                    frame.InitializeSource();
                    frame.OnEditValueChanged += FrameOnEditValueChanged;
                    // The popup sits 22 pixels below the editor and is slightly narrower than it:
                    // a 392-pixel editor gives a 367-pixel popup.
                    popupContainerControl = new PopupContainerControl {
                        Parent = this,
                        Width = ipceMetadata.Width - 25,
                        Height = 350,
                        Location = new System.Drawing.Point(ipceMetadata.Location.X, ipceMetadata.Location.Y + 22)
                    };
                    popupContainerControl.Controls.Add(frame);
                }
                return popupContainerControl;
            }
        }

        public SmartSource SerialSource {
            get { return (SmartSource)Properties["SerialSource"]; }
        }

        public SmartSource SerialColumnSource {
            get { return (SmartSource)Properties["SerialColumnSource"]; }
        }

        public IgnoreCaseHashtable FunctionalInfo {
            get { return (IgnoreCaseHashtable)Properties["FunctionalInfo"]; }
        }

        public override bool HasChanged {
            // Unsaved edits in SerialSource also count, so columns added or removed here mark the
            // frame as changed.
            get { return base.HasChanged || SerialSource.HasChanged; }
        }

        protected override void OnInitialization() {
            base.OnInitialization();
            cbbMetaColumns.ImageList = ImageSmall;
            cbbSerialColumns.ImageList = ImageSmall;

            InitializeMetadata();
            // currentRowView is set even when the check below fails, so a later pick from the
            // popup still writes FLinkSourceID onto this row.
            currentRowView = SerialSource.CurrentRowView;
            // Editors are loaded only for a row whose FFunctionalID matches this functional item's
            // FRowID and which already has a source table; otherwise both lists stay empty.
            if (SerialSource.CurrentRowView != null && object.Equals(SerialSource.CurrentRowView["FFunctionalID"], FunctionalInfo["FRowID"])
                && SerialSource.CurrentRowView["FLinkSourceID"] != DBNull.Value) {
                UpdateEditorValues(SerialSource.CurrentRowView);
                SetIpceMetadataState();
            }
        }

        private void IpceMetadataEditValueChanged(object sender, EventArgs e) {
            if (ipceMetadata.EditValue == null) {
                return;
            }

            // FLinkSourceID is written only when it differs. When UpdateEditorValues loads the
            // row's own table the ids already match, so no edit is recorded.
            ReBuildMetaColumns((Guid)ipceMetadata.EditValue["FRowID"]);
            if (!object.Equals(currentRowView["FLinkSourceID"], ipceMetadata.EditValue["FRowID"])) {
                //强制更新数据.
                currentRowView["FLinkSourceID"] = (Guid)ipceMetadata.EditValue["FRowID"];
                currentRowView.EndEdit();
            }
        }

        /// <summary>
        /// Refills the available list for a table; Guid.Empty means the row's FLinkSourceID. The
        /// cache is reused only when every cached record has this FTableID; an empty cache or any
        /// mismatch runs a new query. Used columns are not filtered out here, because
        /// ReBuildSerialColumns removes them afterwards, so it must run after this method.
        /// </summary>
        public void ReBuildMetaColumns(Guid tableId) {
            cbbMetaColumns.Items.Clear();
            if (tableId == Guid.Empty) {
                tableId = (Guid)currentRowView["FLinkSourceID"];
            }

            bool isNew = false;
            if (metaColumns.Count > 0) {
                foreach (IgnoreCaseHashtable column in metaColumns) {
                    if (!object.Equals(column["FTableID"], tableId)) {
                        isNew = true;
                    }
                }
            } else {
                isNew = true;
            }

            //如果元素集相同则不重新取值
            if (isNew) {
                //取列的集合.
                string sql = String.Format("SELECT * FROM V_MetadataColumn WHERE FTableID = '{0}' And FOwnerID='{1}'", tableId, OwnerID);
                // Assigning through the property replaces the cached records with the query
                // result.
                MetaColumns = DbSelvirio.ExecuteDbRecords(sql);
            }
            //添加控件.
            if (metaColumns.Count > 0) {
                foreach (IgnoreCaseHashtable column in metaColumns) {
                    // Each item carries its hashtable, which GetMetaItem and btnRight_Click read
                    // back.
                    ImageComboBoxItem item = new ImageComboBoxItem(CommHelper.GetLocalName(column), column);
                    cbbMetaColumns.Items.Add(item, GetImageIndex("Column"));
                }
            }
        }

        /// <summary>
        /// Lists the serial's columns in FDisplayOrder order; Guid.Empty means the row's FRowID. A
        /// column found in metaColumns is removed from the left list so it shows on one side only.
        /// A column not found there gets the ErrorColumn icon.
        /// </summary>
        public void ReBuildSerialColumns(Guid serialId) {
            cbbSerialColumns.Items.Clear();
            if (serialId == Guid.Empty) {
                serialId = (Guid)currentRowView["FRowID"];
            }

            // CurrentRows leaves out deleted rows, so columns removed with << but not yet saved do
            // not come back.
            DataView dv = new DataView(SerialColumnSource.CurrentTable, String.Format("FSerialID = '{0}'", serialId), "FDisplayOrder", DataViewRowState.CurrentRows);
            
            //取列的集合.
            foreach (DataRowView columnView in dv) {
                ImageComboBoxItem item = new ImageComboBoxItem(CommHelper.GetLocalName(columnView), columnView);
                int imageIndex = GetImageIndex("Column");
                //寻找来源中对应项，如找不到则显示为错误的.
                IgnoreCaseHashtable column = GetMetaColumns((Guid)columnView["FLinkColumnID"]);
                if (column == null)
                    imageIndex = GetImageIndex("ErrorColumn");
                else {
                    object ov = GetMetaItem((Guid)columnView["FLinkColumnID"]);
                    if (ov != null) cbbMetaColumns.Items.Remove(ov);
                }

                cbbSerialColumns.Items.Add(item, imageIndex);
            }
        }

        public void SetIpceMetadataState() {
            // The source table can be changed only while no serial columns are chosen: with 0
            // items it is enabled, with 1 or more it is disabled.
            ipceMetadata.Enabled = cbbSerialColumns.Items.Count <= 0;
        }

        /// <summary>
        /// Loads the table record named by the row's FLinkSourceID. FTableType 1 shows the Physical
        /// icon and any other value shows Logical. It then rebuilds the left list and then the
        /// right list; if no record is found, both lists are cleared. Setting EditValue can fire
        /// IpceMetadataEditValueChanged, which rebuilds the left list first, and the cache check
        /// then skips a second query.
        /// </summary>
        public override void UpdateEditorValues(object currentObject) {
            base.UpdateEditorValues(currentObject);
            currentRowView = (DataRowView)currentObject;
            string sql = String.Format("SELECT * FROM V_MetadataTable WHERE FRowID = '{0}'", currentRowView["FLinkSourceID"]);
            ipceMetadata.EditValue = DbSelvirio.ExecuteDbRecord(sql);

            if (ipceMetadata.EditValue != null) {
                ipceMetadata.Image = object.Equals(ipceMetadata.EditValue["FTableType"], 1) ? ImageSmall.Images["Physical"] : ImageSmall.Images["Logical"];

                ReBuildMetaColumns((Guid)ipceMetadata.EditValue["FRowID"]);
                ReBuildSerialColumns((Guid)currentRowView["FRowID"]);
            } else {
                cbbMetaColumns.Items.Clear();
                cbbSerialColumns.Items.Clear();
            }
            SetIpceMetadataState();
        }

        public override void CancelChanges() {
            base.CancelChanges();
            if (currentRowView != null) {
                // Reloads the editors from the same row after the base class discards changes, so
                // the lists match the restored data.
                UpdateEditorValues(currentRowView);
            }
        }

        private void InitializeMetadata() {
            // The popup stays open on lost focus and on outside clicks; FrameOnEditValueChanged
            // closes it after a table is picked.
            ipceMetadata.Properties.CloseOnLostFocus = false;
            ipceMetadata.Properties.CloseOnOuterMouseClick = false;
            // Reading this property is what creates the popup and its selector.
            ipceMetadata.Properties.PopupControl = PopupContainerControl;
            ipceMetadata.Properties.ReadOnly = false;
            ipceMetadata.EditValueChanged += IpceMetadataEditValueChanged;
        }

        /// <summary>
        /// A non-empty table id makes the first selected tree node's FObject row the editor value,
        /// which fires IpceMetadataEditValueChanged. An empty id changes nothing and leaves the
        /// popup open.
        /// </summary>
        private void FrameOnEditValueChanged(object sender, EventArgs e) {
            MetadataTableSelector frame = (MetadataTableSelector)sender;
            Guid tableId = frame.EditValue;
            if (tableId != Guid.Empty) {
                ipceMetadata.EditValue = CommHelper.GetHashtableByRow((DataRowView)frame.TreeList.Selection[0]["FObject"]);

                ipceMetadata.Image = frame.IsPhysical ? ImageSmall.Images["Physical"] : ImageSmall.Images["Logical"];
                ipceMetadata.ClosePopup();
            }
        }

        /// <summary>
        /// Creates a table selector filtered by OwnerID that shares this frame's image collection.
        /// </summary>
        public MetadataTableSelector GetFunctionalTreeFrame() {
            MetadataTableSelector frame = new MetadataTableSelector {
                OwnerFileter = this.OwnerID,
                ImageSmall = ImageSmall,
                DoubleInvoke = true
            };
            return frame;
        }

        /// <summary>
        /// Adds the selected available column to the serial as a new SerialColumnSource row. It
        /// copies the column's names, uses FColumnName as the alias, and places the row after the
        /// highest display order. For example, existing orders 1, 2 and 5 give 6, and no existing
        /// columns give 1.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e) {
            if (this.cbbMetaColumns.SelectedValue == null) {
                return;
            }

            ImageComboBoxItem itemvalue = (ImageComboBoxItem)this.cbbMetaColumns.SelectedValue;
            IgnoreCaseHashtable data = (IgnoreCaseHashtable)itemvalue.Value;
            //获取当前字段的最大顺序.
            DataView view = new DataView(SerialColumnSource.CurrentTable, String.Format("FSerialID = '{0}'", SerialSource.CurrentRowView["FRowID"]), "FDisplayOrder", DataViewRowState.CurrentRows);
            int order = 1;
            if (view.Count > 0) {
                order = (int)view[view.Count - 1]["FDisplayOrder"] + 1;
            }

            // A new column defaults to displayed, writable and not searchable, with FSearchOrder
            // 0.
            DataRowView addView = SerialColumnSource.AddNew();
            addView["FRowID"] = Guid.NewGuid();
            addView["FSerialID"] = SerialSource.CurrentRowView["FRowID"];
            addView["FLinkColumnID"] = data["FRowID"];

            addView["FChsName"] = data["FChsName"];
            addView["FChtName"] = data["FChtName"];
            addView["FEnName"] = data["FEnName"];
            addView["FAlias"] = data["FColumnName"];

            addView["FIsDisplayColumn"] = true;
            addView["FDisplayOrder"] = order;
            addView["FIsSearchColumn"] = false;
            addView["FSearchOrder"] = 0;
            addView["FCanWrite"] = true;

            // Committing the row here lets the DataViews built later see it.
            addView.EndEdit();

            ImageComboBoxItem item = new ImageComboBoxItem(CommHelper.GetLocalName(addView), addView);
            // Add returns the new index, which is used to select the item just moved.
            this.cbbSerialColumns.SelectedIndex = this.cbbSerialColumns.Items.Add(item, GetImageIndex("Column"));
            this.cbbMetaColumns.Items.Remove(this.cbbMetaColumns.SelectedItem);
            
            SetIpceMetadataState();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// Returns the selected serial column to the left list when its FLinkColumnID matches a
        /// cached column, then deletes its row. A column with no match, shown with the ErrorColumn
        /// icon, is only deleted. Removing the last column re-enables the table selector.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e) {
            if (this.cbbSerialColumns.SelectedValue == null) {
                return;
            }
            
            ImageComboBoxItem itemvalue = (ImageComboBoxItem)this.cbbSerialColumns.SelectedValue;
            DataRowView view = (DataRowView)itemvalue.Value;

            //判断当前选中用户列是否适用于数据源
            //如果适用，则放回左边集合框中。
            foreach (IgnoreCaseHashtable data in metaColumns) {
                if (object.Equals(view["FLinkColumnID"], data["FRowID"])) {
                    ImageComboBoxItem item = new ImageComboBoxItem(CommHelper.GetLocalName(data), data);
                    cbbMetaColumns.SelectedIndex = cbbMetaColumns.Items.Add(item, GetImageIndex("Column"));
                }
            }

            // The deleted row drops out of the CurrentRows views that ReBuildSerialColumns and
            // btnRight_Click build.
            view.Delete();
            this.cbbSerialColumns.Items.Remove(this.cbbSerialColumns.SelectedItem);
            SetIpceMetadataState();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// Returns -1 when ImageSmall has no image under the key.
        /// </summary>
        protected int GetImageIndex(string key) {
            if (ImageSmall.Images[key] == null) {
                return -1;
            }
            return ImageSmall.Images.IndexOf(ImageSmall.Images[key]);
        }

        /// <summary>
        /// A linear search of the cached columns by FRowID. It returns null when the id is not a
        /// column of the current source table.
        /// </summary>
        protected IgnoreCaseHashtable GetMetaColumns(Guid fRowId) {
            foreach (IgnoreCaseHashtable item in metaColumns) {
                if (object.Equals(item["FRowID"], fRowId)) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// List entries hold the ImageComboBoxItem that was passed to Items.Add as their value.
        /// That is why each entry is unwrapped before its hashtable's FRowID is compared. The list
        /// entry itself is returned, so it can be removed.
        /// </summary>
        protected object GetMetaItem(Guid metaId) {
            foreach (ImageListBoxItem item in cbbMetaColumns.Items) {
                ImageComboBoxItem comboItem = item.Value as ImageComboBoxItem;
                if (comboItem != null) {
                    IgnoreCaseHashtable meta = (IgnoreCaseHashtable)comboItem.Value;
                    if (object.Equals(meta["FRowID"], metaId)) {
                        return item;
                    }
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the table picker on top, the available columns on the left, the chosen columns on
        /// the right, and the &gt;&gt; and &lt;&lt; buttons between the two lists.
        /// </summary>
        private void InitializeComponent() {
            this.groupSerial = new GroupControl();
            this.btnRight = new SimpleButton();
            this.btnLeft = new SimpleButton();
            this.groupUsed = new GroupControl();
            this.cbbSerialColumns = new ImageListBoxControl();
            this.groupMetaColumns = new GroupControl();
            this.cbbMetaColumns = new ImageListBoxControl();
            this.ipceMetadata = new ImagePopupContainerEdit();
            this.lblMetadata = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupSerial)).BeginInit();
            this.groupSerial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupUsed)).BeginInit();
            this.groupUsed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbbSerialColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMetaColumns)).BeginInit();
            this.groupMetaColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbbMetaColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // groupSerial
            // 
            this.groupSerial.Controls.Add(this.btnRight);
            this.groupSerial.Controls.Add(this.btnLeft);
            this.groupSerial.Controls.Add(this.groupUsed);
            this.groupSerial.Controls.Add(this.groupMetaColumns);
            this.groupSerial.Controls.Add(this.ipceMetadata);
            this.groupSerial.Controls.Add(this.lblMetadata);
            this.groupSerial.Dock = DockStyle.Fill;
            this.groupSerial.Location = new System.Drawing.Point(0, 0);
            this.groupSerial.Name = "groupSerial";
            this.groupSerial.Size = new System.Drawing.Size(490, 422);
            this.groupSerial.TabIndex = 1;
            this.groupSerial.Text = "序列号加载器元数据信息";
            // 
            // btnRight
            // 
            this.btnRight.ImageLocation = ImageLocation.MiddleLeft;
            this.btnRight.Location = new System.Drawing.Point(223, 94);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(39, 23);
            this.btnRight.TabIndex = 105;
            this.btnRight.Text = ">>";
            this.btnRight.Click += new EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.ImageLocation = ImageLocation.MiddleLeft;
            this.btnLeft.Location = new System.Drawing.Point(223, 123);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(39, 23);
            this.btnLeft.TabIndex = 106;
            this.btnLeft.Text = "<<";
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);
            // 
            // groupUsed
            // 
            this.groupUsed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupUsed.Controls.Add(this.cbbSerialColumns);
            this.groupUsed.Location = new System.Drawing.Point(268, 59);
            this.groupUsed.Name = "groupUsed";
            this.groupUsed.Size = new System.Drawing.Size(205, 342);
            this.groupUsed.TabIndex = 107;
            this.groupUsed.Text = "设定条码查询数据源列";
            // 
            // cbbSerialColumns
            // 
            this.cbbSerialColumns.BorderStyle = BorderStyles.NoBorder;
            this.cbbSerialColumns.Dock = DockStyle.Fill;
            this.cbbSerialColumns.Location = new System.Drawing.Point(2, 23);
            this.cbbSerialColumns.Name = "cbbSerialColumns";
            this.cbbSerialColumns.Size = new System.Drawing.Size(201, 317);
            this.cbbSerialColumns.TabIndex = 0;
            // 
            // groupMetaColumns
            // 
            this.groupMetaColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupMetaColumns.Controls.Add(this.cbbMetaColumns);
            this.groupMetaColumns.Location = new System.Drawing.Point(15, 59);
            this.groupMetaColumns.Name = "groupMetaColumns";
            this.groupMetaColumns.Size = new System.Drawing.Size(202, 342);
            this.groupMetaColumns.TabIndex = 104;
            this.groupMetaColumns.Text = "全部条码查询数据源列";
            // 
            // cbbMetaColumns
            // 
            this.cbbMetaColumns.BorderStyle = BorderStyles.NoBorder;
            this.cbbMetaColumns.Dock = DockStyle.Fill;
            this.cbbMetaColumns.Location = new System.Drawing.Point(2, 23);
            this.cbbMetaColumns.Name = "cbbMetaColumns";
            this.cbbMetaColumns.Size = new System.Drawing.Size(198, 317);
            this.cbbMetaColumns.TabIndex = 0;
            // 
            // ipceMetadata
            // 
            this.ipceMetadata.Location = new System.Drawing.Point(81, 32);
            this.ipceMetadata.MaximumSize = new System.Drawing.Size(2000, 21);
            this.ipceMetadata.Name = "ipceMetadata";
            this.ipceMetadata.Size = new System.Drawing.Size(392, 21);
            this.ipceMetadata.TabIndex = 103;
            // 
            // lblMetadata
            // 
            this.lblMetadata.Location = new System.Drawing.Point(15, 35);
            this.lblMetadata.Name = "lblMetadata";
            this.lblMetadata.Size = new System.Drawing.Size(60, 14);
            this.lblMetadata.TabIndex = 100;
            this.lblMetadata.Text = "业务数据源";
            // 
            // DynamicSerialFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupSerial);
            this.Name = "DynamicSerialFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupSerial)).EndInit();
            this.groupSerial.ResumeLayout(false);
            this.groupSerial.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupUsed)).EndInit();
            this.groupUsed.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbbSerialColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMetaColumns)).EndInit();
            this.groupMetaColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbbMetaColumns)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// A single-line editor made of a small icon, a borderless popup editor that shows the record's
    /// local name, and a TextEdit docked behind them as the frame.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class ImagePopupContainerEdit : DevExpress.XtraEditors.XtraUserControl {
        private System.ComponentModel.IContainer components = null;
        private PopupContainerEdit pcEdit;
        private TextEdit text;
        private PictureBox image;

        public ImagePopupContainerEdit() {
            InitializeComponent();
        }

        private EventHandler editValueChanged;
        /// <summary>
        /// Fired from the EditValue setter; the add and remove accessors are synchronized.
        /// </summary>
        public event EventHandler EditValueChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                editValueChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                editValueChanged -= value;
            }
        }

        public System.Drawing.Image Image {
            get { return this.image.Image; }
            set { this.image.Image = value; }
        }

        protected IHelper CommHelper {
            get { return Global.Instance.ContainerAdapter.Resolve<IHelper>(); }
        }

        public RepositoryItemPopupContainerEdit Properties {
            get { return pcEdit.Properties; }
        }

        IgnoreCaseHashtable record;
        /// <summary>
        /// In a designer-hosted site the value is only stored. Otherwise the event is raised when
        /// RecordEquals reports a change, before the display text is refreshed, and the text is
        /// refreshed on every set.
        /// </summary>
        public IgnoreCaseHashtable EditValue {
            get { return record; }
            set {
                if (this.Site != null && this.Site.DesignMode) {
                    record = value;
                    return;
                }

                IgnoreCaseHashtable oldValue = record;
                record = value;
                if (!RecordEquals(oldValue, record) && editValueChanged != null) {
                    EventArgs e = new EventArgs();
                    editValueChanged(this, e);
                }
                pcEdit.EditValue = CommHelper.GetLocalName(record);
            }
        }

        public void ClosePopup() {
            pcEdit.ClosePopup();
        }

        /// <summary>
        /// Two different hashtables with the same FRowID count as equal, so reloading the same
        /// table does not raise the event. Two nulls are equal; one null and one record are not.
        /// </summary>
        public bool RecordEquals(IgnoreCaseHashtable value1, IgnoreCaseHashtable value2) {
            if (object.Equals(value1, value2)) {
                return true;
            }
            if (value1 != null && value2 != null) {
                if (object.Equals(value1["FRowID"], value2["FRowID"]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Hides the base Enabled. At run time (no Site) it also toggles the inner controls and
        /// matches the icon background to the text box, so the disabled state looks uniform.
        /// </summary>
        public new bool Enabled {
            get { return base.Enabled; }
            set {
                base.Enabled = value;
                if (Site == null) {
                    image.Enabled = pcEdit.Enabled = text.Enabled = value;
                    image.BackColor = text.BackColor;
                }
            }
        }

        /// <summary>
        /// Exposes the inner popup editor and hides it from the property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public PopupContainerEdit Editor {
            get { return pcEdit; }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The popup editor starts 23 pixels in, leaving room for the 17-pixel icon drawn over the
        /// text box at the left.
        /// </summary>
        private void InitializeComponent() {
            this.pcEdit = new PopupContainerEdit();
            this.text = new TextEdit();
            this.image = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pcEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
            this.SuspendLayout();
            // 
            // pcEdit
            // 
            this.pcEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pcEdit.Location = new System.Drawing.Point(23, 1);
            this.pcEdit.Name = "pcEdit";
            this.pcEdit.Properties.BorderStyle = BorderStyles.NoBorder;
            this.pcEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.pcEdit.Size = new System.Drawing.Size(387, 19);
            this.pcEdit.TabIndex = 0;
            // 
            // text
            // 
            this.text.Dock = DockStyle.Top;
            this.text.Location = new System.Drawing.Point(0, 0);
            this.text.Name = "text";
            this.text.Size = new System.Drawing.Size(411, 21);
            this.text.TabIndex = 1;
            // 
            // image
            // 
            this.image.BackColor = System.Drawing.Color.White;
            this.image.Location = new System.Drawing.Point(2, 2);
            this.image.Name = "image";
            this.image.Size = new System.Drawing.Size(17, 17);
            this.image.TabIndex = 2;
            this.image.TabStop = false;
            // 
            // ImagePopupContainerEdit
            // 
            this.Controls.Add(this.image);
            this.Controls.Add(this.pcEdit);
            this.Controls.Add(this.text);
            this.MaximumSize = new System.Drawing.Size(2000, 21);
            this.Name = "ImagePopupContainerEdit";
            this.Size = new System.Drawing.Size(411, 21);
            ((System.ComponentModel.ISupportInitialize)(this.pcEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
