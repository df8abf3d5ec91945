/*
 * Edits one functional record's setting row and its data columns through a two-node tree whose
 * nodes open different frames. Data sources load first, filtered by the functional record's
 * FRowID, and a missing setting row is created at once so the tree and frames always get a row.
 * Each frame receives the same shared tables and sources through its property bag. Save and Undo
 * work across the current frame and ds_Setting, then leave edit mode and rebuild the actions,
 * whose enabled state follows EditMode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Furious.Design;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Selvirio.UI
{
    public partial class InventoryForm : SdiTreeContainerForm
    {
        IgnoreCaseHashtable functionalInfo;
        ActionInfo currentActionInfo;

        DataTable metaDataTable;
        DataTable erpTable;


        public Guid OwnerID
        {
            // Falls back to a fixed Guid when FOwnerID is absent or Guid.Empty, so frames always
            // get a non-empty owner id.
            get { return (functionalInfo["FOwnerID"] != null) && ((Guid)functionalInfo["FOwnerID"] != Guid.Empty) ? (Guid)functionalInfo["FOwnerID"] : new Guid("00000000-0000-0000-0000-000000000001"); }
        }

        public InventoryForm(IgnoreCaseHashtable functionalInfo, ActionInfo currentActionInfo)
        {
            InitializeComponent();
            this.functionalInfo = functionalInfo;
            this.currentActionInfo = currentActionInfo;
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();

            // Loaded once per form and handed unchanged to every frame as "erpTable".
            this.erpTable = this.DbSelvirio.ExecuteTable(@"Select * FROM V_ERP");

            this.ds_Setting.DbAccess = this.DbSelvirio;
            // Single quotes in the id are doubled before being put in the SQL literal; for example
            // O'K becomes 'O''K'.
            this.ds_Setting.SourceScript.WhereBase = string.Format("FFunctionalID='{0}'", Convert.ToString(functionalInfo["FRowID"]).Replace("'", "''"));
            this.ds_Setting.ReloadRecords();
            // Keeps child column rows in FOrder order; ds_Column follows ds_Setting through
            // FSettingID matching FRowID.
            this.ds_Column.CurrentView.Sort = "FOrder";

            this.ReBuildActions();


            // With no stored setting row for this functional record, one is added and accepted
            // right away, so CurrentRowView is non-null when the tree is built.
            if (ds_Setting.CurrentRowView == null)
            {
                DataRowView drv = ds_Setting.AddNew();
                drv["FFunctionalID"] = functionalInfo["FRowID"];
                ds_Setting.AcceptChanges(true);
            }
        }

        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();
            // The first cell holds the node type that picks the frame registered in
            // OnInitializationFrameEditors; both nodes share the same setting row.
            TreeListNode rootNode = treeList.AppendNode(new object[] { InventoryNodeType.NormalInfo, CommonHelper.GetLocalName(functionalInfo), ds_Setting.CurrentRowView }, -1);
            // Image indexes 0 and 1 match the order of images added in OnInitializationImages.
            rootNode.ImageIndex = rootNode.SelectImageIndex = 0;
            TreeListNode nodeDBNodes = treeList.AppendNode(new object[] { InventoryNodeType.DetailInfo, "设置", ds_Setting.CurrentRowView }, rootNode);
            nodeDBNodes.ImageIndex = nodeDBNodes.SelectImageIndex = 1;
            
            treeList.SetFocusedNode(rootNode);
            rootNode.ExpandAll();
        }

        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();
            // Node types are mapped to frames here; None has no frame.
            RegisterFrameEditor(InventoryNodeType.NormalInfo, typeof(InventoryInfoFrame));
            RegisterFrameEditor(InventoryNodeType.DetailInfo, typeof(InventorySourceFrame));
        }

        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            imageSmall.AddImage(Properties.Resources.Simg_Info);
            imageSmall.AddImage(Properties.Resources.Simg_Folder_Edit);
        }

        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);

            frame.Properties["metaDataTable"] = metaDataTable;
            frame.Properties["ds_Column"] = ds_Column;
            frame.Properties["ds_Setting"] = ds_Setting;
            // functionalInfo is published under two keys that differ only in case.
            frame.Properties["FunctionalInfo"] = functionalInfo;
            frame.Properties["OwnerId"] = OwnerID;
            frame.Properties["erpTable"] = erpTable;
            frame.Properties["functionalInfo"] = functionalInfo;
        }

        protected override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // The base answer is used only for keys other than Save, Undo and Close.
            bool result = base.OnCanUseAction(actionInfo);

            switch (actionInfo.Key)
            {
                case "Save":
                case "Undo":
                    // Save and Undo are usable only while editing, Close only when not.
                    return EditMode;

                case "Close":
                    return !EditMode;
            }

            return result;
        }

        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);

            // Groups from the base form are discarded, so only Save, Undo and Close are offered.
            actionGroups.Clear();
            //保存
            ActionInfoGroup agSaveSet = new ActionInfoGroup() 
            { 
                new ActionInfo("Save", global::Selvirio.UI.Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save, Shortcut.CtrlS, true),
                new ActionInfo("Undo", global::Selvirio.UI.Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo, Shortcut.CtrlShiftZ, true)
            };

            //设置
            ActionInfoGroup agSys = new ActionInfoGroup()
            {
                new ActionInfo("Close", global::Selvirio.UI.Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close, Shortcut.None, true)
            };

            actionGroups.Add(agSaveSet);
            actionGroups.Add(agSys);
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();

            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Close", (sender, e) => { Close(); });
        }

        void OnSave(object sender, ActionEventArgs e)
        {
            Cursor currentCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.AppStarting;
               
                // The frame commits its edits before ds_Setting accepts them. If either step
                // throws, the message is shown, EditMode stays true and the actions are not
                // rebuilt.
                CurrentFrame.AcceptChanges();
                this.ds_Setting.AcceptChanges(true);

                EditMode = false;
                ReBuildActions();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                // Restores the cursor on success and failure alike.
                this.Cursor = currentCursor;
            }
        }

        void OnUndo(object sender, ActionEventArgs e)
        {
            // Nothing is cancelled unless the user confirms.
            if (LtMessageBox.MessageQuestion(global::Selvirio.UI.Properties.Resources.DocumentBase_UndoMessage))
            {
                ds_Setting.CancelChanges();
                // CurrentFrame may be null when no frame is shown.
                if (CurrentFrame != null) CurrentFrame.CancelChanges();
                ds_Setting.CancelChanges();

                EditMode = false;
                ReBuildActions();
            }

        }

        protected enum InventoryNodeType
        {
            NormalInfo = 0,
            DetailInfo = 1,
            None = 2
        }
    }
}
