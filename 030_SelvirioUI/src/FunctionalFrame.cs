/*
 * Edits one function record in a tabbed panel: its owner, type, icon, key, three names,
 * instantiation class and script. RegisterEditors binds each record column to an editor's
 * EditValue. OnInitialization fills the icon and schema template lists and caches the load adapter
 * table. UpdateEditorValues rebuilds the owner and type lists for each record shown, and it
 * filters the cached adapter table, so OnInitialization must run first. The schema template's
 * extra button passes the chosen template's id to the containing tree form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Furious.Data;
using Selvirio.Business;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;

namespace Selvirio.UI
{
    public class FunctionalFrame : FrameBase
    {
        /// <summary>
        /// Cached T_LoadAdapter rows. OnInitialization loads them and UpdateEditorValues filters
        /// them for each record; the field stays null until initialization runs.
        /// </summary>
        DataTable loadAdapterSource;

        private IContainer components = null;
        private GroupControl groupControl1;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private ImageComboBoxEdit cbbOwnerID;
        private LabelControl labelControl1;
        private ImageComboBoxEdit cbbImages;
        private LabelControl labelControl3;
        private TextEdit txtFuncKey;
        private LabelControl labelControl4;
        private TextEdit txtEnName;
        private LabelControl labelControl6;
        private TextEdit txtChtName;
        private LabelControl labelControl5;
        private TextEdit txtChsName;
        private LabelControl labelControl2;
        private ImageComboBoxEdit cbbFuncType;
        private LabelControl labelControl7;
        private ButtonEdit txtFullTypeName;
        private LabelControl labelControl8;
        private ImageComboBoxEdit cbSchemaTemplate;
        private LabelControl labScheamTemp;
        private XtraTabPage xtraTabPage2;
        private MemoEdit memoEdit1;

        public FunctionalFrame()
        {
            InitializeComponent();
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();

            // Every editor gets the same string for both name arguments; the script column binds
            // to the memo on the second tab.
            this.RegisterEditor("FOwnerID", "FOwnerID", "EditValue", this.cbbOwnerID);
            this.RegisterEditor("FFuncType", "FFuncType", "EditValue", this.cbbFuncType);
            this.RegisterEditor("FImageID", "FImageID", "EditValue", this.cbbImages);
            this.RegisterEditor("FKey", "FKey", "EditValue", this.txtFuncKey);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FFullTypeName", "FFullTypeName", "EditValue", this.txtFullTypeName);
            this.RegisterEditor("FPythonScript", "FPythonScript", "EditValue", this.memoEdit1);
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();

            // The image collection and image source are read from the frame's Properties bag, so
            // the host must set both before initialization.
            var imageList = (DevExpress.Utils.ImageCollection)this.Properties["ImageList"];

            var imageSource = (SmartSource)this.Properties["ImageSource"];

            cbbOwnerID.Properties.SmallImages = imageList;
            cbbImages.Properties.SmallImages = imageList;
            cbbFuncType.Properties.SmallImages = imageList;

            foreach (DataRowView drv in imageSource.CurrentView)
            {
                var strImageKey = drv["FImageKey"].ToString();

                // The key picks the image from the shared collection, and its position becomes the
                // item's image index, so the drop-down shows the icon while the stored value is
                // the row's FRowID.
                var imageIndex = imageList.Images.IndexOf(imageList.Images[strImageKey]);

                ImageComboBoxItem imageItem = new ImageComboBoxItem(strImageKey, drv["FRowID"], imageIndex);
                
                cbbImages.Properties.Items.Add(imageItem);
            }

            {
                var dbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();

                cbSchemaTemplate.Properties.Items.Clear();

                var source = dbAccess.ExecuteTable("SELECT * FROM T_Permission_SchemaTemplate");

                {
                    var helper = ContainerAdapter.Resolve<IHelper>();

                    // Each item's value is the whole DataRowView, which the button handler later
                    // reads FRowID from; the first template is preselected whenever any exist.
                    foreach (DataRowView drv in source.DefaultView)
                    {
                        this.cbSchemaTemplate.Properties.Items.Add(new ImageComboBoxItem(helper.GetLocalName(drv),drv));
                    }

                    if (this.cbSchemaTemplate.Properties.Items.Count > 0)
                    {
                        this.cbSchemaTemplate.SelectedIndex = 0;
                    }
                }

                // Function types are not added here; only the adapter table is cached, because the
                // list depends on each record's node type.
                this.cbbFuncType.Properties.Items.Clear();

                this.loadAdapterSource = dbAccess.ExecuteTable("SELECT * FROM T_LoadAdapter");
            }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            
            // The owner list is rebuilt for every record shown, so it is cleared first.
            this.cbbOwnerID.Properties.Items.Clear();

            // The owner can be changed only on unsaved rows: an Added or Detached row stays
            // editable, while an Unchanged or Modified row makes the combo read-only.
            this.cbbOwnerID.Properties.ReadOnly = (((DataRow)this.Current).RowState != DataRowState.Added && ((DataRow)this.Current).RowState != DataRowState.Detached);
            
            var source = (SmartSource)this.Properties["ErpSource"];

            // When an owner id is supplied, the helper builds a row filter over FRowID from it,
            // and the view keeps only the matching rows; DBNull means the whole current view is
            // used. Every owner item uses image index 3.
            var view = (this.Properties["FOwnerID"] != DBNull.Value) ?
                new DataView(source.CurrentTable, ContainerAdapter.Resolve<IHelper>().GetAvailableOwnerFilter(source.CurrentTable, (Guid)this.Properties["FOwnerID"], "FRowID"), string.Empty, DataViewRowState.CurrentRows)
                : source.CurrentView;

            foreach (DataRowView drv in view)
            {
                ImageComboBoxItem item = new ImageComboBoxItem(drv["FName"].ToString(), drv["FRowID"],3);

                cbbOwnerID.Properties.Items.Add(item);
            }

            {
                var helper = ContainerAdapter.Resolve<IHelper>();

                this.cbbFuncType.Properties.Items.Clear();

                var nodeType = (FunctaionalTreeNodeType)this.Properties["CurrentNodeType"];

                // Example: a CompactFunc node sets adapterType to 2, so the filter becomes
                // "FAdapterType = 2"; every other node type uses 1.
                var adapterType = 1;

                if (nodeType == FunctaionalTreeNodeType.CompactFunc)
                {
                    adapterType = 2;
                }

                var filteredAdapters = new DataView(this.loadAdapterSource, string.Format("FAdapterType = {0}",adapterType),null, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in filteredAdapters)
                {
                    this.cbbFuncType.Properties.Items.Add(new ImageComboBoxItem(helper.GetLocalName(drv),drv["FRowID"],3));
                }
            }
        }

        void CbSchemaTemplatePropertiesButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Index 0 is the drop-down button; only the second button appends a schema.
            if (e.Button.Index != 1)
            {
                return;
            }

            if (this.FrameContainer is FunctionalTreeForm == false)
            {
                return;
            }

            // EditValue holds the DataRowView that OnInitialization stored as the item value, so
            // its FRowID is read as a Guid and passed to the tree form's AppendSchemaForTemplate.
            if (this.cbSchemaTemplate.EditValue == null)
            {
                return;
            }

            (this.FrameContainer as FunctionalTreeForm).AppendSchemaForTemplate((Guid)((DataRowView)this.cbSchemaTemplate.EditValue)["FRowID"]);
        }

        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only when one exists; base disposal runs in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-tab layout. The basic-info tab holds the labelled editors and the schema
        /// template picker, whose second button is wired to CbSchemaTemplatePropertiesButtonClick.
        /// The second tab holds the script memo in a fixed-width font. Layout and initialization
        /// are suspended while controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new GroupControl();
            this.xtraTabControl1 = new XtraTabControl();
            this.xtraTabPage1 = new XtraTabPage();
            this.cbSchemaTemplate = new ImageComboBoxEdit();
            this.labScheamTemp = new LabelControl();
            this.txtFullTypeName = new ButtonEdit();
            this.labelControl8 = new LabelControl();
            this.cbbFuncType = new ImageComboBoxEdit();
            this.labelControl7 = new LabelControl();
            this.txtEnName = new TextEdit();
            this.labelControl6 = new LabelControl();
            this.txtChtName = new TextEdit();
            this.labelControl5 = new LabelControl();
            this.txtChsName = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.txtFuncKey = new TextEdit();
            this.labelControl4 = new LabelControl();
            this.cbbImages = new ImageComboBoxEdit();
            this.labelControl3 = new LabelControl();
            this.cbbOwnerID = new ImageComboBoxEdit();
            this.labelControl1 = new LabelControl();
            this.xtraTabPage2 = new XtraTabPage();
            this.memoEdit1 = new MemoEdit();
            ((ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((ISupportInitialize)(this.cbSchemaTemplate.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtFullTypeName.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbbFuncType.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtFuncKey.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbbImages.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbbOwnerID.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.xtraTabControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(545, 439);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "桌面端功能点信息";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.xtraTabControl1.Location = new Point(8, 28);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new Size(532, 406);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.cbSchemaTemplate);
            this.xtraTabPage1.Controls.Add(this.labScheamTemp);
            this.xtraTabPage1.Controls.Add(this.txtFullTypeName);
            this.xtraTabPage1.Controls.Add(this.labelControl8);
            this.xtraTabPage1.Controls.Add(this.cbbFuncType);
            this.xtraTabPage1.Controls.Add(this.labelControl7);
            this.xtraTabPage1.Controls.Add(this.txtEnName);
            this.xtraTabPage1.Controls.Add(this.labelControl6);
            this.xtraTabPage1.Controls.Add(this.txtChtName);
            this.xtraTabPage1.Controls.Add(this.labelControl5);
            this.xtraTabPage1.Controls.Add(this.txtChsName);
            this.xtraTabPage1.Controls.Add(this.labelControl2);
            this.xtraTabPage1.Controls.Add(this.txtFuncKey);
            this.xtraTabPage1.Controls.Add(this.labelControl4);
            this.xtraTabPage1.Controls.Add(this.cbbImages);
            this.xtraTabPage1.Controls.Add(this.labelControl3);
            this.xtraTabPage1.Controls.Add(this.cbbOwnerID);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new Size(525, 376);
            this.xtraTabPage1.Text = "基本信息";
            // 
            // cbSchemaTemplate
            // 
            this.cbSchemaTemplate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbSchemaTemplate.Location = new Point(116, 251);
            this.cbSchemaTemplate.Name = "cbSchemaTemplate";
            this.cbSchemaTemplate.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo),
            new EditorButton((ButtonPredefines)4)});
            this.cbSchemaTemplate.Properties.ButtonClick += new ButtonPressedEventHandler(this.CbSchemaTemplatePropertiesButtonClick);
            this.cbSchemaTemplate.Size = new Size(394, 21);
            this.cbSchemaTemplate.TabIndex = 23;
            // 
            // labScheamTemp
            // 
            this.labScheamTemp.Location = new Point(14, 254);
            this.labScheamTemp.Name = "labScheamTemp";
            this.labScheamTemp.Size = new Size(96, 14);
            this.labScheamTemp.TabIndex = 22;
            this.labScheamTemp.Text = "快速创建权限架构";
            // 
            // txtFullTypeName
            // 
            this.txtFullTypeName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtFullTypeName.Location = new Point(116, 199);
            this.txtFullTypeName.Name = "txtFullTypeName";
            this.txtFullTypeName.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.txtFullTypeName.Size = new Size(394, 21);
            this.txtFullTypeName.TabIndex = 21;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new Point(26, 202);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new Size(84, 14);
            this.labelControl8.TabIndex = 20;
            this.labelControl8.Text = "功能点实例化类";
            // 
            // cbbFuncType
            // 
            this.cbbFuncType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbbFuncType.Location = new Point(116, 37);
            this.cbbFuncType.Name = "cbbFuncType";
            this.cbbFuncType.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbbFuncType.Size = new Size(394, 21);
            this.cbbFuncType.TabIndex = 17;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new Point(50, 40);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(60, 14);
            this.labelControl7.TabIndex = 18;
            this.labelControl7.Text = "功能点类型";
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtEnName.Location = new Point(116, 172);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new Size(394, 21);
            this.txtEnName.TabIndex = 13;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new Point(16, 175);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(94, 14);
            this.labelControl6.TabIndex = 16;
            this.labelControl6.Text = "功能点名称(英文)";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtChtName.Location = new Point(116, 145);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new Size(394, 21);
            this.txtChtName.TabIndex = 12;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new Point(16, 148);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(94, 14);
            this.labelControl5.TabIndex = 15;
            this.labelControl5.Text = "功能点名称(繁体)";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtChsName.Location = new Point(116, 118);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new Size(394, 21);
            this.txtChsName.TabIndex = 11;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(16, 121);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(94, 14);
            this.labelControl2.TabIndex = 14;
            this.labelControl2.Text = "功能点名称(简体)";
            // 
            // txtFuncKey
            // 
            this.txtFuncKey.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtFuncKey.Location = new Point(116, 91);
            this.txtFuncKey.Name = "txtFuncKey";
            this.txtFuncKey.Size = new Size(394, 21);
            this.txtFuncKey.TabIndex = 7;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(50, 94);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(60, 14);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "功能点标识";
            // 
            // cbbImages
            // 
            this.cbbImages.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbbImages.Location = new Point(116, 64);
            this.cbbImages.Name = "cbbImages";
            this.cbbImages.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbbImages.Size = new Size(394, 21);
            this.cbbImages.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(50, 67);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(60, 14);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "功能点图标";
            // 
            // cbbOwnerID
            // 
            this.cbbOwnerID.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.cbbOwnerID.Location = new Point(116, 10);
            this.cbbOwnerID.Name = "cbbOwnerID";
            this.cbbOwnerID.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbbOwnerID.Size = new Size(394, 21);
            this.cbbOwnerID.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(62, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(48, 14);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "所属级别";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.memoEdit1);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new Size(525, 376);
            this.xtraTabPage2.Text = "Python 脚本";
            // 
            // memoEdit1
            // 
            this.memoEdit1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.memoEdit1.Location = new Point(3, 3);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.Appearance.Font = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.memoEdit1.Properties.Appearance.Options.UseFont = true;
            this.memoEdit1.Size = new Size(519, 370);
            this.memoEdit1.TabIndex = 0;
            // 
            // FunctionalFrame
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "FunctionalFrame";
            this.Size = new Size(545, 439);
            ((ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((ISupportInitialize)(this.cbSchemaTemplate.Properties)).EndInit();
            ((ISupportInitialize)(this.txtFullTypeName.Properties)).EndInit();
            ((ISupportInitialize)(this.cbbFuncType.Properties)).EndInit();
            ((ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            ((ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((ISupportInitialize)(this.txtFuncKey.Properties)).EndInit();
            ((ISupportInitialize)(this.cbbImages.Properties)).EndInit();
            ((ISupportInitialize)(this.cbbOwnerID.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
