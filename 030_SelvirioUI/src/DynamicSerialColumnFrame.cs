/*
 * Provides a DevExpress panel for editing one column's metadata: three title text boxes, a
 * read-only bound-field box, and display, search and manual-entry check boxes. The constructor
 * builds the controls. RegisterEditors then binds each field name to its control's EditValue
 * through the base frame. Shared objects are read back from the Properties collection by key.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;
using Selvirio.Common;
using Furious.Data;
using DevExpress.Utils;

namespace Selvirio.UI
{
    public class DynamicSerialColumnFrame:FrameBase
    {
        public DynamicSerialColumnFrame()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each of these three accessors casts the entry stored under its key in Properties, so an
        /// entry of another type throws InvalidCastException when read.
        /// </summary>
        public ImageCollection ImageSmall { get { return (ImageCollection)Properties["ImageSmall"]; } }
        public SmartSource SerialSource { get { return (SmartSource)Properties["SerialSource"]; } }
        public SmartSource SerialColumnSource { get { return (SmartSource)Properties["SerialColumnSource"]; } }
  
        public override void RegisterEditors()
        {
            // Runs the base registration before adding these seven field-to-control bindings.
            base.RegisterEditors();
            // Each call passes the same name twice and binds through the control's EditValue
            // property. txtAlias is read-only, so the bound field is shown but cannot be typed
            // into.
            this.RegisterEditor("FChsName", "FChsName", "EditValue", this.txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", this.txtChtName);
            this.RegisterEditor("FEnName", "FEnName", "EditValue", this.txtEnName);
            this.RegisterEditor("FAlias", "FAlias", "EditValue", this.txtAlias);
            this.RegisterEditor("FIsDisplayColumn", "FIsDisplayColumn", "EditValue", this.chkDisplay);
            this.RegisterEditor("FIsSearchColumn", "FIsSearchColumn", "EditValue", this.chkSearch);
            this.RegisterEditor("FCanWrite", "FCanWrite", "EditValue", this.chkCanWrite); 
        }
        private DevExpress.XtraEditors.GroupControl groupSerialColumn;
        private DevExpress.XtraEditors.CheckEdit chkCanWrite;
        private DevExpress.XtraEditors.TextEdit txtEnName;
        private DevExpress.XtraEditors.LabelControl lblEnName;
        private DevExpress.XtraEditors.TextEdit txtChsName;
        private DevExpress.XtraEditors.LabelControl lblChsName;
        private DevExpress.XtraEditors.TextEdit txtChtName;
        private DevExpress.XtraEditors.LabelControl lblChtName;
        private DevExpress.XtraEditors.TextEdit txtAlias;
        private DevExpress.XtraEditors.LabelControl lblAlias;
        private DevExpress.XtraEditors.CheckEdit chkSearch;
        private DevExpress.XtraEditors.CheckEdit chkDisplay;

        #region 设计器
        //================================================
        // 设计器支持所需的方法 - 不要使用
        // 代码编辑器修改此方法的内容。
        //================================================
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called through Dispose, not
            // from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用
        /// 代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupSerialColumn = new DevExpress.XtraEditors.GroupControl();
            this.chkDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearch = new DevExpress.XtraEditors.CheckEdit();
            this.txtAlias = new DevExpress.XtraEditors.TextEdit();
            this.lblAlias = new DevExpress.XtraEditors.LabelControl();
            this.chkCanWrite = new DevExpress.XtraEditors.CheckEdit();
            this.txtEnName = new DevExpress.XtraEditors.TextEdit();
            this.lblEnName = new DevExpress.XtraEditors.LabelControl();
            this.txtChsName = new DevExpress.XtraEditors.TextEdit();
            this.lblChsName = new DevExpress.XtraEditors.LabelControl();
            this.txtChtName = new DevExpress.XtraEditors.TextEdit();
            this.lblChtName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupSerialColumn)).BeginInit();
            this.groupSerialColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanWrite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupSerialColumn
            // 
            this.groupSerialColumn.Controls.Add(this.chkDisplay);
            this.groupSerialColumn.Controls.Add(this.chkSearch);
            this.groupSerialColumn.Controls.Add(this.txtAlias);
            this.groupSerialColumn.Controls.Add(this.lblAlias);
            this.groupSerialColumn.Controls.Add(this.chkCanWrite);
            this.groupSerialColumn.Controls.Add(this.txtEnName);
            this.groupSerialColumn.Controls.Add(this.lblEnName);
            this.groupSerialColumn.Controls.Add(this.txtChsName);
            this.groupSerialColumn.Controls.Add(this.lblChsName);
            this.groupSerialColumn.Controls.Add(this.txtChtName);
            this.groupSerialColumn.Controls.Add(this.lblChtName);
            this.groupSerialColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupSerialColumn.Location = new System.Drawing.Point(0, 0);
            this.groupSerialColumn.Name = "groupSerialColumn";
            this.groupSerialColumn.Size = new System.Drawing.Size(490, 422);
            this.groupSerialColumn.TabIndex = 0;
            this.groupSerialColumn.Text = "序列号加载器元数据列信息";
            // 
            // chkDisplay
            // 
            this.chkDisplay.Location = new System.Drawing.Point(71, 143);
            this.chkDisplay.Name = "chkDisplay";
            this.chkDisplay.Properties.Caption = "界面显示";
            this.chkDisplay.Size = new System.Drawing.Size(152, 19);
            this.chkDisplay.TabIndex = 29;
            // 
            // chkSearch
            // 
            this.chkSearch.Location = new System.Drawing.Point(71, 168);
            this.chkSearch.Name = "chkSearch";
            this.chkSearch.Properties.Caption = "用于搜索";
            this.chkSearch.Size = new System.Drawing.Size(152, 19);
            this.chkSearch.TabIndex = 28;
            // 
            // txtAlias
            // 
            this.txtAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAlias.Location = new System.Drawing.Point(73, 116);
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Properties.ReadOnly = true;
            this.txtAlias.Size = new System.Drawing.Size(403, 21);
            this.txtAlias.TabIndex = 27;
            // 
            // lblAlias
            // 
            this.lblAlias.Location = new System.Drawing.Point(17, 119);
            this.lblAlias.Name = "lblAlias";
            this.lblAlias.Size = new System.Drawing.Size(48, 14);
            this.lblAlias.TabIndex = 26;
            this.lblAlias.Text = "绑定字段";
            // 
            // chkCanWrite
            // 
            this.chkCanWrite.Location = new System.Drawing.Point(71, 193);
            this.chkCanWrite.Name = "chkCanWrite";
            this.chkCanWrite.Properties.Caption = "手动录入";
            this.chkCanWrite.Size = new System.Drawing.Size(152, 19);
            this.chkCanWrite.TabIndex = 25;
            // 
            // txtEnName
            // 
            this.txtEnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnName.Location = new System.Drawing.Point(73, 89);
            this.txtEnName.Name = "txtEnName";
            this.txtEnName.Size = new System.Drawing.Size(403, 21);
            this.txtEnName.TabIndex = 24;
            // 
            // lblEnName
            // 
            this.lblEnName.Location = new System.Drawing.Point(17, 92);
            this.lblEnName.Name = "lblEnName";
            this.lblEnName.Size = new System.Drawing.Size(48, 14);
            this.lblEnName.TabIndex = 23;
            this.lblEnName.Text = "英文标题";
            // 
            // txtChsName
            // 
            this.txtChsName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsName.Location = new System.Drawing.Point(73, 35);
            this.txtChsName.Name = "txtChsName";
            this.txtChsName.Size = new System.Drawing.Size(403, 21);
            this.txtChsName.TabIndex = 20;
            // 
            // lblChsName
            // 
            this.lblChsName.Location = new System.Drawing.Point(17, 38);
            this.lblChsName.Name = "lblChsName";
            this.lblChsName.Size = new System.Drawing.Size(48, 14);
            this.lblChsName.TabIndex = 19;
            this.lblChsName.Text = "中文标题";
            // 
            // txtChtName
            // 
            this.txtChtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtName.Location = new System.Drawing.Point(73, 62);
            this.txtChtName.Name = "txtChtName";
            this.txtChtName.Size = new System.Drawing.Size(403, 21);
            this.txtChtName.TabIndex = 22;
            // 
            // lblChtName
            // 
            this.lblChtName.Location = new System.Drawing.Point(17, 65);
            this.lblChtName.Name = "lblChtName";
            this.lblChtName.Size = new System.Drawing.Size(48, 14);
            this.lblChtName.TabIndex = 21;
            this.lblChtName.Text = "繁体标题";
            // 
            // DynamicSerialColumnFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupSerialColumn);
            this.Name = "DynamicSerialColumnFrame";
            ((System.ComponentModel.ISupportInitialize)(this.groupSerialColumn)).EndInit();
            this.groupSerialColumn.ResumeLayout(false);
            this.groupSerialColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanWrite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtName.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
