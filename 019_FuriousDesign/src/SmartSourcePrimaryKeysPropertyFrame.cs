/*
 * Provides a designer frame for editing the ordered primary-key columns of the source held by the
 * current tree node's parent. UpdateEditorValues fills one list box with all of the source's
 * columns and another with the key columns. The add, delete, up and down buttons then change the
 * source's PrimaryColumns and the key list box together inside RaiseComponentChange, so the list
 * box is expected to match that list index for index. The source and the key list are read from
 * tree node tags once and then cached.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Furious.Data;

namespace Furious.Design
{
    public class SmartSourcePrimaryKeysPropertyFrame : FrameBase
    {
        /// <summary>
        /// Set on first read of PrimaryColumns from the current tree node's Tag and reused
        /// afterwards.
        /// </summary>
        private IList<SmartColumn> primaryColumns;

        /// <summary>
        /// Set on first read from the Tag of the current node's parent and reused afterwards.
        /// </summary>
        private SmartSource currentSource;

        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private ImageListBoxControl ilbcPrimaryColumns;
        private ImageList imageList1;
        private SimpleButton btnDown;
        private SimpleButton btnUp;
        private SimpleButton btnDelete;
        private GroupControl groupControl2;
        private ImageListBoxControl ilbcColumns;
        private SimpleButton btnAdd;

        public IList<SmartColumn> PrimaryColumns
        {
            get
            {
                return primaryColumns ?? (primaryColumns =(IList<SmartColumn>)CurrentTreeNode.Tag );
            }
        }

        public SmartSource CurrentSource
        {
            get
            {
                return currentSource ?? (currentSource =(SmartSource) CurrentTreeNode.Parent.Tag );
            }
        }

        public ColumnCollection Columns
        {
            get
            {
                return CurrentSource.Columns;
            }
        }

        public SmartSourcePrimaryKeysPropertyFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears both list boxes before refilling them, so repeated calls don't duplicate entries.
        /// Every item uses image 0 of imageList1.
        /// </summary>
        public override void UpdateEditorValues()
        {
            base.UpdateEditorValues();

            ilbcPrimaryColumns.Items.Clear();
            ilbcColumns.Items.Clear();

            foreach (SmartColumn col in Columns )
            {
                  ilbcColumns.Items.Add(col, 0);
            }
            foreach (SmartColumn col in PrimaryColumns)
            {
                ilbcPrimaryColumns.Items.Add(col, 0);
            }
        }

        /// <summary>
        /// Does nothing when no column is selected or the column is already a key, so each column
        /// is added at most once. The new key is appended and selected.
        /// </summary>
        private void BtnAddClick(object sender, System.EventArgs e)
        {
            if (ilbcColumns.SelectedValue == null)
                return;
            SmartColumn selColumn = (SmartColumn)ilbcColumns.SelectedValue;
            if (CurrentSource.PrimaryColumns.Contains(selColumn))
                return;
            // The model change and the list box change both run inside the delegate passed with
            // the property name "PrimaryColumns".
            RaiseComponentChange("PrimaryColumns", delegate {
                CurrentSource.PrimaryColumns.Add(selColumn);
                ilbcPrimaryColumns.Items.Add (selColumn,0);
                ilbcPrimaryColumns.SelectedIndex = this.ilbcPrimaryColumns.Items.Count - 1;
                
            });
        }

        /// <summary>
        /// Removes by value from the source list but by selected index from the list box, relying
        /// on both holding the same column at that position.
        /// </summary>
        private void BtnDeleteClick(object sender, System.EventArgs e)
        {
            if (ilbcPrimaryColumns.SelectedValue == null)
                return;
            SmartColumn selColumn = (SmartColumn)ilbcPrimaryColumns.SelectedValue;
            RaiseComponentChange("PrimaryColumns", delegate
            {
                CurrentSource.PrimaryColumns.Remove(selColumn);
                ilbcPrimaryColumns.Items.RemoveAt(ilbcPrimaryColumns.SelectedIndex );
            });
        }

        /// <summary>
        /// Swaps the selected key with the one above it in both lists. Example: with index 2
        /// selected, the source list gets the selected column at 1 and the former one at 2, then
        /// the selection moves to 1. SelectedIndex is read anew on each line but changes only in
        /// the last step, so all four writes use index 2.
        /// </summary>
        private void BtnUpClick(object sender, System.EventArgs e)
        {
            if (ilbcPrimaryColumns.SelectedValue == null)
                return;
            // Index 0 has nothing above it to swap with.
            if (ilbcPrimaryColumns.SelectedIndex <= 0)
                return;
            SmartColumn selColumn = (SmartColumn)ilbcPrimaryColumns.SelectedValue;
            SmartColumn sourceColumn = (SmartColumn)ilbcPrimaryColumns.Items[ilbcPrimaryColumns.SelectedIndex - 1].Value;
            RaiseComponentChange("PrimaryColumns", delegate
            {
                CurrentSource.PrimaryColumns[ilbcPrimaryColumns.SelectedIndex - 1] = selColumn;
                CurrentSource.PrimaryColumns[ilbcPrimaryColumns.SelectedIndex] = sourceColumn;
                ilbcPrimaryColumns.Items[ilbcPrimaryColumns.SelectedIndex - 1].Value = selColumn;
                ilbcPrimaryColumns.Items[ilbcPrimaryColumns.SelectedIndex].Value = sourceColumn;
                ilbcPrimaryColumns.SelectedIndex = ilbcPrimaryColumns.SelectedIndex - 1;
            });

        }

        /// <summary>
        /// Mirrors BtnUpClick but swaps with the next item. The last item, or a list of one, is
        /// left unchanged.
        /// </summary>
        private void BtnDownClick(object sender, System.EventArgs e)
        {
            if (ilbcPrimaryColumns.SelectedValue == null)
                return;
            if (ilbcPrimaryColumns.SelectedIndex == ilbcPrimaryColumns.Items.Count - 1 || ilbcPrimaryColumns.Items.Count <= 1)
                return;
            SmartColumn selColumn = (SmartColumn)ilbcPrimaryColumns.SelectedValue;
            SmartColumn sourceColumn = (SmartColumn)ilbcPrimaryColumns.Items[ilbcPrimaryColumns.SelectedIndex + 1].Value;
            RaiseComponentChange("PrimaryColumns", delegate
            {
                CurrentSource.PrimaryColumns[ilbcPrimaryColumns.SelectedIndex + 1] = selColumn;
                CurrentSource.PrimaryColumns[ilbcPrimaryColumns.SelectedIndex] = sourceColumn;
                ilbcPrimaryColumns.Items[ilbcPrimaryColumns.SelectedIndex + 1].Value = selColumn;
                ilbcPrimaryColumns.Items[ilbcPrimaryColumns.SelectedIndex].Value = sourceColumn;
                ilbcPrimaryColumns.SelectedIndex = ilbcPrimaryColumns.SelectedIndex + 1;
            });
        }

        protected override void Dispose(bool disposing)
        {
            // components owns imageList1, so disposing it also releases the image list.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Image 0 of imageList1 is keyed Column, which is the index used when the lists are
        /// filled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartSourcePrimaryKeysPropertyFrame));
            this.groupControl1 = new GroupControl();
            this.btnDelete = new SimpleButton();
            this.btnDown = new SimpleButton();
            this.ilbcPrimaryColumns = new ImageListBoxControl();
            this.imageList1 = new ImageList(this.components);
            this.btnUp = new SimpleButton();
            this.groupControl2 = new GroupControl();
            this.btnAdd = new SimpleButton();
            this.ilbcColumns = new ImageListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcPrimaryColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupControl1.Controls.Add(this.btnDelete);
            this.groupControl1.Controls.Add(this.btnDown);
            this.groupControl1.Controls.Add(this.ilbcPrimaryColumns);
            this.groupControl1.Controls.Add(this.btnUp);
            this.groupControl1.Location = new System.Drawing.Point(10, 255);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(465, 146);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "作为主键的列";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelete.Location = new System.Drawing.Point(385, 91);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(69, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.BtnDeleteClick);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDown.Location = new System.Drawing.Point(385, 60);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(69, 25);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "下移";
            this.btnDown.Click += new System.EventHandler(this.BtnDownClick);
            // 
            // ilbcPrimaryColumns
            // 
            this.ilbcPrimaryColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ilbcPrimaryColumns.ImageList = this.imageList1;
            this.ilbcPrimaryColumns.Location = new System.Drawing.Point(9, 29);
            this.ilbcPrimaryColumns.Name = "ilbcPrimaryColumns";
            this.ilbcPrimaryColumns.Size = new System.Drawing.Size(366, 108);
            this.ilbcPrimaryColumns.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)(resources.GetObject("imageList1.ImageStream"));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Column");
            this.imageList1.Images.SetKeyName(1, "LookupColumn");
            // 
            // btnUp
            // 
            this.btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnUp.Location = new System.Drawing.Point(385, 29);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(69, 25);
            this.btnUp.TabIndex = 1;
            this.btnUp.Text = "上移";
            this.btnUp.Click += new System.EventHandler(this.BtnUpClick);
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupControl2.Controls.Add(this.btnAdd);
            this.groupControl2.Controls.Add(this.ilbcColumns);
            this.groupControl2.Location = new System.Drawing.Point(10, 47);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(465, 202);
            this.groupControl2.TabIndex = 2;
            this.groupControl2.Text = "可用的数据列";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnAdd.Appearance.Options.UseTextOptions = true;
            this.btnAdd.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnAdd.Location = new System.Drawing.Point(9, 169);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(445, 25);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加选定的数据作为主键列";
            this.btnAdd.Click += new System.EventHandler(this.BtnAddClick);
            // 
            // ilbcColumns
            // 
            this.ilbcColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ilbcColumns.ImageList = this.imageList1;
            this.ilbcColumns.Location = new System.Drawing.Point(9, 30);
            this.ilbcColumns.Name = "ilbcColumns";
            this.ilbcColumns.Size = new System.Drawing.Size(445, 132);
            this.ilbcColumns.TabIndex = 0;
            // 
            // SmartSourcePrimaryKeysPropertyFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Name = "SmartSourcePrimaryKeysPropertyFrame";
            this.Size = new System.Drawing.Size(484, 412);
            this.Controls.SetChildIndex(this.groupControl1, 0);
            this.Controls.SetChildIndex(this.groupControl2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcPrimaryColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcColumns)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
