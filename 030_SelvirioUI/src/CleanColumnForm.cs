/*
 * Runs a three-page wizard that finds metadata column records of one table that no longer match
 * any field in the physical database table, then removes the ones the user keeps ticked. The
 * caller must fill Properties with TableRecord, ColumnSource, ErpSource, ImageList and SmartAccess
 * before the form loads, because OnLoad and the later steps cast and index those entries directly.
 * OnLoad fills the owner and instance combo boxes. Next on the first page picks a database access
 * for the chosen instance and lists the unmatched columns. Next on the second page checks each
 * ticked column and marks the deletable ones as deleted in the in-memory ColumnSource table. It
 * then shows successes and failures on the last page.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using Furious.Common;
using Furious.Data;
using Furious.Design;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;
using WizardPage = DevExpress.XtraWizard.WizardPage;

#endregion

namespace Selvirio.UI
{
    /// <summary>
    /// 清理无效元数据列向导
    /// </summary>
    public class CleanColumnForm : SelvirioForm
    {
        #region 变量声明

        /// <summary>
        /// 清理无效元数据列处理错误结果集
        /// </summary>
        private readonly List<IgnoreCaseHashtable> errorRecords = new List<IgnoreCaseHashtable>();

        /// <summary>
        /// 清理无效元数据列结果集
        /// </summary>
        private readonly List<IgnoreCaseHashtable> deleteRecords = new List<IgnoreCaseHashtable>();

        /// <summary>
        /// 清理无效物理元数据列处理错误结果集
        /// </summary>
        private readonly List<IgnoreCaseHashtable> failRecords = new List<IgnoreCaseHashtable>();

        /// <summary>
        /// 属性集合
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        /// 公共帮助类
        /// </summary>
        private IHelper commHelper;

        /// <summary>
        /// The global data base access.
        /// </summary>
        private ISingleDbAccess singleDbAccess;

        /// <summary>
        /// Filled from Properties on the first ImageList read and reused afterwards, so a later
        /// change to Properties["ImageList"] is not picked up.
        /// </summary>
        private ImageCollection images;
        private IContainer components;
        private WizardControl wizardControl;
        private WelcomeWizardPage wpInstance;
        private CompletionWizardPage wpSubmit;
        private SmartSource dsTable;
        private WizardPage wpColumns;
        private CheckedListBoxControl clbcError;
        private PanelControl panRead;
        private PictureEdit pictureEdit2;
        private ImageComboBoxEdit icbOwner;
        private ImageComboBoxEdit icbErpInstance;
        private LabelControl labelControl1;
        private GroupControl groupErrors;
        private LabelControl labelControl4;
        private ImageListBoxControl ilbcInfos;
        private PictureEdit pictureEdit1;

        #endregion

        #region 构造函数

        public CleanColumnForm()
        {
            InitializeComponent();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 公共帮助类型
        /// </summary>
        public IHelper CommHelper
        {
            // Creates one Helper on first use; every later call returns that same instance.
            get { return commHelper ?? (commHelper = new Helper()); }
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get
            {
                return properties;
            }
        }

        /// <summary>
        /// 元数据表的当前记录
        /// </summary>
        public IgnoreCaseHashtable TableRecord
        {
            // Returns null when the key was never set, and OnLoad unboxes FOwnerID from it, so the
            // record must be present before the form is shown.
            get { return (IgnoreCaseHashtable)Properties["TableRecord"]; }
        }

        /// <summary>
        /// 元数据列的记录集集合
        /// </summary>
        public List<IgnoreCaseHashtable> ColumnRecords
        {
            get { return (List<IgnoreCaseHashtable>)Properties["ColumnRecords"]; }
        }

        /// <summary>
        /// 图象集合
        /// </summary>
        public ImageCollection ImageList
        {
            get
            {
                if (images == null)
                {
                    images = (ImageCollection)Properties["ImageList"];
                    // Adds the two result keys with null images when they are missing, so the
                    // IndexOf lookups in ColumnValidation find an index for each key.
                    if (!images.Images.Keys.Contains("CleanColumnOK"))
                    {
                        images.Images.Add((System.Drawing.Image)null, "CleanColumnOK");
                    }
                    if (!images.Images.Keys.Contains("CleanColumnFail"))
                    {
                        images.Images.Add((System.Drawing.Image)null, "CleanColumnFail");
                    }
                }
                return images;
            }
        }

        /// <summary>
        /// 元数据列的数据源
        /// </summary>
        public SmartSource ErpSource
        {
            get { return (SmartSource)Properties["ErpSource"]; }
        }

        /// <summary>
        /// 元数据列的数据源
        /// </summary>
        public SmartSource ColumnSource
        {
            get { return (SmartSource)Properties["ColumnSource"]; }
        }

        /// <summary>
        /// 智能检查数据库所有数据库连接
        /// </summary>
        public ISmartDbAccess SmartAccess
        {
            get { return (ISmartDbAccess)Properties["SmartAccess"]; }
        }

        /// <summary>
        /// 清理无效元数据列结果集
        /// </summary>
        public List<IgnoreCaseHashtable> DeleteColumns
        {
            get { return deleteRecords; }
        }

        #endregion

        #region 重载函数

        /// <summary>
        /// 在加载时执行
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The image collection is assigned before any items are built, so the item image
            // indexes refer to this same collection.
            icbErpInstance.Properties.SmallImages = ImageList;
            icbOwner.Properties.SmallImages = ImageList;

            //初始化所属级别
            InitializationOwner(icbOwner, (Guid)TableRecord["FOwnerID"]);
            // Set only after the items exist, so the Guid matches an item value. The designer
            // makes this box read-only, so the owner is shown but not chosen.
            icbOwner.EditValue = (Guid)TableRecord["FOwnerID"];

            //初始化[系统实例账套]
            InitializationInstance(icbErpInstance, (Guid)TableRecord["FOwnerID"]);

            //选中第一个账套
            if (icbErpInstance.Properties.Items.Count > 0)
            {
                // InitializationInstance always appends one row, so there is at least one item.
                // That is the first queried instance, or the appended system entry when the query
                // returned no rows.
                icbErpInstance.SelectedIndex = 0;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 组装所属级别
        /// </summary>
        /// <param name="imageComboBox">图符下拉框</param>
        /// <param name="ownerId">所属父级实体编码</param>
        public void InitializationOwner(ImageComboBoxEdit imageComboBox, Guid ownerId)
        {
            // The items are cleared first, so calling this again rebuilds the list instead of
            // appending to it.
            imageComboBox.Properties.SmallImages = ImageList;
            imageComboBox.Properties.Items.Clear();

            // An empty ownerId leaves the filter empty, so the view shows every current row of
            // ErpSource.
            string filter = string.Empty;
            if (ownerId != Guid.Empty)
            {
                // The helper builds a row filter over the FRowID column that limits the view to
                // the owners available for ownerId.
                filter = ContainerAdapter.Resolve<IHelper>()
                                         .GetAvailableOwnerFilter(ErpSource.CurrentTable, ownerId, "FRowID");
            }
            // CurrentRows leaves out rows already marked deleted in the source table.
            var filterTable = new DataView(
                ErpSource.CurrentTable, filter, string.Empty, DataViewRowState.CurrentRows);

            foreach (DataRowView row in filterTable)
            {
                // The item value is the row's FRowID Guid, which is what OnLoad assigns as
                // EditValue to select the table's owner.
                imageComboBox.Properties.Items.Add(new ImageComboBoxItem(row["FName"].ToString(), (Guid)row["FRowID"], ImageList.Images.IndexOf(ImageList.Images["Field"])));
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 组装系统实例账套
        /// </summary>
        /// <param name="imageComboBox">图符下拉框</param>
        /// <param name="ownerId">所属父级实体编码</param>
        private void InitializationInstance(ImageComboBoxEdit imageComboBox, Guid ownerId)
        {
            var par = new IgnoreCaseHashtable();
            par["@FRowID"] = ownerId;
            // The stored procedure gets the owner Guid as @FRowID and returns the instance rows
            // with FName and FNumber.
            var table = ProxyFactory.ResolveProxy<ISmartDbAccess>()
                                    .ExecuteTable("AppClient_SourceTable_ErpInstance", par);
            // One extra row is appended with an empty FNumber; choosing it makes
            // InstanceValidation use DbSelvirio instead of an account database.
            DataRow row = table.NewRow();
            row["FName"] = Resources.CleanColumnForm_Melnomex7SystemInstances;
            row["FNumber"] = string.Empty;
            table.Rows.Add(row);
            imageComboBox.Properties.Items.Clear();
            foreach (DataRow tableRow in table.Rows)
            {
                // The item value is the FNumber string, which InstanceValidation reads back
                // through EditValue.ToString().
                imageComboBox.Properties.Items.Add(new ImageComboBoxItem(tableRow["FName"].ToString(), tableRow["FNumber"].ToString(), ImageList.Images.IndexOf(ImageList.Images["Instance"])));
            }
        }

        /// <summary>
        /// 向导下一步按钮点击事件
        /// </summary>
        /// <param name="sender">参数1</param>
        /// <param name="e">参数2</param>
        private void WizardControlNextClick(object sender, WizardCommandButtonClickEventArgs e)
        {
            try
            {
                // Only the first two pages run validation. An exception from either lands in the
                // catch below.
                if (e.Page == wpInstance)
                {
                    InstanceValidation();
                }
                if (e.Page == wpColumns)
                {
                    ColumnValidation();
                }
            }
            catch (Exception ex)
            {
                // Marking the click handled keeps the wizard on the current page.
                e.Handled = true;

                if (ex is EditorValueException)
                {
                    var exc = ex as EditorValueException;
                    // Puts the cursor on the editor that failed, such as the instance box when
                    // nothing is selected.
                    exc.Editor.Focus();
                }
                // An exception with an empty message still blocks the page change but shows no
                // message box.
                if (ex.Message != string.Empty)
                {
                    LtMessageBox.MessageExclamation(ex.Message);
                }
            }
        }

        /// <summary>
        /// 向导完成按钮点击事件
        /// </summary>
        /// <param name="sender">参数1</param>
        /// <param name="e">参数1</param>
        private void WizardControlFinishClick(object sender, CancelEventArgs e)
        {
            //如果正在读取数据、则向导不能退出
            if (panRead.Visible)
            {
                // Cancelling the finish keeps the wizard open while the loading panel is visible.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 检查是否有未选择实例账套
        /// </summary>
        private void InstanceValidation()
        {
            // When nothing is selected, the thrown EditorValueException carries the box so the
            // Next handler can focus it.
            if (icbErpInstance.SelectedItem == null)
            {
                throw new EditorValueException(
                    icbErpInstance, Selvirio.UI.Properties.Resources.CleanColumnForm_InstancesInvalid);
            }

            // This is the FNumber of the chosen instance, or an empty string for the appended
            // system entry.
            string erpInstance = icbErpInstance.EditValue.ToString();

            if (erpInstance.Trim() != string.Empty)
            {
                // The account database access for this instance is set up before the access proxy
                // keyed by the same number is resolved.
                ProxyFactory.ResolveProxy<IMiddleAdapter>().InitializeAccountDbAccess(erpInstance);
                singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(erpInstance);
            }
            else
            {
                // DbSelvirio comes from the base form and is used for the system entry.
                singleDbAccess = DbSelvirio;
            }
            // Runs last, because CheckUnExistColumns reads singleDbAccess, which has to be set
            // just above.
            CheckUnExistColumns();
        }

        /// <summary>
        /// 检查不存在的元数据列
        /// </summary>
        [CLSCompliant(false)]
        public void CheckUnExistColumns()
        {
            // Both the record list and the checklist are reset, so each run shows only the current
            // result.
            errorRecords.Clear();
            clbcError.Items.Clear();
            string tableName = TableRecord["FTableName"].ToString();
            // The filter compares FTableID with the table's FRowID written as a quoted literal,
            // for example FTableID = 'a1b2…'.
            DataRow[] columns = ColumnSource.CurrentTable.Select(
                string.Format("FTableID = '{0}'", TableRecord["FRowID"]));

            var tableInfo = new TableInfo();
            tableInfo.IsView = false;
            tableInfo.TableName = tableName;

            // Reads the fields of the physical table (not a view) through the access chosen in
            // InstanceValidation.
            FieldCollection fieldCollection = singleDbAccess.ReadFields(tableInfo);

            foreach (DataRow row in columns)
            {
                bool isFind = false;

                foreach (FieldInfo fieldInfo in fieldCollection.Values)
                {
                    // The match trims both names and ignores case, so " FName " and "fname" count
                    // as one column. Each metadata column scans every field until it finds a
                    // match.
                    if (fieldInfo.FieldName.Trim().ToLower() == row["FColumnName"].ToString().Trim().ToLower())
                    {
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    // errorRecords is emptied at the start of each check, so returning to the
                    // first page and pressing Next again lists each column once.
                    errorRecords.Add(CommHelper.GetHashtableByRow(row));
                }
            }

            //将无效列加到检查列表里
            foreach (IgnoreCaseHashtable row in errorRecords)
            {
                // Every unmatched column starts ticked. The item value is the column's hashtable
                // and the text reads as column name followed by the local name in brackets.
                clbcError.Items.Add(new ImageComboBoxItem(
                                        string.Format(
                                            "{0}[{1}]",
                                            row["FColumnName"],
                                            CommHelper.GetLocalName(row)), row), true);
            }
        }

        /// <summary>
        /// 检查是否有未选择元数据列
        /// </summary>
        private void ColumnValidation()
        {
            // The ticked records are gathered first, and only then checked and deleted.
            var errs = new List<IgnoreCaseHashtable>();
            foreach (object obj in clbcError.CheckedItems)
            {
                // Each checked entry is a ListBoxItem whose Value is the ImageComboBoxItem added
                // in CheckUnExistColumns, and that item's Value is the column hashtable.
                var row = (IgnoreCaseHashtable)((ImageComboBoxItem)(ImageComboBoxItem)((ListBoxItem)obj).Value).Value;
                errs.Add(row);
            }

            foreach (IgnoreCaseHashtable err in errs)
            {
                //检查所选择列是否可以被清理
                var par = new IgnoreCaseHashtable();
                par.Add("@FColumnID", err["FRowID"]);
                // The stored procedure reports through ErrorCode whether the column may be
                // removed. A null result or an ErrorCode of 0 counts as removable.
                IgnoreCaseHashtable check = SmartAccess.ExecuteDbRecord("DevClient_Metadata_ColumnCanDelete", par);
                if (check != null && Convert.ToInt32(check["ErrorCode"]) != 0)
                {
                    failRecords.Add(err);
                }
                else
                {
                    // Select on a DataTable skips rows already marked deleted, so a column removed
                    // earlier is not found here and is neither deleted again nor listed.
                    DataRow[] columnRows = ColumnSource.CurrentTable.Select(
                        string.Format("FRowID = '{0}'", err["FRowID"]));
                    if (columnRows.Length >= 1)
                    {
                        // Only marks the row deleted in the shared ColumnSource table; this method
                        // itself writes nothing to the database.
                        columnRows[0].Delete();
                        // DeleteColumns exposes this list to the caller.
                        deleteRecords.Add(err);
                    }
                }
            }

            // Successes are listed first with the CleanColumnOK image, then failures with the
            // CleanColumnFail image.
            foreach (IgnoreCaseHashtable err in deleteRecords)
            {
                ilbcInfos.Items.Add(new ImageComboBoxItem(
                                        string.Format(
                                            Selvirio.UI.Properties.Resources.CleanColumnForm_CleanSucceed,
                                            string.Format(
                                                "{0}[{1}]",
                                                err["FColumnName"],
                                                CommHelper.GetLocalName(err))),
                                        err,
                                        ImageList.Images.IndexOf(ImageList.Images["CleanColumnOK"])));
            }

            foreach (IgnoreCaseHashtable err in failRecords)
            {
                ilbcInfos.Items.Add(new ImageComboBoxItem(
                                        string.Format(
                                            Selvirio.UI.Properties.Resources.CleanColumnForm_CleanFaild,
                                            string.Format(
                                                "{0}[{1}]",
                                                err["FColumnName"],
                                                CommHelper.GetLocalName(err))),
                                        err,
                                        ImageList.Images.IndexOf(ImageList.Images["CleanColumnFail"])));
            }
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components before the base form disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.wpInstance = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.icbOwner = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.icbErpInstance = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panRead = new DevExpress.XtraEditors.PanelControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.wpSubmit = new DevExpress.XtraWizard.CompletionWizardPage();
            this.groupErrors = new DevExpress.XtraEditors.GroupControl();
            this.ilbcInfos = new DevExpress.XtraEditors.ImageListBoxControl();
            this.wpColumns = new DevExpress.XtraWizard.WizardPage();
            this.clbcError = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.dsTable = new Furious.Data.SmartSource();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wpInstance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbErpInstance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).BeginInit();
            this.panRead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            this.wpSubmit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupErrors)).BeginInit();
            this.groupErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ilbcInfos)).BeginInit();
            this.wpColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbcError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.wpInstance);
            this.wizardControl.Controls.Add(this.wpSubmit);
            this.wizardControl.Controls.Add(this.wpColumns);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpInstance,
            this.wpColumns,
            this.wpSubmit});
            this.wizardControl.Size = new System.Drawing.Size(496, 360);
            this.wizardControl.Text = "无效元数据列清理向导";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.WizardControlFinishClick);
            this.wizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.WizardControlNextClick);
            // 
            // wpInstance
            // 
            this.wpInstance.Controls.Add(this.labelControl4);
            this.wpInstance.Controls.Add(this.icbOwner);
            this.wpInstance.Controls.Add(this.icbErpInstance);
            this.wpInstance.Controls.Add(this.labelControl1);
            this.wpInstance.Controls.Add(this.panRead);
            this.wpInstance.Name = "wpInstance";
            this.wpInstance.Size = new System.Drawing.Size(436, 197);
            this.wpInstance.Text = "设置所有实例账套";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(26, 27);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 153;
            this.labelControl4.Text = "所属级别";
            // 
            // icbOwner
            // 
            this.icbOwner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.icbOwner.Location = new System.Drawing.Point(80, 24);
            this.icbOwner.Name = "icbOwner";
            this.icbOwner.Properties.ReadOnly = true;
            this.icbOwner.Size = new System.Drawing.Size(333, 21);
            this.icbOwner.TabIndex = 152;
            // 
            // icbErpInstance
            // 
            this.icbErpInstance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.icbErpInstance.Location = new System.Drawing.Point(80, 51);
            this.icbErpInstance.Name = "icbErpInstance";
            this.icbErpInstance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbErpInstance.Size = new System.Drawing.Size(333, 21);
            this.icbErpInstance.TabIndex = 151;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(26, 54);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 150;
            this.labelControl1.Text = "实例账套";
            // 
            // panRead
            // 
            this.panRead.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panRead.Appearance.Options.UseBackColor = true;
            this.panRead.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panRead.Controls.Add(this.pictureEdit2);
            this.panRead.Enabled = false;
            this.panRead.Location = new System.Drawing.Point(118, 78);
            this.panRead.Name = "panRead";
            this.panRead.Size = new System.Drawing.Size(200, 113);
            this.panRead.TabIndex = 6;
            this.panRead.Visible = false;
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.EditValue = ((object)(Selvirio.UI.Properties.Resources.Loading));
            this.pictureEdit2.Location = new System.Drawing.Point(48, 3);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Size = new System.Drawing.Size(105, 107);
            this.pictureEdit2.TabIndex = 0;
            // 
            // wpSubmit
            // 
            this.wpSubmit.Controls.Add(this.groupErrors);
            this.wpSubmit.Name = "wpSubmit";
            this.wpSubmit.Size = new System.Drawing.Size(436, 197);
            this.wpSubmit.Text = "已完成物理元数据列清理";
            // 
            // groupErrors
            // 
            this.groupErrors.Controls.Add(this.ilbcInfos);
            this.groupErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupErrors.Location = new System.Drawing.Point(0, 0);
            this.groupErrors.Name = "groupErrors";
            this.groupErrors.Size = new System.Drawing.Size(436, 197);
            this.groupErrors.TabIndex = 21;
            this.groupErrors.Text = "物理元数据的清理";
            // 
            // ilbcInfos
            // 
            this.ilbcInfos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ilbcInfos.Location = new System.Drawing.Point(2, 23);
            this.ilbcInfos.Name = "ilbcInfos";
            this.ilbcInfos.Size = new System.Drawing.Size(432, 172);
            this.ilbcInfos.TabIndex = 1;
            // 
            // wpColumns
            // 
            this.wpColumns.Controls.Add(this.clbcError);
            this.wpColumns.Name = "wpColumns";
            this.wpColumns.Size = new System.Drawing.Size(436, 197);
            this.wpColumns.Text = "无效的物理元数据列";
            // 
            // clbcError
            // 
            this.clbcError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbcError.Location = new System.Drawing.Point(0, 0);
            this.clbcError.Name = "clbcError";
            this.clbcError.Size = new System.Drawing.Size(436, 197);
            this.clbcError.TabIndex = 1;
            // 
            // dsTable
            // 
            this.dsTable.Key = "dsTable";
            this.dsTable.OwnerControl = (System.Windows.Forms.ContainerControl)this;
            this.dsTable.ParentSource = null;
            this.dsTable.SourceScript = new Furious.Data.SqlScript(null, null, null);
            this.dsTable.TableCaption = null;
            this.dsTable.TableName = null;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = ((object)(Selvirio.UI.Properties.Resources.Loading));
            this.pictureEdit1.Location = new System.Drawing.Point(48, 3);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Size = new System.Drawing.Size(105, 107);
            this.pictureEdit1.TabIndex = 0;
            // 
            // CleanColumnForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 360);
            this.Controls.Add(this.wizardControl);
            this.KeyPreview = true;
            this.Name = "CleanColumnForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "清理无效元数据列";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wpInstance.ResumeLayout(false);
            this.wpInstance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icbOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icbErpInstance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panRead)).EndInit();
            this.panRead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            this.wpSubmit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupErrors)).EndInit();
            this.groupErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ilbcInfos)).EndInit();
            this.wpColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbcError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
