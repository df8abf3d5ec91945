/*
 * Lists the rows of T_ErpInstance in a grid and edits one row at a time in a card. In the card,
 * the account number is picked from a combo filled from the adapter's ERP account list, and a
 * selection in edit mode copies that account's name into the row. Outside edit mode, with a row
 * selected, three actions run against the selected account: initialize its database through the
 * service, export eight settings tables to an XML file, or import them back. Export and import
 * both prepare the adapter with the row's FNumber and then resolve a database access keyed by that
 * same value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI;
using UpdateCollection = Selvirio.Data.UpdateCollection;
using UpdateStatus = Selvirio.UI.UpdateStatus;

namespace Selvirio.DevClient
{
    public class AccountManagerForm : DocumentBase
    {
        /// <summary>
        /// Maps each ERP account id, ignoring case, to its info. It is filled once when the FNumber
        /// editor initializes and read when the combo selection changes.
        /// </summary>
        private readonly IgnoreCaseDictionary<ErpAccountInfo> accountInfos = new IgnoreCaseDictionary<ErpAccountInfo>();

        private IContainer components;

        #region Designer

        private SmartSource dsMaster;
        private SmartColumn dsColumnFRowID;
        private SmartColumn dsColumnFOwnerID;
        private SmartColumn dsColumnFNumber;
        private SmartColumn dsColumnFName;
        private DevExpress.XtraGrid.GridControl gridMaster;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMaster;
        private GridColumn colFErpID;
        private GridColumn colFNumber;
        private GridColumn colFName;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private SmartSource dsErp;
        private SmartColumn smartColumn1;
        private SmartColumn smartColumn2;
        private SmartColumn smartColumn3;
        private GridColumn colFName1;
        private Label label1;
        private DevExpress.XtraEditors.TextEdit txtFName;
        private Label label3;
        private DevExpress.XtraEditors.ComboBoxEdit cbbFNumber;
        private Label label2;
        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridLookUpEdit1View;
        private GridColumn colFName2;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;

        #endregion

        public AccountManagerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning outside edit mode means value changes that happen while the form is not
        /// editing never write FName into the current row.
        /// </summary>
        private void CbbFNumberSelectedValueChanged(object sender, EventArgs e)
        {
            if (!EditMode)
            {
                return;
            }
            // A combo text that is not a loaded account id, for example a stored number no longer
            // in the ERP list, leaves the existing name unchanged.
            if (accountInfos.ContainsKey(cbbFNumber.Text))
            {
                ErpAccountInfo accountInfo =
                    accountInfos[cbbFNumber.Text];
                // Both the row field and the bound text box are set, so the card shows the new
                // name at once.
                MasterSource.CurrentRowView["FName"] =
                    accountInfo.AccountName;
                txtFName.EditValue = accountInfo.AccountName;
            }
        }

        /// <summary>
        /// dsErp shares the master's database access. It is loaded before the master rows so that
        /// the FErpID lookup can already resolve its display names when the grid shows them.
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            MasterSource = dsMaster;
            MasterSource.DbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
            dsErp.DbAccess = MasterSource.DbAccess;
            dsErp.ReloadRecords();
            MasterSource.ReloadRecords();
        }

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            MasterGridView = gvMaster;
        }

        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            RegisterQuickSearchFields(new string[] { "FNumber", "FName" });
        }

        /// <summary>
        /// Runs for every editor and every status. Only cbbFNumber at OnInitialization does extra
        /// work here.
        /// </summary>
        public override void OnUpdateEditorStatus(UpdateStatus updateStatus, bool editModeValue, DevExpress.XtraEditors.BaseEdit editor)
        {
            base.OnUpdateEditorStatus(updateStatus, editModeValue, editor);
            if (editor == cbbFNumber)
            {
                if (updateStatus == UpdateStatus.OnInitialization)
                {
                    // The ERP account list is loaded only when the FNumber editor is initialized.
                    // The combo choices and the name lookup are filled from the
                    // same list, so they always hold the same ids.
                    IMiddleAdapter adapter = ProxyFactory.ResolveProxy<IMiddleAdapter>();
                    IList<ErpAccountInfo> accounts = adapter.GetAllErpAccountsInSystem();
                    foreach (ErpAccountInfo accountInfo in accounts)
                    {
                        accountInfos.Add(accountInfo.AccountId, accountInfo);
                        cbbFNumber.Properties.Items.Add(accountInfo.AccountId);
                    }
                }
            }
        }

        protected override void OnMasterTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            base.OnMasterTableNewRow(sender, e);
            // FRowID is the primary column of dsMaster, so each new row gets a fresh Guid key
            // before it is ever saved.
            e.Row["FRowID"] = Guid.NewGuid();
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            ActionInfoGroup actionInfoGroup = new ActionInfoGroup();
            actionInfoGroup.Add(new ActionInfo("Initialization", "初始化账套", Properties.Resources.Common_Run,
                Shortcut.None, true));
            actionInfoGroup.Add(new ActionInfo("Export", "导出帐套配置", Properties.Resources.Simg_Export, Shortcut.None, true));
            actionInfoGroup.Add(new ActionInfo("Import", "导入帐套配置", Properties.Resources.Simg_Import, Shortcut.None, true));
            // Inserting at Count - 1 places the new group just before the last existing group. An
            // empty list would give index -1, which List.Insert rejects.
            actionGroups.Insert(actionGroups.Count - 1, actionInfoGroup);
        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool canUse = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Initialization":
                case "Export":
                case "Import":
                    // These three actions need a stored, selected row. They are disabled while
                    // editing or when no row is current, whatever the base class returns. Every
                    // other key keeps the base result.
                    if (EditMode || MasterSource.CurrentRowView == null)
                    {
                        return false;
                    }
                    return true;
            }
            return canUse;
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler("Initialization", OnInitializationMetadata);
            RegisterActionHandler("Export", OnExport);
            RegisterActionHandler("Import", OnImport);
        }

        private void OnInitializationMetadata(object sender, ActionEventArgs e)
        {
            // The wait cursor is shown from the confirmation prompt through the service call. The
            // finally block restores the previous cursor even if the service throws, but this
            // method does not catch the exception.
            Cursor oldCursor = ContainerForm.Cursor;
            try
            {
                ContainerForm.Cursor = Cursors.WaitCursor;
                bool isConfirm = LtMessageBox.MessageQuestion("您确定要初始化账套 {0} 吗？",
                                                              MasterSource.CurrentRowView["FName"]);
                if (isConfirm)
                {
                    LtMessageBox.MessageInfo("数据库账套初如化可能需要较长时间，点击确定后开始！");
                    ISelvirioService service =
                        ProxyFactory.ResolveProxy<ISelvirioService>();
                    // The service receives the row's FNumber, while the prompt above shows its
                    // FName.
                    service.InitialiationAccountDataBase(MasterSource.CurrentRowView["FNumber"].ToString());
                    LtMessageBox.MessageInfo("初始化账套完成！");
                }
            }
            finally
            {
                ContainerForm.Cursor = oldCursor;
            }
        }

        /// <summary>
        /// The DataTable is named after the database table so that WriteXml emits elements under
        /// that name. ReadXml on import then yields tables that WriteTable can find by the same
        /// name.
        /// </summary>
        private DataTable GetSettingTable(ISingleDbAccess dbAccess, string tableName)
        {
            DataTable table = dbAccess.ExecuteTable("select * from {0}", tableName);
            table.TableName = tableName;
            return table;
        }

        private void OnExport(object sender, ActionEventArgs e)
        {
            try
            {
                IMiddleAdapter adapter = ProxyFactory.ResolveProxy<IMiddleAdapter>();
                string sqlServerName = dsMaster.CurrentRowView["FNumber"].ToString();
                // The adapter is prepared with the account number before an ISingleDbAccess is
                // resolved by that same number, and import keeps this order too.
                adapter.InitializeAccountDbAccess(dsMaster.CurrentRowView["FNumber"].ToString());
                ISingleDbAccess dbAccess =
                    ProxyFactory.ResolveProxy<ISingleDbAccess>(sqlServerName);

                // The DataSet name becomes the XML root element. Import builds its DataSet with
                // the same name.
                DataSet set = new DataSet("MELNOMEX_For_K3");
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_GlobalSetting"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_SubMessage"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_BarcodeParam"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_BarcodeParamDefaultValue"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_BarcodeParamReadDetailField"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_BarcodeParamReadList"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_BarcodeParamReadListDisp"));
                set.Tables.Add(GetSettingTable(dbAccess, "t_MELNOMEX_BarcodeParamReadListOrder"));

                FileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "生成帐套配置文件";
                saveFileDialog.DefaultExt = "*.xml";
                saveFileDialog.FileName = "MELNOMEXConfig.xml";   
                saveFileDialog.Filter = "帐套配置文件 (*.xml)|*.xml";
                // Cancelling the dialog discards the tables already read and shows no message.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    set.WriteXml(saveFileDialog.FileName);
                    LtMessageBox.MessageInfo("导出帐套配置成功！");
                }
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces the contents of one database table with the rows of the same-named table in the
        /// imported set. It marks every existing row deleted and adds one row per imported row,
        /// copying only the columns both tables share. Database columns missing from the file keep
        /// their defaults, and extra file columns are ignored. For example, 5 stored rows and 3
        /// file rows give 5 deletions and 3 inserts. Nothing is saved here; the table is only
        /// queued in tableCollection.
        /// </summary>
        private void WriteTable(DataSet set, ISingleDbAccess dbAccess, string tableName, UpdateCollection tableCollection)
        {
            try
            {
                DataTable matterTable = dbAccess.ExecuteTable("Select * From {0}", tableName);
                // A deleted row drops out of the view's current rows, so index 0 is always the
                // next remaining row and the loop ends when the view is empty.
                while (matterTable.DefaultView.Count > 0)
                {
                    matterTable.DefaultView[0].Delete();
                }
                //  获取存储数据表
                if (!set.Tables.Contains(tableName))
                {
                    // Returning before the table is queued means the deletions above are never
                    // saved, so a table absent from the file keeps its stored rows.
                    return;
                }
                DataTable table = set.Tables[tableName];
                foreach (DataRowView rowView in table.DefaultView)
                {
                    DataRowView vRowView = matterTable.DefaultView.AddNew();
                    foreach (DataColumn column in matterTable.Columns)
                    {
                        if (table.Columns[column.ColumnName] != null)
                        {
                            vRowView[column.ColumnName] = rowView[column.ColumnName];
                        }
                    }
                    vRowView.EndEdit();
                }
                // 保存数据表
                tableCollection.Tables.Add(new TableInfo(matterTable, tableName));
            }
            catch (Exception ex)
            {
                // The table name is logged before the exception so the failing table can be
                // identified. Rethrowing sends control to OnImport's catch, so SaveAndUpdate is
                // never reached.
                Logger.Error(tableName);
                Logger.Error(ex);
                throw;
            }
        }

        private void OnImport(object sender, ActionEventArgs e)
        {
            try
            {
                IMiddleAdapter adapter = ProxyFactory.ResolveProxy<IMiddleAdapter>();
                string sqlServerName = dsMaster.CurrentRowView["FNumber"].ToString();
                adapter.InitializeAccountDbAccess(dsMaster.CurrentRowView["FNumber"].ToString());
                ISingleDbAccess dbAccess =
                    ProxyFactory.ResolveProxy<ISingleDbAccess>(sqlServerName);

                DataSet set = new DataSet("MELNOMEX_For_K3");
                FileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = "打开帐套配置文件";
                openFileDialog.DefaultExt = "*.xml";
                openFileDialog.FileName = "MELNOMEXConfig.xml";
                openFileDialog.Filter = "帐套配置文件 (*.xml)|*.xml";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // Prohibiting DTDs and clearing the resolver stops the file from declaring
                    // entities or pulling in external resources while it is read.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(openFileDialog.FileName, readerSettings))
                    {
                        set.ReadXml(reader);
                    }
                    // All eight tables are prepared in one collection and written by a single
                    // SaveAndUpdate call. If any WriteTable call throws, nothing is sent to the
                    // database.
                    UpdateCollection collection = new UpdateCollection();
                    WriteTable(set, dbAccess, "t_MELNOMEX_GlobalSetting", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_SubMessage", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_BarcodeParam", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_BarcodeParamDefaultValue", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_BarcodeParamReadDetailField", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_BarcodeParamReadList", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_BarcodeParamReadListDisp", collection);
                    WriteTable(set, dbAccess, "t_MELNOMEX_BarcodeParamReadListOrder", collection);
                    dbAccess.SaveAndUpdate(collection);
                    LtMessageBox.MessageInfo("导入帐套配置成功！");
                }
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
                Logger.Error(ex);
            }
        }

        #region Designer

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components exists only when the designer created it, and it holds dxErrorProvider1,
            // so it is disposed only on an explicit dispose.
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// 设计器支持所需的方法,不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFNumber = new Furious.Data.SmartColumn();
            this.dsColumnFName = new Furious.Data.SmartColumn();
            this.gridMaster = new DevExpress.XtraGrid.GridControl();
            this.gvMaster = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFErpID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemGridLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.dsErp = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.gridLookUpEdit1 = new DevExpress.XtraEditors.GridLookUpEdit();
            this.gridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.cbbFNumber = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFName = new DevExpress.XtraEditors.TextEdit();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            this.tabPageCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).BeginInit();
            this.plCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).BeginInit();
            this.plGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbbFNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPageCard
            // 
            this.tabPageCard.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.tabPageCard.Appearance.PageClient.Options.UseBackColor = true;
            this.plCard.Controls.Add(this.txtFName);
            this.plCard.Controls.Add(this.label3);
            this.plCard.Controls.Add(this.cbbFNumber);
            this.plCard.Controls.Add(this.label2);
            this.plCard.Controls.Add(this.gridLookUpEdit1);
            this.plCard.Controls.Add(this.label1);
            this.plGrid.Controls.Add(this.gridMaster);
            // 
            // dsMaster
            // 
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFNumber,
            this.dsColumnFName});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = null;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("Select FRowID,FErpID,FNumber,FName\r\nFrom T_ErpInstance", null, null);
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_ErpInstance";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.AllowEmpty = false;
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldCaption = "帐套版本";
            this.dsColumnFOwnerID.FieldName = "FErpID";
            this.dsColumnFOwnerID.FullName = "FErpID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.AllowEmpty = false;
            this.dsColumnFNumber.AllowExists = false;
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldCaption = "帐套编码";
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.AllowEmpty = false;
            this.dsColumnFName.AllowExists = false;
            this.dsColumnFName.FieldAlias = null;
            this.dsColumnFName.FieldCaption = "帐套名称";
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "FName";
            // 
            // gridMaster
            // 
            this.gridMaster.DataSource = this.dsMaster;
            this.gridMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMaster.Location = new System.Drawing.Point(0, 0);
            this.gridMaster.MainView = this.gvMaster;
            this.gridMaster.Name = "gridMaster";
            this.gridMaster.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemGridLookUpEdit1});
            this.gridMaster.Size = new System.Drawing.Size(713, 397);
            this.gridMaster.TabIndex = 0;
            this.gridMaster.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMaster});
            // 
            // gvMaster
            // 
            this.gvMaster.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFErpID,
            this.colFNumber,
            this.colFName});
            this.gvMaster.GridControl = this.gridMaster;
            this.gvMaster.Name = "gvMaster";
            this.gvMaster.OptionsView.ShowGroupPanel = false;
            // 
            // colFErpID
            // 
            this.colFErpID.ColumnEdit = this.repositoryItemGridLookUpEdit1;
            this.colFErpID.FieldName = "FErpID";
            this.colFErpID.Name = "colFErpID";
            this.colFErpID.OptionsColumn.ReadOnly = true;
            this.colFErpID.Visible = true;
            this.colFErpID.VisibleIndex = 0;
            // 
            // repositoryItemGridLookUpEdit1
            // 
            this.repositoryItemGridLookUpEdit1.AutoHeight = false;
            this.repositoryItemGridLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemGridLookUpEdit1.DataSource = this.dsErp;
            this.repositoryItemGridLookUpEdit1.DisplayMember = "FName";
            this.repositoryItemGridLookUpEdit1.Name = "repositoryItemGridLookUpEdit1";
            this.repositoryItemGridLookUpEdit1.ValueMember = "FRowID";
            this.repositoryItemGridLookUpEdit1.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // dsErp
            // 
            this.dsErp.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.smartColumn2,
            this.smartColumn3});
            this.dsErp.IsOffline = true;
            this.dsErp.Key = "smartSource1";
            this.dsErp.OwnerControl = null;
            this.dsErp.ParentSource = null;
            this.dsErp.PrimaryColumns.Add(this.smartColumn1);
            this.dsErp.SourceScript = new Furious.Data.SqlScript("Select FRowID,FAdapterID,FName From V_Erp", null, null);
            this.dsErp.TableCaption = null;
            this.dsErp.TableName = "V_Erp";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FAdapterID";
            this.smartColumn2.FullName = "FAdapterID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldCaption = "K/3 明细版本";
            this.smartColumn3.FieldName = "FName";
            this.smartColumn3.FullName = "FName";
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // colFNumber
            // 
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.OptionsColumn.ReadOnly = true;
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 1;
            // 
            // colFName
            // 
            this.colFName.FieldName = "FName";
            this.colFName.Name = "colFName";
            this.colFName.OptionsColumn.ReadOnly = true;
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 2;
            // 
            // colFName1
            // 
            this.colFName1.FieldName = "FName";
            this.colFName1.Name = "colFName1";
            this.colFName1.Visible = true;
            this.colFName1.VisibleIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "帐套版本";
            // 
            // gridLookUpEdit1
            // 
            this.gridLookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FErpID", true));
            this.gridLookUpEdit1.Location = new System.Drawing.Point(82, 24);
            this.gridLookUpEdit1.Name = "gridLookUpEdit1";
            this.gridLookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gridLookUpEdit1.Properties.DataSource = this.dsErp;
            this.gridLookUpEdit1.Properties.DisplayMember = "FName";
            this.gridLookUpEdit1.Properties.NullText = "";
            this.gridLookUpEdit1.Properties.ValueMember = "FRowID";
            this.gridLookUpEdit1.Properties.View = this.gridLookUpEdit1View;
            this.gridLookUpEdit1.Size = new System.Drawing.Size(323, 21);
            this.gridLookUpEdit1.TabIndex = 1;
            // 
            // gridLookUpEdit1View
            // 
            this.gridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFName2});
            this.gridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridLookUpEdit1View.Name = "gridLookUpEdit1View";
            this.gridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // colFName2
            // 
            this.colFName2.FieldName = "FName";
            this.colFName2.Name = "colFName2";
            this.colFName2.Visible = true;
            this.colFName2.VisibleIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "帐套编号";
            // 
            // cbbFNumber
            // 
            this.cbbFNumber.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FNumber", true));
            this.cbbFNumber.Location = new System.Drawing.Point(82, 54);
            this.cbbFNumber.Name = "cbbFNumber";
            this.cbbFNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbbFNumber.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbbFNumber.Size = new System.Drawing.Size(323, 21);
            this.cbbFNumber.TabIndex = 3;
            this.cbbFNumber.SelectedValueChanged += new System.EventHandler(this.CbbFNumberSelectedValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 14);
            this.label3.TabIndex = 4;
            this.label3.Text = "帐套名称";
            // 
            // txtFName
            // 
            this.txtFName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FName", true));
            this.txtFName.Location = new System.Drawing.Point(82, 82);
            this.txtFName.Name = "txtFName";
            this.txtFName.Size = new System.Drawing.Size(323, 21);
            this.txtFName.TabIndex = 5;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dsMaster;
            // 
            // AccountManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 454);
            this.Name = "AccountManagerForm";
            this.Text = "AccountManagerForm";
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plCard)).EndInit();
            this.plCard.ResumeLayout(false);
            this.plCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plGrid)).EndInit();
            this.plGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbbFNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
