/*
 * Shows a design-time editor page for the columns of one data source and keeps three lists in
 * step: the source's column collection, the child nodes of the current tree node, and the image
 * list box. Each editing action (add, fill from SQL, delete, move up or down, switch type) runs
 * inside a designer transaction. Each action brackets its change with changing/changed notices for
 * the source's Columns property, so the designer host sees one recorded edit. Most actions end by
 * rebuilding the list box from the column collection. Any exception is shown in a message box with
 * its stack trace instead of being rethrown.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Data;

namespace Furious.Design
{
    /// <summary>
    /// Hidden from the toolbox; the frame is placed by code, with its current tree node supplied by
    /// the base class.
    /// </summary>
    [ToolboxItem(false)]
    public class SmartColumnListPropertyFrame : FrameBase
    {
        /// <summary>
        /// Cached on first read of CurrentColumns; a later change of CurrentTreeNode does not
        /// refresh it.
        /// </summary>
        private ColumnCollection currentColumns;
        /// <summary>
        /// Cached on first read of CurrentSource, taken from the parent of the current tree node.
        /// </summary>
        private SmartSource currentSource;
        /// <summary>
        /// Set to false while a move up or down runs, and put back to its earlier value in the
        /// finally block.
        /// </summary>
        private bool canRaiseImageListBoxSelectedValueChanged = true;

        /// <summary>
        /// The current tree node's Tag must hold a ColumnCollection, or the cast throws on first
        /// access.
        /// </summary>
        public ColumnCollection CurrentColumns
        {
            get { return currentColumns ?? (currentColumns = (ColumnCollection)CurrentTreeNode.Tag); }
        }

        /// <summary>
        /// The parent node's Tag must hold a SmartSource; a root node with no parent makes this
        /// throw.
        /// </summary>
        public SmartSource CurrentSource
        {
            get { return currentSource ?? (currentSource = (SmartSource)CurrentTreeNode.Parent.Tag); }
        }

        #region UpdateEditor相关Override

        /// <summary>
        /// Lets the base class update its editors first, then rebuilds the column list so it
        /// reflects the current collection.
        /// </summary>
        public override void UpdateEditorValues()
        {
            base.UpdateEditorValues();
            FillColumnsList();
        }

        #endregion

        #region 构造函数

        public SmartColumnListPropertyFrame()
        {
            InitializeComponent();
        }

        #endregion

        #region Private 方法

        /// <summary>
        /// Rebuilds the list from scratch, so list position i always matches column i after a
        /// refresh. Image 1 ("LookupColumn" in imageList1) marks lookup columns and image 0
        /// ("Column") marks the rest.
        /// </summary>
        private void FillColumnsList()
        {
            imageListBox.Items.Clear();
            foreach (SmartColumn column in CurrentColumns)
            {
                if (column is LookupColumn)
                {
                    imageListBox.Items.Add(column, 1);
                }
                else
                {
                    imageListBox.Items.Add(column, 0);
                }
            }
        }

        #endregion

        #region Control事件处理

        /// <summary>
        /// Parses the source's SQL script and adds a column for each field whose name the
        /// collection does not already contain. An empty or null script does nothing.
        /// </summary>
        private void BtnFillColumnsClick(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentSource.SourceScript.Script))
                    return;

                SqlParser sqlHelper = new SqlParser(CurrentSource.SourceScript.Script);

                // Counts every parsed field, added or not, so a new column goes in at its field's
                // position in the SQL list. Example: fields A, B, C with only B present gives A at
                // 0 and C at 2.
                int index = 0;
                foreach (SqlField item in sqlHelper.Fields)
                {
                    if (!CurrentColumns.Contains(item.FieldName))
                    {
                        // A failure on one field is reported and the loop goes on to the next
                        // field.
                        try
                        {
                            DesignerTransaction tran = DesignerHost.CreateTransaction("Create SmartColumn");
                            try
                            {
                                #region Do Add

                                SmartColumn smartColumn = (SmartColumn)DesignerHost.CreateComponent(typeof(SmartColumn));
                                // Example: field "Id" gives the site name "dsColumnId".
                                string columnName = string.Format("dsColumn{0}", item.FieldName);
                                // If the host rejects the name, for example because it is already
                                // in use, the exception is ignored and the component keeps the
                                // name the host generated.
                                try
                                {
                                    smartColumn.Site.Name = columnName;
                                }
                                catch
                                {
                                }
                                smartColumn.FieldName = item.FieldName;
                                smartColumn.FullName = item.FullName;
                                smartColumn.FieldAlias = item.FieldAlias;

                                // The Columns property descriptor tells the change service which
                                // member changes, so serialization and undo pick it up.
                                MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                                ComponentChangeService.OnComponentChanging(CurrentSource, member);

                                // The collection and the tree get the same index so the tree
                                // children stay aligned with the columns.
                                CurrentSource.Columns.Insert(index, smartColumn);
                                TreeNode columnNode = CurrentForm.CreateSmartColumnNode(smartColumn);
                                CurrentTreeNode.Nodes.Insert(index, columnNode);

                                ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);

                                #endregion
                            }
                            finally
                            {
                                // The transaction is committed even when a step throws, so the
                                // partial change stays recorded.
                                if (tran != null)
                                    tran.Commit();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
                        }
                    }
                    index++;
                }

                // Refreshes the list once after the loop instead of once per field.
                FillColumnsList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Removes the selected column from the source, from its primary columns, from the designer
        /// host, from the list box and from the tree.
        /// </summary>
        private void BtnDeleteClick(object sender, EventArgs e)
        {
            object curValue = imageListBox.SelectedValue;
            if (curValue == null)
                return;

            SmartColumn column = (SmartColumn)curValue;

            try
            {
                DesignerTransaction tran = DesignerHost.CreateTransaction("Delete SmartColumn");
                try
                {
                    #region Do Delete

                    MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                    ComponentChangeService.OnComponentChanging(CurrentSource, member);

                    CurrentSource.Columns.Remove(column);
                    if (CurrentSource.PrimaryColumns.Contains(column))
                    {
                        // A deleted column must not stay in the primary key list.
                        CurrentSource.PrimaryColumns.Remove(column);
                    }
                    // Destroying the component removes it from the designer container, so it is
                    // not serialized any more.
                    DesignerHost.DestroyComponent(column);

                    imageListBox.Items.RemoveAt(imageListBox.SelectedIndex);

                    // NodeDatas maps a column to its tree node; the node and the map entry are
                    // removed only when a node is recorded.
                    if (CurrentForm.NodeDatas[curValue] != null)
                    {
                        CurrentForm.NodeDatas[curValue].Remove();
                        CurrentForm.NodeDatas.Remove(curValue);
                    }

                    ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);

                    #endregion
                }
                finally
                {
                    if (tran != null)
                        tran.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Swaps the selected column with the one above it, in the same way in the collection, the
        /// tree and the list. Example: with index 2 selected, entries 1 and 2 change places and the
        /// selection moves to 1.
        /// </summary>
        private void BtnUpClick(object sender, EventArgs e)
        {
            object curValue = imageListBox.SelectedValue;
            if (curValue == null)
                return;

            // The first row, or no selection (-1), has nothing above it.
            if (imageListBox.SelectedIndex <= 0)
                return;

            SmartColumn column = (SmartColumn)curValue;

            try
            {
                // The prior flag values are saved so the finally block can restore them even if a
                // swap throws.
                bool p1 = canRaiseImageListBoxSelectedValueChanged;
                bool p2 = CurrentForm.CanRaiseTreeNodeAfterSelected;

                DesignerTransaction tran = DesignerHost.CreateTransaction("Order SmartColumn");
                try
                {
                    canRaiseImageListBoxSelectedValueChanged = false;
                    CurrentForm.CanRaiseTreeNodeAfterSelected = false;

                    #region Do Up

                    MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                    ComponentChangeService.OnComponentChanging(CurrentSource, member);

                    //交换数据集
                    SmartColumn previousColumn = CurrentColumns[imageListBox.SelectedIndex - 1];
                    // The item above is saved before it is overwritten by the list item swap
                    // below.
                    ImageListBoxItem previousItem = imageListBox.Items[imageListBox.SelectedIndex - 1];
                    CurrentColumns[imageListBox.SelectedIndex - 1] = column;
                    CurrentColumns[imageListBox.SelectedIndex] = previousColumn;

                    //交换TreeNode
                    CurrentForm.SwapTreeNode(CurrentTreeNode.Nodes, imageListBox.SelectedIndex - 1, imageListBox.SelectedIndex);

                    //重新定位TreeNode
                    CurrentTreeNode.TreeView.SelectedNode = CurrentTreeNode;

                    //交换ImageListBox
                    imageListBox.Items[imageListBox.SelectedIndex - 1] = (ImageListBoxItem)imageListBox.SelectedItem;
                    // All swaps read SelectedIndex, so the selection may only move after every
                    // swap is done.
                    imageListBox.Items[imageListBox.SelectedIndex] = previousItem;

                    //重新定位ImageListBox
                    imageListBox.SelectedIndex = imageListBox.SelectedIndex - 1;

                    ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);

                    #endregion
                }
                finally
                {
                    // Restored before the commit, so the flags are back in place whatever happened
                    // in the try block.
                    CurrentForm.CanRaiseTreeNodeAfterSelected = p2;
                    canRaiseImageListBoxSelectedValueChanged = p1;
                    if (tran != null)
                        tran.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Mirrors BtnUpClick toward the end of the list. Example: with index 1 of 4 selected,
        /// entries 1 and 2 change places and the selection moves to 2.
        /// </summary>
        private void BtnDownClick(object sender, EventArgs e)
        {
            object curValue = imageListBox.SelectedValue;
            if (curValue == null)
                return;

            // The last row has nothing below it; an empty list also stops here.
            if (imageListBox.SelectedIndex >= imageListBox.ItemCount - 1)
                return;

            SmartColumn column = (SmartColumn)curValue;

            try
            {
                bool p1 = canRaiseImageListBoxSelectedValueChanged;
                bool p2 = CurrentForm.CanRaiseTreeNodeAfterSelected;

                DesignerTransaction tran = DesignerHost.CreateTransaction("Order SmartColumn");
                try
                {
                    canRaiseImageListBoxSelectedValueChanged = false;
                    CurrentForm.CanRaiseTreeNodeAfterSelected = false;

                    #region Do Down

                    MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                    ComponentChangeService.OnComponentChanging(CurrentSource, member);

                    //交换数据表
                    SmartColumn nextColumn = CurrentColumns[imageListBox.SelectedIndex + 1];
                    // The item below is saved before the selected item is copied into its slot.
                    ImageListBoxItem nextItem = imageListBox.Items[imageListBox.SelectedIndex + 1];
                    CurrentColumns[imageListBox.SelectedIndex] = nextColumn;
                    CurrentColumns[imageListBox.SelectedIndex + 1] = column;

                    //交换TreeNode
                    CurrentForm.SwapTreeNode(CurrentTreeNode.Nodes, imageListBox.SelectedIndex, imageListBox.SelectedIndex + 1);

                    //重新定位TreeNode
                    CurrentTreeNode.TreeView.SelectedNode = CurrentTreeNode;

                    //交换ImageListBox
                    imageListBox.Items[imageListBox.SelectedIndex + 1] = (ImageListBoxItem)imageListBox.SelectedItem;
                    // The selection still points at the original row here; it moves down only
                    // after both slots are filled.
                    imageListBox.Items[imageListBox.SelectedIndex] = nextItem;

                    //重新定位ImageListBox
                    imageListBox.SelectedIndex = imageListBox.SelectedIndex + 1;

                    ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);

                    #endregion
                }
                finally
                {
                    CurrentForm.CanRaiseTreeNodeAfterSelected = p2;
                    canRaiseImageListBoxSelectedValueChanged = p1;
                    if (tran != null)
                        tran.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Replaces the selected column with a new component of the other kind, lookup or plain, at
        /// the same index. The user must confirm first.
        /// </summary>
        private void btnChangeColumnType_Click(object sender, EventArgs e)
        {
            if (imageListBox.SelectedValue == null)
                return;

            SmartColumn curColumn;
            // LookupColumn converts to SmartColumn (the conditional below depends on it), so it is
            // tested first; otherwise every lookup column would take the plain branch.
            if (imageListBox.SelectedValue is LookupColumn)
            {
                curColumn = (LookupColumn)imageListBox.SelectedValue;
                if (XtraMessageBox.Show(string.Format(Properties.Resources.SmartColumnListPropertyFrame_LookupToColumn,
                                                      curColumn.FieldName), Properties.Resources.MessageBox_Tips,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (imageListBox.SelectedValue is SmartColumn)
            {
                curColumn = (SmartColumn)imageListBox.SelectedValue;
                if (XtraMessageBox.Show(string.Format(Properties.Resources.SmartColumnListPropertyFrame_ColumnToLookup,
                                                      curColumn.FieldName), Properties.Resources.MessageBox_Tips,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {
                // Reached only when the selected value is not a SmartColumn at all; nothing is
                // changed.
                XtraMessageBox.Show(Properties.Resources.SmartColumnListPropertyFrame_ColumnConvertError,
                                    Properties.Resources.MessageBox_Tips, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                DesignerTransaction tran = DesignerHost.CreateTransaction("Column Convert");
                try
                {
                    SmartColumn newColumn = (curColumn is LookupColumn)
                                                ? (SmartColumn)DesignerHost.CreateComponent(typeof(SmartColumn))
                                                : (LookupColumn)DesignerHost.CreateComponent(typeof(LookupColumn));
                    // Only these seven settings carry over to the new column; anything else on the
                    // old column is lost with it.
                    newColumn.AllowEmpty = curColumn.AllowEmpty;
                    newColumn.AllowExists = curColumn.AllowExists;
                    newColumn.FieldAlias = curColumn.FieldAlias;
                    newColumn.FieldCaption = curColumn.FieldCaption;
                    newColumn.FieldName = curColumn.FieldName;
                    newColumn.FullName = curColumn.FullName;
                    newColumn.ReadOnly = curColumn.ReadOnly;

                    // The list index is used as the collection and tree index, which holds only
                    // while the three lists stay aligned.
                    int index = imageListBox.SelectedIndex;

                    MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                    ComponentChangeService.OnComponentChanging(CurrentSource, member);

                    // The old column is taken out of Columns and PrimaryColumns and destroyed here.
                    CurrentSource.Columns.RemoveAt(index);
                    if (CurrentSource.PrimaryColumns.Contains(curColumn))
                    {
                        CurrentSource.PrimaryColumns.Remove(curColumn);
                    }
                    // The old column's map entry is dropped before the component is destroyed.
                    CurrentForm.NodeDatas.Remove(curColumn);
                    DesignerHost.DestroyComponent(curColumn);
                    CurrentSource.Columns.Insert(index, newColumn);
                    TreeNode columnNode = CurrentForm.CreateSmartColumnNode(newColumn);
                    // The old tree node is replaced in place so the sibling order does not change.
                    CurrentTreeNode.Nodes.RemoveAt(index);
                    CurrentTreeNode.Nodes.Insert(index, columnNode);

                    ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);
                }
                finally
                {
                    if (tran != null)
                        tran.Commit();
                }

                // The list is rebuilt after the commit so the new column shows with its new icon.
                FillColumnsList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Appends a plain column at the end of the collection and the tree, then refreshes the
        /// list.
        /// </summary>
        private void BtnAddColumnClick(object sender, EventArgs e)
        {
            try
            {
                DesignerTransaction tran = DesignerHost.CreateTransaction("Create SmartColumn");
                try
                {
                    SmartColumn newColumn = (SmartColumn)DesignerHost.CreateComponent(typeof(SmartColumn));
                    // The new column's field name starts as the name the host gave its site.
                    newColumn.FieldName = newColumn.Site.Name;

                    MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                    ComponentChangeService.OnComponentChanging(CurrentSource, member);

                    CurrentSource.Columns.Add(newColumn);
                    TreeNode columnNode = CurrentForm.CreateSmartColumnNode(newColumn);
                    CurrentTreeNode.Nodes.Add(columnNode);

                    ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);
                }
                finally
                {
                    if (tran != null)
                        tran.Commit();
                }

                FillColumnsList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Same as BtnAddColumnClick, but it creates a LookupColumn.
        /// </summary>
        private void BtnAddLookupColumnClick(object sender, EventArgs e)
        {
            try
            {
                DesignerTransaction tran = DesignerHost.CreateTransaction("Create LookupColumn");
                try
                {
                    LookupColumn newColumn = (LookupColumn)DesignerHost.CreateComponent(typeof(LookupColumn));
                    newColumn.FieldName = newColumn.Site.Name;

                    MemberDescriptor member = TypeDescriptor.GetProperties(CurrentSource)["Columns"];
                    ComponentChangeService.OnComponentChanging(CurrentSource, member);

                    CurrentSource.Columns.Add(newColumn);
                    TreeNode columnNode = CurrentForm.CreateSmartColumnNode(newColumn);
                    CurrentTreeNode.Nodes.Add(columnNode);

                    ComponentChangeService.OnComponentChanged(CurrentSource, member, null, null);
                }
                finally
                {
                    if (tran != null)
                        tran.Commit();
                }

                FillColumnsList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace));
            }
        }

        #endregion

        /// <summary>
        /// Jumps to the selected column's own tree node and lets the form show that node's frame.
        /// Nothing happens when no row is selected or the column has no recorded node.
        /// </summary>
        private void imageListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SmartColumn current = (SmartColumn)imageListBox.SelectedValue;

            if (current == null)
                return;

            TreeNode node = CurrentForm.NodeDatas[current];

            if (node == null)
                return;

            node.TreeView.SelectedNode = node;
            // The form's current node is set before RefrushCurrentFrame so the refresh uses the
            // new node.
            CurrentForm.CurrentTreeNode = node;
            CurrentForm.RefrushCurrentFrame();
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnFillColumns;
        private DevExpress.XtraEditors.SimpleButton btnUp;
        private DevExpress.XtraEditors.SimpleButton btnDown;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnAddColumn;
        private DevExpress.XtraEditors.SimpleButton btnAddLookupColumn;
        private DevExpress.XtraEditors.SimpleButton btnChangeColumnType;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Row order matches the order of the column collection and of the current tree node's
        /// children; the move, delete and type-switch handlers depend on this.
        /// </summary>
        private DevExpress.XtraEditors.ImageListBoxControl imageListBox;

        /// <summary>
        /// Disposes the container that owns imageList1 before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and connects each button to its click handler. It also loads the
        /// image strip whose entries 0 and 1 are the icons FillColumnsList uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartColumnListPropertyFrame));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnFillColumns = new DevExpress.XtraEditors.SimpleButton();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddLookupColumn = new DevExpress.XtraEditors.SimpleButton();
            this.btnChangeColumnType = new DevExpress.XtraEditors.SimpleButton();
            this.imageListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.imageListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Size = new System.Drawing.Size(490, 37);
            this.lbTitle.Text = "数据列";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Column");
            this.imageList1.Images.SetKeyName(1, "LookupColumn");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "当前可用的数据列：";
            // 
            // btnFillColumns
            // 
            this.btnFillColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFillColumns.Location = new System.Drawing.Point(220, 366);
            this.btnFillColumns.Name = "btnFillColumns";
            this.btnFillColumns.Size = new System.Drawing.Size(259, 25);
            this.btnFillColumns.TabIndex = 4;
            this.btnFillColumns.Text = "从SQL脚本中获取数据列";
            this.btnFillColumns.Click += new System.EventHandler(this.BtnFillColumnsClick);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(16, 366);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(50, 25);
            this.btnUp.TabIndex = 1;
            this.btnUp.Text = "上移";
            this.btnUp.Click += new System.EventHandler(this.BtnUpClick);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(69, 366);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(50, 25);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "下移";
            this.btnDown.Click += new System.EventHandler(this.BtnDownClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(122, 366);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(95, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "删除选定的列";
            this.btnDelete.Click += new System.EventHandler(this.BtnDeleteClick);
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddColumn.Location = new System.Drawing.Point(169, 397);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(147, 25);
            this.btnAddColumn.TabIndex = 6;
            this.btnAddColumn.Text = "添加普通数据列";
            this.btnAddColumn.Click += new System.EventHandler(this.BtnAddColumnClick);
            // 
            // btnAddLookupColumn
            // 
            this.btnAddLookupColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddLookupColumn.Location = new System.Drawing.Point(322, 397);
            this.btnAddLookupColumn.Name = "btnAddLookupColumn";
            this.btnAddLookupColumn.Size = new System.Drawing.Size(157, 25);
            this.btnAddLookupColumn.TabIndex = 7;
            this.btnAddLookupColumn.Text = "添加参照数据列";
            this.btnAddLookupColumn.Click += new System.EventHandler(this.BtnAddLookupColumnClick);
            // 
            // btnChangeColumnType
            // 
            this.btnChangeColumnType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChangeColumnType.Location = new System.Drawing.Point(16, 397);
            this.btnChangeColumnType.Name = "btnChangeColumnType";
            this.btnChangeColumnType.Size = new System.Drawing.Size(147, 25);
            this.btnChangeColumnType.TabIndex = 5;
            this.btnChangeColumnType.Text = "切换当前列类型";
            this.btnChangeColumnType.Click += new System.EventHandler(this.btnChangeColumnType_Click);
            // 
            // imageListBox
            // 
            this.imageListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.imageListBox.ImageList = this.imageList1;
            this.imageListBox.Location = new System.Drawing.Point(16, 65);
            this.imageListBox.Name = "imageListBox";
            this.imageListBox.Size = new System.Drawing.Size(463, 295);
            this.imageListBox.TabIndex = 8;
            this.imageListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.imageListBox_MouseDoubleClick);
            // 
            // SmartColumnListPropertyFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imageListBox);
            this.Controls.Add(this.btnChangeColumnType);
            this.Controls.Add(this.btnAddLookupColumn);
            this.Controls.Add(this.btnAddColumn);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnFillColumns);
            this.Controls.Add(this.label1);
            this.Name = "SmartColumnListPropertyFrame";
            this.Size = new System.Drawing.Size(494, 429);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btnFillColumns, 0);
            this.Controls.SetChildIndex(this.btnUp, 0);
            this.Controls.SetChildIndex(this.btnDown, 0);
            this.Controls.SetChildIndex(this.btnDelete, 0);
            this.Controls.SetChildIndex(this.btnAddColumn, 0);
            this.Controls.SetChildIndex(this.btnAddLookupColumn, 0);
            this.Controls.SetChildIndex(this.btnChangeColumnType, 0);
            this.Controls.SetChildIndex(this.imageListBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.imageListBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
