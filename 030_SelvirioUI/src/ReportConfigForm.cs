/*
 * Collects report parameter values from the user in a dialog. Before the form loads, the caller
 * fills the Properties bag with the entries the typed accessors read, mainly Setting and
 * CommHelper. On load, one vertical-grid row is built for each record in Setting.ParamRecords,
 * with an editor chosen from its data type, and each parameter not yet in Parameters is seeded
 * with DBNull. Cell edits are converted and written into Parameters as they happen. Clicking OK
 * rejects the dialog while any parameter is still DBNull.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraVerticalGrid.Rows;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.UI.AdvancedQuery;

namespace Selvirio.UI
{
    /// <summary>
    /// 报表参数设置
    /// </summary>
    public class ReportConfigForm : SelvirioForm
    {
        /// <summary>
        /// Shared bag of inputs that the accessors below cast on read; an absent key gives null for
        /// the reference-typed accessors.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        #region 属性访问器

        public IHelper CommHelper
        {
            get { return (IHelper)Properties["CommHelper"]; }
        }

        public SelvirioAuthInfo CurrentAuthInfo
        {
            get { return (SelvirioAuthInfo)Properties["CurrentAuthInfo"]; }
        }

        public IBarcodeService BarcodeService
        {
            get { return (IBarcodeService)Properties["BarcodeService"]; }
        }

        public FunctionalInfo CurrentFunctionalInfo
        {
            get { return (FunctionalInfo)Properties["CurrentFunctionalInfo"]; }
        }


        public DataTable MasterTable
        {
            get { return (DataTable)Properties["MasterTable"]; }
        }

        public DynamicReportSetting Setting
        {
            get { return (DynamicReportSetting)Properties["Setting"]; }
        }

        public DevExpress.Utils.ImageCollection ImageCollection
        {
            get { return (DevExpress.Utils.ImageCollection)Properties["ImageCollection"]; }
        }

        /// <summary>
        /// Unboxing a missing entry to Guid throws a NullReferenceException, so UserId must be set
        /// before it is read.
        /// </summary>
        public Guid UserId
        {
            get { return (Guid)Properties["UserId"]; }
        }


        private readonly IgnoreCaseHashtable parameters = new IgnoreCaseHashtable();
        /// <summary>
        /// 报表参数值，键为参数名
        /// </summary>
        public IgnoreCaseHashtable Parameters
        {
            get { return parameters; }
            // Copies the entries into the existing table instead of replacing it, so any reference
            // already taken from the getter stays current; a null or empty value just clears it.
            set {
                this.parameters.Clear();
                if (value != null && value.Count > 0)
                {
                    foreach (var item in value)
                    {
                        this.parameters.Add(item.Key, item.Value);
                    }
                } }
        }
        #endregion 

        #region 构造函数
        public ReportConfigForm()
        {
            this.InitializeComponent();
        }
        #endregion

        #region 窗体事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The handler is attached only after the rows exist, and InitializeProperites needs
            // Setting and CommHelper already in Properties.
            this.InitializeProperites();
            //事件
            this.vgProperites.RowChanged += VgProperitesRowChanged;
        }

        /// <summary>
        /// Virtual so a derived form can build the rows differently. A value preset through
        /// Parameters is kept, because only missing names get DBNull, but the new row is not given
        /// that value.
        /// </summary>
        protected virtual void InitializeProperites()
        {
            var paramRecords = this.Setting.ParamRecords;
            this.vgProperites.Rows.Clear();
            GetImageIndex("Param");
            foreach (Furious.Common.IgnoreCaseHashtable paramRecord in paramRecords)
            {
                var fieldName = paramRecord["FName"].ToString();
                var fieldCaption = CommHelper.GetLocalName(paramRecord); ;
                var row = new EditorRow();
                row.Properties.FieldName = fieldName;
                row.Properties.Caption = fieldCaption;
                //添加报表参数类型 参照元数据
                var fieldType = new FieldTypeInfo(((FieldType)paramRecord["FParamDataType"]));
                var rep = EditorBuilder.Current.CreateRepositoryItem(fieldType.GetDataType());
                row.Properties.RowEdit = rep;
                this.vgProperites.Rows.Add(row);
                if (!this.parameters.ContainsKey(fieldName))
                    this.parameters[fieldName] = DBNull.Value;
            }
        }
        /// <summary>
        /// 实时更新Parameters
        /// </summary>
        public void VgProperitesRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.RowChangedEventArgs e)
        {
            // Only edits to a cell's value matter; other row changes would otherwise reconvert and
            // overwrite the stored value.
            if (e.ChangeType != DevExpress.XtraVerticalGrid.RowChangeTypeEnum.CellValueChanged)
                return;
             
            EditorRow editorRow = (EditorRow)e.Row;
            // Rows are named after FName, so the lookup finds the record that built the row; a row
            // with no matching record would make GetParam return null and the indexer fail.
            IgnoreCaseHashtable paramRecord = GetParam(e.Properties.FieldName);
            var fieldType = new FieldTypeInfo(((FieldType)paramRecord["FParamDataType"]));
            // Stores the editor value converted by the parameter's field type rather than the raw
            // editor value.
            this.parameters[e.Properties.FieldName] = fieldType.FormatValueType(editorRow.Properties.Value);
                   
        }
        #endregion

        #region 校验
        /// <summary>
        /// 在确定的事件上，添加错误校验并返回提示信息。
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            var orgCursor = this.Cursor;
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.AppStarting;
                var c = this.ActiveControl;
                c.Focus();
                this.ValidationNow();
            }
            catch (Exception iex)
            {
                LtMessageBox.MessageError(iex.Message);
                // btnOK carries DialogResult.OK and would close the form, so a failed check resets
                // it to keep the dialog open after the error message.
                this.DialogResult = DialogResult.None;
            }
            finally
            {
                this.Cursor = orgCursor;
            }
        }

        /// <summary>
        /// 校验所有报表参数均已设置。
        /// </summary>  
        private void ValidationNow()
        { 
            // Stops at the first parameter still holding DBNull and names it by its local caption
            // from the metadata record.
            foreach (var item in parameters)
            {
                //1字段为空

                if (item.Value == DBNull.Value)
                {
                    //2中文字段名
                    var key = item.Key; 
                    var record = GetParam(key);
                    var currentCaption = CommHelper.GetLocalName( record);
                    throw new Exception(string.Format("请设置报表参数 {0} ！", currentCaption));
                }
            }
        }
        /// <summary>
        /// 获取报表参数的元数据
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        protected IgnoreCaseHashtable GetParam(string paramName)
        {
            foreach (IgnoreCaseHashtable item in this.Setting.ParamRecords)
            {
                // An exact object.Equals match between the record's FName and the name gives the
                // first matching record; null means none matched.
                if (object.Equals(item["FName"], paramName))
                    return item;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Returns -1 when the key is absent, otherwise the image's position in the collection.
        /// </summary>
        protected int GetImageIndex(string key)
        {
            if (ImageCollection.Images[key] == null)
                return -1;
            return ImageCollection.Images.IndexOf(ImageCollection.Images[key]);
        }
        #region designer
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and disposal comes from Dispose
            // rather than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private GroupControl groupRule;
        /// <summary>
        /// Public so code outside the form can reach the parameter grid.
        /// </summary>
        public DevExpress.XtraVerticalGrid.VGridControl vgProperites;

        /// <summary>
        /// Both buttons are anchored bottom-right and the grid fills the group box. btnOK's click
        /// handler is wired here, so validation runs before its DialogResult takes effect.
        /// </summary>
        private void InitializeComponent()
        {
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.groupRule = new DevExpress.XtraEditors.GroupControl();
            this.vgProperites = new DevExpress.XtraVerticalGrid.VGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupRule)).BeginInit();
            this.groupRule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgProperites)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(331, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 24);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(244, 294);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 24);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确认(&OK)";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupRule
            // 
            this.groupRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupRule.Controls.Add(this.vgProperites);
            this.groupRule.Location = new System.Drawing.Point(12, 12);
            this.groupRule.Name = "groupRule";
            this.groupRule.Size = new System.Drawing.Size(385, 275);
            this.groupRule.TabIndex = 8;
            this.groupRule.Text = "录入元数据";
            // 
            // vgProperites
            // 
            this.vgProperites.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.vgProperites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgProperites.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordWithRowCaptionAutoSpan;
            this.vgProperites.Location = new System.Drawing.Point(2, 23);
            this.vgProperites.Name = "vgProperites";
            this.vgProperites.OptionsView.ShowButtons = false;
            this.vgProperites.Size = new System.Drawing.Size(381, 250);
            this.vgProperites.TabIndex = 1;
            // 
            // ReportConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 324);
            this.Controls.Add(this.groupRule);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "ReportConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报表参数设置";
            ((System.ComponentModel.ISupportInitialize)(this.groupRule)).EndInit();
            this.groupRule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgProperites)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
