/*
 * Maintains serial-number label schemes. The master source dsMaster holds one row per scheme, and
 * three child sources follow the current master row; a tree shows each scheme with three child
 * pages that open frame editors, and toolbar actions create, delete, publish, save, undo and open
 * help. Data sources are wired and loaded first; the load handler fills icons and localized names,
 * and the tree is then built from dsMaster's view. Selecting a node moves dsMaster to that node's
 * row, and every frame gets all four sources through its properties. Saving stamps the modifier
 * and time, validates column rows and commits through dsMaster, whose commit handler numbers new
 * columns; publishing uploads an XML config and stamps FPublishTime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using LabelCloud.Business.AppPlugs;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using Selvirio.UI.Properties;
using DevExpress.XtraTreeList;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    /// <summary>
    /// 序列号标签设置控件类
    /// </summary>
    public class SerialLabelSettingControl : MdiContainerControl
    {
        /// <summary>
        /// Keys for both the tree nodes and the frame editors: RegisterFrameEditor maps each value
        /// to a frame type, and LoadTreeData tags nodes with the same values.
        /// </summary>
        internal enum EditorType
        {
            SerialLabelInfo = 0,
            LabelSource = 1,
            LabelSchema = 2,
            EditorPage = 3,
        }
        #region 业务逻辑区域

        #region 属性

        /// <summary>
        /// 当前用户登陆护照
        /// </summary>
        protected Passport CurrPassport
        {
            // Uses an "as" cast, so this is null when the global entry is missing or is not a
            // Passport; callers dereference it without a check.
            get { return Global.Instance["Passport"] as Passport; }
        }

        #endregion 属性

        public SerialLabelSettingControl()
        {
            InitializeComponent();
        }

        #region 动作处理

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            #region 初始化动作

            // The list is cleared, so only the actions appended below exist; the leading number
            // passed to AppendActionInfo matches the group named in the comment above each call.
            actionGroups.Clear();

            //功能
            AppendActionInfo(1, "CreateFunctional", Global.GetLangAtClient("Global_SerialLabelSetting_Create"), Resources.Img_B_001);
            AppendActionInfo(1, "DeleteFunctional", Global.GetLangAtClient("Global_SerialLabelSetting_Delete"), Resources.Img_B_003);

            //操作
            AppendActionInfo(2, "UpdateSchema", Global.GetLangAtClient("Global_SerialLabelSetting_UpdateSchema"), Resources.Img_B_025);

            //文档
            AppendActionInfo(6, "Save", Global.GetLangAtClient("Global_DocumentBase_Save"), Resources.Img_B_026, Keys.Control | Keys.S);
            // These action keys must match the strings used in OnInitializationEvents and
            // OnCanUseAction, or the buttons have no handler or no enable rule.
            AppendActionInfo(6, "Undo", Global.GetLangAtClient("Global_DocumentBase_Undo"), Resources.Img_B_027, Keys.Control | Keys.Shift | Keys.Z);

            //帮助
            AppendActionInfo(99, "Help", Global.GetLangAtClient("Global_Common_Help"), Resources.Img_B_039);

            #endregion 初始化动作
        }

        protected override void OnInitializationEvents()
        {
            // The base registration runs first, and the handlers for this control's own action
            // keys are added after it.
            base.OnInitializationEvents();

            RegisterActionHandler("CreateFunctional", OnCreateFunctionalAction);
            RegisterActionHandler("DeleteFunctional", OnDeleteFunctionalAction);
            RegisterActionHandler("UpdateSchema", OnUpdateSchemaAction);
            RegisterActionHandler("Save", OnSaveAction);
            RegisterActionHandler("Undo", OnUndoAction);
            RegisterActionHandler("Help", (sender, e) => LtMessageBox.OnlineHelp("PrintLabelApp_SerialLabel#PrintLabelApp_SLSetting"));
        }

        /// <summary>
        /// Publishes the current scheme: builds its config from FNumber, uploads it as
        /// "&lt;FNumber&gt;.xml" in UTF-8 for the user's domain and app instance, then stamps
        /// FPublishTime.
        /// </summary>
        private void OnUpdateSchemaAction(object sender, ActionEventArgs e)
        {
            try
            {
                // OnCanUseAction enables this action only when a current row exists, so no null
                // check is made here.
                string functionalKey = dsMaster.CurrentRowView.GetValue<string>("FNumber");
                SerialLabelConfigBuilder builder = new SerialLabelConfigBuilder(DbSelvirio);
                string configString = builder.BuildConfig(functionalKey);
                var instanceKey = AppInstanceInfo.GetValue<string>("FInstanceKey");
                var serverObj = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
                serverObj.SaveFileData(CurrPassport.Properties.GetString("DomainNumber"), instanceKey,
                    functionalKey + ".xml",
                    System.Text.Encoding.UTF8.GetBytes(configString));

                // With FPublishTime now set to the current time, FLastModifyTime is no longer
                // later than it, so ReBuildActions disables UpdateSchema until the next save.
                // AcceptChanges keeps the stamp from counting as a pending edit.
                dsMaster.CurrentRowView["FPublishTime"] = SelvirioControl.GlobalObject.GetCurrentTime();
                this.dsMaster.CurrentTable.AcceptChanges();
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_SerialLabelSetting_PublishOk"));
                ReBuildActions();
            }
            catch (SelvirioException ex)
            {
                // Business errors are shown to the user; any other exception is only logged and
                // produces no message.
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Every rule below is ANDed onto the base result, so the base can still disable any
        /// action.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            var result = base.OnCanUseAction(actionInfo);

            switch (actionInfo.Key)
            {
                case "CreateFunctional":
                    // Creation is blocked while a record is being edited.
                    result &= !EditMode && HasPermission("CreateFunctional");
                    break;
                case "DeleteFunctional":
                    // Delete also needs the master-admin flag on the passport and the base-info
                    // frame to be current, which is the frame registered for the top-level scheme
                    // nodes.
                    result &= !EditMode && HasPermission("DeleteFunctional") && 
                        dsMaster.CurrentRowView != null &&
                        //由业务管理员删除
                        this.CurrPassport.Properties.GetValue<bool>("IsMasterAdmin") &&
                        CurrentFrame is SerialLabelBaseInfoFrame;
                    break;
                case "UpdateSchema":
                    // Enabled only when the scheme changed after its last publish: a modify time
                    // of 10:05 against a publish time of 10:00 enables it, and equal times disable
                    // it.
                    result &= !EditMode && dsMaster.CurrentRowView != null &&
                    dsMaster.CurrentRowView.GetValue<DateTime>("FLastModifyTime") > dsMaster.CurrentRowView.GetValue<DateTime>("FPublishTime");
                    break;
                case "Save":
                case "Undo":
                    // Save and Undo exist only while edits are pending.
                    result &= EditMode;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Runs the creation wizard for the current functional; a new scheme appears only if the
        /// dialog returns OK.
        /// </summary>
        private void OnCreateFunctionalAction(object sender, ActionEventArgs e)
        {
            CreateSerialLabelWizardForm frm = new CreateSerialLabelWizardForm();
            frm.FunctionalInfo = this.FunctionalInfo;
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // Records are reloaded before the tree is rebuilt, because LoadTreeData reads
            // dsMaster's current view.
            this.dsMaster.ReloadRecords();
            LoadTreeData();
            ReBuildActions();
        }

        private void OnDeleteFunctionalAction(object sender, ActionEventArgs e)
        {
            if (dsMaster.CurrentRowView == null)
                return;

            // Both reference checks below search T_Functional by this scheme number before
            // anything is removed.
            string functionalNumber = dsMaster.CurrentRowView.GetValue<string>("FNumber");

            //检测共享功能是否已经引用此序列号标签方案
            object deleteResult = this.DbSelvirio.ExecuteScalar("SELECT FNumber FROM T_Functional WHERE FNumber like @num or FNumber like @num1",
                new IgnoreCaseHashtable { { "@num", functionalNumber + "_Share" },
                { "@num1", "%_" + functionalNumber + "_Share" } });
            // With LIKE, "_" matches any single character; for number "SL01", "SL01_Share" and
            // "ABC_SL01_Share" both match the two patterns. Any hit stops the delete.
            if (deleteResult != null && deleteResult != DBNull.Value)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_SerialLabelSetting_DeleteFuncErr1"));
                return;
            }
            //检测防伪码控件是否已经引用此序列号标签方案
            object antiFakeResult = this.DbSelvirio.ExecuteScalar("select FNumber From T_Functional where FNumber like @num or FNumber like @num1",
                new IgnoreCaseHashtable { { "@num", functionalNumber + "_AntiFake" },
                { "@num1", "%_" + functionalNumber + "_AntiFake" } });
            // Same check for functionals ending in "_AntiFake"; the message here is a literal, not
            // a localized string.
            if (antiFakeResult != null && antiFakeResult != DBNull.Value)
            {
                LtMessageBox.MessageInfo("该标签已用于创建防伪标签，请先删除防伪标签功能。");
                return;
            }

            // The user is asked to confirm only after both reference checks pass.
            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_SerialLabelSetting_DeleteFuncConfirm")))
                return;

            try
            {
                string instanceKey = AppInstanceInfo.GetString("FInstanceKey");
                // Removal goes through the channel-manager service registered as "ServerObj".
                var serverObj = SelvirioControl.GlobalObject.Container.Resolve<IChannelManager>("ServerObj");
                var domainNumber = CurrPassport.Properties.GetString("DomainNumber");
                // The server removal comes first; the local row and tree node are dropped only if
                // it does not throw.
                serverObj.RemoveFunctional(domainNumber, instanceKey, functionalNumber);
                dsMaster.CurrentRowView.Delete();
                dsMaster.AcceptChanges();
                // CurrentNode is the scheme node, because delete is enabled only while the
                // base-info frame is current.
                treeList.Nodes.Remove(CurrentNode);
                ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Commits the current scheme and its frame. On any exception the error is shown and
        /// EditMode stays on, so the user can correct the data and save again.
        /// </summary>
        private void OnSaveAction(object sender, ActionEventArgs e)
        {
            try
            {
                // The modifier and time are set before EndEdit, so they are part of the committed
                // change; the newer FLastModifyTime is also what re-enables UpdateSchema.
                dsMaster.CurrentRowView["FLastModifier"] = CurrPassport.Properties.GetString("UserName");
                dsMaster.CurrentRowView["FLastModifyTime"] = SelvirioControl.GlobalObject.GetCurrentTime();

                // Each column row then goes through the source's validation; the FName rule throws
                // on an empty caption and aborts the save.
                dsMaster.CurrentRowView.EndEdit();
                //验证并使数据能更改
                foreach (DataRowView item in this.dsSerialLabelSchema.CurrentView)
                {
                    dsSerialLabelSchema.ValidationNow(item.Row, true);
                }

                // dsMaster also carries the Commiting handler that assigns generated numbers to
                // new column rows.
                dsMaster.AcceptChanges(true);
                CurrentFrame.AcceptChanges();

                // An exact type match, so a subclass of the base-info frame would not refresh the
                // caption.
                if (CurrentFrame.GetType() == typeof(SerialLabelBaseInfoFrame))
                {
                    // The new name goes to both the tree caption and the language store, because
                    // names are reloaded from the store by FNumber.
                    CurrentNode["FCaption"] = CurrentRow["FName"];
                    LangService.WriteStringByLang(Global.CurrentLangCode, CurrentRow.GetValue<string>("FNumber"), CurrentRow.GetValue<string>("FName"));

                    this.UpdateCurrentFrame(CurrentNode);
                }

                // Leaving edit mode before ReBuildActions disables Save and Undo and re-enables
                // the other actions.
                EditMode = false;
                this.ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }

        /// <summary>
        /// Asks for confirmation, then discards the frame's changes before dsMaster's and leaves
        /// edit mode.
        /// </summary>
        private void OnUndoAction(object sender, ActionEventArgs e)
        {
            if (!LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_DocumentBase_UndoMessage")))
                return;

            CurrentFrame.CancelChanges();
            dsMaster.CancelChanges();
            EditMode = false;
            ReBuildActions();
        }

        #endregion 动作处理

        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();

            // Each tree node type opens the frame registered here; the same enum values tag the
            // nodes in LoadTreeData.
            RegisterFrameEditor(EditorType.SerialLabelInfo, typeof(SerialLabelBaseInfoFrame));
            RegisterFrameEditor(EditorType.LabelSchema, typeof(SerialLabelSchemaFrame));
            RegisterFrameEditor(EditorType.LabelSource, typeof(SerialLabelSourceFrame));
            RegisterFrameEditor(EditorType.EditorPage, typeof(SerialLabelEditorFrame));
        }

        protected override void OnInitializationDataSources()
        {
            #region 初始化数据源

            base.OnInitializationDataSources();

            // All four sources read through this database access; the child sources are linked to
            // dsMaster.
            dsMaster.DbAccess = this.DbSelvirio;
            dsMaster.SourceEvents.Commiting += new SourceCommitEventHandler(SourceEvents_Commiting);
            dsMaster.SourceEvents.RecordLoaded += new SourceEventHandler(dsMaster_RecordLoaded);
            dsMaster.PositionChanged += new EventHandler(dsMaster_PositionChanged);

            //序列号标签显示方式
            dsSerialLabelSchema.SourceEvents.CurrentTableNewRow += new DataTableNewRowEventHandler(dsSerialLabelSchema_CurrentTableNewRow);
            // Any column edit in the query or column sources refreshes action states such as Save
            // and Undo.
            dsBaseLabelQuery.SourceEvents.CurrentTableColumnChanged += (sender, e) => ReBuildActions();
            dsSerialLabelSchema.SourceEvents.CurrentTableColumnChanged += (sender, e) => ReBuildActions();
            // An empty string in a string-typed FName column throws, using the column caption in
            // the message.
            this.dsSerialLabelSchema.Validation.Add("FName", new List<ValidationHandler>() { 
                (column, value) =>
                {
                    string error = string.Format("{0}不能为空，请输入！", column.Caption);
                    if (column.DataType == typeof(string) && string.IsNullOrEmpty(value.ToString()))
                        throw new InvalidOperationException(error);
                }
            });

            // Records are loaded only after the handlers are attached, so the first load also runs
            // dsMaster_RecordLoaded.
            dsMaster.ReloadRecords();

            // LoadTreeData uses image indices 0, 1 and 2 for the three child nodes of each scheme.
            imageSmall.Images.Clear();
            imageSmall.Images.Add(Resources.Img_S_006);
            imageSmall.Images.Add(Resources.Img_S_007);
            imageSmall.Images.Add(Resources.Img_S_008);
            imageSmall.Images.Add(Resources.Img_S_009);

            #endregion 初始化数据源
        }

        /// <summary>
        /// 当当前记录位置发生变化。
        /// </summary>
        private void dsMaster_PositionChanged(object sender, EventArgs e)
        {
            // When the current scheme changes, the captions of the three child views are localized
            // again.
            SetFNameCaption(dsBaseLabelSchema.CurrentView);
            SetFNameCaption(dsBaseLabelQuery.CurrentView);
            SetFNameCaption(dsSerialLabelSchema.CurrentView);
        }

        /// <summary>
        /// Sets defaults for a new column row. FNumber receives a placeholder text that the commit
        /// handler later replaces with a generated number.
        /// </summary>
        private void dsSerialLabelSchema_CurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            DataRow row = e.Row;
            // The order comes from Global.GetNextOrder over the source's FOrder column.
            row["FOrder"] = Global.GetNextOrder(dsSerialLabelSchema, "FOrder");
            row["FNumber"] = Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault");
            row["FName"] = string.Empty;
            row["FDataType"] = 1;
            row["FDefaultValue"] = string.Empty;
            row["FCanSearch"] = false;
            row["FMustInput"] = false;
            row["FIsSpliteTotal"] = false;
            row["FIsSpliteValue"] = false;
            // A column added while the source frame is current is marked as an attached column.
            row["FIsAttchColumn"] = CurrentFrame is SerialLabelSourceFrame;
            row["FIsSystemColumn"] = false;
        }

        private void SourceEvents_Commiting(object sender, SourceCommitEventArgs e)
        {
            #region 标签组件列编号的处理

            // Only the column table is processed; other updated tables pass through untouched.
            foreach (var tables in e.Updates.Tables)
            {
                if (tables.TableName.Equals("T_SerialNumberLabelColumn"))
                    foreach (DataRowView dr in tables.Table.DefaultView)
                    {
                        // Deleted rows are skipped, since their current values can't be read.
                        if (dr.Row.RowState != DataRowState.Deleted)
                        {
                            string newColumnNumber = dr["FNumber"].ToString();
                            // A number still equal to the placeholder marks a row that was never
                            // numbered.
                            if (object.Equals(newColumnNumber, Global.GetLangAtClient("Global_SerialNumLabelSetting_FNameDefault")))
                            {
                                // Built from the scheme number, "E" and FOrder padded to four
                                // digits: scheme "SL01" with order 3 gives "SL01E0003". PadLeft
                                // only pads, so orders above 9999 keep all their digits.
                                newColumnNumber = string.Format("{0}E{1}", dsSerialLabelSchema.ParentSource.CurrentRowView["FNumber"], dr["FOrder"].ToString().PadLeft(4, '0'));
                                dr["FNumber"] = newColumnNumber;
                            }

                            // The name is stored under the number for every row, not only new
                            // ones, so renamed columns are stored as well.
                            LangService.WriteStringByLang(Global.CurrentLangCode, newColumnNumber, dr["FName"].ToString());
                            dr.EndEdit();

                            //写入内存后,通过编号找到原行(问题:HelperRenderer.cs : 324行: (string)row["FNumber"]==(string)e.CurrentValue 值相同)
                            this.dsSerialLabelSchema.Position = this.dsSerialLabelSchema.Find("FRowID", dr["FRowID"]);
                            // The commit rows are separate from the displayed ones, so the
                            // matching row in dsSerialLabelSchema, found by FRowID, receives the
                            // same number.
                            dsSerialLabelSchema.CurrentRowView["FNumber"] = dr["FNumber"];
                            dsSerialLabelSchema.CurrentRowView.EndEdit();
                        }
                    }
            }

            #endregion 标签组件列编号的处理
        }

        /// <summary>
        /// Prepares freshly loaded scheme rows for display and then localizes the captions of the
        /// child views.
        /// </summary>
        private void dsMaster_RecordLoaded(object sender, SourceEventArgs e)
        {
            if (e == null)
                return;

            // The FImage column is added only once, because the loaded columns do not include it.
            if (e.Source.CurrentTable.Columns["FImage"] == null)
                e.Source.CurrentTable.Columns.Add("FImage", typeof(byte[]));

            foreach (DataRow dr in e.Source.CurrentTable.Rows)
            {
                // Every row gets the same icon, along with a name looked up in the language store
                // by FNumber.
                dr["FImage"] = Global.GetBytesFromImage(Resources.Img_S_005);
                dr["FName"] = Global.GetLangAtClient(dr.GetValue<string>("FNumber"));
                dr.EndEdit();
            }
            // AcceptChanges keeps these display fills from being treated as user edits.
            e.Source.CurrentTable.AcceptChanges();

            SetFNameCaption(dsBaseLabelSchema.CurrentView);
            SetFNameCaption(dsBaseLabelQuery.CurrentView);
            SetFNameCaption(dsSerialLabelSchema.CurrentView);
        }

        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);
            // Frames look up the shared sources by these exact keys.
            frame.Properties.Add("dsMaster", dsMaster);
            frame.Properties.Add("dsBaseLabelSchema", dsBaseLabelSchema);
            frame.Properties.Add("dsBaseLabelQuery", dsBaseLabelQuery);
            frame.Properties.Add("dsSerialLabelSchema", dsSerialLabelSchema);
        }

        /// <summary>
        /// Child queries select FNumber AS FName, so freshly loaded rows have FName equal to
        /// FNumber; only those rows are replaced with localized text.
        /// </summary>
        private void SetFNameCaption(DataView settingTable)
        {
            //因为基础数据方案的标题并不存在,所以st显示为空,须把编码更新到标题上
            if (settingTable == null || settingTable.Table.Columns["FName"] == null)
                return;

            foreach (DataRow dr in settingTable.Table.Rows)
            {
                if (object.Equals(dr["FName"], dr["FNumber"]))
                {
                    dr["FName"] = Global.GetLangAtClient(dr.GetValue<string>("FNumber"));
                    dr.EndEdit();
                }
            }
            // AcceptChanges here, so the caption fill does not mark the view as modified.
            settingTable.Table.AcceptChanges();
        }

        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();
            LoadTreeData();
        }
        
        /// <summary>
        /// Rebuilds the whole tree: one top-level node per scheme row with source, schema and
        /// editor-page children in that order. All of these nodes carry the same DataRow.
        /// </summary>
        private void LoadTreeData()
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the tree redraws once.
            treeList.BeginUpdate();
            treeList.Nodes.Clear();
            foreach (DataRowView dv in dsMaster.CurrentView)
            {
                TreeListNode node = CreateTreeNode(null, EditorType.SerialLabelInfo, dv.Row, "FImage");                
                int imageIndex = 0;

                var nodeLabelSource = node.Nodes.Add(EditorType.LabelSource, Global.GetLangAtClient("Global_SerialLabelSetting_LabelSource"), dv.Row);
                nodeLabelSource.ImageIndex = nodeLabelSource.SelectImageIndex = imageIndex++;

                var nodeLabelSchema = node.Nodes.Add(EditorType.LabelSchema, Global.GetLangAtClient("Global_SerialLabelSetting_LabelSchema"), dv.Row);
                nodeLabelSchema.ImageIndex = nodeLabelSchema.SelectImageIndex = imageIndex++;

                var nodeEditorPage = node.Nodes.Add(EditorType.EditorPage, Global.GetLangAtClient("Global_SerialLabelSetting_EditorPage"), dv.Row);
                nodeEditorPage.SelectImageIndex = nodeEditorPage.ImageIndex = imageIndex;

            }
            treeList.ExpandAll();
            treeList.EndUpdate();
            treeList.BestFitColumns(true);
        }

        internal override void OnInitLocalLangStrings()
        {
            // Only the tree panel's title is localized here.
            this.gpTree.Text = Global.GetLangAtClient("Global_SerialLabelSetting_Title");
        }

        /// <summary>
        /// Any node of a scheme carries the scheme's DataRow in FObject, so selecting it moves
        /// dsMaster to that row by FRowID.
        /// </summary>
        protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
            if (curNode == null)
                return;

            DataRow dr = (DataRow)curNode.GetValue("FObject");
            this.dsMaster.Position = this.dsMaster.Find("FRowID", dr["FRowID"]);
        }
        #endregion

        #region IDisposable 成员

        protected override void Dispose(bool disposing)
        {
            // The container is disposed before the base class is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The master source over T_SerialNumberLabelSchema; its three children follow the current
        /// master row.
        /// </summary>
        private Selvirio.Data.SmartSource dsMaster;
        private Selvirio.Data.SmartColumn dsColumnFRowID;
        private Selvirio.Data.SmartColumn dsColumnFFunctionalID;
        private Selvirio.Data.SmartColumn dsColumnFNumber;
        private Selvirio.Data.SmartColumn dsColumnFName;
        private Selvirio.Data.SmartColumn dsColumnFBasicDataSchemaID;
        private Selvirio.Data.SmartColumn dsColumnFCreator;
        private Selvirio.Data.SmartColumn dsColumnFCreateTime;
        private Selvirio.Data.SmartColumn dsColumnFLastModifier;
        private Selvirio.Data.SmartColumn dsColumnFLastModifyTime;
        private Selvirio.Data.SmartColumn dsColumnFIsEnabled;
        private Selvirio.Data.SmartColumn dsColumnFIsPublished;
        private Selvirio.Data.SmartColumn dsColumnFMemo;
        private Selvirio.Data.SmartColumn dsColumnFPublishTime;
        /// <summary>
        /// Linked by its FSchemaID to the master's FBasicDataSchemaID, not to FRowID.
        /// </summary>
        private Selvirio.Data.SmartSource dsBaseLabelSchema;
        private Selvirio.Data.SmartColumn smartColumn1;
        private Selvirio.Data.SmartColumn dsColumnFSchemaID;
        private Selvirio.Data.SmartColumn smartColumn2;
        private Selvirio.Data.SmartColumn smartColumn3;
        private Selvirio.Data.SmartColumn dsColumnFFieldType;
        private Selvirio.Data.SmartColumn dsColumnFOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsNotNull;
        private Selvirio.Data.SmartColumn dsColumnFIsLogicKey;
        /// <summary>
        /// Linked by its FSchemaId to the master's FRowID.
        /// </summary>
        private Selvirio.Data.SmartSource dsBaseLabelQuery;
        private Selvirio.Data.SmartColumn smartColumn4;
        private Selvirio.Data.SmartColumn smartColumn5;
        private Selvirio.Data.SmartColumn smartColumn6;
        private Selvirio.Data.SmartColumn smartColumn7;
        private Selvirio.Data.SmartColumn smartColumn8;
        private Selvirio.Data.SmartColumn dsColumnFIsQueryFilter;
        private Selvirio.Data.SmartColumn dsColumnFDisplayFormat;
        /// <summary>
        /// The label's column definitions, linked by FSchemaID to the master's FRowID; new rows
        /// here get numbers during commit.
        /// </summary>
        private Selvirio.Data.SmartSource dsSerialLabelSchema;
        private Selvirio.Data.SmartColumn smartColumn9;
        private Selvirio.Data.SmartColumn smartColumn10;
        private Selvirio.Data.SmartColumn smartColumn11;
        private Selvirio.Data.SmartColumn smartColumn12;
        private Selvirio.Data.SmartColumn dsColumnFIsAttchColumn;
        private Selvirio.Data.SmartColumn dsColumnFRefColumnNumber;
        private Selvirio.Data.SmartColumn dsColumnFSourceColumnNumber;
        private Selvirio.Data.SmartColumn dsColumnFDataType;
        private Selvirio.Data.SmartColumn dsColumnFDefaultValue;
        private Selvirio.Data.SmartColumn dsColumnFCanSearch;
        private Selvirio.Data.SmartColumn dsColumnFMustInput;
        private Selvirio.Data.SmartColumn smartColumn13;
        private Selvirio.Data.SmartColumn dsColumnFIsSpliteTotal;
        private Selvirio.Data.SmartColumn dsColumnFIsSpliteValue;
        private Selvirio.Data.SmartColumn dsColumnFIsSystemColumn;
        private Selvirio.Data.SmartColumn dsColumnFLookupConfig;
        private Selvirio.Data.SmartColumn smartColumn14;
        private Selvirio.Data.SmartColumn dsColumnFIsStoreGrid;
        private Selvirio.Data.SmartColumn dsColumnFStoreGridOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsEditorPage;
        private Selvirio.Data.SmartColumn dsColumnFEditorOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsReadonly;
        private Selvirio.Data.SmartColumn dsColumnFIsRaiseRectify;
        private SmartColumn dsColumnFSourceNumber;
        private SmartColumn dsColumnFStartup;
        /// <summary>
        /// Several FName columns have FullName set to an FNumber field, so names load equal to
        /// numbers until SetFNameCaption or RecordLoaded localizes them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialLabelSettingControl));
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsBaseLabelSchema = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFSchemaID = new Selvirio.Data.SmartColumn();
            this.smartColumn2 = new Selvirio.Data.SmartColumn();
            this.smartColumn3 = new Selvirio.Data.SmartColumn();
            this.dsColumnFFieldType = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsNotNull = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsLogicKey = new Selvirio.Data.SmartColumn();
            this.dsColumnFBasicDataSchemaID = new Selvirio.Data.SmartColumn();
            this.dsBaseLabelQuery = new Selvirio.Data.SmartSource();
            this.smartColumn4 = new Selvirio.Data.SmartColumn();
            this.smartColumn5 = new Selvirio.Data.SmartColumn();
            this.smartColumn6 = new Selvirio.Data.SmartColumn();
            this.smartColumn7 = new Selvirio.Data.SmartColumn();
            this.smartColumn8 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsQueryFilter = new Selvirio.Data.SmartColumn();
            this.dsColumnFDisplayFormat = new Selvirio.Data.SmartColumn();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsSerialLabelSchema = new Selvirio.Data.SmartSource();
            this.smartColumn9 = new Selvirio.Data.SmartColumn();
            this.smartColumn10 = new Selvirio.Data.SmartColumn();
            this.smartColumn11 = new Selvirio.Data.SmartColumn();
            this.smartColumn12 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsAttchColumn = new Selvirio.Data.SmartColumn();
            this.dsColumnFRefColumnNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFSourceColumnNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFDataType = new Selvirio.Data.SmartColumn();
            this.dsColumnFDefaultValue = new Selvirio.Data.SmartColumn();
            this.dsColumnFCanSearch = new Selvirio.Data.SmartColumn();
            this.dsColumnFMustInput = new Selvirio.Data.SmartColumn();
            this.smartColumn13 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsSpliteTotal = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsSpliteValue = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsSystemColumn = new Selvirio.Data.SmartColumn();
            this.dsColumnFLookupConfig = new Selvirio.Data.SmartColumn();
            this.smartColumn14 = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsStoreGrid = new Selvirio.Data.SmartColumn();
            this.dsColumnFStoreGridOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEditorPage = new Selvirio.Data.SmartColumn();
            this.dsColumnFEditorOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsReadonly = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsRaiseRectify = new Selvirio.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFName = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreator = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreateTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifier = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEnabled = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsPublished = new Selvirio.Data.SmartColumn();
            this.dsColumnFMemo = new Selvirio.Data.SmartColumn();
            this.dsColumnFPublishTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFSourceNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFStartup = new Selvirio.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsBaseLabelSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsBaseLabelQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSerialLabelSchema)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Size = new System.Drawing.Size(800, 600);
            // 
            // gpTree
            // 
            this.gpTree.Size = new System.Drawing.Size(200, 600);
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsBaseLabelSchema);
            this.dsMaster.Childs.Add(this.dsBaseLabelQuery);
            this.dsMaster.Childs.Add(this.dsSerialLabelSchema);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFNumber,
            this.dsColumnFName,
            this.dsColumnFBasicDataSchemaID,
            this.dsColumnFCreator,
            this.dsColumnFCreateTime,
            this.dsColumnFLastModifier,
            this.dsColumnFLastModifyTime,
            this.dsColumnFIsEnabled,
            this.dsColumnFIsPublished,
            this.dsColumnFMemo,
            this.dsColumnFPublishTime,
            this.dsColumnFSourceNumber,
            this.dsColumnFStartup});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript(resources.GetString("dsMaster.SourceScript"), null, "t0.FNumber");
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_SerialNumberLabelSchema";
            // 
            // dsBaseLabelSchema
            // 
            this.dsBaseLabelSchema.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSchemaID,
            this.smartColumn2,
            this.smartColumn3,
            this.dsColumnFFieldType,
            this.dsColumnFOrder,
            this.dsColumnFIsNotNull,
            this.dsColumnFIsLogicKey});
            this.dsBaseLabelSchema.Key = "dsBaseLabelSchema";
            this.dsBaseLabelSchema.OwnerControl = this;
            this.dsBaseLabelSchema.ParentSource = this.dsMaster;
            this.dsBaseLabelSchema.PrimaryColumns.Add(this.smartColumn1);
            this.dsBaseLabelSchema.Relation.CurrentColumns.Add(this.dsColumnFSchemaID);
            this.dsBaseLabelSchema.Relation.ParentColumns.Add(this.dsColumnFBasicDataSchemaID);
            this.dsBaseLabelSchema.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID\r\n,FSchemaID\r\n,FNumber\r\n,FNumber AS FName\r\n,FFieldType\r\n,FOrder\r" +
                    "\n,FIsNotNull\r\n,FIsLogicKey\r\nFROM T_BaseDataSchemaEntity", null, "FOrder");
            this.dsBaseLabelSchema.TableCaption = null;
            this.dsBaseLabelSchema.TableName = "T_BaseDataSchemaEntity";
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
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FNumber";
            this.smartColumn2.FullName = "FNumber";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = "FName";
            this.smartColumn3.FieldName = "FName";
            this.smartColumn3.FullName = "FNumber";
            // 
            // dsColumnFFieldType
            // 
            this.dsColumnFFieldType.FieldAlias = null;
            this.dsColumnFFieldType.FieldName = "FFieldType";
            this.dsColumnFFieldType.FullName = "FFieldType";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFIsNotNull
            // 
            this.dsColumnFIsNotNull.FieldAlias = null;
            this.dsColumnFIsNotNull.FieldName = "FIsNotNull";
            this.dsColumnFIsNotNull.FullName = "FIsNotNull";
            // 
            // dsColumnFIsLogicKey
            // 
            this.dsColumnFIsLogicKey.FieldAlias = null;
            this.dsColumnFIsLogicKey.FieldName = "FIsLogicKey";
            this.dsColumnFIsLogicKey.FullName = "FIsLogicKey";
            // 
            // dsColumnFBasicDataSchemaID
            // 
            this.dsColumnFBasicDataSchemaID.FieldAlias = null;
            this.dsColumnFBasicDataSchemaID.FieldName = "FBasicDataSchemaID";
            this.dsColumnFBasicDataSchemaID.FullName = "FBasicDataSchemaID";
            // 
            // dsBaseLabelQuery
            // 
            this.dsBaseLabelQuery.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.smartColumn8,
            this.dsColumnFIsQueryFilter,
            this.dsColumnFDisplayFormat});
            this.dsBaseLabelQuery.Key = "smartSource1";
            this.dsBaseLabelQuery.OwnerControl = this;
            this.dsBaseLabelQuery.ParentSource = this.dsMaster;
            this.dsBaseLabelQuery.PrimaryColumns.Add(this.smartColumn4);
            this.dsBaseLabelQuery.Relation.CurrentColumns.Add(this.smartColumn5);
            this.dsBaseLabelQuery.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsBaseLabelQuery.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID\r\n,FSchemaId\r\n,FNumber\r\n,FNumber AS FName\r\n,FOrder\r\n,FIsQueryFi" +
                    "lter\r\n,FDisplayFormat\r\nFROM T_SerialLabelQuerySource", null, "FOrder");
            this.dsBaseLabelQuery.TableCaption = null;
            this.dsBaseLabelQuery.TableName = "T_SerialLabelQuerySource";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FRowID";
            this.smartColumn4.FullName = "FRowID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FSchemaId";
            this.smartColumn5.FullName = "FSchemaId";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FNumber";
            this.smartColumn6.FullName = "FNumber";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = "FName";
            this.smartColumn7.FieldName = "FName";
            this.smartColumn7.FullName = "FNumber";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FOrder";
            this.smartColumn8.FullName = "FOrder";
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
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "t0.FRowID";
            // 
            // dsSerialLabelSchema
            // 
            this.dsSerialLabelSchema.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn9,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12,
            this.dsColumnFIsAttchColumn,
            this.dsColumnFRefColumnNumber,
            this.dsColumnFSourceColumnNumber,
            this.dsColumnFDataType,
            this.dsColumnFDefaultValue,
            this.dsColumnFCanSearch,
            this.dsColumnFMustInput,
            this.smartColumn13,
            this.dsColumnFIsSpliteTotal,
            this.dsColumnFIsSpliteValue,
            this.dsColumnFIsSystemColumn,
            this.dsColumnFLookupConfig,
            this.smartColumn14,
            this.dsColumnFIsStoreGrid,
            this.dsColumnFStoreGridOrder,
            this.dsColumnFIsEditorPage,
            this.dsColumnFEditorOrder,
            this.dsColumnFIsReadonly,
            this.dsColumnFIsRaiseRectify});
            this.dsSerialLabelSchema.Key = "smartSource1";
            this.dsSerialLabelSchema.OwnerControl = this;
            this.dsSerialLabelSchema.ParentSource = this.dsMaster;
            this.dsSerialLabelSchema.PrimaryColumns.Add(this.smartColumn9);
            this.dsSerialLabelSchema.Relation.CurrentColumns.Add(this.smartColumn10);
            this.dsSerialLabelSchema.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsSerialLabelSchema.SourceScript = new Selvirio.Data.SqlScript(resources.GetString("dsSerialLabelSchema.SourceScript"), null, "FOrder");
            this.dsSerialLabelSchema.TableCaption = null;
            this.dsSerialLabelSchema.TableName = "T_SerialNumberLabelColumn";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FRowID";
            this.smartColumn9.FullName = "FRowID";
            // 
            // smartColumn10
            // 
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldName = "FSchemaID";
            this.smartColumn10.FullName = "FSchemaID";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FNumber";
            this.smartColumn11.FullName = "FNumber";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = "FName";
            this.smartColumn12.FieldCaption = "标题";
            this.smartColumn12.FieldName = "FName";
            this.smartColumn12.FullName = "FNumber";
            // 
            // dsColumnFIsAttchColumn
            // 
            this.dsColumnFIsAttchColumn.FieldAlias = null;
            this.dsColumnFIsAttchColumn.FieldName = "FIsAttchColumn";
            this.dsColumnFIsAttchColumn.FullName = "FIsAttchColumn";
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
            // dsColumnFDataType
            // 
            this.dsColumnFDataType.FieldAlias = null;
            this.dsColumnFDataType.FieldName = "FDataType";
            this.dsColumnFDataType.FullName = "FDataType";
            // 
            // dsColumnFDefaultValue
            // 
            this.dsColumnFDefaultValue.FieldAlias = null;
            this.dsColumnFDefaultValue.FieldName = "FDefaultValue";
            this.dsColumnFDefaultValue.FullName = "FDefaultValue";
            // 
            // dsColumnFCanSearch
            // 
            this.dsColumnFCanSearch.FieldAlias = null;
            this.dsColumnFCanSearch.FieldName = "FCanSearch";
            this.dsColumnFCanSearch.FullName = "FCanSearch";
            // 
            // dsColumnFMustInput
            // 
            this.dsColumnFMustInput.FieldAlias = null;
            this.dsColumnFMustInput.FieldName = "FMustInput";
            this.dsColumnFMustInput.FullName = "FMustInput";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = null;
            this.smartColumn13.FieldName = "FOrder";
            this.smartColumn13.FullName = "FOrder";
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
            // dsColumnFIsSystemColumn
            // 
            this.dsColumnFIsSystemColumn.FieldAlias = null;
            this.dsColumnFIsSystemColumn.FieldName = "FIsSystemColumn";
            this.dsColumnFIsSystemColumn.FullName = "FIsSystemColumn";
            // 
            // dsColumnFLookupConfig
            // 
            this.dsColumnFLookupConfig.FieldAlias = null;
            this.dsColumnFLookupConfig.FieldName = "FLookupConfig";
            this.dsColumnFLookupConfig.FullName = "FLookupConfig";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FDisplayFormat";
            this.smartColumn14.FullName = "FDisplayFormat";
            // 
            // dsColumnFIsStoreGrid
            // 
            this.dsColumnFIsStoreGrid.FieldAlias = null;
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
            this.dsColumnFIsReadonly.FieldName = "FIsReadonly";
            this.dsColumnFIsReadonly.FullName = "FIsReadonly";
            // 
            // dsColumnFIsRaiseRectify
            // 
            this.dsColumnFIsRaiseRectify.FieldAlias = null;
            this.dsColumnFIsRaiseRectify.FieldName = "FIsRaiseRectify";
            this.dsColumnFIsRaiseRectify.FullName = "FIsRaiseRectify";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.AllowEmpty = false;
            this.dsColumnFNumber.AllowExists = false;
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "t0.FNumber";
            this.dsColumnFNumber.ReadOnly = true;
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.AllowEmpty = false;
            this.dsColumnFName.FieldAlias = "FName";
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "t0.FNumber";
            // 
            // dsColumnFCreator
            // 
            this.dsColumnFCreator.FieldAlias = null;
            this.dsColumnFCreator.FieldName = "FCreator";
            this.dsColumnFCreator.FullName = "t0.FCreator";
            this.dsColumnFCreator.ReadOnly = true;
            // 
            // dsColumnFCreateTime
            // 
            this.dsColumnFCreateTime.FieldAlias = null;
            this.dsColumnFCreateTime.FieldName = "FCreateTime";
            this.dsColumnFCreateTime.FullName = "t0.FCreateTime";
            this.dsColumnFCreateTime.ReadOnly = true;
            // 
            // dsColumnFLastModifier
            // 
            this.dsColumnFLastModifier.FieldAlias = null;
            this.dsColumnFLastModifier.FieldName = "FLastModifier";
            this.dsColumnFLastModifier.FullName = "t0.FLastModifier";
            this.dsColumnFLastModifier.ReadOnly = true;
            // 
            // dsColumnFLastModifyTime
            // 
            this.dsColumnFLastModifyTime.FieldAlias = null;
            this.dsColumnFLastModifyTime.FieldName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.FullName = "t0.FLastModifyTime";
            this.dsColumnFLastModifyTime.ReadOnly = true;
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
            // dsColumnFSourceNumber
            // 
            this.dsColumnFSourceNumber.FieldAlias = "FSourceNumber";
            this.dsColumnFSourceNumber.FieldName = "FSourceNumber";
            this.dsColumnFSourceNumber.FullName = "t1.FNumber";
            // 
            // dsColumnFStartup
            // 
            this.dsColumnFStartup.FieldAlias = null;
            this.dsColumnFStartup.FieldName = "FStartup";
            this.dsColumnFStartup.FullName = "t1.FStartup";
            // 
            // SerialLabelSettingControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SerialLabelSettingControl";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsBaseLabelSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsBaseLabelQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSerialLabelSchema)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
