/*
 * Runs a four-page wizard that creates a serial-number label function: the first page takes a
 * name, memo and data-source mode, the second hosts a schema editor for an existing source or an
 * Excel import, the third lists label columns in a grid, and the last assigns role permissions.
 * dsMaster holds the single schema row, and its children dsEntity (label columns) and
 * dsQuerySource (query filters) are linked to it through FSchemaID. Page-changing handlers
 * validate each step and create the editor and role controls on first use. Entering the column
 * page rebuilds the column rows from fixed system columns plus the editor's schema. Finish commits
 * the rows, which is when placeholder numbers are swapped for free SL numbers, then saves the
 * source schema, writes a config XML file, registers the function with its permissions and roles,
 * posts a notification mail and saves the editor's data.
 */
namespace Selvirio.UI {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Selvirio.Common;
    using Selvirio.Data;
    using DevExpress.XtraWizard;
    using Selvirio.Authentication;
    using Selvirio.Business;
    using Selvirio.UI.Utils;
    using DevExpress.XtraEditors.Controls;
    using System.Data;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using Selvirio.Communication;
    using System.Collections.Generic;
    using System.Globalization;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using Selvirio.UI.Properties;
    using System.IO;
    using LabelCloud.Business.AppPlugs;
    using LabelCloud.Business.Messages;
    using Microsoft.Practices.Unity;
    using Constants = Selvirio.Business.Constants;

    /// <summary>
    /// Wizard form whose state lives in three linked SmartSources and in the editor control hosted
    /// on the selected tab page, so every step reads and writes those shared objects rather than
    /// passing values between pages.
    /// </summary>
    public class CreateSerialLabelWizardForm : SelvirioForm
    {
        /// <summary>
        /// Bytes of the Img_S_005 resource in its raw format, captured once in the constructor and
        /// written into the FImage column of each new master row.
        /// </summary>
        private readonly byte[] snlImage;

        /// <summary>
        /// Passport stored under the "Passport" key of GlobalObject; its UserName property is
        /// written as creator and last modifier.
        /// </summary>
        protected Passport CurrPassport {
            get {
                return (Passport)this.GlobalObject["Passport"];
            }
        }

        /// <summary>
        /// First control on the selected tab page, or null when that page has no control yet or the
        /// control does not implement IBaseLabelSchemaSelector; LoadEditor is what puts a control
        /// there.
        /// </summary>
        protected IBaseLabelSchemaSelector CurrentEditor {
            get {
                return this.tabMain.SelectedTabPage.Controls[0] as IBaseLabelSchemaSelector;
            }
        }

        /// <summary>
        /// Resolved from the container under the name "ServerObj" on every access; it is used both
        /// as dsMaster's data access and by GetFreeFuncNumber's queries.
        /// </summary>
        protected ISingleDbAccess DbInstance {
            get {
                return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            }
        }

        public CreateSerialLabelWizardForm() {
            // The image is serialized before InitializeComponent, so snlImage is already set when
            // the first master row is created in the Load handler.
            using (var bs = new MemoryStream()) {
                Resources.Img_S_005.Save(bs, Resources.Img_S_005.RawFormat);
                bs.Flush();
                this.snlImage = bs.ToArray();
            }

            this.InitializeComponent();

            // DbAccess must be assigned before InitializationSchema runs below, since the schema
            // is built through it.
            this.dsMaster.DbAccess = this.DbInstance;

            // 当创建表结构时，给表增加一个Name字段
            this.dsMaster.SourceEvents.TableSchemaCreated += this.dsMaster_TableSchemaCreated;

            // 当行数据产生时，给新行赋值
            this.dsMaster.SourceEvents.CurrentTableNewRow += this.dsMaster_CurrentTableNewRow;

            // One commit handler serves both sources; it decides what to do by the name of each
            // updated table.
            this.dsMaster.SourceEvents.Commiting += this.dsMaster_Commiting;

            this.dsEntity.SourceEvents.CurrentTableNewRow += this.dsEntry_CurrentTableNewRow;
            this.dsEntity.SourceEvents.TableSchemaCreated += this.dsEnity_TableSchemaCreated;
            this.dsEntity.SourceEvents.Commiting += this.dsMaster_Commiting;
            // Keeps the data-type editor and the default-value column's read-only flag in step
            // with whichever column row is focused.
            this.dsEntity.PositionChanged += this.dsEntity_PositionChanged;

            // Runs after every schema and new-row handler is attached, so the FName and FImage
            // columns and the txtFName binding exist before any row is added.
            this.dsMaster.InitializationSchema();

            this.Load += this.CreateSerialLabelWizardForm_Load;

            // Posting the editor on every check toggle pushes the new check value into the row at
            // once instead of waiting for the cell to lose focus.
            rpiCheck.CheckedChanged += delegate {
                this.gvLabelSchema.PostEditor();
            };

            LabelDataTypeHelper.SetFieldSchemaEditor(this.rpiDataType);

            // Rules for the function name: one requires non-blank text, the other only accepts
            // text without any of the characters \ / : * ? " < > | or a comma.
            ConditionValidationRule vr1 = new ConditionValidationRule {
                ConditionOperator = ConditionOperator.IsNotBlank,
                ErrorText = Global.GetLangAtClient("Global_RegDomainForm_Error_NotEmpty")
            };
            RegexValidationRule vr2 = new RegexValidationRule() {
                RegexFormat = @"^[^\\/:*?""<>|,]+$",
                ErrorText = "功能点名称含非法字符"
            };

            dxValidationProvider1.SetValidationRule(this.txtFName, vr1);
            dxValidationProvider1.SetValidationRule(this.txtFName, vr2);

            // Shows the data-type column as readable text instead of its stored numeric code.
            this.gvLabelSchema.CustomColumnDisplayText += this.gvLabelSchema_CustomColumnDisplayText;
            this.wizardControl.HelpClick +=new WizardButtonClickEventHandler(wizardControl_HelpClick);
        }

        /// <summary>
        /// Opens the online help topic for creating a serial label when the wizard's Help button is
        /// pressed.
        /// </summary>
        void wizardControl_HelpClick(object sender, WizardButtonClickEventArgs e) {
            LtMessageBox.OnlineHelp("PrintLabelApp_SerialLabel#PrintLabelApp_SLCreate");
        }

        /// <summary>
        /// With no current row nothing changes. System rows and rows that are not attached columns
        /// get a type editor built for their own FDataType; attached (grid-added) rows get the
        /// general type list. The default value is read-only for the "__LabelFolderNumber__" and
        /// "FBarcode" rows.
        /// </summary>
        void dsEntity_PositionChanged(object sender, EventArgs e) {
            if (this.dsEntity.CurrentRowView == null)
                return;

            if (this.dsEntity.CurrentRowView.GetValue<bool>("FIsSystemColumn") || !this.dsEntity.CurrentRowView.GetValue<bool>("FIsAttchColumn")) {
                LabelDataTypeHelper.SetFieldSchemaEditor(this.rpiDataType, (LabelFieldType)this.dsEntity.CurrentRowView["FDataType"]);
            }
            else {
                LabelDataTypeHelper.SetFieldSchemaEditor(this.rpiDataType);
            }

            object v = this.dsEntity.CurrentRowView["FNumber"];
            this.colFDefaultValue.OptionsColumn.ReadOnly = object.Equals(v, "__LabelFolderNumber__") || object.Equals(v, "FBarcode");

        }

        /// <summary>
        /// Only the FDataType column is touched; its raw value is wrapped in LabelFieldTypeInfo and
        /// that object's ToString becomes the cell text.
        /// </summary>
        void gvLabelSchema_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Column != this.colFDataType)
                return;

