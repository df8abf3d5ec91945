/*
 * Lists the "_Share" functionals of the app named in FunctionRunArgs.app as a tree in which each
 * functional has a parent node and child nodes that open different editing frames, and offers
 * refresh, create, delete, save and undo actions on it. ReloadMainSource fills shareFunctionls
 * from the database and adds derived columns, and ReloadMainTree turns each row of that table into
 * nodes, so the source must be loaded before the tree. The optional cooperation extension is built
 * once from the app's appInfo.xml and cached, and it decides whether the data-source editing node
 * is added.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraWizard;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.LabelServices;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;

namespace Selvirio.UI
{
    public class ShareLabelSettingControl : MdiContainerControl
    {
        /// <summary>
        /// Each value keys one frame editor registered in OnInitializationFrameEditors and is
        /// stored as a node's FType; OnCanUseAction tests it against Info.
        /// </summary>
        private enum EditFrameType
        {
            Info,
            DomainSet,
            AutoPost,
            BillMode,
            EditSource
        }

        /// <summary>
        /// Holds one row per share functional, extended by ReloadMainSource with FCaption,
        /// FController, FCacheName and FRawNumber; each row is handed to all nodes built for it.
        /// </summary>
        private DataTable shareFunctionls;
        /// <summary>
        /// Cache behind CooperationExpend; only a successfully created extension is stored, so a
        /// null result is looked up again on the next access.
        /// </summary>
        private ICooperationAppExpend cooperationExpend;
        private IContainer components;

        /// <summary>
        /// These three properties resolve their object on every access and do not cache it.
        /// </summary>
        protected Passport CurrPassport { get { return (Passport)GlobalObject["Passport"]; } }
        protected Selvirio.Data.ISingleDbAccess DbAccess { get { return Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj"); } }
        protected IAppServicePortal AppServicePortal { get { return GlobalObject.Container.Resolve<IAppServicePortal>("ServerObj"); } }
        /// <summary>
        /// Returns null unless every step succeeds: an app key is set, exactly one active, enabled
        /// app with that key is found, appInfo.xml names a cooperationApp extend type, and that
        /// type can be loaded and implements ICooperationAppExpend.
        /// </summary>
        protected ICooperationAppExpend CooperationExpend
        {
            get
            {
                if (cooperationExpend != null) { return cooperationExpend; }
                string appKey = FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.app");
                if (string.IsNullOrEmpty(appKey)) { return null; }

                IAppStore appStore = GlobalObject.Container.Resolve<IAppStore>("ServerObj");
                string domainNum = GlobalExtensions.GetDomainNumber(GlobalObject);
                IgnoreCaseHashtable param = new IgnoreCaseHashtable();
                param.Add("FIsActive", true);
                param.Add("FIsEnable", 1);
                param.Add("FAppKey", appKey);
                DataTable appTable = appStore.GetAppList(domainNum, param);
                // A null table makes the comparison null != 1, which is true, so a missing table
                // is handled the same way as zero rows or several rows.
                if (appTable?.Rows.Count != 1) { return null; }
                DataRow appRow = appTable.Rows[0];
                // string.Equals compares ordinally and case-sensitively, so a row whose key
                // differs only in letter case is rejected.
                if (!appRow.GetValue<string>("FAppKey").Equals(appKey)) { return null; }

                string instanceKey = appRow.GetValue<string>("FInstanceKey");
                byte[] appFile = AppServicePortal.LoadFileData(CurrPassport.Properties.GetString("DomainNumber"), instanceKey, "appInfo.xml");
                XmlDocument appXml = new XmlDocument();
                // Errors from loading the file or parsing the XML are not caught here and
                // propagate to the caller.
                appXml.Load(new System.IO.MemoryStream(appFile));
                string typeString = appXml.SelectSingleNode("appInfo/extends/addExtend[@key='cooperationApp']")?.Attributes?["typeFullname"]?.Value;
                if (string.IsNullOrEmpty(typeString)) { return null; }
                Type metaSupportType = Global.GetAssemblyType(typeString);
                if (metaSupportType == null) { return null; }
                // Activator needs a public parameterless constructor; a type that does not
                // implement the interface yields null through the as cast.
                var expend = Activator.CreateInstance(metaSupportType) as ICooperationAppExpend;
                if (expend == null) { return null; }

                cooperationExpend = expend;
                return cooperationExpend;
            }
        }

        public ShareLabelSettingControl()
        {
            InitializeComponent();
            gpTree.Text = "协作标签设置";
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            ReloadMainSource();
        }
        /// <summary>
        /// For PrintLabelApp the functionals come from the CooperationApp instance; for any other
        /// app key, from the active instance of that key, passed as a parameter. Rows are sorted by
        /// FOrder.
        /// </summary>
        private void ReloadMainSource()
        {
            var app = FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.app");
            if (app.Equals("PrintLabelApp"))
            { //目前仅标签
                shareFunctionls = DbAccess.ExecuteTable("select * from t_functional where FNumber like '%_Share' and \r\nFInstanceId = (select FRowId from t_appinstances where FAppKey='CooperationApp' and FIsActive=1) order by FOrder");
            }
            else
            {
                shareFunctionls = DbAccess.ExecuteTable("select * from t_functional where FNumber like '%_Share' and \r\nFInstanceId = (select FRowId from t_appinstances where FAppKey=@key and FIsActive=1) order by FOrder",
                    new IgnoreCaseHashtable("@key", app));
            }
            shareFunctionls.AddColumn("FCaption", typeof(string), "");
            shareFunctionls.AddColumn("FController", typeof(string), "");
            shareFunctionls.AddColumn("FCacheName", typeof(string), "");
            shareFunctionls.AddColumn("FRawNumber", typeof(string), "");
            foreach (DataRow row in shareFunctionls.Rows)
            {
                string number = row.GetValue<string>("FNumber");
                row["FCaption"] = Global.GetLangAtClient(number);

                IgnoreCaseHashtable typesInfo = Global.ConvertClassType(row.GetValue<string>("FFullTypeName"));
                string controller = typesInfo.GetValue<string>("controller");
                row["FController"] = controller;
                string funcNum = typesInfo.GetValue<string>("funcNum");
                row["FRawNumber"] = funcNum;
                // When the type information has no cacheName, the name is derived from the number;
                // for example, FNumber "Order_Share" gives "Order_Share_cache".
                row["FCacheName"] = typesInfo.ContainsKey("cacheName") ? (typesInfo.GetString("cacheName")) : (number + "_cache");
            }
            // Marks the filled-in derived values as unchanged, so the table has no pending edits
            // after loading.
            shareFunctionls.AcceptChanges();
        }

        protected override void OnInitializationFrameEditors()
        {
            RegisterFrameEditor(EditFrameType.Info, typeof(ShareLabelInfoFrame));
            RegisterFrameEditor(EditFrameType.DomainSet, typeof(ShareLabelDomainSetFrame));
            RegisterFrameEditor(EditFrameType.AutoPost, typeof(ShareLabelAutoPostFrame));
            RegisterFrameEditor(EditFrameType.BillMode, typeof(ShareLabelBillModeFrame));
            RegisterFrameEditor(EditFrameType.EditSource, typeof(ShareLabelSourceEditFrame));
        }

        protected override void OnInitializationImages()
        {
            base.OnInitializationImages();
            imageSmall.AddImage(Resources.Img_S_005, "0");
            imageSmall.AddImage(Resources.Img_S_006, "1");
            imageSmall.AddImage(Resources.Img_S_007, "2");
            imageSmall.AddImage(Resources.Img_S_008, "3");
            imageSmall.AddImage(Resources.Img_S_009, "4");
        }

        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();
            ReloadMainTree();
        }
        /// <summary>
        /// Rebuilds every node from shareFunctionls: each row gets an Info parent and DomainSet,
        /// BillMode and AutoPost children, plus an EditSource child only when the extension reports
        /// support. The numbers 0 to 4 passed here match the image keys added in
        /// OnInitializationImages.
        /// </summary>
        private void ReloadMainTree()
        {
            try
            {
                var isSuportEditSource = CooperationExpend?.GetIsSuportEditSource();
                // A missing extension or a null answer from it counts as no support.
                bool supportEditSource = isSuportEditSource.HasValue && isSuportEditSource.Value;
                // EndUpdate sits in the finally block, so the tree is unlocked even when building
                // a node or querying the extension throws.
                treeList.BeginUpdate();
                treeList.Nodes.Clear();
                foreach (DataRow row in shareFunctionls.Rows)
                {
                    var pRow = CreateTreeNode(null, row.GetValue<string>("FCaption"), EditFrameType.Info, row, 0);
                    CreateTreeNode(pRow, "协作企业", EditFrameType.DomainSet, row, 1);
                    CreateTreeNode(pRow, "协作模式", EditFrameType.BillMode, row, 2);
                    CreateTreeNode(pRow, "自动共享", EditFrameType.AutoPost, row, 3);
                    if (supportEditSource)
                    {
                        CreateTreeNode(pRow, "数据源编辑", EditFrameType.EditSource, row, 4);
                    }
                }
                treeList.ExpandAll();
            }
            finally
            {
                treeList.EndUpdate();
            }
        }

        /// <summary>
        /// The groups from the base class are cleared, so only the actions added here appear. The
        /// key "Refreah" must be spelled identically here, in the handler registration and in
        /// OnCanUseAction.
        /// </summary>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);
            actionGroups.Clear();
            AppendActionInfo(1, "Refreah", "刷新", Resources.Img_B_013);
            AppendActionInfo(2, "Append", "创建协作标签", Resources.Img_B_001);
            AppendActionInfo(2, "Delete", "删除协作标签", Resources.Img_B_003);
            AppendActionInfo(2, "Save", Global.GetLangAtClient("Global_DocumentBase_Save"), Resources.Img_B_026);
            AppendActionInfo(2, "Undo", Global.GetLangAtClient("Global_DocumentBase_Undo"), Resources.Img_B_027);
            AppendActionInfo(99, "Help", Global.GetLangAtClient("Global_Common_Help"), Resources.Img_B_039);
        }

        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler("Refreah", OnRefreah);
            RegisterActionHandler("Append", OnAppend);
            RegisterActionHandler("Delete", OnDelete);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("Help", delegate
            {
                LtMessageBox.OnlineHelp("CooperationApp_Order#CooperationApp_CooSetting");
            });
        }
        /// <summary>
        /// Starts from the base result and only narrows it: refresh and create need view mode and
        /// either no node or an Info node, delete also needs the master-admin flag and a current
        /// row, and save and undo need edit mode. Other actions keep the base result.
        /// </summary>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            bool enable = base.OnCanUseAction(actionInfo);
            switch (actionInfo.Key)
            {
                case "Refreah":
                case "Append":
                    enable &= !EditMode && (CurrentNode == null || (EditFrameType)CurrentNode["FType"] == EditFrameType.Info);
                    break;
                case "Delete":
                    enable &= CurrPassport.Properties.GetValue<bool>("IsMasterAdmin");
                    enable &= !EditMode && CurrentRow != null && (EditFrameType)CurrentNode["FType"] == EditFrameType.Info;
                    break;
                case "Save":
                case "Undo":
                    enable &= EditMode;
                    break;
            }
            return enable;
        }

        private void OnRefreah(object sender, ActionEventArgs e)
        {
            ReloadMainSource();
            ReloadMainTree();
        }

        private void OnAppend(object sender, ActionEventArgs e)
        {
            // The wizard gets this control's FunctionalInfo, and the table and tree are reloaded
            // only when the wizard ends with OK.
            ShareLabelCreateWizardForm wizard = new ShareLabelCreateWizardForm { FunctionalInfo = FunctionalInfo };
            if (wizard.ShowDialog() != DialogResult.OK) { return; }
            ReloadMainSource();
            ReloadMainTree();
        }

        /// <summary>
        /// Deletion is refused while any domain still has access to the functional; for example,
        /// three allowed domains produce the error with the count 3 and nothing is changed. After
        /// confirmation, three server calls run in order: disable data-source editing, turn off
        /// order mode, and recall the functional. The node is then removed from the tree, but its
        /// row stays in shareFunctionls until the next reload.
        /// </summary>
        private void OnDelete(object sender, ActionEventArgs e)
        {
            string rawNumber = CurrentRow.GetValue<string>("FRawNumber");
            ICooperationService cooService = GlobalObject.Container.Resolve<ICooperationService>("ServerObj");
            // An empty FRawNumber skips the access check, and deletion goes straight to
            // confirmation.
            if (!string.IsNullOrEmpty(rawNumber))
            {
                IList<string> allows = cooService.GetAllowAccessFunctionalDomainList(GlobalExtensions.GetDomainNumber(GlobalObject), rawNumber);
                if (allows.Count > 0)
                {
                    LtMessageBox.MessageError($"当前协作功能还面对{allows.Count}家供应商开放，请先停止协作再删除协作功能点。");
                    return;
                }
            }

            if (!LtMessageBox.MessageQuestion($"是否确认删除[{CurrentNode["FCaption"]}]协作功能？"))
            {
                return;
            }
            string number = CurrentRow.GetValue<string>("FNumber");
            string domainNum = GlobalExtensions.GetDomainNumber(GlobalObject);
            GlobalObject.Container.Resolve<IQuerySourceEditService>("ServerObj").DisableQuerySourceEdit(domainNum, number);
            GlobalObject.Container.Resolve<IOrderModeService>("ServerObj").SetFunctionalOrderModeEnable(domainNum, number, false);
            cooService.RecallSerialFunctional(domainNum, number);
            treeList.Nodes.Remove(CurrentNode);
            LtMessageBox.MessageInfo("功能已成功删除。");
            ReBuildActions();
        }

        /// <summary>
        /// On the Info frame, the caption is first written to the language store under FNumber for
        /// the passport's language, then copied into the node so the tree shows it. If that write
        /// throws, the node keeps its caption and the frame's changes are not accepted.
        /// </summary>
        private void OnSave(object sender, ActionEventArgs e)
        {
            try
            {
                if (CurrentFrame is ShareLabelInfoFrame)
                {
                    LangService.WriteStringByLang(CurrPassport.Properties.GetString("Language"), CurrentRow.GetValue<string>("FNumber"),
                        CurrentRow.GetValue<string>("FCaption"));
                    CurrentNode["FCaption"] = CurrentRow["FCaption"];
                }
                CurrentFrame?.AcceptChanges();
                ReBuildActions();
            }
            catch (SelvirioException ex)
            {
                // SelvirioException is shown without logging. Any other exception is logged as
                // well.
                LtMessageBox.MessageError(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError(ex.Message);
            }
        }
        /// <summary>
        /// Discards the current frame's edits, with the same error reporting as OnSave:
        /// SelvirioException is shown only, and any other exception is also logged.
        /// </summary>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            try
            {
                CurrentFrame?.CancelChanges();
                ReBuildActions();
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
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the size and image stream of the split container, tree panel and image
        /// collection created by the base class; the image stream is read from this control's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShareLabelSettingControl));
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize)(this.gpTree)).BeginInit();
            ((ISupportInitialize)(this.imageSmall)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Size = new Size(800, 600);
            // 
            // gpTree
            // 
            this.gpTree.Size = new Size(200, 600);
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // ShareLabelSettingControl
            // 
            this.Appearance.Font = new Font("Microsoft YaHei UI", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ShareLabelSettingControl";
            this.Size = new Size(800, 600);
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.gpTree)).EndInit();
            ((ISupportInitialize)(this.imageSmall)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
