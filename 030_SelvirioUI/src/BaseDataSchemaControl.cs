/*
 * Edits data schemas: a master record, plus its field rows, each with a type, an order, a required
 * flag and a logic-key flag. Both sources load only rows whose FStartup matches the functional's
 * Startup argument. Names are not loaded from the tables: each record's FNumber is passed to
 * Global.GetLangAtClient to fill FName. On commit the name is written back under that number
 * through ILangService, and placeholder numbers are replaced with generated ones. The control also
 * gates toolbar actions, refuses deletion while label schemas still reference the record, and
 * imports Excel rows into the document store, matching existing records by the logic-key fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.Unity;
using Selvirio.Common;
using Selvirio.Authentication;
using Selvirio.Data;
using Selvirio.UI.Utils;
using LabelCloud.Business.Authentication;
using System.Data;
using Stimulsoft.Report;
using Selvirio.Business;
using LabelCloud.Business.Messages;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    public partial class BaseDataSchemaControl : DocumentControlBase
    {
        /// <summary>
        /// Resolved from the container on every access; nothing is cached.
        /// </summary>
        protected IQuerySourceStoreCenter StoreCenter { get { return SelvirioControl.GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj"); } }

        /// <summary>
        /// Read from the global object on every access; a missing entry makes the cast yield null.
        /// </summary>
        protected Passport CurrPassport { get { return (Passport)SelvirioControl.GlobalObject["Passport"]; } }

        public BaseDataSchemaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: every event handler is attached before MasterSource.ReloadRecords
        /// runs, so the RecordLoaded handler already fills names on the first load.
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            dsMaster.DbAccess = DbSelvirio;
            // Single quotes in the Startup argument are doubled before it is placed in the SQL
            // literal, so O'Neil becomes FStartup='O''Neil'.
            dsMaster.SourceScript.WhereBase = string.Format("FStartup='{0}'", Convert.ToString(FunctionalArgs["Startup"]).Replace("'", "''"));
            dsMaster.SourceEvents.TableSchemaCreated += (sender, e) =>
                {
                    // The select script has no FName, so the column is added client-side to hold
                    // the name text; 50 is its maximum length.
                    if (!e.Source.CurrentTable.Columns.Contains("FName"))
                    {
                        var column = e.Source.CurrentTable.Columns.Add("FName", typeof(string));
                        column.ReadOnly = false;
                        column.MaxLength = 50;
                    }
                };
            // Runs only outside edit mode, so names typed while editing are not overwritten.
            dsMaster.PositionChanged += (sender, e) =>
                {
                    if (EditMode)
                        return;
                    //更新子表的multilang列
                    foreach (DataRowView row in dsEntity.CurrentTable.DefaultView)
                    {
                        row["FName"] = Global.GetLangAtClient(row["FNumber"].ToString());
                        row.EndEdit();
                    }
                    // Accepting changes marks the filled-in names as unchanged, so the display
                    // values alone do not make the rows count as pending edits.
                    dsEntity.CurrentTable.AcceptChanges();
                };
            // Same refresh as on a position change, but for every loaded master row and for each
            // child source whose table is T_BaseDataSchemaEntity.
            dsMaster.SourceEvents.RecordLoaded += (sender, e) =>
                {
                    /// 重新修改Multilang
                    foreach (DataRowView row in e.Source.CurrentTable.DefaultView)
                    {
                        row["FName"] = Global.GetLangAtClient(row["FNumber"].ToString());
                        row.EndEdit();
                    }
                    e.Source.CurrentTable.AcceptChanges();
                    foreach (var child in e.Source.Childs.Where(child => string.Equals(child.TableName, "T_BaseDataSchemaEntity")))
                    {
                        foreach (DataRowView row in child.CurrentTable.DefaultView)
                        {
                            row["FName"] = Global.GetLangAtClient(row["FNumber"].ToString());
                            row.EndEdit();
                        }
                        child.CurrentTable.AcceptChanges();
                    }
                };
            // The number is a placeholder text; dsMaster_SourceEventsOnCommiting swaps it for a
            // generated BD number when the row is saved.
            dsMaster.SourceEvents.CurrentTableNewRow += (sender, e) =>
                {
                    e.Row["FNumber"] = Global.GetLangAtClient("Global_BaseData_Schema_NullNumber");
                    e.Row["FIsEnabled"] = false;
                    e.Row["FIsPublished"] = false;
                    e.Row["FCreator"] = CurrPassport.Properties["UserName"];
                    e.Row["FCreateTime"] = SelvirioControl.GlobalObject.GetCurrentTime(); 
                    e.Row["FStartup"] = FunctionalArgs["Startup"];
                    gvEntitySchema.RefreshData();
                };

            dsMaster.SourceEvents.Commiting += dsMaster_SourceEventsOnCommiting;

            // The child gets both a SmartColumn (so the source treats FName as a required field)
            // and a DataTable column to hold the value.
            dsEntity.SourceEvents.TableSchemaCreated += (sender, e) =>
                {

                    if (!e.Source.Columns.Contains("FName"))
                    {
                        e.Source.Columns.Add(new SmartColumn()
                        {
                            AllowEmpty = false,
                            AllowExists = true,
                            FieldName = "FName",
                            FullName = "FName",
                            ReadOnly = false,
                            FieldCaption = Global.GetLangAtClient("Global_BaseData_Schema_NameCaption")
                        });
                        var column = e.Source.CurrentTable.Columns.Add("FName", typeof(string));
                        column.ReadOnly = false;
                        column.MaxLength = 50;
                    }

                };
            // 新行
            dsEntity.SourceEvents.CurrentTableNewRow += (sender, e) =>
                {
                    // The order comes from the rows already in view, so a new field goes after the
                    // existing ones; its placeholder number is replaced on commit using this
                    // order.
                    e.Row["FOrder"] = Global.GetNextOrder(dsEntity.CurrentView.ToTable());
                    e.Row["FNumber"] = Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber");
                    e.Row["FIsNotNull"] = false;
                    e.Row["FIsLogicKey"] = false;
                    e.Row["FFieldType"] = (int)LabelFieldType.Text;
                };
            // Posting on each check change writes the checkbox value to the row at once instead of
            // waiting for the cell to lose focus.
            rpiCheck.CheckedChanged += (sender, e) => gvEntitySchema.PostEditor();
            dsEntity.PositionChanged += dsEntity_PositionChanged;
            gvEntitySchema.CustomColumnDisplayText += gvEntitySchema_CustomColumnDisplayText;
            MasterSource = dsMaster;
            MasterSource.ReloadRecords();
            // 必须输入
            var rule1 = new ConditionValidationRule
            {
                ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank,
                ErrorText = Global.GetLangAtClient("Global_BaseData_FNameNotEmpty")
            };
            // Rejects a name containing any of \ / : * ? " < > | or a comma; the first rule
            // rejects a blank name.
            var rule2 = new RegexValidationRule
            {
                RegexFormat = @"^[^\\/:*?""<>|,]+$", ErrorText = "功能点名称含非法字符",
            };

            dxValidationProvider1.SetValidationRule(txtFName, rule1);
            dxValidationProvider1.SetValidationRule(txtFName, rule2);
            gridView1.SetStyleByGlobal();
        }

        /// <summary>
        /// Shows FFieldType values as the text of LabelFieldTypeInfo instead of the raw stored
        /// value; every other column is left as it is.
        /// </summary>
        private void gvEntitySchema_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column != colFFieldType)
                return;
            var fieldType = new LabelFieldTypeInfo(e.Value);
            e.DisplayText = fieldType.ToString();
        }

        /// <summary>
        /// The field-type editor is rebuilt only while editing; outside edit mode the grid is
        /// read-only.
        /// </summary>
        private void dsEntity_PositionChanged(object sender, EventArgs e)
        {
            if (!EditMode)
            {
                return;
            }
            BuildCurrentFieldSchemaEditor();
        }

        /// <summary>
        /// Sets up rpiFieldType from the row's saved type. Unchanged rows use the current value.
        /// Modified rows use the original value if one exists, so changing the type in the grid
        /// does not change the editor chosen. Any other state, such as a new row, gets the editor
        /// with no type.
        /// </summary>
        private void BuildCurrentFieldSchemaEditor()
        {
            if (dsEntity.CurrentRowView == null)
                return;
            var currentRow = this.dsEntity.CurrentRowView.Row;
            if (currentRow.RowState == DataRowState.Unchanged)
            {
                rpiFieldType.SetFieldSchemaEditor((LabelFieldType)this.dsEntity.CurrentRowView["FFieldType"]);
                return;
            }
            if (currentRow.RowState == DataRowState.Modified)
            {
                var type = currentRow.HasVersion(DataRowVersion.Original) ? (LabelFieldType)dsEntity.CurrentRowView.Row["FFieldType", DataRowVersion.Original] : (LabelFieldType)dsEntity.CurrentRowView.Row["FFieldType"];
                rpiFieldType.SetFieldSchemaEditor(type);
                return;
            }
            rpiFieldType.SetFieldSchemaEditor();
        }

        /// <summary>
        /// Runs before the update is sent. The master branch acts only when the update holds
        /// exactly one master row and it is not deleted. Each number written is also stored with
        /// its name in the language service under the current language code.
        /// </summary>
        private void dsMaster_SourceEventsOnCommiting(object sender, SourceCommitEventArgs e)
        {
            foreach (var table in e.Updates.Tables)
            {
                if (table.TableName.Equals("T_BaseDataSchema")
                    && table.Table.Rows.Count == 1 && table.Table.Rows[0].RowState != DataRowState.Deleted)
                {
                    var number = table.Table.Rows[0]["FNumber"].ToString();
                    if (object.Equals(number, Global.GetLangAtClient("Global_BaseData_Schema_NullNumber")))
                    {
                        // The generated number goes into both the outgoing row and the bound
                        // current row, so the grid and editors show it after saving.
                        number = GetCurrentNumber();
                        table.Table.Rows[0]["FNumber"] = number;
                        table.Table.Rows[0].EndEdit();
                        dsMaster.CurrentRowView["FNumber"] = number;
                        dsMaster.CurrentRowView.EndEdit();
                    }
                    var langService = SelvirioControl.GlobalObject.Container.Resolve<ILangService>("LocalObj");
                    langService.WriteStringByLang(Global.CurrentLangCode, number, table.Table.Rows[0]["FName"].ToString());
                }

                // Deleted rows are skipped; every other field row stores its name under its
                // number, whether or not the number is generated here.
                if (table.TableName.Equals("T_BaseDataSchemaEntity"))
                {
                    foreach (DataRowView r in table.Table.DefaultView)
                    {
                        if (r.Row.RowState != DataRowState.Deleted)
                        {
                            var number = r["FNumber"].ToString();
                            if (string.Equals(number, Global.GetLangAtClient("Global_BaseData_Schema_NullFieldNumber"), StringComparison.InvariantCulture))
                            {
                                // The master's number plus the order padded to four digits: master
                                // BD0013 with FOrder 3 gives BD00130003. The master number is read
                                // from the current row, which the master branch above updates when
                                // it generates one.
                                number = string.Format("{0}{1}", dsMaster.CurrentRowView["FNumber"], r["FOrder"].ToString().PadLeft(4, '0'));
                                r["FNumber"] = number;
                                r.EndEdit();

                                // Mirrors the generated number onto the matching row of the bound
                                // child table by FRowID; [0] needs that row to exist.
                                var tempR = dsEntity.CurrentTable.Select(string.Format("FRowID='{0}'", r["FRowID"]))[0];
                                tempR["FNumber"] = number;
                                tempR.EndEdit();
                            }

                            var langService = SelvirioControl.GlobalObject.Container.Resolve<ILangService>("LocalObj");
                            langService.WriteStringByLang(Global.CurrentLangCode, number, r["FName"].ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The field grid starts read-only; OnEditModeChange makes it editable.
        /// </summary>
        protected override void OnInitializationDataGrids()
        {
            MasterGridView = gridView1;
            // 字段编辑
            SetGridViewEditMode(gvEntitySchema, false);
        }

        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            RegisterQuickSearchFields("FNumber", "FCreator", "FCreateTime", "FLastModifier", "FLastModifyTime", "FIsEnabled", "FIsPublished");
        }

        /// <summary>
        /// Moving focus to the tab control and back makes the active editor push its pending value
        /// into the bound row before the checks below read it.
        /// </summary>
        public override void OnSaveAction(object sender, ActionEventArgs e)
        {
            var currentEditor = this.ActiveControl;
            this.TabControl.Focus();
            if (currentEditor == null)
            {
            }
            else
            {
                currentEditor.Focus();
            }
            if (!this.dxValidationProvider1.Validate())
                return;
            // A schema needs at least one field row and at least one logic-key field, checked on a
            // copy of the current view.
            if (this.dsEntity.CurrentView == null || this.dsEntity.CurrentView.Count == 0)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseLabelSchema_Error1"));
                return;
            }
            //至少需要一个功能键值对
            var dv = new DataView(this.dsEntity.CurrentView.ToTable(), "FIsLogicKey=1", string.Empty, DataViewRowState.CurrentRows);
            if (dv.Count == 0)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseData_Schema_MustHaveLogicKey"));
                return;
            }
            // Each save marks the record enabled and stamps the current user and server time as
            // the last modifier.
            if (dsMaster.CurrentRowView != null)
            {
                dsMaster.CurrentRowView["FIsEnabled"] = true;
                dsMaster.CurrentRowView["FLastModifier"] = CurrPassport.Properties["UserName"]; 
                dsMaster.CurrentRowView["FLastModifyTime"] = SelvirioControl.GlobalObject.GetCurrentTime(); 
                dsMaster.CurrentRowView.EndEdit();
            }
            base.OnSaveAction(sender, e);
            LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BaseLabelSchema_Tip1"));
        }

        /// <summary>
        /// Adds RemoveItem, Import and Help at positions 1, 2 and 99 to the base action groups.
        /// </summary>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            AppendActionInfo(1, "RemoveItem", Global.GetLangAtClient("Global_BaseDataSchema_DeleteItem"), Properties.Resources.Img_B_023);
            AppendActionInfo(2, "Import", Global.GetLangAtClient("Global_BaseData_Schema_Import"), Properties.Resources.Img_B_005);
            AppendActionInfo(99, "Help", Global.GetLangAtClient("Global_Common_Help"), Properties.Resources.Img_B_039);
        }

        /// <summary>
        /// Refuses deletion while any T_SerialNumberLabelSchema row refers to this record, listing
        /// their numbers like [A],[B]. After the user confirms, it removes the functional, mails a
        /// notice, drops the document collection named by the number, and only then deletes the
        /// local row. If one step throws, the later steps do not run and the record stays.
        /// </summary>
        public override void OnDeleteAction(object sender, ActionEventArgs e)
        {
            //是否存在被使用的情况

            var db = DbSelvirio;
            var sql = "SELECT FNumber FROM T_SerialNumberLabelSchema WHERE FBasicDataSchemaID = @bid";
            var paras = new IgnoreCaseHashtable { { "@bid", dsMaster.CurrentRowView["FRowID"] } }; 
            var ds = db.ExecuteTable(sql, paras);
            if (ds.Rows.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (DataRow dr in ds.Rows)
                {
                    sb.Append((sb.Length == 0 ? "[{0}]" : ",[{0}]").FormatWith(Global.GetLangAtClient(dr.GetValue<string>("FNumber"))));
                }
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BaseDataSchema_DeleteError1"), sb.ToString());
                return;
            }

            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_BaseDataSchema_DeleteInfo1")))
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                var funcNumber = dsMaster.CurrentRowView.GetValue<string>("FNumber");
                var funcName = dsMaster.CurrentRowView.GetValue<string>("FName");
                var appKey = AppInstanceInfo.GetString("FInstanceKey");
                var domainNumber = CurrPassport.Properties.GetString("DomainNumber");

                //删除功能
                var applicationPlug = SelvirioControl.GlobalObject.Container.Resolve<IChannelManager>("ServerObj");
                applicationPlug.RemoveFunctional(domainNumber, appKey, funcNumber);

                //通知管理员功能被删除
                var paraloginInfo = Global.Instance.GetPassport().Properties;
                var mailbox = SelvirioControl.GlobalObject.Container.Resolve<IMailBox>("ServerObj");
                mailbox.PostMail(domainNumber, paraloginInfo.GetString("LoginMail"), domainNumber, "功能删除通知",
                                     paraloginInfo.GetString("UserName") + " 删除了 " + funcName + " 功能");

                //删除数据集
                var dataStore = SelvirioControl.GlobalObject.Container.Resolve<IMongoAccess>("ServerObj");
                dataStore.DropCollection(funcNumber);

                MasterSource.DeleteCurrent();
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Combines the base decision with these rules. Delete needs the CanDelete permission and a
        /// master-admin passport. RemoveItem works only in edit mode. Import needs Startup
        /// SerialLabel, no edit mode, a current record and the first tab. Append needs Startup
        /// BaseLabel. Print is always off.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var result = base.OnCanUseAction(actionInfo);

            switch (actionInfo.Key)
            {
                case "Delete":
                    result &= HasPermission("CanDelete") && CurrPassport.Properties.GetValue<bool>("IsMasterAdmin");
                    break;
                case "RemoveItem":
                    result &= this.EditMode;
                    break;
                case "Import":
                    result &= string.Equals("SerialLabel", FunctionalArgs["Startup"]) && !EditMode && dsMaster.CurrentRowView != null && TabControl.SelectedTabPageIndex == 0;
                    break;
                case "Append":
                    result &= FunctionalArgs.GetString("Startup").Equals("BaseLabel");
                    break;
                case "Print":
                    result = false;
                    break;
            }

            return result;
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler("RemoveItem", OnRemoveItem);
            RegisterActionHandler("Import", OnImport);
            // Opens a different help page for BaseLabel than for any other Startup value.
            RegisterActionHandler("Help", (sender, e) => LtMessageBox.OnlineHelp("BaseLabel".Equals(FunctionalArgs.GetString("Startup")) ? "PrintLableApp_Index#PrintLabelApp_BLSetting" : "PrintLableApp_Index#PrintLabelApp_SLSource"));
        }

        /// <summary>
        /// Checks the licence first, then reads an Excel file. The three callbacks reject rows that
        /// leave a non-nullable column empty, attach existing _id values by logic key, and push the
        /// accepted data. A SelvirioException is shown to the user; any other exception is only
        /// logged.
        /// </summary>
        private void OnImport(object sender, ActionEventArgs e)
        {
            var funcNum = this.dsMaster.CurrentRowView["FNumber"].ToString();
            if (!CheckLicenses(funcNum))
            {
                return;
            }
            var of = new OpenFileDialog() { Filter = "Microsoft Excel files|*.xls;*.xlsx" };
            if (of.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                //生成导入格式
                var baseDataScheam = GetDataScheam();
                ExcelHelperEx.ImportData(of.FileName, baseDataScheam,
                    importRecord =>
                    {
                        foreach (var item in importRecord)
                        {
                            if (baseDataScheam.Columns[item.Key] != null && !baseDataScheam.Columns[item.Key].AllowDBNull && string.IsNullOrEmpty(item.Value.ToString()))
                            {
                                return false;
                            }
                        }
                        return true;
                    },
                        importRow =>
                    {
                        return CheckImportDataExites(importRow, baseDataScheam);
                    }, importdata =>
                    {
                        SaveImportData(importdata, baseDataScheam.TableName);
                    }, true);
            }
            catch (SelvirioException ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// 逻辑键列
        /// </summary>
        private readonly IList<string> LogicKeys = new List<string>();
        /// <summary>
        /// 附件列
        /// </summary>
        private readonly IList<string> AttachmentKeys = new List<string>();

        /// <summary>
        /// Builds the import table, named after the master number, with one column per field row,
        /// typed by LabelFieldTypeInfo.Convert and captioned with its name text. A column is
        /// nullable only if the field is neither required nor a logic key. An _id string column is
        /// added for matching stored records. LogicKeys and AttachmentKeys are refilled on each
        /// call and used later by CheckImportDataExites.
        /// </summary>
        private DataTable GetDataScheam()
        {
            DataTable baseDataScheam = new DataTable(dsMaster.CurrentRowView["FNumber"].ToString());
            LogicKeys.Clear();
            AttachmentKeys.Clear();
            foreach (DataRowView dr in dsEntity.CurrentView)
            {
                var fieldName = dr["FNumber"].ToString();
                var fieldCaption = Global.GetLangAtClient(fieldName);
                if (dr.GetValue<bool>("FIsLogicKey"))
                {
                    LogicKeys.Add(fieldName);
                }
                if (!baseDataScheam.Columns.Contains(fieldName))
                {
                    var fieldType = new LabelFieldTypeInfo(dr["FFieldType"]);
                    if (fieldType.CurrentType == LabelFieldType.Attachment)
                    {
                        AttachmentKeys.Add(fieldName);
                    }
                    baseDataScheam.Columns.Add(fieldName, LabelFieldTypeInfo.Convert(dr["FFieldType"])).Caption = fieldCaption;
                }
                // Applied even when the column already exists, so for a repeated field number the
                // last row's flags decide.
                baseDataScheam.Columns[fieldName].AllowDBNull = !dr.GetValue<bool>("FIsNotNull") && !dr.GetValue<bool>("FIsLogicKey");
            }
            if (!baseDataScheam.Columns.Contains("_id"))
            {
                baseDataScheam.Columns.Add("_id", typeof(string));
            }
            return baseDataScheam;
        }

        /// <summary>
        /// Links import rows to records already in the store through the logic key columns. Without
        /// logic keys, or with no rows, the input is returned unchanged. Each returned row is a
        /// copy. When a stored record has the same key, its _id is copied onto
        /// every import row with that key, so those rows update the record instead of adding a new
        /// one.
        /// </summary>
        private IList<IgnoreCaseHashtable> CheckImportDataExites(IList<IgnoreCaseHashtable> importRows, DataTable tableSchema)
        {
            if (LogicKeys.Count == 0)
            {
                return importRows;
            }
            if (importRows.Count == 0)
            {
                return importRows;
            }
            var repectRecords = new Dictionary<string, List<IgnoreCaseHashtable>>();
            var dbQuery = new List<IgnoreCaseHashtable>();
            var result = new List<IgnoreCaseHashtable>();
            foreach (var row in importRows)
            {
                var temp = new IgnoreCaseHashtable();
                var key = string.Empty;
                foreach (var logicKey in LogicKeys)
                {
                    temp.Add(logicKey, row[logicKey]);
                    // The key joins each logic-key name and value, for example Code:A1;Batch:7;
                    // for keys Code and Batch; rows with the same key share one list.
                    key += string.Format("{0}:{1};", logicKey, row[logicKey]);
                }
                dbQuery.Add(temp);
                if (!repectRecords.ContainsKey(key))
                {
                    repectRecords.Add(key, new List<IgnoreCaseHashtable>());
                }
                var temp1 = new IgnoreCaseHashtable();
                temp1.CopyFrom(row);
                result.Add(temp1);
                repectRecords[key].Add(temp1);
            }

            IgnoreCaseHashtable query;
            //只需要一个查询
            query = new IgnoreCaseHashtable { { "$or", 
                dbQuery
            } };
            var queryResult = StoreCenter.PullQuerySource(SelvirioControl.GlobalObject.GetDomainNumber(), tableSchema.TableName, tableSchema,
                                             query);
            if (queryResult == null)
            {
                // Without a query result the copies go back without any _id, so every row will be
                // added as new.
                return result;
            }
            foreach (DataRow row in queryResult.Rows)
            {
                var key = string.Empty;
                foreach (var logicKey in LogicKeys)
                {
                    key += string.Format("{0}:{1};", logicKey, row[logicKey]);
                }
                if (repectRecords.ContainsKey(key))
                {
                    foreach (var res in repectRecords[key])
                    {
                        foreach (DataColumn col in queryResult.Columns)
                        {
                            // Only _id is taken from the stored record; all other values in the
                            // import row are kept.
                            if (string.Equals(col.ColumnName, "_id", StringComparison.OrdinalIgnoreCase))
                                res[col.ColumnName] = row[col.ColumnName];
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// GetChanges returns null when nothing changed, and then nothing is pushed; otherwise only
        /// the changed rows are sent, without waiting.
        /// </summary>
        private void SaveImportData(DataTable importdata, string funcNum)
        {
            var cs = importdata.GetChanges();
            if (cs == null)
                return;
            StoreCenter.PushQuerySourceAsyn(SelvirioControl.GlobalObject.GetDomainNumber(), funcNum, cs);
        }

        private void OnRemoveItem(object sender, ActionEventArgs e)
        {
            if (!EditMode)
                return;
            if (dsEntity.CurrentRowView != null)
                dsEntity.CurrentRowView.Delete();
        }

        /// <summary>
        /// For BaseLabel a wizard creates the record, after which the list is reloaded and the UI
        /// rebuilt; any other Startup adds a row directly in edit mode.
        /// </summary>
        public override void OnAppendAction(object sender, ActionEventArgs e)
        {
            var startup = FunctionalArgs.GetString("Startup");
            //弹出向导
            if (startup.Equals("BaseLabel"))
            {
                var form = new CreateBaseLabelWizardForm(){FunctionalInfo = FunctionalInfo,StartupArgs = startup};
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                dsMaster.ReloadRecords();
                FunctionalContainer.BuildCurrentUI();
                return;
            }
            EditMode = true;
            dsMaster.AddNew();
            dsMaster.CurrentRowView["FStartup"] = startup; 
        }

        /// <summary>
        /// In edit mode the field grid becomes editable and shows a new-item row at the bottom;
        /// leaving edit mode hides it again.
        /// </summary>
        public override void OnEditModeChange(bool editModeValue)
        {
            base.OnEditModeChange(editModeValue);
            //允许增删字段
            SetGridViewEditMode(gvEntitySchema, editModeValue);
            BuildCurrentFieldSchemaEditor();
            gvEntitySchema.OptionsView.NewItemRowPosition = editModeValue ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
        }

        /// <summary>
        /// Takes the highest stored number, drops its first two characters and adds one: a maximum
        /// of BD0012 gives BD0013, and an empty table gives BD0001. The highest is compared as
        /// text, and the part after the first two characters must parse as an integer.
        /// </summary>
        private string GetTemplateNumber()
        {
            var maxNumber = DbSelvirio.ExecuteScalar("SELECT MAX(FNumber) FROM T_BaseDataSchema");
            if (maxNumber == null || string.IsNullOrEmpty(maxNumber.ToString()))
            {
                return "BD{0}".FormatWith("1".PadLeft(4, '0'));
            }
            var number = Convert.ToInt32(maxNumber.ToString().Substring(2));
            return "BD{0}".FormatWith((number + 1).ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
        }

        /// <summary>
        /// Starting from the template number, steps up until no stored number matches: if BD0013 is
        /// taken, it tries BD0014, and so on.
        /// </summary>
        private string GetCurrentNumber()
        {
            var number = GetTemplateNumber();
            var next = Convert.ToInt32(number.Substring(2));
            while ((long)DbSelvirio.ExecuteScalar("SELECT COUNT(*) FROM T_BaseDataSchema WHERE FNumber LIKE @num",
                                                 new IgnoreCaseHashtable { { "@num", number } }) != 0)
            {
                next++;
                number = "BD{0}".FormatWith(next.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
            }
            return number;
        }

        /// <summary>
        /// Fetches the domain's module information and passes it to the overload below.
        /// </summary>
        protected bool CheckLicenses(string funcNumber)
        {
            var moduleServices = SelvirioControl.GlobalObject.Container.Resolve<IModulePortal>("ServerObj");
            var domainNumber = CurrPassport.Properties.GetString("DomainNumber");
            var moduleInfos = moduleServices.GetModuleInfos(domainNumber, null);
            return CheckLicenses(moduleInfos, funcNumber);
        }

        /// <summary>
        /// Allows import while the printLabelModule licence has not expired. After it expires,
        /// import is still allowed while the function's collection holds fewer than 1000 records:
        /// 999 passes, 1000 is refused with a message. A missing module row is refused at once.
        /// </summary>
        virtual internal bool CheckLicenses(DataTable moduleInfos, string funcNum)
        {
            var rows = moduleInfos.Select("FModuleKey='printLabelModule'");
            if (rows.Length == 0)
            {
                LtMessageBox.MessageError("模块授权信息丢失，请重新登录或联系我司客服");
                return false;
            }
            var currDate = SelvirioControl.GlobalObject.GetCurrentTime(); 
            if (rows[0].GetValue<DateTime>("FExpDate") >= currDate)
            {
                return true;
            }
            var docCountService = SelvirioControl.GlobalObject.Container.Resolve<IQuerySourceStoreCenter>("ServerObj");
            var totleCount = docCountService.GetQuerySourceRecordCount(SelvirioControl.GlobalObject.GetDomainNumber(), funcNum,
                                                             new IgnoreCaseHashtable());
            if (totleCount < 1000)
            {
                return true;
            }
            LtMessageBox.MessageError(string.Format("所选功能已存有{0}行有效标签数据，超出试用限制，如需继续使用请购买‘云打印’模块授权", totleCount));
            return false;
        }
    }
}