            var row = new LabelFieldTypeInfo(e.Value);
            e.DisplayText = row.ToString();
        }

        /// <summary>
        /// Adds an editable FName string column of at most 50 characters to the column table when
        /// its schema lacks one.
        /// </summary>
        void dsEnity_TableSchemaCreated(object sender, SourceEventArgs e) {
            // 如果没有名称字段，则添加
            if (e.Source.CurrentTable.Columns["FName"] == null) {
                var dc = e.Source.CurrentTable.Columns.Add("FName", typeof(string));
                dc.MaxLength = 50;
                dc.ReadOnly = false;
            }
        }

        /// <summary>
        /// Adds FName (max 50, matching txtFName's MaxLength) and a byte[] FImage column when
        /// missing, and binds txtFName.EditValue to FName so the typed name lands in the master
        /// row. The binding is added each time the handler runs.
        /// </summary>
        private void dsMaster_TableSchemaCreated(object sender, SourceEventArgs e) {
            // 如果没有名称字段，则添加
            if (e.Source.CurrentTable.Columns["FName"] == null) {
                var dc = e.Source.CurrentTable.Columns.Add("FName", typeof(string));
                dc.MaxLength = 50;
                dc.ReadOnly = false;
            }

            // 这里给txtFName赋值
            this.txtFName.DataBindings.Add("EditValue", this.dsMaster, "FName");

            if (e.Source.CurrentTable.Columns["FImage"] == null) {
                e.Source.CurrentTable.Columns.Add("FImage", typeof(byte[])).ReadOnly = false;
            }
        }

        /// <summary>
        /// Fills a new schema row with defaults. FNumber starts as the localized placeholder text
        /// that the commit handler later swaps for a free SL number. The create, publish and
        /// last-modify times all take one value from GetCurrentTime.
        /// </summary>
        private void dsMaster_CurrentTableNewRow(object sender, DataTableNewRowEventArgs e) {
            e.Row["FRowID"] = Guid.NewGuid();
            e.Row["FImage"] = this.snlImage;
            e.Row["FNumber"] = Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault");
            e.Row["FName"] = string.Empty;
            e.Row["FIsEnabled"] = true;
            e.Row["FIsPublished"] = true;
            e.Row["FCreateTime"] = e.Row["FPublishTime"] =  e.Row["FLastModifyTime"] = this.GlobalObject.GetCurrentTime();
            e.Row["FCreator"] = this.CurrPassport.Properties["UserName"];
        }

        /// <summary>
        /// Defaults for a column row added from the grid's new-item row. FIsAttchColumn is first
        /// cleared and then set, so it ends up true. FNumber starts as the placeholder that the
        /// commit handler turns into a master-based number. FDataType is 1, and the order fields
        /// take the next free values from dsEntity.
        /// </summary>
        void dsEntry_CurrentTableNewRow(object sender, DataTableNewRowEventArgs e) {
            var r = e.Row;
            r["FOrder"] = Global.GetNextOrder(this.dsEntity);
            r["FDefaultValue"] = string.Empty;
            r["FCanSearch"] = false;
            r["FMustInput"] = false;
            r["FIsSpliteTotal"] = false;
            r["FIsSpliteValue"] = false;
            r["FIsAttchColumn"] = false;
            r["FIsSystemColumn"] = false;

            r["FIsAttchColumn"] = true;
            r["FNumber"] = Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault");
            r["FDataType"] = 1;
            r["FIsStoreGrid"] = true;
            r["FStoreGridOrder"] = Global.GetNextOrder(this.dsEntity, "FStoreGridOrder");
            r["FIsEditorPage"] = true;
            r["FEditorOrder"] = Global.GetNextOrder(this.dsEntity, "FEditorOrder");
        }

        /// <summary>
        /// Runs as changes are committed. It walks each updated table and keeps the update copy and
        /// the bound row view in step, so both carry the final numbers and modifier stamps.
        /// </summary>
        void dsMaster_Commiting(object sender, SourceCommitEventArgs e) {
            foreach (var item in e.Updates.Tables) {
                // The master branch applies only when the update holds exactly one schema row and
                // that row is not deleted.
                if (item.TableName.Equals("T_SerialNumberLabelSchema") && item.Table.Rows.Count == 1 && item.Table.Rows[0].RowState != DataRowState.Deleted) {
                    // NOTE: 这里决定提交数据的主功能配置
                    item.Table.Rows[0]["FLastModifier"] = this.dsMaster.CurrentRowView["FLastModifier"] = this.CurrPassport.Properties["UserName"];
                    DateTime dt = this.GlobalObject.GetCurrentTime();
                    item.Table.Rows[0]["FLastModifyTime"] = this.dsMaster.CurrentRowView["FLastModifyTime"] = dt;
                    // If FNumber still holds the placeholder, a free SL number replaces it in both
                    // the update row and the bound row.
                    var funcCode = item.Table.Rows[0]["FNumber"].ToString();
                    if (object.Equals(funcCode, Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault"))) {
                        funcCode = this.GetFreeFuncNumber();
                        item.Table.Rows[0]["FNumber"] = funcCode;
                        this.dsMaster.CurrentRowView["FNumber"] = funcCode;
                    }
                    item.Table.Rows[0].EndEdit();
                    this.dsMaster.CurrentRowView.EndEdit();
                    // Stores the function name in the language service under the function number
                    // for the current language, so the name is keyed by the final number.
                    this.GlobalObject.Container.Resolve<ILangService>("LocalObj").WriteStringByLang(Global.CurrentLangCode,funcCode, item.Table.Rows[0]["FName"].ToString());
                }

                if (item.TableName.Equals("T_SerialNumberLabelColumn")) {
                    // Each non-deleted column row whose number is still the placeholder gets
                    // "<master number>E<FOrder padded to four digits>". For example, master
                    // "SL0008" and FOrder 3 give "SL0008E0003".
                    foreach (DataRowView row in item.Table.DefaultView) {
                        if (row.Row.RowState != DataRowState.Deleted) {
                            var funcCodeEntity = row["FNumber"].ToString();
                            if (object.Equals(funcCodeEntity, Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault"))) {
                                object masterFuncSrc = this.dsEntity.ParentSource.CurrentRowView["FNumber"];
                                // If the master row still holds the placeholder at this moment, a
                                // free SL number is taken here and written to the master row, so
                                // the column numbers never embed the placeholder.
                                if (object.Equals(masterFuncSrc, Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault"))) {
                                    masterFuncSrc = this.GetFreeFuncNumber();
                                    this.dsMaster.CurrentRowView["FNumber"] = masterFuncSrc;
                                    this.dsMaster.CurrentRowView.EndEdit();
                                }
                                funcCodeEntity = string.Format("{0}E{1}", masterFuncSrc, row["FOrder"].ToString().PadLeft(4, '0'));
                                row["FNumber"] = funcCodeEntity;
                            }

                            // Every non-deleted column row's display name is written to the
                            // language service under its number, whether or not the number was
                            // just generated.
                            Global.Instance.Container.Resolve<ILangService>("LocalObj").WriteStringByLang(Global.CurrentLangCode, funcCodeEntity, row["FName"].ToString());

                            row.EndEdit();

                            // 变化后的表格的更改要同时重新赋值给 显示键
                            this.dsEntity.Position = this.dsEntity.Find("FRowID", row["FRowID"]);
                            this.dsEntity.CurrentRowView["FNumber"] = row["FNumber"];
                            this.dsEntity.CurrentRowView.EndEdit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds a free "SL" number with a four-digit zero-padded suffix. If no SL row exists it
        /// returns "SL" plus startIndex, e.g. "SL0001". Otherwise it takes the numeric suffix after
        /// the two-letter prefix of MAX(FNumber), raises it to startIndex when smaller, and adds
        /// one. If the candidate already appears in t_functional it recurses with that value, e.g.
        /// max "SL0007" gives "SL0008"; if that is taken, the call with 8 yields "SL0009".
        /// </summary>
        string GetFreeFuncNumber(int startIndex = 1) {
            var ret = this.DbInstance.ExecuteScalar("SELECT MAX(FNumber) FROM T_SerialNumberLabelSchema WHERE FNumber LIKE 'SL%'");
            if (string.IsNullOrEmpty(ret != null ? ret.ToString() : null)) {
                return "SL" + startIndex.ToString().PadLeft(4, '0');
            }
            // Convert.ToInt32 throws a FormatException when the text after the two-character
            // prefix is not an integer, and that exception reaches the caller.
            int ivalue = Convert.ToInt32(ret.ToString().Substring(2));
            if (startIndex > ivalue) {
                ivalue = startIndex;
            }
            var num = "SL" + (ivalue + 1).ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
            if ((long)this.DbInstance.ExecuteScalar("SELECT COUNT(FRowID) FROM t_functional WHERE FNumber LIKE @num", new IgnoreCaseHashtable { { "@num", num } }) != 0) {
                return this.GetFreeFuncNumber(ivalue + 1);
            }
            return num;
        }

        /// <summary>
        /// Wizard, radio and finish events are hooked here rather than in the constructor. AddNew
        /// creates the single master row, which fires the new-row handler that fills its defaults.
        /// </summary>
        void CreateSerialLabelWizardForm_Load(object sender, EventArgs e) {
            this.radCreateType.EditValueChanged += this.radCreateType_EditValueChanged;
            this.tabMain.ShowTabHeader = DefaultBoolean.False;
            this.wizardControl.SelectedPageChanging += this.wizardControl_SelectedPageChanging;
            this.wizardControl.FinishClick += this.wizardControl_FinishClick;
            this.dsMaster.AddNew();
        }

        /// <summary>
        /// Finish handler. Any failure shows its message and sets e.Cancel so the wizard stays
        /// open. Only a failure in the last data save lets the wizard close with OK.
        /// </summary>
        void wizardControl_FinishClick(object sender, CancelEventArgs e) {
            try {
                // Nothing is saved while offline. The finish is cancelled so the wizard stays open.
                if (!Global.Instance.Container.Resolve<IConnectionStatusNotify>().IsConnected) {
                    LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_Common_NetworkException"));
                    e.Cancel = true;
                    return;
                }

                // Column rows are committed before the master row. FBasicDataSchemaID is set to
                // Guid.Empty first so the master row already carries a value when it is committed.
                this.dsEntity.AcceptChanges(); // 保存实体配置的更改
                this.dsMaster.CurrentRowView["FBasicDataSchemaID"] = Guid.Empty;
                this.dsMaster.AcceptChanges(); // 保存功能信息

                // The editor saves its source schema under "<FNumber>_Source" with the
                // "SerialLabel" category. The returned FRowID is then linked into the master row
                // and committed again.
                var schema = this.CurrentEditor.SaveSchema(string.Format("{0}_Source", this.dsMaster.CurrentRowView["FNumber"]), "", "SerialLabel");
                this.dsMaster.CurrentRowView["FBasicDataSchemaID"] = schema["FRowID"];
                this.dsMaster.AcceptChanges();   // 合并基础数据配置

                // The number is read back from the row after the accepts, so the config file,
                // schema cache name and function entry all use whatever number the commit step
                // settled on.
                string number = this.dsMaster.CurrentRowView.GetValue<string>("FNumber");
                string instanceKey = this.AppInstanceInfo.GetValue<string>("FInstanceKey");
                var parentFuncId = this.FunctionalInfo.GetValue<Guid>("FNodeID");
                // Entry settings for the new function: the document control type, the controller,
                // the local reader and writer providers, the config file "<number>.xml", and the
                // schema's number as cache name.
                var entryInfo = new IgnoreCaseHashtable {
                                    {"__typeName__",@"Selvirio.UI.SerialLabelDocumentControl, Selvirio.UI"},
                                    {"controller","SerialLabelController"},
                                    {"queryProvider","localReader"},
                                    {"storeProvider","localWriter"},
                                    { "configFile", number + ".xml" },
                                    { "cacheName", schema["FNumber"] }};
                var funcInfo = new IgnoreCaseHashtable { { "FRowID", Guid.NewGuid() }, { "FFullTypeName", Global.ConvertClassType(entryInfo) }, { "FIsGroupExt", false }, { "FOpenMode", 3 }, {"FImageKey","Img_M_003"},{ "FOverImageKey", "Img_M_003_over" } };
                // One permission entry for each key in SerialLabel_Permiession, each with its
                // caption localized only for the current language.
                var funcPermInfos = new List<IgnoreCaseHashtable>();
                foreach (var item in Constants.SerialLabel_Permiession) {
                    funcPermInfos.Add(new IgnoreCaseHashtable {
                        { "FPermissionKey",item.Key},
                        { "FCaptions" ,new IgnoreCaseHashtable{ {Global.CurrentLangCode,Global.GetLangAtClient(item.Value.ToString())} } }
                    });
                }
                // The role control only exists after LoadRoleTable has run on entering the
                // completion page. Finish is reached from there, so Controls[0] is that control.
                var frole = (FunctionRoleSettingControl)this.completionWizardPage1.Controls[0];

                // 生成配置文件，进行功能初始化操作
                SerialLabelConfigBuilder builder = new SerialLabelConfigBuilder(this.DbInstance);
                // The config XML built for this number is uploaded as UTF-8 bytes named
                // "<number>.xml" under the domain number and app instance key. The entry settings
                // point at this file.
                string configxml = builder.BuildConfig(number);
                string ns = this.GlobalObject.GetDomainNumber();
                var appPlug = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
                appPlug.SaveFileData(ns, instanceKey, number + ".xml", System.Text.Encoding.UTF8.GetBytes(configxml));

                System.Collections.Generic.List<IgnoreCaseHashtable> dependcies = new List<IgnoreCaseHashtable>();
                // The new function declares one dependency, "printLabelModule", marked as master.
                dependcies.Add(new IgnoreCaseHashtable { { "key", "printLabelModule" }, { "isMaster", true } });

                var channelDispatcher = Global.Instance.Container.Resolve<IChannelManager>("ServerObj");
                // Registers the function under the parent node taken from FunctionalInfo, with its
                // name in the current language, the entry info, the permissions, the role table
                // and the dependency list.
                channelDispatcher.AppendFunctional(ns, instanceKey, parentFuncId, number, new IgnoreCaseHashtable { { Global.CurrentLangCode, this.txtFName.Text } }, funcInfo, funcPermInfos, frole.GetRoleSettingTable(), dependcies);

                var senderInfo = Global.Instance.GetPassport().Properties;
                var mailBox = this.GlobalObject.Container.Resolve<IMailBox>("ServerObj");

                // Posts a notification to the domain's mailbox, sent from the current user's login
                // mail, naming the user and the new function.
                mailBox.PostMail(ns, senderInfo.GetString("LoginMail"), ns, "功能新增通知", senderInfo.GetString("UserName") + " 新增了 " + this.txtFName.Text + " 功能");
                this.dsMaster.CurrentRowView["FIsPublished"] = true;
                this.dsMaster.CurrentRowView["FPublishTime"] = this.GlobalObject.GetCurrentTime();
                this.dsMaster.CurrentRowView.EndEdit();
                this.dsMaster.AcceptChanges();

                // Data saving has its own try: on failure an error is shown, but the function
                // already exists, so the dialog still closes with OK.
                try {
                    this.CurrentEditor.SaveData(number);
                }
                catch (Exception ex) {
                    LtMessageBox.MessageError("创建流水号标签功能成功！但写入数据有误：{0}，请到功能点中重新导入", ex.Message);
                }

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex) {
                LtMessageBox.MessageError(ex.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// e.Page is the page about to be shown, so each branch runs on entering that page, whether
        /// moving forward or backward.
        /// </summary>
        void wizardControl_SelectedPageChanging(object sender, WizardPageChangingEventArgs e) {
            if(e.Page == this.wizardSchemaSelectorPage) {
                // Moving to the data-source page requires the name rules to pass. The editor for
                // the chosen tab is created only after they do.
                e.Cancel = !this.dxValidationProvider1.Validate();
                if (!e.Cancel) {
                    this.LoadEditor();
                }
            }
            else if (e.Page == this.wizardLabelSchemaPage) {
                // A null editor means no schema-selector control sits on the selected tab, for
                // example when that tab has no matching case in LoadEditor.
                if (this.CurrentEditor == null) {
                    e.Cancel = true;
                    LtMessageBox.MessageError("结构编辑控件加载失败");
                    return;
                }

                try {
                    // An exception from the editor's own validation is treated like a failed
                    // validation: navigation is cancelled and the message is shown.
                    e.Cancel = !this.CurrentEditor.ValidateSchema();
                }
                catch (Exception ex) {
                    e.Cancel = true;
                    LtMessageBox.MessageError(ex.Message);
                }

                if (!e.Cancel) {
                    var schema = this.CurrentEditor.GetSchema();

                    // 插入默认的条码
                    this.dsEntity.CancelChanges();
                    var r = this.dsEntity.AddNew();
                    // The barcode row is the only fixed row that is searchable, required and
                    // editable on the editor page with Text type. Its default value is made
                    // read-only by the position handler.
                    r["FOrder"] = 1;
                    r["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r["FNumber"] = "FBarcode";
                    r["FName"] = Global.GetLangAtClient("FBarcode");
                    r["FDataType"] = (int)LabelFieldType.Text;
                    r["FCanSearch"] = true;
                    r["FMustInput"] = true;
                    r["FIsSystemColumn"] = true;
                    r["FIsStoreGrid"] = true;
                    r["FStoreGridOrder"] = 1;
                    r["FIsEditorPage"] = true;
                    r["FEditorOrder"] = 1;
                    r["FIsReadonly"] = false;
                    r.EndEdit();

                    var r1 = this.dsEntity.AddNew();
                    r1["FOrder"] = 2;
                    r1["FNumber"] = "FQty";
                    r1["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r1["FName"] = Global.GetLangAtClient("FQty");
                    r1["FDataType"] = (int)LabelFieldType.Numeric;
                    r1["FCanSearch"] = true;
                    r1["FMustInput"] = true;
                    r1["FIsSystemColumn"] = true;
                    r1["FIsStoreGrid"] = true;
                    r1["FStoreGridOrder"] = 2;
                    r1["FIsEditorPage"] = true;
                    r1["FEditorOrder"] = 2;
                    r1["FIsReadonly"] = false;
                    // Quantity is numeric, required, shown on the editor page, and defaults to 1.
                    r1["FDefaultValue"] = 1;
                    r1.EndEdit();

                    var r2 = this.dsEntity.AddNew();
                    r2["FOrder"] = 3;
                    // This row and the following fixed rows are system columns. They are read-only
                    // and kept off the editor page, and they appear only in the stored grid.
                    r2["FNumber"] = "__LabelFolderNumber__";
                    r2["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r2["FName"] = Global.GetLangAtClient("__LabelFolderNumber__");
                    r2["FDataType"] = (int)LabelFieldType.Text;
                    r2["FCanSearch"] = true;
                    r2["FMustInput"] = false;
                    r2["FIsSystemColumn"] = true;
                    r2["FIsStoreGrid"] = true;
                    r2["FStoreGridOrder"] = 3;
                    r2["FIsEditorPage"] = false;
                    r2["FIsReadonly"] = true;
                    r2.EndEdit();

                    var r3 = this.dsEntity.AddNew();
                    r3["FOrder"] = 4;
                    r3["FNumber"] = "__CreateDomainNumber__";
                    r3["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r3["FName"] = Global.GetLangAtClient("__CreateDomainNumber__");
                    r3["FDataType"] = (int)LabelFieldType.Text;
                    r3["FCanSearch"] = true;
                    r3["FMustInput"] = false;
                    r3["FIsSystemColumn"] = true;
                    r3["FIsStoreGrid"] = true;
                    r3["FStoreGridOrder"] = 4;
                    r3["FIsEditorPage"] = false;
                    r3["FIsReadonly"] = true;
                    r3.EndEdit();

                    var r4 = this.dsEntity.AddNew();
                    r4["FOrder"] = 5;
                    r4["FNumber"] = "__CreateDomainName__";
                    r4["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r4["FName"] = Global.GetLangAtClient("__CreateDomainName__");
                    r4["FDataType"] = (int)LabelFieldType.Text;
                    r4["FCanSearch"] = true;
                    r4["FMustInput"] = false;
                    r4["FIsSystemColumn"] = true;
                    r4["FIsStoreGrid"] = true;
                    r4["FStoreGridOrder"] = 5;
                    r4["FIsEditorPage"] = false;
                    r4["FIsReadonly"] = true;
                    r4.EndEdit();

                    var r5 = this.dsEntity.AddNew();
                    r5["FOrder"] = 6;
                    r5["FNumber"] = "__CreateTime__";
                    r5["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r5["FName"] = Global.GetLangAtClient("__CreateTime__");
                    r5["FDataType"] = (int)LabelFieldType.DateTime;
                    r5["FCanSearch"] = false;
                    r5["FMustInput"] = false;
                    r5["FIsSystemColumn"] = true;
                    // The creation-time row shows values as "yyyy-MM-dd HH:mm:ss" and defaults to
                    // the "{GETDATE}" token. Its grid order is 7, not 6.
                    r5["FDisplayFormat"] = "yyyy-MM-dd HH:mm:ss";
                    r5["FIsSystemColumn"] = true;
                    r5["FIsStoreGrid"] = true;
                    r5["FStoreGridOrder"] = 7;
                    r5["FIsEditorPage"] = false;
                    r5["FIsReadonly"] = true;
                    r5["FDefaultValue"] = "{GETDATE}";
                    r5.EndEdit();

                    var r6 = this.dsEntity.AddNew();
                    r6["FOrder"] = 7;
                    r6["FNumber"] = "__BlankOut__";
                    r6["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r6["FName"] = Global.GetLangAtClient("__BlankOut__");
                    r6["FDataType"] = (int)LabelFieldType.Bool;
                    r6["FCanSearch"] = false;
                    r6["FMustInput"] = false;
                    r6["FIsSystemColumn"] = true;
                    r6["FDisplayFormat"] = string.Empty;
                    r6["FIsSystemColumn"] = true;
                    r6["FIsStoreGrid"] = true;
                    r6["FStoreGridOrder"] = 8;
                    r6["FIsEditorPage"] = false;
                    r6["FIsReadonly"] = true;
                    // The void flag is a Bool column defaulting to "false". It is followed by the
                    // void time and void user rows, with grid orders 9 and 10.
                    r6["FDefaultValue"] = "false";
                    r6.EndEdit();

                    var r7 = this.dsEntity.AddNew();
                    r7["FOrder"] = 8;
                    r7["FNumber"] = "__BlankOutTime__";
                    r7["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r7["FName"] = Global.GetLangAtClient("__BlankOutTime__");
                    r7["FDataType"] = (int)LabelFieldType.DateTime;
                    r7["FCanSearch"] = false;
                    r7["FMustInput"] = false;
                    r7["FIsSystemColumn"] = true;
                    r7["FDisplayFormat"] = "yyyy-MM-dd HH:mm:ss";
                    r7["FIsSystemColumn"] = true;
                    r7["FIsStoreGrid"] = true;
                    r7["FStoreGridOrder"] = 9;
                    r7["FIsEditorPage"] = false;
                    r7["FIsReadonly"] = true;
                    r7["FDefaultValue"] = "";
                    r7.EndEdit();

                    var r8 = this.dsEntity.AddNew();
                    r8["FOrder"] = 9;
                    r8["FNumber"] = "__BlankOutUser__";
                    r8["FSchemaID"] = this.dsMaster.CurrentRowView["FRowID"];
                    r8["FName"] = Global.GetLangAtClient("__BlankOutUser__");
                    r8["FDataType"] = (int)LabelFieldType.Text;
                    r8["FCanSearch"] = false;
                    r8["FMustInput"] = false;
                    r8["FIsSystemColumn"] = true;
                    r8["FIsSystemColumn"] = true;
                    r8["FIsStoreGrid"] = true;
                    r8["FStoreGridOrder"] = 10;
                    r8["FIsEditorPage"] = false;
                    r8["FIsReadonly"] = true;
                    r8["FDefaultValue"] = "";
                    r8.EndEdit();

                    // Query-source rows get their own order counter starting at 1, which is
                    // independent of the column rows' FOrder.
                    int i = 1;
                    // 构造查询条件供应商
                    this.dsQuerySource.CancelChanges();
                    // Each field in the schema's "entityInfo" list becomes a non-system column
                    // row. A logic-key field is recorded in FRefColumnNumber and any other field
                    // in FSourceColumnNumber. Not-null fields become searchable. Not-null or
                    // logic-key fields become required.
                    foreach (var item in schema.GetValue<IList<IgnoreCaseHashtable>>("entityInfo")) {
                        var row = this.dsEntity.AddNew();
                        row["FOrder"] = Global.GetNextOrder(this.dsEntity.CurrentTable);
                        row["FNumber"] = item["FNumber"];
                        if (item.GetValue<bool>("FIsLogicKey")) {
                            row["FRefColumnNumber"] = item["FNumber"];
                        }
                        else {
                            row["FSourceColumnNumber"] = item["FNumber"];
                        }
                        row["FName"] = item["FName"];
                        row["FIsAttchColumn"] = false;
                        row["FDataType"] = item["FFieldType"];
                        row["FIsSystemColumn"] = false;
                        row["FCanSearch"] = item.GetValue<bool>("FIsNotNull");
                        row["FMustInput"] = item.GetValue<bool>("FIsNotNull") || item.GetValue<bool>("FIsLogicKey");
                        this.dsEntity.EndEdit();

                        // Each schema field also gets a query-source row marked as a query filter,
                        // so every field is offered as a filter.
                        var qrow = this.dsQuerySource.AddNew();
                        qrow["FNumber"] = item["FNumber"];
                        qrow["FOrder"] = i++;
                        qrow["FIsQueryFilter"] = true;
                        qrow.EndEdit();
                    }

                    // Re-applies the type editor and the default-value read-only state for
                    // whichever row is now current after the rebuild.
                    this.dsEntity_PositionChanged(sender, e);
                }
            }
            else if (e.Page == this.completionWizardPage1) {
                // Validation runs again on reaching the role page. The role control is loaded even
                // when validation fails.
                e.Cancel = !this.CurrentEditor.ValidateSchema();
                this.LoadRoleTable();
            }
        }

        #region LoadRoleTable
        /// <summary>
        /// Builds the role-setting control only once, on the first visit. It maps each permission
        /// key to its localized caption and fills the completion page with the control.
        /// </summary>
        void LoadRoleTable() {
            if (this.completionWizardPage1.Controls.Count > 0)
                return;

            var permissions = new IgnoreCaseHashtable();
            foreach (var item in Constants.SerialLabel_Permiession) {
                permissions.Add(item.Key, Global.GetLangAtClient(item.Value.ToString()));
            }
            var control = new FunctionRoleSettingControl(permissions);
            this.completionWizardPage1.Controls.Add(control);
            control.Dock = System.Windows.Forms.DockStyle.Fill;
        }
        #endregion

        /// <summary>
        /// Creates the schema editor for the selected tab only if that tab has no control yet, so
        /// returning to the page keeps the earlier editor and its input. Index 0 gets the
        /// existing-source selector, index 1 the Excel importer with the app instance info, and any
        /// other index gets nothing.
        /// </summary>
        void LoadEditor() {
            if (this.tabMain.SelectedTabPage.Controls.Count > 0)
                return;

            SelvirioControl editor = null;
            switch (this.tabMain.SelectedTabPageIndex) {
                case 0:
                    editor = new BaseLabelSourceForExitesControl();
                    break;
                case 1:
                    editor = new BaseLabelForExcelControl() { AppInstanceInfo = this.AppInstanceInfo };
                    break;
            }

            if (editor == null)
                return;

            this.tabMain.SelectedTabPage.Controls.Add(editor);
            editor.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        void radCreateType_EditValueChanged(object sender, EventArgs e) {
            // The radio value (0 or 1) is used directly as the tab index. Tab headers are hidden,
            // so this is how the user picks a tab.
            this.tabMain.SelectedTabPageIndex = this.radCreateType.EditValue.ConvertTo<int>();
        }

        /// <summary>
        /// Only the first selected row moves. Nothing happens when there is no selection or when
        /// the row above yields no DataRowView.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e) {
            int[] rowIndex = this.gvLabelSchema.GetSelectedRows();
            if (rowIndex.Length == 0)
                return;
            var row1 = this.gvLabelSchema.GetRow(rowIndex[0]) as DataRowView;
            var row2 = this.gvLabelSchema.GetRow(rowIndex[0] - 1) as DataRowView;
            if (row1 == null || row2 == null)
                return;

            this.ChangedTwoRowOrder(row1, row2);
            this.gvLabelSchema.SelectRow(rowIndex[0] - 1);
        }

        /// <summary>
        /// Mirror of move-up: swaps FOrder with the row below and selects that row.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e) {
            int[] rowIndex = this.gvLabelSchema.GetSelectedRows();
            if (rowIndex.Length == 0)
                return;
            var row1 = this.gvLabelSchema.GetRow(rowIndex[0]) as DataRowView;
            var row2 = this.gvLabelSchema.GetRow(rowIndex[0] + 1) as DataRowView;
            if (row1 == null || row2 == null)
                return;

            this.ChangedTwoRowOrder(row1, row2);
            this.gvLabelSchema.SelectRow(rowIndex[0] + 1);
        }

        /// <summary>
        /// Swaps the FOrder values of two rows and ends both edits, e.g. orders 3 and 4 become 4
        /// and 3. The rows' display positions follow from FOrder.
        /// </summary>
        void ChangedTwoRowOrder(DataRowView row1, DataRowView row2) {
            var v = row1["FOrder"];
            row1["FOrder"] = row2["FOrder"];
            row2["FOrder"] = v;
            row1.EndEdit();
            row2.EndEdit();
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The wizard pages are ordered welcome, data source, label columns,
        /// completion. dsMaster reads T_SerialNumberLabelSchema; its children dsEntity
        /// (T_SerialNumberLabelColumn) and dsQuerySource (T_SerialLabelQuerySource) relate through
        /// FSchemaID to the master FRowID and are sorted by FOrder. The grid is bound to dsEntity
        /// and has a new-item row at the bottom.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSerialLabelWizardForm));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsEntity = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFSchemaID = new Selvirio.Data.SmartColumn();
            this.smartColumn2 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsAttchColumn = new Selvirio.Data.SmartColumn();
            this.dsColumnFDataType = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsSystemColumn = new Selvirio.Data.SmartColumn();
            this.dsColumnFDefaultValue = new Selvirio.Data.SmartColumn();
            this.dsColumnFCanSearch = new Selvirio.Data.SmartColumn();
            this.dsColumnFMustInput = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsSpliteTotal = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsSpliteValue = new Selvirio.Data.SmartColumn();
            this.dsColumnFLookupConfig = new Selvirio.Data.SmartColumn();
            this.smartColumn7 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsStoreGrid = new Selvirio.Data.SmartColumn();
            this.dsColumnFStoreGridOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEditorPage = new Selvirio.Data.SmartColumn();
            this.dsColumnFEditorOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsReadonly = new Selvirio.Data.SmartColumn();
            this.dsColumnFRefColumnNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFSourceColumnNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsRaiseRectify = new Selvirio.Data.SmartColumn();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsQuerySource = new Selvirio.Data.SmartSource();
            this.smartColumn3 = new Selvirio.Data.SmartColumn();
            this.smartColumn4 = new Selvirio.Data.SmartColumn();
            this.smartColumn5 = new Selvirio.Data.SmartColumn();
            this.smartColumn6 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsQueryFilter = new Selvirio.Data.SmartColumn();
            this.dsColumnFDisplayFormat = new Selvirio.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFBasicDataSchemaID = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreator = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreateTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifier = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEnabled = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsPublished = new Selvirio.Data.SmartColumn();
            this.dsColumnFMemo = new Selvirio.Data.SmartColumn();
            this.dsColumnFPublishTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFBaseDataNumber = new Selvirio.Data.SmartColumn();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtFName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.radCreateType = new DevExpress.XtraEditors.RadioGroup();
            this.wizardSchemaSelectorPage = new DevExpress.XtraWizard.WizardPage();
            this.tabMain = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.wizardLabelSchemaPage = new DevExpress.XtraWizard.WizardPage();
            this.gcLabelSchema = new DevExpress.XtraGrid.GridControl();
            this.gvLabelSchema = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFCanSearch = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFMustInput = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.welcomeWizardPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQuerySource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCreateType.Properties)).BeginInit();
            this.wizardSchemaSelectorPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            this.wizardLabelSchemaPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcLabelSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLabelSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.CancelText = "取消(&C)";
            this.wizardControl.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl.Controls.Add(this.wizardSchemaSelectorPage);
            this.wizardControl.Controls.Add(this.completionWizardPage1);
            this.wizardControl.Controls.Add(this.wizardLabelSchemaPage);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.HelpVisible = true;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.NextText = "下一步(&N) >";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wizardSchemaSelectorPage,
            this.wizardLabelSchemaPage,
            this.completionWizardPage1});
            this.wizardControl.PreviousText = "< 上一步(&B)";
            this.wizardControl.Size = new System.Drawing.Size(784, 562);
            this.wizardControl.Text = "流水号标签功能创建向导";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.Controls.Add(this.labelControl4);
            this.welcomeWizardPage1.Controls.Add(this.textEdit3);
            this.welcomeWizardPage1.Controls.Add(this.labelControl2);
            this.welcomeWizardPage1.Controls.Add(this.txtFName);
            this.welcomeWizardPage1.Controls.Add(this.labelControl3);
            this.welcomeWizardPage1.Controls.Add(this.radCreateType);
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new System.Drawing.Size(724, 400);
            this.welcomeWizardPage1.Text = "请选择创建流水号标签方式";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(44, 87);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(84, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "选择数据源方式";
            // 
            // textEdit3
            // 
            this.textEdit3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsMaster, "FMemo", true));
            this.textEdit3.Location = new System.Drawing.Point(134, 48);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Size = new System.Drawing.Size(537, 22);
            this.textEdit3.TabIndex = 5;
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsEntity);
            this.dsMaster.Childs.Add(this.dsQuerySource);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFNumber,
            this.dsColumnFBasicDataSchemaID,
            this.dsColumnFCreator,
            this.dsColumnFCreateTime,
            this.dsColumnFLastModifier,
            this.dsColumnFLastModifyTime,
            this.dsColumnFIsEnabled,
            this.dsColumnFIsPublished,
            this.dsColumnFMemo,
            this.dsColumnFPublishTime,
            this.dsColumnFBaseDataNumber});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript(resources.GetString("dsMaster.SourceScript"), null, null);
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_SerialNumberLabelSchema";
            // 
            // dsEntity
            // 
            this.dsEntity.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSchemaID,
            this.smartColumn2,
            this.dsColumnFIsAttchColumn,
            this.dsColumnFDataType,
            this.dsColumnFIsSystemColumn,
            this.dsColumnFDefaultValue,
            this.dsColumnFCanSearch,
            this.dsColumnFMustInput,
            this.dsColumnFOrder,
            this.dsColumnFIsSpliteTotal,
            this.dsColumnFIsSpliteValue,
            this.dsColumnFLookupConfig,
            this.smartColumn7,
            this.dsColumnFIsStoreGrid,
            this.dsColumnFStoreGridOrder,
            this.dsColumnFIsEditorPage,
            this.dsColumnFEditorOrder,
            this.dsColumnFIsReadonly,
            this.dsColumnFRefColumnNumber,
            this.dsColumnFSourceColumnNumber,
            this.dsColumnFIsRaiseRectify});
            this.dsEntity.Key = "smartSource1";
            this.dsEntity.OwnerControl = this;
            this.dsEntity.ParentSource = this.dsMaster;
            this.dsEntity.PrimaryColumns.Add(this.smartColumn1);
            this.dsEntity.Relation.CurrentColumns.Add(this.dsColumnFSchemaID);
            this.dsEntity.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsEntity.SourceScript = new Selvirio.Data.SqlScript(resources.GetString("dsEntity.SourceScript"), null, "FOrder");
            this.dsEntity.TableCaption = null;
            this.dsEntity.TableName = "T_SerialNumberLabelColumn";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSchemaID
            // 
            this.dsColumnFSchemaID.FieldAlias = null;
            this.dsColumnFSchemaID.FieldName = "FSchemaID";
            this.dsColumnFSchemaID.FullName = "FSchemaID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.AllowEmpty = false;
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "存储列名";
            this.smartColumn2.FieldName = "FNumber";
            this.smartColumn2.FullName = "FNumber";
            // 
            // dsColumnFIsAttchColumn
            // 
            this.dsColumnFIsAttchColumn.FieldAlias = null;
            this.dsColumnFIsAttchColumn.FieldName = "FIsAttchColumn";
            this.dsColumnFIsAttchColumn.FullName = "FIsAttchColumn";
            // 
            // dsColumnFDataType
            // 
            this.dsColumnFDataType.AllowEmpty = false;
            this.dsColumnFDataType.FieldAlias = null;
            this.dsColumnFDataType.FieldCaption = "类型";
            this.dsColumnFDataType.FieldName = "FDataType";
            this.dsColumnFDataType.FullName = "FDataType";
            // 
            // dsColumnFIsSystemColumn
            // 
            this.dsColumnFIsSystemColumn.FieldAlias = null;
            this.dsColumnFIsSystemColumn.FieldName = "FIsSystemColumn";
            this.dsColumnFIsSystemColumn.FullName = "FIsSystemColumn";
            // 
            // dsColumnFDefaultValue
            // 
            this.dsColumnFDefaultValue.FieldAlias = null;
            this.dsColumnFDefaultValue.FieldCaption = "默认值";
            this.dsColumnFDefaultValue.FieldName = "FDefaultValue";
            this.dsColumnFDefaultValue.FullName = "FDefaultValue";
            // 
            // dsColumnFCanSearch
            // 
            this.dsColumnFCanSearch.FieldAlias = null;
            this.dsColumnFCanSearch.FieldCaption = "搜索";
            this.dsColumnFCanSearch.FieldName = "FCanSearch";
            this.dsColumnFCanSearch.FullName = "FCanSearch";
            // 
            // dsColumnFMustInput
            // 
            this.dsColumnFMustInput.FieldAlias = null;
            this.dsColumnFMustInput.FieldCaption = "必填";
            this.dsColumnFMustInput.FieldName = "FMustInput";
            this.dsColumnFMustInput.FullName = "FMustInput";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldCaption = "序号";
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFIsSpliteTotal
            // 
            this.dsColumnFIsSpliteTotal.FieldAlias = null;
            this.dsColumnFIsSpliteTotal.FieldName = "FIsSpliteTotal";
            this.dsColumnFIsSpliteTotal.FullName = "FIsSpliteTotal";
            // 
            // dsColumnFIsSpliteValue
            // 
            this.dsColumnFIsSpliteValue.FieldAlias = null;
            this.dsColumnFIsSpliteValue.FieldName = "FIsSpliteValue";
            this.dsColumnFIsSpliteValue.FullName = "FIsSpliteValue";
            // 
            // dsColumnFLookupConfig
            // 
            this.dsColumnFLookupConfig.FieldAlias = null;
            this.dsColumnFLookupConfig.FieldName = "FLookupConfig";
            this.dsColumnFLookupConfig.FullName = "FLookupConfig";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FDisplayFormat";
            this.smartColumn7.FullName = "FDisplayFormat";
            // 
            // dsColumnFIsStoreGrid
            // 
            this.dsColumnFIsStoreGrid.FieldAlias = null;
            this.dsColumnFIsStoreGrid.FieldCaption = "网格显示";
            this.dsColumnFIsStoreGrid.FieldName = "FIsStoreGrid";
            this.dsColumnFIsStoreGrid.FullName = "FIsStoreGrid";
            // 
            // dsColumnFStoreGridOrder
            // 
            this.dsColumnFStoreGridOrder.FieldAlias = null;
            this.dsColumnFStoreGridOrder.FieldName = "FStoreGridOrder";
            this.dsColumnFStoreGridOrder.FullName = "FStoreGridOrder";
            // 
            // dsColumnFIsEditorPage
            // 
            this.dsColumnFIsEditorPage.FieldAlias = null;
            this.dsColumnFIsEditorPage.FieldCaption = "编辑页显示";
            this.dsColumnFIsEditorPage.FieldName = "FIsEditorPage";
            this.dsColumnFIsEditorPage.FullName = "FIsEditorPage";
            // 
            // dsColumnFEditorOrder
            // 
            this.dsColumnFEditorOrder.FieldAlias = null;
            this.dsColumnFEditorOrder.FieldName = "FEditorOrder";
            this.dsColumnFEditorOrder.FullName = "FEditorOrder";
            // 
            // dsColumnFIsReadonly
            // 
            this.dsColumnFIsReadonly.FieldAlias = null;
            this.dsColumnFIsReadonly.FieldCaption = "只读";
            this.dsColumnFIsReadonly.FieldName = "FIsReadonly";
            this.dsColumnFIsReadonly.FullName = "FIsReadonly";
            // 
            // dsColumnFRefColumnNumber
            // 
            this.dsColumnFRefColumnNumber.FieldAlias = null;
            this.dsColumnFRefColumnNumber.FieldName = "FRefColumnNumber";
            this.dsColumnFRefColumnNumber.FullName = "FRefColumnNumber";
            // 
            // dsColumnFSourceColumnNumber
            // 
            this.dsColumnFSourceColumnNumber.FieldAlias = null;
            this.dsColumnFSourceColumnNumber.FieldName = "FSourceColumnNumber";
            this.dsColumnFSourceColumnNumber.FullName = "FSourceColumnNumber";
            // 
            // dsColumnFIsRaiseRectify
            // 
            this.dsColumnFIsRaiseRectify.FieldAlias = null;
            this.dsColumnFIsRaiseRectify.FieldCaption = "触发纠正";
            this.dsColumnFIsRaiseRectify.FieldName = "FIsRaiseRectify";
            this.dsColumnFIsRaiseRectify.FullName = "FIsRaiseRectify";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "t0.FRowID";
            // 
            // dsQuerySource
            // 
            this.dsQuerySource.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6,
            this.dsColumnFIsQueryFilter,
            this.dsColumnFDisplayFormat});
            this.dsQuerySource.Key = "smartSource1";
            this.dsQuerySource.OwnerControl = this;
            this.dsQuerySource.ParentSource = this.dsMaster;
            this.dsQuerySource.PrimaryColumns.Add(this.smartColumn3);
            this.dsQuerySource.Relation.CurrentColumns.Add(this.smartColumn4);
            this.dsQuerySource.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsQuerySource.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID\r\n,FSchemaID\r\n,FNumber\r\n,FOrder\r\n,FIsQueryFilter\r\n,FDisplayFormat\r\nFROM T_SerialLabelQuerySource", null, "FOrder");
            this.dsQuerySource.TableCaption = null;
            this.dsQuerySource.TableName = "T_SerialLabelQuerySource";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FRowID";
            this.smartColumn3.FullName = "FRowID";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FSchemaID";
            this.smartColumn4.FullName = "FSchemaID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FNumber";
            this.smartColumn5.FullName = "FNumber";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FOrder";
            this.smartColumn6.FullName = "FOrder";
            // 
            // dsColumnFIsQueryFilter
            // 
            this.dsColumnFIsQueryFilter.FieldAlias = null;
            this.dsColumnFIsQueryFilter.FieldName = "FIsQueryFilter";
            this.dsColumnFIsQueryFilter.FullName = "FIsQueryFilter";
            // 
            // dsColumnFDisplayFormat
            // 
            this.dsColumnFDisplayFormat.FieldAlias = null;
            this.dsColumnFDisplayFormat.FieldName = "FDisplayFormat";
            this.dsColumnFDisplayFormat.FullName = "FDisplayFormat";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "t0.FNumber";
            // 
            // dsColumnFBasicDataSchemaID
            // 
            this.dsColumnFBasicDataSchemaID.FieldAlias = null;
            this.dsColumnFBasicDataSchemaID.FieldName = "FBasicDataSchemaID";
            this.dsColumnFBasicDataSchemaID.FullName = "FBasicDataSchemaID";
            // 
            // dsColumnFCreator
            // 
            this.dsColumnFCreator.FieldAlias = null;
            this.dsColumnFCreator.FieldName = "FCreator";
            this.dsColumnFCreator.FullName = "t0.FCreator";
            // 
            // dsColumnFCreateTime
            // 
            this.dsColumnFCreateTime.FieldAlias = null;
            this.dsColumnFCreateTime.FieldName = "FCreateTime";
            this.dsColumnFCreateTime.FullName = "t0.FCreateTime";
            // 
            // dsColumnFLastModifier
            // 
            this.dsColumnFLastModifier.FieldAlias = null;
            this.dsColumnFLastModifier.FieldName = "FLastModifier";
            this.dsColumnFLastModifier.FullName = "t0.FLastModifier";
            // 
            // dsColumnFLastModifyTime
            // 
            this.dsColumnFLastModifyTime.FieldAlias = null;
            this.dsColumnFLastModifyTime.FieldName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.FullName = "t0.FLastModifyTime";
            // 
            // dsColumnFIsEnabled
            // 
            this.dsColumnFIsEnabled.FieldAlias = null;
            this.dsColumnFIsEnabled.FieldName = "FIsEnabled";
            this.dsColumnFIsEnabled.FullName = "t0.FIsEnabled";
            // 
            // dsColumnFIsPublished
            // 
            this.dsColumnFIsPublished.FieldAlias = null;
            this.dsColumnFIsPublished.FieldName = "FIsPublished";
            this.dsColumnFIsPublished.FullName = "t0.FIsPublished";
            // 
            // dsColumnFMemo
            // 
            this.dsColumnFMemo.FieldAlias = null;
            this.dsColumnFMemo.FieldName = "FMemo";
            this.dsColumnFMemo.FullName = "t0.FMemo";
            // 
            // dsColumnFPublishTime
            // 
            this.dsColumnFPublishTime.FieldAlias = null;
            this.dsColumnFPublishTime.FieldName = "FPublishTime";
            this.dsColumnFPublishTime.FullName = "t0.FPublishTime";
            // 
            // dsColumnFBaseDataNumber
            // 
            this.dsColumnFBaseDataNumber.FieldAlias = "FBaseDataNumber";
            this.dsColumnFBaseDataNumber.FieldName = "FBaseDataNumber";
            this.dsColumnFBaseDataNumber.FullName = "t1.FNumber";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(80, 51);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "功能备注";
            // 
            // txtFName
            // 
            this.txtFName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFName.Location = new System.Drawing.Point(134, 20);
            this.txtFName.Name = "txtFName";
            this.txtFName.Properties.MaxLength = 50;
            this.txtFName.Size = new System.Drawing.Size(537, 22);
            this.txtFName.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(20, 23);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(108, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "流水号标签功能名称";
            // 
            // radCreateType
            // 
            this.radCreateType.EditValue = 0;
            this.radCreateType.Location = new System.Drawing.Point(134, 76);
            this.radCreateType.Name = "radCreateType";
            this.radCreateType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radCreateType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "选择现有数据源"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "通过Micrsoft Excel导入新的数据源")});
            this.radCreateType.Size = new System.Drawing.Size(537, 73);
            this.radCreateType.TabIndex = 0;
            // 
            // wizardSchemaSelectorPage
            // 
            this.wizardSchemaSelectorPage.Controls.Add(this.tabMain);
            this.wizardSchemaSelectorPage.Name = "wizardSchemaSelectorPage";
            this.wizardSchemaSelectorPage.Size = new System.Drawing.Size(724, 400);
            this.wizardSchemaSelectorPage.Text = "选择流水号标签数据源";
            // 
            // tabMain
            // 
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedTabPage = this.xtraTabPage1;
            this.tabMain.Size = new System.Drawing.Size(724, 400);
            this.tabMain.TabIndex = 0;
            this.tabMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(718, 371);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(718, 371);
            this.xtraTabPage2.Text = "xtraTabPage2";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(718, 371);
            this.xtraTabPage3.Text = "xtraTabPage3";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.Size = new System.Drawing.Size(724, 400);
            this.completionWizardPage1.Text = "功能授权";
            // 
            // wizardLabelSchemaPage
            // 
            this.wizardLabelSchemaPage.Controls.Add(this.gcLabelSchema);
            this.wizardLabelSchemaPage.Name = "wizardLabelSchemaPage";
            this.wizardLabelSchemaPage.Size = new System.Drawing.Size(724, 400);
            this.wizardLabelSchemaPage.Text = "流水号标签配置";
            // 
            // gcLabelSchema
            // 
            this.gcLabelSchema.DataSource = this.dsEntity;
            this.gcLabelSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcLabelSchema.Location = new System.Drawing.Point(0, 0);
            this.gcLabelSchema.MainView = this.gvLabelSchema;
            this.gcLabelSchema.Name = "gcLabelSchema";
            this.gcLabelSchema.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiDataType,
            this.rpiCheck});
            this.gcLabelSchema.Size = new System.Drawing.Size(724, 400);
            this.gcLabelSchema.TabIndex = 0;
            this.gcLabelSchema.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLabelSchema});
            // 
            // gvLabelSchema
            // 
            this.gvLabelSchema.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFNumber,
            this.colFName,
            this.colFDataType,
            this.colFDefaultValue,
            this.colFCanSearch,
            this.colFMustInput,
            this.colFOrder,
            this.gridColumn1,
            this.gridColumn3,
            this.gridColumn2});
            this.gvLabelSchema.GridControl = this.gcLabelSchema;
            this.gvLabelSchema.Name = "gvLabelSchema";
            this.gvLabelSchema.OptionsView.ColumnAutoWidth = false;
            this.gvLabelSchema.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvLabelSchema.OptionsView.ShowGroupPanel = false;
            // 
            // colFNumber
            // 
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.OptionsColumn.AllowEdit = false;
            this.colFNumber.OptionsColumn.AllowFocus = false;
            this.colFNumber.OptionsColumn.ReadOnly = true;
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 8;
            this.colFNumber.Width = 99;
            // 
            // colFName
            // 
            this.colFName.Caption = "显示名称";
            this.colFName.FieldName = "FName";
            this.colFName.Name = "colFName";
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 5;
            this.colFName.Width = 111;
            // 
            // colFDataType
            // 
            this.colFDataType.ColumnEdit = this.rpiDataType;
            this.colFDataType.FieldName = "FDataType";
            this.colFDataType.Name = "colFDataType";
            this.colFDataType.Visible = true;
            this.colFDataType.VisibleIndex = 6;
            this.colFDataType.Width = 108;
            // 
            // rpiDataType
            // 
            this.rpiDataType.AutoHeight = false;
            this.rpiDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiDataType.Name = "rpiDataType";
            // 
            // colFDefaultValue
            // 
            this.colFDefaultValue.FieldName = "FDefaultValue";
            this.colFDefaultValue.Name = "colFDefaultValue";
            this.colFDefaultValue.Visible = true;
            this.colFDefaultValue.VisibleIndex = 7;
            this.colFDefaultValue.Width = 107;
            // 
            // colFCanSearch
            // 
            this.colFCanSearch.FieldName = "FCanSearch";
            this.colFCanSearch.Name = "colFCanSearch";
            this.colFCanSearch.Width = 48;
            // 
            // colFMustInput
            // 
            this.colFMustInput.ColumnEdit = this.rpiCheck;
            this.colFMustInput.FieldName = "FMustInput";
            this.colFMustInput.Name = "colFMustInput";
            this.colFMustInput.Visible = true;
            this.colFMustInput.VisibleIndex = 1;
            this.colFMustInput.Width = 52;
            // 
            // rpiCheck
            // 
            this.rpiCheck.AutoHeight = false;
            this.rpiCheck.Caption = "Check";
            this.rpiCheck.Name = "rpiCheck";
            this.rpiCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            // 
            // colFOrder
            // 
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.OptionsColumn.AllowEdit = false;
            this.colFOrder.OptionsColumn.AllowFocus = false;
            this.colFOrder.OptionsColumn.ReadOnly = true;
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 0;
            this.colFOrder.Width = 48;
            // 
            // gridColumn1
            // 
            this.gridColumn1.ColumnEdit = this.rpiCheck;
            this.gridColumn1.FieldName = "FIsReadonly";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 44;
            // 
            // gridColumn3
            // 
            this.gridColumn3.ColumnEdit = this.rpiCheck;
            this.gridColumn3.FieldName = "FIsStoreGrid";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 4;
            // 
            // gridColumn2
            // 
            this.gridColumn2.ColumnEdit = this.rpiCheck;
            this.gridColumn2.FieldName = "FIsEditorPage";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 3;
            // 
            // CreateSerialLabelWizardForm
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.wizardControl);
            this.Name = "CreateSerialLabelWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "流水号标签创建向导";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.welcomeWizardPage1.ResumeLayout(false);
            this.welcomeWizardPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsQuerySource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCreateType.Properties)).EndInit();
            this.wizardSchemaSelectorPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.wizardLabelSchemaPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcLabelSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLabelSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.WizardPage wizardSchemaSelectorPage;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraEditors.RadioGroup radCreateType;
        private DevExpress.XtraTab.XtraTabControl tabMain;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraWizard.WizardPage wizardLabelSchemaPage;
        private DevExpress.XtraGrid.GridControl gcLabelSchema;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLabelSchema;
        /// <summary>
        /// Master source holding the one schema row; parent of dsEntity and dsQuerySource.
        /// </summary>
        private Selvirio.Data.SmartSource dsMaster;
        private Selvirio.Data.SmartColumn dsColumnFRowID;
        private Selvirio.Data.SmartColumn dsColumnFFunctionalID;
        private Selvirio.Data.SmartColumn dsColumnFNumber;
        private Selvirio.Data.SmartColumn dsColumnFBasicDataSchemaID;
        private Selvirio.Data.SmartColumn dsColumnFCreator;
        private Selvirio.Data.SmartColumn dsColumnFCreateTime;
        private Selvirio.Data.SmartColumn dsColumnFLastModifier;
        private Selvirio.Data.SmartColumn dsColumnFLastModifyTime;
        private Selvirio.Data.SmartColumn dsColumnFIsEnabled;
        private Selvirio.Data.SmartColumn dsColumnFIsPublished;
        private Selvirio.Data.SmartColumn dsColumnFMemo;
        private Selvirio.Data.SmartColumn dsColumnFPublishTime;
        private Selvirio.Data.SmartColumn dsColumnFBaseDataNumber;
        /// <summary>
        /// Column definitions of the label; rows come from the fixed system set, the selected
        /// schema, or the grid's new-item row.
        /// </summary>
        private Selvirio.Data.SmartSource dsEntity;
        /// <summary>
        /// FRowID column; primary key of the label column table.
        /// </summary>
        private Selvirio.Data.SmartColumn smartColumn1;
        private Selvirio.Data.SmartColumn dsColumnFSchemaID;
        /// <summary>
        /// FNumber column of the label column table; may not be empty.
        /// </summary>
        private Selvirio.Data.SmartColumn smartColumn2;
        private Selvirio.Data.SmartColumn dsColumnFIsAttchColumn;
        private Selvirio.Data.SmartColumn dsColumnFDataType;
        private Selvirio.Data.SmartColumn dsColumnFIsSystemColumn;
        private Selvirio.Data.SmartColumn dsColumnFDefaultValue;
        private Selvirio.Data.SmartColumn dsColumnFCanSearch;
        private Selvirio.Data.SmartColumn dsColumnFMustInput;
        private Selvirio.Data.SmartColumn dsColumnFOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsSpliteTotal;
        private Selvirio.Data.SmartColumn dsColumnFIsSpliteValue;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFName;
        private DevExpress.XtraGrid.Columns.GridColumn colFDataType;
        private DevExpress.XtraGrid.Columns.GridColumn colFDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn colFCanSearch;
        private DevExpress.XtraGrid.Columns.GridColumn colFMustInput;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiDataType;
        /// <summary>
        /// Query filter entries, one per schema field, rebuilt each time the column page is
        /// entered.
        /// </summary>
        private Selvirio.Data.SmartSource dsQuerySource;
        private Selvirio.Data.SmartColumn smartColumn3;
        private Selvirio.Data.SmartColumn smartColumn4;
        private Selvirio.Data.SmartColumn smartColumn5;
        private Selvirio.Data.SmartColumn smartColumn6;
        private Selvirio.Data.SmartColumn dsColumnFIsQueryFilter;
        private Selvirio.Data.SmartColumn dsColumnFDisplayFormat;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraEditors.TextEdit txtFName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private Selvirio.Data.SmartColumn dsColumnFLookupConfig;
        /// <summary>
        /// FDisplayFormat column of the label column table, set for the date-time system rows.
        /// </summary>
        private Selvirio.Data.SmartColumn smartColumn7;
        private Selvirio.Data.SmartColumn dsColumnFIsStoreGrid;
        private Selvirio.Data.SmartColumn dsColumnFStoreGridOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsEditorPage;
        private Selvirio.Data.SmartColumn dsColumnFEditorOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsReadonly;
        private Selvirio.Data.SmartColumn dsColumnFRefColumnNumber;
        private Selvirio.Data.SmartColumn dsColumnFSourceColumnNumber;
        private Selvirio.Data.SmartColumn dsColumnFIsRaiseRectify;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        /// <summary>
        /// Check editor shared by the boolean grid columns; its CheckedChanged handler posts each
        /// toggle at once.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
    }
}
