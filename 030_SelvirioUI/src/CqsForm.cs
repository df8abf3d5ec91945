/*
 * Edits the custom query setting of one functional record. A master source holds its
 * T_CustomQuerySetting rows, filtered to that record, and a child source holds
 * T_CustomQueryColumns rows linked through FSettingID. The base tree form shows an Info node and a
 * Details node, both bound to the current setting row, and opens the frame registered for the
 * focused node's type. Every frame receives the shared sources, the functional record, the owner
 * ID and an ERP table through its Properties. If no setting row exists yet, one is added and
 * accepted at load. Save, Undo and Close are the only actions, and EditMode enables them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class CqsForm : SdiTreeContainerForm
    {
        /// <summary>
        /// 枚举树节点的类型
        /// </summary>
        private enum CqsNodeType
        {
            /// <summary>
            /// 功能信息节点
            /// </summary>
            Info,
            /// <summary>
            /// 设置明细节点
            /// </summary>
            Details,
            
        }

        /// <summary>
        /// Functional record passed in by the caller; its FRowID keys the setting row, and its
        /// FOwnerID feeds OwnerID.
        /// </summary>
        private IgnoreCaseHashtable functionalInfo;
        /// <summary>
        /// Rows of V_ERP, read once during data source initialization and handed to frames as
        /// ErpTable.
        /// </summary>
        private DataTable erpTable;
        private IContainer components;
        /// <summary>
        /// Master source over T_CustomQuerySetting; InitializeComponent makes dsCqc its child,
        /// related by dsCqc.FSettingID to dsCqs.FRowID.
        /// </summary>
        private SmartSource dsCqs;
        private SmartSource dsCqc;
        private SmartColumn dsColumnFRowID;
        private SmartColumn dsColumnFFunctionalID;
        private SmartColumn dsColumnFQuerySourceID;
        private SmartColumn smartColumn1;
        private SmartColumn dsColumnFSettingID;
        private SmartColumn dsColumnFIsDisplayColumn;
        private SmartColumn dsColumnFIsQueryColumn;
        private SmartColumn dsColumnFOrder;
        private SmartColumn dsColumnFCaption;
        private SmartColumn dsColumnFLinkColumnID;
        private SmartColumn dsColumnFChsName;
        private SmartColumn dsColumnFChtName;
        private SmartColumn dsColumnFEnName;

        /// <summary>
        /// 获取当前所有者ID
        /// </summary>
        public Guid OwnerID
        {
            // Returns the record's FOwnerID when it is not Guid.Empty, otherwise a fixed non-empty
            // GUID.
            get { return (Guid)functionalInfo["FOwnerID"] != Guid.Empty ? (Guid)functionalInfo["FOwnerID"] : new Guid("00000000-0000-0000-0000-000000000001"); }
        }

        public CqsForm(IgnoreCaseHashtable functionalInfo)
        {
            this.functionalInfo = functionalInfo;
            InitializeComponent();
            // Set after InitializeComponent, so it overrides the designer's 575 by 400 client
            // size.
            Width = 800;
            Height = 600;
        }


        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            erpTable = DbSelvirio.ExecuteTable("Select * FROM V_ERP");
            // Restricts the master query to the record's FRowID, doubling single quotes so the
            // value stays one SQL string literal: ab'c becomes FFunctionalID='ab''c'.
            dsCqs.SourceScript.WhereBase = string.Format("FFunctionalID='{0}'", Convert.ToString(functionalInfo["FRowID"]).Replace("'", "''"));
            dsCqs.DbAccess = DbSelvirio;
            dsCqs.ReloadRecords();
            // Child column rows are listed by their FOrder value.
            dsCqc.CurrentView.Sort = "FOrder";
            ReBuildActions();

            // With no matching setting row, a new row tied to this functional record is added and
            // accepted through AcceptChanges(true), the same call OnSave makes.
            if (dsCqs.CurrentRowView == null)
            {
                var view = dsCqs.AddNew();
                view["FFunctionalID"] = functionalInfo["FRowID"];
                dsCqs.AcceptChanges(true);
            }
        }

        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();
            // Node types map to frame classes; the base form creates one instance per type on
            // first focus and reuses it afterwards.
            RegisterFrameEditor(CqsNodeType.Info, typeof(CustomQueryInfoFrame));
            RegisterFrameEditor(CqsNodeType.Details, typeof(CustomQueryDetailFrame));
        }

        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);
            // The base form calls this once per frame type, right after creating the frame, so
            // every frame shares the same sources, record and ERP table; OwnerID is read at that
            // moment.
            frame.Properties["dsCqs"] = dsCqs;
            frame.Properties["dsCqc"] = dsCqc;
            frame.Properties["functionalInfo"] = functionalInfo;
            frame.Properties["OwnerID"] = OwnerID;
            frame.Properties["ErpTable"] = erpTable;
        }

        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();

            // Values follow the base tree's column order FType, FCaption, FObject; the root is a
            // top-level node captioned with the record's local name.
            var rootNode = treeList.AppendNode(new object[]
                {
                    CqsNodeType.Info, CommonHelper.GetLocalName(functionalInfo), dsCqs.CurrentRowView
                }, -1);
            rootNode.SelectImageIndex = rootNode.ImageIndex = 0;

            // Both nodes carry the same current setting row as FObject, so the Info and Details
            // frames work on one record.
            var presetNode = treeList.AppendNode(new object[]
                {
                    CqsNodeType.Details, "设置", dsCqs.CurrentRowView
                }, rootNode);
            presetNode.SelectImageIndex = presetNode.ImageIndex = 1;
            rootNode.ExpandAll();
        }

        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            imageSmall.AddImage(Properties.Resources.Simg_Info);
            imageSmall.AddImage(Properties.Resources.Simg_Folder_Edit);
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // Drops any groups the base added, leaving only the document group (Save, Undo) and
            // the Close group.
            actionGroups.Clear();
            var documentGroup = new ActionInfoGroup
                {
                    new ActionInfo("Save", Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save, Shortcut.CtrlS, true),
                    new ActionInfo("Undo", Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo, Shortcut.CtrlShiftZ, true)
                };

            var exitGroup = new ActionInfoGroup
                {
                    new ActionInfo("Close", Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close, Shortcut.None, true)
                };

            actionGroups.Add(documentGroup);
            actionGroups.Add(exitGroup);
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            this.RegisterActionHandler("Undo", this.OnUndo);
            this.RegisterActionHandler("Save", this.OnSave);
            this.RegisterActionHandler("Close", this.OnClose);
        }

        protected override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool result = base.OnCanUseAction(actionInfo);
            // Save and Undo are offered only while EditMode is true, which includes unsaved
            // changes in the current frame; Close is offered only when it is false. Other keys
            // keep the base result.
            switch (actionInfo.Key)
            {
                case "Save":
                case "Undo": return EditMode;
                case "Close": return !EditMode;
            }
            return result;
        }

        /// <summary>
        /// 响应关闭动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClose(object sender, ActionEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 响应保存动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSave(object sender, ActionEventArgs e)
        {
            var cursor = Cursor;
            try
            {
                Cursor = Cursors.AppStarting;
                // The frame's changes are accepted before dsCqs. EditMode is cleared only if both
                // calls succeed; on an exception the message is shown, edit mode stays on, and
                // Save stays available.
                CurrentFrame.AcceptChanges();
                dsCqs.AcceptChanges(true);
                EditMode = false;
                ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                // The previous cursor comes back whether the save succeeded or not.
                Cursor = cursor;
            }
        }

        /// <summary>
        /// 响应撤消动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            // Nothing is discarded unless the user confirms.
            if (LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_UndoMessage))
            {
                dsCqs.CancelChanges();
                if (CurrentFrame != null)
                    CurrentFrame.CancelChanges();
                dsCqs.CancelChanges();
                // Clearing the flag re-enables Close and lets the tree change nodes again,
                // provided the frame no longer reports changes.
                EditMode = false;
                ReBuildActions();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqsForm));
            this.dsCqs = new Furious.Data.SmartSource();
            this.dsCqc = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFSettingID = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            this.dsColumnFIsQueryColumn = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFCaption = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFQuerySourceID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCqs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCqc)).BeginInit();
            this.SuspendLayout();
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // splitContainer
            // 
            this.splitContainer.SplitterPosition = 119;
            // 
            // gpTree
            // 
            this.gpTree.ShowCaption = false;
            this.gpTree.Size = new System.Drawing.Size(119, 400);
            // 
            // dsCqs
            // 
            this.dsCqs.Childs.Add(this.dsCqc);
            this.dsCqs.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFQuerySourceID});
            this.dsCqs.Key = "smartSource1";
            this.dsCqs.OwnerControl = this;
            this.dsCqs.ParentSource = null;
            this.dsCqs.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsCqs.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FFunctionalID\r\n      ,FQuerySourceID\r\n  FROM T_CustomQueryS" +
                    "etting", null, null);
            this.dsCqs.TableCaption = "T_CustomQuerySetting";
            this.dsCqs.TableName = "T_CustomQuerySetting";
            // 
            // dsCqc
            // 
            this.dsCqc.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSettingID,
            this.dsColumnFIsDisplayColumn,
            this.dsColumnFIsQueryColumn,
            this.dsColumnFOrder,
            this.dsColumnFCaption,
            this.dsColumnFLinkColumnID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName});
            this.dsCqc.Key = "smartSource1";
            this.dsCqc.OwnerControl = this;
            this.dsCqc.ParentSource = this.dsCqs;
            this.dsCqc.PrimaryColumns.Add(this.smartColumn1);
            this.dsCqc.Relation.CurrentColumns.Add(this.dsColumnFSettingID);
            this.dsCqc.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsCqc.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsCqc.SourceScript"), null, null);
            this.dsCqc.TableCaption = "T_CustomQueryColumns";
            this.dsCqc.TableName = "T_CustomQueryColumns";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSettingID
            // 
            this.dsColumnFSettingID.FieldAlias = null;
            this.dsColumnFSettingID.FieldName = "FSettingID";
            this.dsColumnFSettingID.FullName = "FSettingID";
            // 
            // dsColumnFIsDisplayColumn
            // 
            this.dsColumnFIsDisplayColumn.FieldAlias = null;
            this.dsColumnFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.dsColumnFIsDisplayColumn.FullName = "FIsDisplayColumn";
            // 
            // dsColumnFIsQueryColumn
            // 
            this.dsColumnFIsQueryColumn.FieldAlias = null;
            this.dsColumnFIsQueryColumn.FieldName = "FIsQueryColumn";
            this.dsColumnFIsQueryColumn.FullName = "FIsQueryColumn";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFCaption
            // 
            this.dsColumnFCaption.FieldAlias = null;
            this.dsColumnFCaption.FieldName = "FCaption";
            this.dsColumnFCaption.FullName = "FCaption";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFQuerySourceID
            // 
            this.dsColumnFQuerySourceID.FieldAlias = null;
            this.dsColumnFQuerySourceID.FieldName = "FQuerySourceID";
            this.dsColumnFQuerySourceID.FullName = "FQuerySourceID";
            // 
            // CqsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 400);
            this.Name = "CqsForm";
            this.Text = "自定义查询设置";
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCqs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCqc)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
