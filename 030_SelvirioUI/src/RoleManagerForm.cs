/*
 * Manages roles: role rows load into a master source, and each row becomes a tree node with
 * children for assigning users and setting functions, each bound to a frame editor by EditorType.
 * Selecting a node moves the master position to that node's role row, and the mapping and
 * permission sources, linked to the master by FRowID, follow it. Actions are declared in groups,
 * bound to handlers by key, and gated by OnCanUseAction from EditMode, the current frame's
 * HasChanged flag and the current row's flags. Handlers call ReBuildActions after changing any of
 * these, so the toolbar is re-evaluated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionInfoGroup = Selvirio.Business.ActionInfoGroup;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;

namespace Selvirio.UI
{
    public class RoleManagerForm : MdiContainerForm
    {
        /// <summary>
        /// Stored in each node's FType column; it keys the frames registered in
        /// OnInitializationFrameEditors and tells OnUpdateDataSourcePosition where to find the role
        /// row.
        /// </summary>
        private enum EditorType
        {
            Info,
            User,
            Func
        }
        /// <summary>
        /// Role id compared with FRowID: a role with this id gets no user-assignment node in the
        /// tree, and Enable and Disable are never offered for it.
        /// </summary>
        readonly Guid eoId = new Guid("00000000-0000-0000-0000-000000000000");

        public RoleManagerForm()
        {
            InitializeComponent();
        }

        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();
            RegisterFrameEditor(EditorType.Info, typeof(RoleManagerInfoFrame));
            RegisterFrameEditor(EditorType.User, typeof(RoleManagerUserFrame));
            RegisterFrameEditor(EditorType.Func, typeof(RoleManagerFuncFrame));            
        }

        /// <summary>
        /// The master source gets its database before it reloads; OnInitializationTree walks
        /// dsMaster.CurrentView, so the tree shows only what this reload fetched.
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            dsMaster.DbAccess = DbSelvirio;
            dsMaster.ReloadRecords();
        }

        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();
            treeList.ClearNodes();
            foreach (DataRowView row in dsMaster.CurrentView)
            {
                // The role node carries the DataRow itself; the child nodes carry the same row,
                // but OnUpdateDataSourcePosition resolves them through their parent.
                TreeListNode role = CreateTreeNode(null, CommonHelper.GetLocalName(row), EditorType.Info, row.Row, 0);
                // Only the user-assignment child is skipped for the eoId role; the function child
                // below is added for every role.
                if ((Guid) row["FRowID"] != eoId)
                    CreateTreeNode(role, CommonHelper.GetLocalName(new IgnoreCaseHashtable {{"FChsName", "角色授权"}, { "FChtName", "角色授權" }, { "FEnName", "Set User" }}),
                        EditorType.User, row.Row, 1);
                // The hashtable reuses the three language column names of a role row, so the same
                // GetLocalName call that names rows picks the caption for the current language.
                CreateTreeNode(role, CommonHelper.GetLocalName(new IgnoreCaseHashtable {{"FChsName", "功能授权"}, { "FChtName", "功能授權" }, { "FEnName", "Set Functions" }}),
                    EditorType.Func, row.Row, 2);
            }
            treeList.ExpandAll();
        }

        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            // The role, user and function nodes each use one of these icons.
            imageSmall.AddImage(Properties.Resources.Simg_Group);
            imageSmall.AddImage(Properties.Resources.Simg_ChangeUser);
            imageSmall.AddImage(Properties.Resources.Simg_Nav);
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            // Whatever the base added is dropped, so only the groups appended below are shown;
            // actions sharing a leading number go under the same group number.
            actionGroups.Clear();

            AppendActionInfo(1, "Append", Properties.Resources.DocumentBase_Append, Properties.Resources.Common_DocAppend);
            AppendActionInfo(1, "Enable", Properties.Resources.DocumentBase_Enable, Properties.Resources.Common_Able);
            AppendActionInfo(1, "Disable", Properties.Resources.DocumentBase_Disable, Properties.Resources.Common_Disable);
            AppendActionInfo(1, "Delete", Properties.Resources.DocumentBase_Delete, Properties.Resources.Common_DocDelete);

            AppendActionInfo(2, "Save", Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save);
            AppendActionInfo(2, "Undo", Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo);

            AppendActionInfo(9, "Close", Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close);
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            // Keys must match those in OnInitializationActionGroups and the cases in
            // OnCanUseAction, or the action has no handler or no gating.
            RegisterActionHandler("Append", OnAppend);
            RegisterActionHandler("Enable", OnEnable);
            RegisterActionHandler("Disable", OnDisable);
            RegisterActionHandler("Delete", OnDelete);

            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);

            RegisterActionHandler("Close", (s, e) => Close());
        }

        /// <summary>
        /// The new row starts with empty names and both flags false, so it is neither system nor
        /// disabled. Its node is built by hand, always with both children, then focused. EditMode =
        /// true makes OnCanUseAction turn off Append, Close, Enable, Disable and Delete and turn on
        /// Save and Undo once ReBuildActions runs.
        /// </summary>
        private void OnAppend(object sender, ActionEventArgs e)
        {
            DataRowView row = dsMaster.AddNew();
            row["FChsName"] = string.Empty;
            row["FChtName"] = string.Empty;
            row["FEnName"] = string.Empty;
            row["FIsSystem"] = false;
            row["FIsDisabled"] = false;
            // The values are the EditorType, an empty caption and the row, which OnSave and
            // OnUpdateDataSourcePosition read back as FType, FCaption and FObject; the caption
            // stays empty until Save.
            TreeListNode node = treeList.AppendNode(new object[] { EditorType.Info, string.Empty, row.Row }, null);
            CreateTreeNode(node, CommonHelper.GetLocalName(new IgnoreCaseHashtable { { "FChsName", "角色授权" }, { "FChtName", "角色授權" }, { "FEnName", "Set User" } }),
                           EditorType.User, row.Row, 1);
            CreateTreeNode(node, CommonHelper.GetLocalName(new IgnoreCaseHashtable { { "FChsName", "功能授权" }, { "FChtName", "功能授權" }, { "FEnName", "Set Functions" } }),
                           EditorType.Func, row.Row, 2);
            node.ImageIndex = node.SelectImageIndex = 0;
            treeList.FocusedNode = node;
            // Positions the master on the new row by its key so the frames and child sources point
            // at it.
            dsMaster.Position = dsMaster.Find("FRowID", row["FRowID"]);
            node.ExpandAll();
            EditMode = true;
            ReBuildActions();
        }

        /// <summary>
        /// Enable and Disable write the flag and accept it at once without entering EditMode, so
        /// Save and Undo are not offered afterwards.
        /// </summary>
        private void OnEnable(object sender, ActionEventArgs e)
        {
            if (!LtMessageBox.MessageQuestion(Properties.Resources.RoleManagerForm_Enable)) return;
            CurrentRow["FIsDisabled"] = false;
            dsMaster.AcceptChanges();
            ReBuildActions();
        }

        private void OnDisable(object sender, ActionEventArgs e)
        {
            if (!LtMessageBox.MessageQuestion(Properties.Resources.RoleManagerForm_Disable)) return;
            CurrentRow["FIsDisabled"] = true;
            dsMaster.AcceptChanges();
            ReBuildActions();
        }

        private void OnDelete(object sender, ActionEventArgs e)
        {
            // OnCanUseAction allows Delete only on role nodes of non-system rows, so CurrentNode
            // here is a role node and deleting it also removes its child nodes.
            if (LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_OnDeleteMessage, CurrentNode["FCaption"]))
            {
                dsMaster.CurrentRowView.Delete();
                dsMaster.AcceptChanges();
                treeList.DeleteNode(CurrentNode);
            }
        }

        private void OnSave(object sender, ActionEventArgs e)
        {
            // The master is accepted before the frame's own changes, then the role caption is
            // refreshed. On an exception the message is shown and EditMode stays true, so Save and
            // Undo remain available; the cursor is restored in every case.
            var oldCursor = MdiParent.Cursor;
            try
            {
                MdiParent.Cursor = System.Windows.Forms.Cursors.AppStarting;
                dsMaster.AcceptChanges(true);
                CurrentFrame.AcceptChanges();
                // Only role nodes show the row's name; user and function nodes keep their fixed
                // captions.
                if (Equals(CurrentNode["FType"], EditorType.Info))
                {
                    CurrentNode["FCaption"] = CommonHelper.GetLocalName(CurrentRow);
                }
                EditMode = false;
                ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                MdiParent.Cursor = oldCursor;
            }
        }

        private void OnUndo(object sender, ActionEventArgs e)
        {
            if (LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_UndoMessage))
            {
                dsMaster.CancelChanges();
                CurrentFrame.CancelChanges();
                dsMaster.CancelChanges();
                EditMode = false;
                // A newly appended role is still Detached or Added after cancelling, so its whole
                // node goes. With a child focused, its parent role node is deleted and focus moves
                // to the role node before it; with the role node focused, focus moves to
                // PreviousNode.
                if (CurrentRow.RowState == System.Data.DataRowState.Detached ||
                    CurrentRow.RowState == System.Data.DataRowState.Added)
                {
                    TreeListNode oldNode = CurrentNode.ParentNode ?? CurrentNode;
                    treeList.FocusedNode = oldNode == CurrentNode ? PreviousNode : oldNode.PrevNode;
                    treeList.DeleteNode(oldNode);
                }
                ReBuildActions();
            }
        }

        /// <summary>
        /// Maps any node back to its role row, so dsMaster, and through their relations
        /// dsRoleMapping and dsPermission, stay on that role. An FType outside EditorType throws.
        /// </summary>
        protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
            base.OnUpdateDataSourcePosition(curNode);
            switch ((EditorType)curNode["FType"])
            {
                case EditorType.Info:
                    dsMaster.Position = dsMaster.Find("FRowID",
                                                      ((System.Data.DataRow)curNode["FObject"])["FRowID"]);
                    break;
                case EditorType.User:
                case EditorType.Func:
                    dsMaster.Position = dsMaster.Find("FRowID",
                                                      ((System.Data.DataRow)curNode.ParentNode["FObject"])["FRowID"]);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);
            // Frames look up these keys to reach the mapping and permission rows of the current
            // role.
            frame.Properties.Add("dsRoleMapping", dsRoleMapping);
            frame.Properties.Add("dsPermission", dsPermission);
        }

        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // Starts from the base answer and only narrows it; keys not listed keep it. Example:
            // on a disabled role other than eoId with no pending edits, Enable is true and Disable
            // false; after Append sets EditMode, only Save and Undo stay true.
            bool canUse = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Append":
                case "Close":
                    canUse = canUse && !CurrentFrame.HasChanged && !EditMode;
                    break;
                case "Enable":
                    canUse = canUse && !CurrentFrame.HasChanged && !EditMode;
                    // FIsDisabled is cast straight to bool, so the current row must hold a boolean
                    // there, not DBNull.
                    canUse &= CurrentRow != null && (bool)CurrentRow["FIsDisabled"] && !Equals(eoId, CurrentRow["FRowID"]);
                    break;
                case "Disable":
                    canUse = canUse && !CurrentFrame.HasChanged && !EditMode;
                    canUse &= CurrentRow != null && !(bool)CurrentRow["FIsDisabled"] && !Equals(eoId, CurrentRow["FRowID"]);
                    break;
                case "Delete":
                    canUse = canUse && !CurrentFrame.HasChanged && !EditMode;
                    // Delete is further limited to role nodes whose row has FIsSystem false.
                    canUse &= Equals(CurrentNode["FType"], EditorType.Info);
                    canUse &=CurrentRow != null && !(bool)CurrentRow["FIsSystem"];
                    break;
                case "Save":
                case "Undo":
                    canUse = canUse && (CurrentFrame.HasChanged || EditMode);
                    break;
            }
            return canUse;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleManagerForm));
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsRoleMapping = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFRoleID = new Furious.Data.SmartColumn();
            this.dsColumnFUserID = new Furious.Data.SmartColumn();
            this.dsColumnFUserName = new Furious.Data.SmartColumn();
            this.dsColumnFInstanceName = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsPermission = new Furious.Data.SmartSource();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsColumnFSchemaID = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFChsDescription = new Furious.Data.SmartColumn();
            this.dsColumnFChtDescription = new Furious.Data.SmartColumn();
            this.dsColumnFEnDescription = new Furious.Data.SmartColumn();
            this.dsColumnFIsSystem = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisabled = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsRoleMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPermission)).BeginInit();
            this.SuspendLayout();
            // 
            // gpTree
            // 
            this.gpTree.CaptionImage = global::Selvirio.UI.Properties.Resources.Simg_ReportSystem_EnumParam;
            this.gpTree.Text = "系统角色";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsRoleMapping);
            this.dsMaster.Childs.Add(this.dsPermission);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFChsDescription,
            this.dsColumnFChtDescription,
            this.dsColumnFEnDescription,
            this.dsColumnFIsSystem,
            this.dsColumnFIsDisabled,
            this.dsColumnFVersionID});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.LimitLoadRecords = 5000;
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsMaster.SourceScript"), "", "FChsName");
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_Role";
            // 
            // dsRoleMapping
            // 
            this.dsRoleMapping.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFRoleID,
            this.dsColumnFUserID,
            this.dsColumnFUserName,
            this.dsColumnFInstanceName});
            this.dsRoleMapping.Key = "smartSource1";
            this.dsRoleMapping.OwnerControl = this;
            this.dsRoleMapping.ParentSource = this.dsMaster;
            this.dsRoleMapping.PrimaryColumns.Add(this.smartColumn1);
            this.dsRoleMapping.Relation.CurrentColumns.Add(this.dsColumnFRoleID);
            this.dsRoleMapping.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsRoleMapping.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsRoleMapping.SourceScript"), null, "t3.FName,t2.FName");
            this.dsRoleMapping.TableCaption = null;
            this.dsRoleMapping.TableName = "T_RoleMapping";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "t1.FRowID";
            // 
            // dsColumnFRoleID
            // 
            this.dsColumnFRoleID.FieldAlias = null;
            this.dsColumnFRoleID.FieldName = "FRoleID";
            this.dsColumnFRoleID.FullName = "FRoleID";
            // 
            // dsColumnFUserID
            // 
            this.dsColumnFUserID.FieldAlias = null;
            this.dsColumnFUserID.FieldName = "FUserID";
            this.dsColumnFUserID.FullName = "FUserID";
            // 
            // dsColumnFUserName
            // 
            this.dsColumnFUserName.FieldAlias = "FUserName";
            this.dsColumnFUserName.FieldName = "FUserName";
            this.dsColumnFUserName.FullName = "t2.FName";
            // 
            // dsColumnFInstanceName
            // 
            this.dsColumnFInstanceName.FieldAlias = "FInstanceName";
            this.dsColumnFInstanceName.FieldName = "FInstanceName";
            this.dsColumnFInstanceName.FullName = "t3.FName";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsPermission
            // 
            this.dsPermission.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn2,
            this.dsColumnFSchemaID,
            this.smartColumn3});
            this.dsPermission.Key = "smartSource1";
            this.dsPermission.OwnerControl = this;
            this.dsPermission.ParentSource = this.dsMaster;
            this.dsPermission.PrimaryColumns.Add(this.smartColumn2);
            this.dsPermission.Relation.CurrentColumns.Add(this.smartColumn3);
            this.dsPermission.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsPermission.SourceScript = new Furious.Data.SqlScript("SELECT FRowID,FSchemaID,FRoleID\r\nFROM T_Permission_Setting\r\n", null, null);
            this.dsPermission.TableCaption = null;
            this.dsPermission.TableName = "T_Permission_Setting";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FRowID";
            this.smartColumn2.FullName = "FRowID";
            // 
            // dsColumnFSchemaID
            // 
            this.dsColumnFSchemaID.FieldAlias = null;
            this.dsColumnFSchemaID.FieldName = "FSchemaID";
            this.dsColumnFSchemaID.FullName = "FSchemaID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FRoleID";
            this.smartColumn3.FullName = "FRoleID";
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
            // dsColumnFChsDescription
            // 
            this.dsColumnFChsDescription.FieldAlias = null;
            this.dsColumnFChsDescription.FieldName = "FChsDescription";
            this.dsColumnFChsDescription.FullName = "FChsDescription";
            // 
            // dsColumnFChtDescription
            // 
            this.dsColumnFChtDescription.FieldAlias = null;
            this.dsColumnFChtDescription.FieldName = "FChtDescription";
            this.dsColumnFChtDescription.FullName = "FChtDescription";
            // 
            // dsColumnFEnDescription
            // 
            this.dsColumnFEnDescription.FieldAlias = null;
            this.dsColumnFEnDescription.FieldName = "FEnDescription";
            this.dsColumnFEnDescription.FullName = "FEnDescription";
            // 
            // dsColumnFIsSystem
            // 
            this.dsColumnFIsSystem.FieldAlias = null;
            this.dsColumnFIsSystem.FieldName = "FIsSystem";
            this.dsColumnFIsSystem.FullName = "FIsSystem";
            // 
            // dsColumnFIsDisabled
            // 
            this.dsColumnFIsDisabled.FieldAlias = null;
            this.dsColumnFIsDisabled.FieldName = "FIsDisabled";
            this.dsColumnFIsDisabled.FullName = "FIsDisabled";
            // 
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // RoleManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 446);
            this.Name = "RoleManagerForm";
            this.Text = "RoleManagerForm";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsRoleMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPermission)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Rows of T_Role keyed by FRowID; dsRoleMapping and dsPermission are its children, related
        /// by their FRoleID to this FRowID.
        /// </summary>
        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFChsDescription;
        private Furious.Data.SmartColumn dsColumnFChtDescription;
        private Furious.Data.SmartColumn dsColumnFEnDescription;
        private Furious.Data.SmartColumn dsColumnFIsSystem;
        private Furious.Data.SmartColumn dsColumnFIsDisabled;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        /// <summary>
        /// Rows of T_RoleMapping; FUserName and FInstanceName come from the joined t2 and t3 name
        /// columns.
        /// </summary>
        private Furious.Data.SmartSource dsRoleMapping;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFRoleID;
        private Furious.Data.SmartColumn dsColumnFUserID;
        private Furious.Data.SmartColumn dsColumnFUserName;
        private Furious.Data.SmartColumn dsColumnFInstanceName;
        /// <summary>
        /// Rows of T_Permission_Setting keyed by FRowID, linked to the role through smartColumn3
        /// (FRoleID).
        /// </summary>
        private Furious.Data.SmartSource dsPermission;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn dsColumnFSchemaID;
        private Furious.Data.SmartColumn smartColumn3;
    }
}
