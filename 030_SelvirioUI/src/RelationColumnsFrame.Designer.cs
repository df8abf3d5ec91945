namespace Selvirio.UI
{
    partial class RelationColumnsFrame
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.SimpleButton btnRemoveRelation;
        private DevExpress.XtraEditors.SimpleButton btnAddRelation;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcRelation;
        private DevExpress.XtraEditors.GroupControl groupFRelation;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcFRelation;
        private DevExpress.XtraEditors.GroupControl groupPRelation;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcPRelation;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private DevExpress.XtraEditors.PanelControl panelRelation;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        protected DevExpress.XtraEditors.ImageComboBoxEdit icbOwner;
        protected DevExpress.XtraEditors.LabelControl lblOwner;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        protected DevExpress.XtraEditors.TextEdit txtChsCaption;
        protected DevExpress.XtraEditors.LabelControl lblCHSCaption;
        protected DevExpress.XtraEditors.TextEdit txtEnCaption;
        protected DevExpress.XtraEditors.TextEdit txtChtCaption;
        protected DevExpress.XtraEditors.LabelControl lblCHTCaption;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbJoinKey;
        private DevExpress.XtraEditors.LabelControl labelControl2;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.ilbcRelation = new DevExpress.XtraEditors.ImageListBoxControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.panelRelation = new DevExpress.XtraEditors.PanelControl();
            this.groupFRelation = new DevExpress.XtraEditors.GroupControl();
            this.ilbcFRelation = new DevExpress.XtraEditors.ImageListBoxControl();
            this.groupPRelation = new DevExpress.XtraEditors.GroupControl();
            this.ilbcPRelation = new DevExpress.XtraEditors.ImageListBoxControl();
            this.btnRemoveRelation = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddRelation = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.icbOwner = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblOwner = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.txtChsCaption = new DevExpress.XtraEditors.TextEdit();
            this.lblCHSCaption = new DevExpress.XtraEditors.LabelControl();
            this.txtEnCaption = new DevExpress.XtraEditors.TextEdit();
            this.txtChtCaption = new DevExpress.XtraEditors.TextEdit();
            this.lblCHTCaption = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.icbJoinKey = new DevExpress.XtraEditors.ImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcUnSelectColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcRelation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelRelation)).BeginInit();
            this.panelRelation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFRelation)).BeginInit();
            this.groupFRelation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcFRelation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPRelation)).BeginInit();
            this.groupPRelation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcPRelation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbJoinKey.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Size = new System.Drawing.Size(183, 441);
            // 
            // ilbcSelectColumns
            // 
            this.ilbcSelectColumns.Size = new System.Drawing.Size(411, 81);
            // 
            // groupControl3
            // 
            this.groupControl3.Size = new System.Drawing.Size(454, 291);
            // 
            // ilbcUnSelectColumns
            // 
            this.ilbcUnSelectColumns.Size = new System.Drawing.Size(179, 416);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Size = new System.Drawing.Size(643, 441);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 34);
            this.xtraTabControl1.Size = new System.Drawing.Size(650, 471);
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage3});
            this.xtraTabControl1.Controls.SetChildIndex(this.xtraTabPage3, 0);
            this.xtraTabControl1.Controls.SetChildIndex(this.xtraTabPage2, 0);
            this.xtraTabControl1.Controls.SetChildIndex(this.xtraTabPage1, 0);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Size = new System.Drawing.Size(643, 441);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.groupControl4);
            this.xtraTabPage2.Controls.Add(this.splitterControl2);
            this.xtraTabPage2.Controls.Add(this.panelRelation);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(643, 441);
            this.xtraTabPage2.Text = "关联关系设置";
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.ilbcRelation);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl4.Location = new System.Drawing.Point(0, 297);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(643, 144);
            this.groupControl4.TabIndex = 7;
            this.groupControl4.Text = "已设置的关联关系";
            // 
            // ilbcRelation
            // 
            this.ilbcRelation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ilbcRelation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcRelation.Location = new System.Drawing.Point(2, 23);
            this.ilbcRelation.Name = "ilbcRelation";
            this.ilbcRelation.Size = new System.Drawing.Size(639, 119);
            this.ilbcRelation.TabIndex = 1;
            // 
            // splitterControl2
            // 
            this.splitterControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterControl2.Location = new System.Drawing.Point(0, 291);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(643, 6);
            this.splitterControl2.TabIndex = 11;
            this.splitterControl2.TabStop = false;
            // 
            // panelRelation
            // 
            this.panelRelation.Controls.Add(this.icbJoinKey);
            this.panelRelation.Controls.Add(this.labelControl2);
            this.panelRelation.Controls.Add(this.groupFRelation);
            this.panelRelation.Controls.Add(this.groupPRelation);
            this.panelRelation.Controls.Add(this.btnRemoveRelation);
            this.panelRelation.Controls.Add(this.btnAddRelation);
            this.panelRelation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRelation.Location = new System.Drawing.Point(0, 0);
            this.panelRelation.Name = "panelRelation";
            this.panelRelation.Size = new System.Drawing.Size(643, 291);
            this.panelRelation.TabIndex = 10;
            this.panelRelation.SizeChanged += new System.EventHandler(this.RelationPanelSizeChanged);
            // 
            // groupFRelation
            // 
            this.groupFRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFRelation.Controls.Add(this.ilbcFRelation);
            this.groupFRelation.Location = new System.Drawing.Point(313, 5);
            this.groupFRelation.Name = "groupFRelation";
            this.groupFRelation.Size = new System.Drawing.Size(325, 251);
            this.groupFRelation.TabIndex = 6;
            this.groupFRelation.Text = "外键数据源中可用的列";
            // 
            // ilbcFRelation
            // 
            this.ilbcFRelation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ilbcFRelation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcFRelation.Location = new System.Drawing.Point(2, 23);
            this.ilbcFRelation.Name = "ilbcFRelation";
            this.ilbcFRelation.Size = new System.Drawing.Size(321, 226);
            this.ilbcFRelation.TabIndex = 1;
            // 
            // groupPRelation
            // 
            this.groupPRelation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupPRelation.Controls.Add(this.ilbcPRelation);
            this.groupPRelation.Location = new System.Drawing.Point(6, 5);
            this.groupPRelation.Name = "groupPRelation";
            this.groupPRelation.Size = new System.Drawing.Size(303, 251);
            this.groupPRelation.TabIndex = 5;
            this.groupPRelation.Text = "主键数据源中可用的列";
            // 
            // ilbcPRelation
            // 
            this.ilbcPRelation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ilbcPRelation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcPRelation.Location = new System.Drawing.Point(2, 23);
            this.ilbcPRelation.Name = "ilbcPRelation";
            this.ilbcPRelation.Size = new System.Drawing.Size(299, 226);
            this.ilbcPRelation.TabIndex = 0;
            // 
            // btnRemoveRelation
            // 
            this.btnRemoveRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveRelation.Location = new System.Drawing.Point(131, 262);
            this.btnRemoveRelation.Name = "btnRemoveRelation";
            this.btnRemoveRelation.Size = new System.Drawing.Size(128, 23);
            this.btnRemoveRelation.TabIndex = 9;
            this.btnRemoveRelation.Text = "删除选定的关联关系";
            this.btnRemoveRelation.Click += new System.EventHandler(this.BtnRemoveRelationClick);
            // 
            // btnAddRelation
            // 
            this.btnAddRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddRelation.Location = new System.Drawing.Point(8, 262);
            this.btnAddRelation.Name = "btnAddRelation";
            this.btnAddRelation.Size = new System.Drawing.Size(119, 23);
            this.btnAddRelation.TabIndex = 8;
            this.btnAddRelation.Text = "添加为关联关系";
            this.btnAddRelation.Click += new System.EventHandler(this.BtnAddRelationClick);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.icbOwner);
            this.panelControl1.Controls.Add(this.lblOwner);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(650, 34);
            this.panelControl1.TabIndex = 4;
            // 
            // icbOwner
            // 
            this.icbOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.icbOwner.Location = new System.Drawing.Point(111, 6);
            this.icbOwner.Name = "icbOwner";
            this.icbOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbOwner.Size = new System.Drawing.Size(532, 21);
            this.icbOwner.TabIndex = 122;
            // 
            // lblOwner
            // 
            this.lblOwner.Location = new System.Drawing.Point(9, 9);
            this.lblOwner.Name = "lblOwner";
            this.lblOwner.Size = new System.Drawing.Size(96, 14);
            this.lblOwner.TabIndex = 121;
            this.lblOwner.Text = "关联关系所属级别";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.txtChsCaption);
            this.xtraTabPage3.Controls.Add(this.lblCHSCaption);
            this.xtraTabPage3.Controls.Add(this.txtEnCaption);
            this.xtraTabPage3.Controls.Add(this.txtChtCaption);
            this.xtraTabPage3.Controls.Add(this.lblCHTCaption);
            this.xtraTabPage3.Controls.Add(this.labelControl1);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(643, 432);
            this.xtraTabPage3.Text = "基础信息";
            // 
            // txtChsCaption
            // 
            this.txtChsCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChsCaption.Location = new System.Drawing.Point(81, 20);
            this.txtChsCaption.Name = "txtChsCaption";
            this.txtChsCaption.Size = new System.Drawing.Size(548, 21);
            this.txtChsCaption.TabIndex = 0;
            // 
            // lblCHSCaption
            // 
            this.lblCHSCaption.Location = new System.Drawing.Point(17, 23);
            this.lblCHSCaption.Name = "lblCHSCaption";
            this.lblCHSCaption.Size = new System.Drawing.Size(58, 14);
            this.lblCHSCaption.TabIndex = 124;
            this.lblCHSCaption.Text = "标题(简体)";
            // 
            // txtEnCaption
            // 
            this.txtEnCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnCaption.Location = new System.Drawing.Point(81, 74);
            this.txtEnCaption.Name = "txtEnCaption";
            this.txtEnCaption.Size = new System.Drawing.Size(548, 21);
            this.txtEnCaption.TabIndex = 2;
            // 
            // txtChtCaption
            // 
            this.txtChtCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChtCaption.Location = new System.Drawing.Point(81, 47);
            this.txtChtCaption.Name = "txtChtCaption";
            this.txtChtCaption.Size = new System.Drawing.Size(548, 21);
            this.txtChtCaption.TabIndex = 1;
            // 
            // lblCHTCaption
            // 
            this.lblCHTCaption.Location = new System.Drawing.Point(17, 50);
            this.lblCHTCaption.Name = "lblCHTCaption";
            this.lblCHTCaption.Size = new System.Drawing.Size(58, 14);
            this.lblCHTCaption.TabIndex = 122;
            this.lblCHTCaption.Text = "标题(繁体)";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 77);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(58, 14);
            this.labelControl1.TabIndex = 123;
            this.labelControl1.Text = "标题(英文)";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Location = new System.Drawing.Point(374, 266);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(64, 14);
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = "关联关键字:";
            // 
            // icbJoinKey
            // 
            this.icbJoinKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.icbJoinKey.Location = new System.Drawing.Point(444, 262);
            this.icbJoinKey.Name = "icbJoinKey";
            this.icbJoinKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbJoinKey.Size = new System.Drawing.Size(194, 21);
            this.icbJoinKey.TabIndex = 11;
            // 
            // RelationColumnsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Name = "RelationColumnsFrame";
            this.Size = new System.Drawing.Size(650, 505);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.xtraTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcUnSelectColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcRelation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelRelation)).EndInit();
            this.panelRelation.ResumeLayout(false);
            this.panelRelation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFRelation)).EndInit();
            this.groupFRelation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcFRelation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupPRelation)).EndInit();
            this.groupPRelation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcPRelation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtChsCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEnCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChtCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbJoinKey.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
