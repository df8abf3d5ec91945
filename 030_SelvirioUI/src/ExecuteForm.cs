/*
 * Runs a three-page wizard that applies a stored table definition to a chosen database account.
 * The first page lists owners and account instances from the objects the caller placed in
 * Properties. Pressing Next there picks the database access, reads the existing table's fields and
 * fills the check list through GetCheckInfos. On the check page, Next refuses to go on if there is
 * any Error entry and asks the user before going on past Warn entries. It then starts a background
 * thread that renames the fields queued in FieldMapping, rebuilds the table and copies old values
 * into the new columns. While that thread runs, the loading panel stays visible, and that blocks
 * both Finish and closing the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Linq;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWizard;

using Furious.Common;
using Furious.Data;

using Selvirio.Business;

namespace Selvirio.UI
{
    public partial class ExecuteForm : SelvirioForm
    {
        /// <summary>
        /// Severity of one check entry. Error blocks Next on the check page, Warn needs the user to
        /// confirm, and Info only informs.
        /// </summary>
        public enum CheckLevel
        {
            Info, Warn, Error
        }

        /// <summary>
        /// One entry in the check list. ToString returns the message so the list box shows it as
        /// the item text, and HasCheckLevel reads the level back from the item value.
        /// </summary>
        public class CheckInfo
        {
            public CheckLevel WarnLevel { get; set; }

            public string WarnMessage { get; set; }

            public CheckInfo()
            {
            }

            public CheckInfo(string warnMessage, CheckLevel warnLevel)
            {
                WarnLevel = warnLevel;
                WarnMessage = warnMessage;
            }

            public override string ToString()
            {
                return this.WarnMessage;
            }
        }

        /// <summary>
        /// Existing fields that must be renamed and rebuilt, keyed by the existing field with the
        /// new definition as value. GetCheckInfos fills it, LoadCheckInfos clears it, and the
        /// background thread in CheckValidation reads it.
        /// </summary>
        readonly Dictionary<FieldInfo, FieldInfo> fieldMapping = new Dictionary<FieldInfo, FieldInfo>();

        /// <summary>
        /// Inputs the caller sets before Initialiation, looked up without regard to case by the
        /// typed properties below. CurrentTableInfo also caches its built definition here.
        /// </summary>
        readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        /// Definition of the table as it exists in the selected database. LoadCheckInfos reads it,
        /// and ThreadConvertData reads it again after the schema change.
        /// </summary>
        TableInfo existTable;

        /// <summary>
        /// Row count of the existing table. Only ThreadConvertData assigns it, and GetCheckInfos
        /// uses it to pick which existing-table notice to show.
        /// </summary>
        int existRecordCount;

        /// <summary>
        /// Database access for the chosen account, set by ErpInstanceValidation. Every schema read
        /// and change in this form goes through it.
        /// </summary>
        ISingleDbAccess singleDbAccess;

        /// <summary>
        /// 执行基础对象
        /// </summary>
        /// <value>The properties.</value>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// 修改重建的表转换字段对应关系（现有字段，创建字段）
        /// </summary>
        /// <value>The field mapping.</value>
        public Dictionary<FieldInfo, FieldInfo> FieldMapping
        {
            get { return fieldMapping; }

            set
            {
                // Copies the given pairs into the owned dictionary instead of replacing it, so
                // anyone holding the field keeps seeing the current contents. A null or empty
                // value just clears it.
                fieldMapping.Clear();

                if ( value != null && value.Count > 0 )
                {
                    foreach ( FieldInfo key in value.Keys )
                    {
                        fieldMapping.Add( key, value[key] );
                    }
                }
            }

        }

        /// <summary>
        /// 表定义数据源
        /// </summary>
        /// <value>The ds table info.</value>
        public SmartSource DsTableInfo
        {
            get
            {
                return (SmartSource)this.Properties["DsTableInfo"];
            }
        }

        /// <summary>
        /// 字段定义
        /// </summary>
        /// <value>The ds field info.</value>
        public SmartSource DsFieldInfo
        {
            get
            {
                return (SmartSource)this.Properties["DsFieldInfo"];
            }
        }

        /// <summary>
        /// 物理业务视图数据源
        /// </summary>
        /// <value>The ds physical source.</value>
        public SmartSource DsPhysicalSource
        {
            get
            {
                return (SmartSource)this.Properties["DsPhysicalSource"];
            }
        }

        /// <summary>
        /// 物理业务视图列数据源
        /// </summary>
        /// <value>The ds physical column.</value>
        public SmartSource DsPhysicalColumn
        {
            get
            {
                return (SmartSource)this.Properties["DsPhysicalColumn"];
            }
        }

        /// <summary>
        /// ImageCollection
        /// </summary>
        /// <value>The images.</value>
        public ImageCollection Images
        {
            get
            {
                return (ImageCollection)this.Properties["ImageList"];
            }
        }

        /// <summary>
        /// ERP账套实例集
        /// </summary>
        /// <value>The ds erp.</value>
        public SmartSource DsErp
        {
            get
            {
                return (SmartSource)this.Properties["DsErp"];
            }
        }

        /// <summary>
        /// 当前选中行数据
        /// </summary>
        /// <value>The current row view.</value>
        public DataRowView CurrentRowView
        {
            get
            {
                return (DataRowView)this.Properties["CurrentRowView"];
            }
        }

        /// <summary>
        /// 从表记录转成表定义
        /// </summary>
        /// <value>The current table info.</value>
        public TableInfo CurrentTableInfo
        {
            get
            {
                // Built once from the selected record and stored in Properties. Later reads return
                // the same instance, so later changes to the field source are not picked up unless
                // that entry is cleared.
                if ( this.Properties["CurrentTableInfo"] == null )
                {
                    this.Properties["CurrentTableInfo"] = this.GetTableInfoByRecord();
                }

                return (TableInfo)this.Properties["CurrentTableInfo"];
            }
        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        public ExecuteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialiation()
        {
            // Requires ImageList, CurrentRowView and DsErp in Properties beforehand. The Guid
            // casts below throw if FOwnerID is missing or is not a Guid.
            this.icbErpInstance.Properties.SmallImages = this.Images;
            this.icbOwner.Properties.SmallImages = this.Images;
            this.ilbcErrorList.ImageList = Images;

            // The owner list is filled before EditValue is set, so the value matches an existing
            // item. The owner box is read-only and only shows the record's owner.
            InitializationOwner(icbOwner, (Guid)CurrentRowView["FOwnerID"]);
            icbOwner.EditValue = (Guid)CurrentRowView["FOwnerID"];
            InitializationInstance(icbErpInstance, (Guid)CurrentRowView["FOwnerID"]);

            // The system instance row is appended last. Index 0 is therefore the first fetched
            // instance, or the system row when none were fetched.
            if ( icbErpInstance.Properties.Items.Count > 0 )
            {
                icbErpInstance.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 初始化实例账套
        /// </summary>
        /// <param name="imageComboBox">The image combo box.</param>
        /// <param name="ownerId">The owner id.</param>
        void InitializationInstance( ImageComboBoxEdit imageComboBox, Guid ownerId )
        {
            IgnoreCaseHashtable requestDataPackage = new IgnoreCaseHashtable();
            // The owner id goes to the named query as its @FRowID parameter.
            requestDataPackage[ "@FRowID" ] = ownerId;

            DataTable instanceTable = ProxyFactory.ResolveProxy<ISmartDbAccess>().ExecuteTable( "AppClient_SourceTable_ErpInstance", requestDataPackage );
            // Adds a row for the system instance with an empty FNumber. ErpInstanceValidation
            // treats that empty value as choosing the form's own DbSelvirio connection.
            DataRow clientDataRow = instanceTable.NewRow();
            clientDataRow[ "FName" ] = Selvirio.UI.Properties.Resources.ExecuteForm_Melnomex7SystemInstance;
            clientDataRow[ "FNumber" ] = string.Empty;
            instanceTable.Rows.Add( clientDataRow );

            imageComboBox.Properties.Items.Clear();
            foreach ( DataRow row in instanceTable.Rows )
            {
                // Each item shows FName, carries FNumber as its value and uses the Instance image.
                imageComboBox.Properties.Items.Add( new ImageComboBoxItem( row[ "FName" ].ToString(), row[ "FNumber" ].ToString(), Images.Images.IndexOf( Images.Images[ "Instance" ] ) ) );
            }
        }

        /// <summary>
        /// 初始化账套所属级别
        /// </summary>
        /// <param name="imageComboBox">The image combo box.</param>
        /// <param name="ownerId">The owner id.</param>
        public void InitializationOwner( ImageComboBoxEdit imageComboBox, Guid ownerId )
        {
            imageComboBox.Properties.SmallImages = this.Images;
            imageComboBox.Properties.Items.Clear();

            string filter = string.Empty;
            // With an empty owner id no filter is built, and the view lists every current row of
            // DsErp.
            if ( ownerId != Guid.Empty )
            {
                filter = ContainerAdapter.Resolve<IHelper>().GetAvailableOwnerFilter( DsErp.CurrentTable, ownerId, "FRowID" );
            }

            DataView dataView = new DataView( DsErp.CurrentTable, filter, string.Empty, DataViewRowState.CurrentRows );
            foreach ( DataRowView view in dataView )
            {
                // Item values are FRowID Guids, so setting EditValue from FOwnerID selects the
                // matching owner.
                imageComboBox.Properties.Items.Add( new ImageComboBoxItem( view["FName"].ToString(), (Guid)view["FRowID"], Images.Images.IndexOf( Images.Images["Field"] ) ) );
            }
        }

        /// <summary>
        /// Wizards the control next click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraWizard.WizardCommandButtonClickEventArgs"/> instance containing the event data.</param>
        void WizardControlNextClick( object sender, WizardCommandButtonClickEventArgs e )
        {
            try
            {
                // Each page validates on Next. A thrown exception keeps the wizard on the current
                // page.
                if ( e.Page == wpErpInstance )
                {
                    ErpInstanceValidation();
                }

                if ( e.Page == wpCheck )
                {
                    CheckValidation();
                }
            }
            catch ( Exception ex )
            {
                // Handled stops the page change. An EditorValueException moves focus to the editor
                // at fault. An empty message cancels silently, which CheckValidation relies on
                // when the user declines the warning prompt.
                e.Handled = true;

                if ( ex is EditorValueException )
                {
                    ( (EditorValueException)ex ).Editor.Focus();
                }

                if ( ex.Message != string.Empty )
                {
                    LtMessageBox.MessageExclamation( ex.Message );
                }
            }
        }

        /// <summary>
        /// Wizards the control finish click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        void WizardControlFinishClick( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // The loading panel stays visible until the background work in CheckValidation hides
            // it, so Finish is refused while that work runs.
            if ( panRead.Visible )
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Executes the form form closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        void ExecuteFormFormClosing( object sender, FormClosingEventArgs e )
        {
            // Same guard as Finish: the form cannot close while the schema work is in progress.
            if ( panRead.Visible )
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// ERP账套实例验证
        /// 变更现有账套数据连接的实例
        /// </summary>
        void ErpInstanceValidation()
        {
            if ( icbErpInstance.SelectedItem == null )
            {
                throw new EditorValueException( icbErpInstance, Selvirio.UI.Properties.Resources.ExecuteForm_InstanceInvalid );
            }

            string erpInstanceNumber = icbErpInstance.EditValue.ToString();
            // An empty instance number means the system instance row added in
            // InitializationInstance. In that case the form's own DbSelvirio connection is used and
            // no account connection is set up.
            if ( erpInstanceNumber.Trim() != String.Empty )
            {
                // Sets up the account connection for the instance number before resolving the
                // access proxy for that instance.
                ProxyFactory.ResolveProxy<IMiddleAdapter>().InitializeAccountDbAccess( erpInstanceNumber );
                this.singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>( erpInstanceNumber );
            }
            else
            {
                this.singleDbAccess = this.DbSelvirio;
            }

            // Check entries are rebuilt for the newly chosen access each time this page is left.
            // Going back and choosing another instance therefore refreshes them.
            LoadCheckInfos();
        }

        /// <summary>
        /// 执行创建校验
        /// </summary>
        void CheckValidation()
        {
            // Errors always block. Warnings let the wizard go on only after the user confirms.
            if ( HasCheckLevel( CheckLevel.Error ) )
            {
                throw new Exception( Selvirio.UI.Properties.Resources.ExecuteForm_FoundError );
            }

            if ( HasCheckLevel( CheckLevel.Warn ) && !LtMessageBox.MessageQuestion( Selvirio.UI.Properties.Resources.ExecuteForm_ContinueQuestion ) )
            {
                throw new Exception( string.Empty );
            }

            // The work runs off the UI thread, so CheckValidation returns at once and the wizard
            // moves to the result page, where the loading panel is visible. All UI updates from
            // the thread go back through BeginInvoke.
            Thread thread = new Thread( () =>
                {
                    Thread.Sleep( 800 );

                    try
                    {
                        Dictionary<string, string> renameFields = new Dictionary<string, string>();
                        foreach ( FieldInfo fieldInfo in this.FieldMapping.Keys )
                        {
                            #region 处理重名字段
                            // The backup name is the field name, today's date as yyyyMMdd, and
                            // _BAK. If that name is taken, a counter is added. For example FPrice
                            // gives FPrice_<date>_BAK, then FPrice_<date>_BAK_1, then _BAK_2,
                            // until a name absent from existTable is found.
                            int index = 1;
                            string testname = string.Format( "{0}_{1}_BAK", fieldInfo.FieldName, DateTime.Now.ToString( "yyyyMMdd" ) );
                            string newname = testname;

                            while ( existTable.Fields.ContainsKey( newname ) )
                            {
                                newname = string.Format( "{0}_{1}", testname, index++ );
                            }

                            // Renaming happens before Initialize, so the new definition can create
                            // a fresh column under the original name while the old data stays in
                            // the backup column.
                            singleDbAccess.RenameField( fieldInfo, newname );
                            // Maps each original name to its backup name for ThreadConvertData.
                            renameFields.Add( fieldInfo.FieldName, newname );
                            #endregion
                        }

                        TableInfo tableInfo = this.CurrentTableInfo;

                        // 执行包括：添加、修改、更名字段，修改、创建表/视图
                        singleDbAccess.Initialize( tableInfo, false );
                        int errorCount = 0;
                        // Data is copied only when at least one field was moved to a backup.
                        if ( renameFields.Count > 0 )
                        {
                            // 数据转换均另线程实现
                            errorCount = ThreadConvertData( renameFields );
                        }

                        // On success the loading panel is hidden, which re-enables Finish and
                        // closing. The result label then shows the count of failed conversions.
                        this.BeginInvoke( new ThreadStart( () =>
                            {
                                lblResult.Visible = lblResult.Enabled = true;
                                panRead.Visible = panRead.Enabled = false;
                                lblResult.Text = string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_Succeed, string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_ErrorNumber, errorCount ) );
                            } ) );
                    }
                    catch ( Exception ex )
                    {
                        // On failure the panel is hidden as well. The page title switches to the
                        // failure text, and the message is logged and shown.
                        this.BeginInvoke( new ThreadStart( () =>
                            {
                                panRead.Visible = false;
                                wpResult.Text = Selvirio.UI.Properties.Resources.ExecuteForm_InitializeFailed;
                                Logger.Error( ex.Message );
                                LtMessageBox.MessageError( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_InitializeSchemaError, ex.Message ) );
                            } ) );
                    }
                } );

            thread.Start();
        }

        /// <summary>
        /// 执行数据转换（该方法为线程方法）
        /// </summary>
        /// <param name="renameFields">修改字段对应关系（真实字段/修改后字段）</param>
        /// <returns>转换失败的数据行数</returns>
        public int ThreadConvertData( Dictionary<string, string> renameFields )
        {
            // Re-reads the table after Initialize, so its fields now include both the rebuilt
            // columns and the backup columns.
            existTable = new TableInfo() { TableName = CurrentTableInfo.TableName, IsView = CurrentTableInfo.IsView };
            existTable.Fields = singleDbAccess.ReadFields( existTable );

            // Stores the row count that GetCheckInfos reads.
            existRecordCount = (int)singleDbAccess.ExecuteScalar( string.Format( "SELECT COUNT(*) AS RecordCount FROM {0}", existTable.TableName ) );
            string sql = string.Format( "SELECT * FROM {0}", existTable.TableName );

            SmartSource dataSource = new SmartSource();
            dataSource.SourceScript = new SqlScript( sql, string.Empty, string.Empty );
            dataSource.DbAccess = singleDbAccess;
            dataSource.LimitLoadRecords = 20000000;
            dataSource.TableName = dataSource.Key = existTable.TableName;

            // Loads only the original-name columns, their backup columns and the primary keys. The
            // primary-key test sits inside the loop over renameFields, so it only applies when
            // that map is not empty, which CheckValidation ensures before calling.
            foreach ( FieldInfo fieldInfo in existTable.Fields.Values )
            {
                bool isContained = false;
                foreach ( string key in renameFields.Keys )
                {
                    if ( key.ToLower().Trim() == fieldInfo.FieldName.ToLower().Trim()
                        || renameFields[key].ToLower().Trim() == fieldInfo.FieldName.ToLower().Trim()
                        || fieldInfo.IsPrimary )
                    {
                        isContained = true;
                        break;
                    }
                }

                if ( isContained )
                {
                    // Columns are named after the actual field, trimmed. Primary keys are also
                    // registered in PrimaryColumns.
                    SmartColumn clone = new SmartColumn();
                    clone.FieldAlias = clone.FieldCaption = clone.FieldName = fieldInfo.FieldName.Trim();
                    dataSource.Columns.Add( clone );

                    if ( fieldInfo.IsPrimary )
                    {
                        dataSource.PrimaryColumns.Add( clone );
                    }
                }
            }

            dataSource.InitializationSchema();
            dataSource.ReloadRecords();

            // Stops before any value is copied if the freshly loaded source already reports
            // changes or errors.
            if ( dataSource.HasChanged || dataSource.HasErrors )
            {
                throw new Exception( "Convert Update Fields Data ,SmartSource Has Error Or Changed!" );
            }

            int errorCount = 0;
            // For each row and each renamed field, the backup value is converted to the rebuilt
            // column's type and written to the original-name column. Null backups are skipped.
            // Each failed conversion adds one, so a row with two failing fields counts twice.
            foreach ( DataRow row in dataSource.CurrentTable.Rows )
            {
                foreach ( string key in renameFields.Keys )
                {
                    try
                    {
                        if ( dataSource.CurrentTable.Columns.Contains( key )
                            && dataSource.CurrentTable.Columns.Contains( renameFields[key] )
                            && row[renameFields[key]] != DBNull.Value )
                        {
                            row[key] = new FieldTypeInfo( this.existTable.Fields[key].FieldType ).FormatValueType( row[renameFields[key]] );
                        }
                    }
                    catch
                    {
                        errorCount++;
                    }
                }
            }

            // Row edits are handed to the source's AcceptChanges before the failure count is
            // returned.
            dataSource.AcceptChanges();
            return errorCount;
        }

        /// <summary>
        /// 加载数据表方案检查信息
        /// 1、对比修改方案
        /// 2、检查表定义错误
        /// 3、检查是否备份
        /// </summary>
        public void LoadCheckInfos()
        {
            // Reads the live definition of the target table from the selected access. If no fields
            // are read, the table is passed as null, meaning there is no existing table to
            // compare.
            existTable = new TableInfo() { TableName = CurrentTableInfo.TableName, IsView = CurrentTableInfo.IsView };
            existTable.Fields = singleDbAccess.ReadFields( existTable );
            // Cleared first because GetCheckInfos adds to FieldMapping, and Dictionary.Add would
            // throw on a second pass with the same keys.
            fieldMapping.Clear();

            List<CheckInfo> infos = GetCheckInfos( CurrentTableInfo, existTable.Fields.Count > 0 ? existTable : null );

            this.ilbcErrorList.Items.Clear();
            if ( infos.Count > 0 )
            {
                foreach ( CheckInfo info in infos )
                {
                    // -1 leaves the entry without an image.
                    int imageIndex = -1;
                    if ( info.WarnLevel == CheckLevel.Error )
                    {
                        imageIndex = Images.Images.IndexOf( Images.Images["Error"] );
                    }
                    else if ( info.WarnLevel == CheckLevel.Warn )
                    {
                        imageIndex = Images.Images.IndexOf( Images.Images["Warn"] );
                    }
                    else if ( info.WarnLevel == CheckLevel.Info )
                    {
                        imageIndex = Images.Images.IndexOf( Images.Images["Info"] );
                    }

                    this.ilbcErrorList.Items.Add( info, imageIndex );
                }

                // The error group and the all-clear label are shown one at a time, never both.
                this.groupErrors.Visible = true;
                this.lblCheckOK.Visible = false;
            }
            else
            {
                this.groupErrors.Visible = false;
                this.lblCheckOK.Visible = true;
            }
        }

        /// <summary>
        /// 加载数据表方案检查信息提示级别
        /// </summary>
        /// <param name="level">要判定的提示级别</param>
        /// <returns>是否包含指定级别的提示信息</returns>
        public bool HasCheckLevel( CheckLevel level )
        {
            // Reads levels back from the list box, so the result reflects the last LoadCheckInfos
            // run.
            foreach ( ImageListBoxItem item in ilbcErrorList.Items )
            {
                if ( item.Value is CheckInfo && ( (CheckInfo)item.Value ).WarnLevel == level )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 根据传入的表记录返回表定义
        /// </summary>
        /// <returns>The table info by record.</returns>
        public TableInfo GetTableInfoByRecord()
        {
            TableInfo tableInfo = new TableInfo( (string)CurrentRowView["FTableName"] );
            // Takes the fields of the selected table record, matched by FTableID and sorted by
            // FOrder, so they are added in that order. Null lengths become 0, which GetCheckInfos
            // flags as an error for String fields.
            DataView fieldView = new DataView( DsFieldInfo.CurrentTable, string.Format( "FTableID = '{0}'", CurrentRowView["FRowID"] ), "FOrder", DataViewRowState.CurrentRows );
            foreach ( DataRowView view in fieldView )
            {
                FieldInfo fieldInfo = new FieldInfo
                {
                    FieldName = (string)view["FFieldName"],
                    FieldType = (FieldType)(int)view["FFieldType"],
                    IsPrimary = (bool)view["FIsPrimary"],
                    IsIdentity = (bool)view["FIsIdentity"],
                    IsUnique = (bool)view["FIsUnique"],
                    IsNotNull = (bool)view["FIsNotNull"],
                    MaxLength = view["FMaxLength"] != DBNull.Value ? (int)view["FMaxLength"] : 0,
                    PrecisionLength = view["FPrecisionLength"] != DBNull.Value ? (int)view["FPrecisionLength"] : 0,
                    ScaleLength = view["FScaleLength"] != DBNull.Value ? (int)view["FScaleLength"] : 0,
                    Table = tableInfo
                };

                tableInfo.Fields.Add( fieldInfo.FieldName, fieldInfo );
            }

            return tableInfo;
        }

        /// <summary>
        /// 根据表格定义信息获取检查信息
        /// </summary>
        /// <param name="tableInfo">要修改的表</param>
        /// <param name="existInfo">现有表（存在）</param>
        public List<CheckInfo> GetCheckInfos( TableInfo tableInfo, TableInfo existInfo )
        {
            List<CheckInfo> alertInfos = new List<CheckInfo>();

            // The existing-table notice is added only when the two table names match after
            // trimming. Its wording depends on existRecordCount.
            if ( existInfo != null && existInfo.Fields.Count > 0 && tableInfo.TableName.Trim() == existInfo.TableName.Trim() )
            {
                if ( existRecordCount <= 0 )
                {
                    alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_ExistDataTableAndWillDrop, tableInfo.TableName ), CheckLevel.Info ) );
                }
                else
                {
                    alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_ExistDataTableAndNoDrop, tableInfo.TableName ), CheckLevel.Info ) );
                }
            }

            // A blank table name and a table without fields are errors. A blank field name is only
            // a warning.
            if ( tableInfo.TableName.Trim().Length <= 0 )
            {
                alertInfos.Add( new CheckInfo( Selvirio.UI.Properties.Resources.ExecuteForm_DataTableNameInvalid, CheckLevel.Error ) );
            }

            if ( tableInfo.Fields.Count <= 0 )
            {
                alertInfos.Add( new CheckInfo( Selvirio.UI.Properties.Resources.ExecuteForm_DataTablehaventAnyFields, CheckLevel.Error ) );
            }
            else
            {
                foreach ( string key in tableInfo.Fields.Keys )
                {
                    FieldInfo fieldInfo = tableInfo.Fields[key];

                    if ( fieldInfo.FieldName.Trim().Length <= 0 )
                    {
                        alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_DataFieldNameInvalid, key ), CheckLevel.Warn ) );
                    }

                    if ( fieldInfo.FieldType == FieldType.String && fieldInfo.MaxLength <= 0 )
                    {
                        alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_FieldTypeStringLengthMustBigerThanZero, fieldInfo.FieldName ), CheckLevel.Error ) );
                    }

                    if ( fieldInfo.FieldType == FieldType.Float && fieldInfo.ScaleLength < 0 )
                    {
                        alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_FieldTypeFloatLengthMustBigerThanZero, fieldInfo.FieldName ), CheckLevel.Error ) );
                    }
                }

                if ( existInfo != null )
                {
                    // Fields are matched against the existing table by the definition's dictionary
                    // key.
                    foreach ( string key in tableInfo.Fields.Keys )
                    {
                        FieldInfo fieldInfo = tableInfo.Fields[key];
                        FieldInfo existInfoField = existInfo.Fields.ContainsKey( key ) ? existInfo.Fields[key] : null;

                        if ( fieldInfo != null && existInfoField != null )
                        {
                            // Narrowing within the same type, such as a shorter String or a
                            // smaller Float scale than the existing column, gets a warning that
                            // data may be cut.
                            if ( fieldInfo.FieldType == existInfoField.FieldType && fieldInfo.FieldType == FieldType.String && fieldInfo.MaxLength < existInfoField.MaxLength )
                            {
                                alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_FieldTypeStringWillCutValue, fieldInfo.FieldName, existInfoField.MaxLength, fieldInfo.MaxLength ), CheckLevel.Warn ) );
                            }

                            if ( fieldInfo.FieldType == existInfoField.FieldType && fieldInfo.FieldType == FieldType.Float && fieldInfo.ScaleLength < existInfoField.ScaleLength )
                            {
                                alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_FieldTypeFloatWillOverFlowValue, fieldInfo.FieldName, existInfoField.MaxLength, fieldInfo.MaxLength ), CheckLevel.Warn ) );
                            }

                            // Decides when a column is rebuilt: the types differ, the new type is
                            // not String, and the change is not Int to Long, Int to Float or Long
                            // to Float. For example, an existing String becoming Int is rebuilt.
                            // Int to Long is converted in place and only gets the Info note below.
                            // Long to Int is rebuilt.
                            if ( fieldInfo.FieldType != existInfoField.FieldType
                                && fieldInfo.FieldType != FieldType.String
                                && !( fieldInfo.FieldType == FieldType.Long && existInfoField.FieldType == FieldType.Int )
                                && !( fieldInfo.FieldType == FieldType.Float && existInfoField.FieldType == FieldType.Int )
                                && !( fieldInfo.FieldType == FieldType.Float && existInfoField.FieldType == FieldType.Long ) )
                            {
                                alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_WillCreateNewAndBakOld, fieldInfo.FieldName, existInfoField.FieldType, fieldInfo.FieldType ), CheckLevel.Warn ) );
                                // Queued for the background thread to rename the existing column.
                                // continue skips the conversion note.
                                FieldMapping.Add( existInfoField, fieldInfo );
                                continue;
                            }

                            // The type changes left here are converted in place, such as any type
                            // to String or a widening number type.
                            if ( fieldInfo.FieldType != existInfoField.FieldType )
                            {
                                alertInfos.Add( new CheckInfo( string.Format( Selvirio.UI.Properties.Resources.ExecuteForm_ConvertWarning, fieldInfo.FieldName, existInfoField.FieldType, fieldInfo.FieldType ), CheckLevel.Info ) );
                            }
                        }
                    }
                }
            }

            return alertInfos;
        }
    }
}
