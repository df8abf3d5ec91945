/*
 * Shows setting groups in a vertical property grid. Initialiation turns each SettingGroup into a
 * category row that holds one editor row per item, each bound by field name and using the item's
 * own editor. The grid fills a group box that sits above two buttons anchored to the bottom right.
 */
namespace Selvirio.UI
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BarcodeSettingForm : SelvirioForm
    {
        private IContainer components = null;
        private GroupControl groupControl1;
        private SimpleButton btnOK;
        private SimpleButton simpleButton1;
        private VGridControl vgSetting;

        public BarcodeSettingForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Call this after the constructor so that vgSetting exists. Each call adds rows without
        /// clearing earlier ones, so calling it twice duplicates every category, and an empty list
        /// leaves the grid empty.
        /// </summary>
        public void Initialiation(List<SettingGroup> groups)
        {
            foreach (SettingGroup group in groups)
            {
                CategoryRow row = new CategoryRow {
                    Name = group.Name
                };
                CategoryRow row2 = row;
                row2.Properties.Caption = group.Caption;
                // The dictionary key becomes the row name, so names are unique within one group
                // but can repeat across groups.
                foreach (KeyValuePair<string, SettingItem> pair in group.Items)
                {
                    EditorRow row4 = new EditorRow {
                        Name = pair.Key
                    };
                    EditorRow row3 = row4;
                    row3.Properties.RowEdit = pair.Value.RowEdit;
                    row3.Properties.FieldName = pair.Value.FieldName;
                    row2.ChildRows.Add(row3);
                }
                // The category joins the grid only after all its child editor rows are attached.
                this.vgSetting.Rows.Add(row2);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupControl1 = new GroupControl();
            this.vgSetting = new VGridControl();
            this.btnOK = new SimpleButton();
            this.simpleButton1 = new SimpleButton();
            this.groupControl1.BeginInit();
            this.groupControl1.SuspendLayout();
            this.vgSetting.BeginInit();
            base.SuspendLayout();
            this.groupControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.groupControl1.Controls.Add(this.vgSetting);
            this.groupControl1.Location = new Point(13, 13);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(0x187, 0x108);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "标签数据设置";
            this.vgSetting.BorderStyle = BorderStyles.NoBorder;
            this.vgSetting.Dock = DockStyle.Fill;
            this.vgSetting.Location = new Point(2, 0x17);
            this.vgSetting.Name = "vgSetting";
            this.vgSetting.Size = new Size(0x183, 0xef);
            this.vgSetting.TabIndex = 0;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(0x120, 0x11e);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x37, 0x17);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.simpleButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.simpleButton1.Location = new Point(0x15d, 0x11e);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(0x37, 0x17);
            this.simpleButton1.TabIndex = 2;
            this.simpleButton1.Text = "取消";
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1a0, 0x141);
            base.Controls.Add(this.simpleButton1);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.groupControl1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Name = "BarcodeSettingForm";
            this.Text = "条形码标签添加设置";
            this.groupControl1.EndInit();
            this.groupControl1.ResumeLayout(false);
            this.vgSetting.EndInit();
            base.ResumeLayout(false);
        }
    }
}
