/*
 * Builds a navigation tree for remote print settings: a root, a printer list, and a list of print
 * configurations, where each configuration has a data-source node and a template node beneath it.
 * The data lives in a chain of linked sources. dsMaster feeds dsPrinter and dsConfigs, dsConfigs
 * feeds dsConfigPrinter, dsSource and dsTemplate, and dsSource feeds dsColumn. The tree builder
 * reads dsMaster.CurrentRowView, so it relies on the data-source step having loaded or created the
 * master row first. Selecting a node moves the source positions to follow it, toolbar actions are
 * enabled by node type and edit mode, and the right-hand frames get the same source instances
 * through frame properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Furious;
using Furious.Data;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Business.PrintService;

using ActionHandler = Selvirio.Business.ActionHandler;

namespace Selvirio.UI.PrintSetting
{
    /// <summary>
    /// 远程打印设置的主窗体
    /// </summary>
    public class PrintSettingForm : MdiContainerForm
    {
        #region 字段

        /// <summary>
        /// 远程打印设置的根节点
        /// </summary>
        private TreeListNode rootNode;

        /// <summary>
        /// 打印机节点
        /// </summary>
        private TreeListNode printsNode;

        /// <summary>
        /// 远程打印设置节点
        /// </summary>
        private TreeListNode configsNode;

        /// <summary>
        /// 适用组织的数据，缓存其数据。
        /// <para>用于添加远程打印项时，要选择其适用的组织。</para>
        /// </summary>
        private DataTable ownerTable;

        /// <summary>
        /// 元数据源的构建器
        /// </summary>
        private readonly SourceBuilder sourceBuilder = new SourceBuilder();

        /// <summary>
        /// 智能数据源的构建器
        /// </summary>
        private readonly SmartSourceBuilder smartSourceBuilder = new SmartSourceBuilder();

        #endregion


        #region 构造方法

        /// <summary>
        /// 构造一个远程打印设置实例
        /// </summary>
        public PrintSettingForm()
        {
            InitializeComponent();
        }

        #endregion Constructor


        #region 初始化方法

        /// <summary>
        /// 初始数据源的事件
        /// <para>
        /// 1.子主数据源的排序必须在此执行。<br />
        /// 2.此阶段不由框架自动加载子主数据源。
        /// 所有数据源必须手工加载。
        /// </para>
        /// </summary>
        protected override void OnInitializationDataSources()
        {
            // The connection must be set before ReloadRecords, because the reload reads through
            // DbAccess; only dsMaster is reloaded here by hand, as the summary above requires.
            base.OnInitializationDataSources();

            dsMaster.DbAccess = DbSelvirio;
            dsMaster.ReloadRecords();
            // Both sorts use FOrder, the value the new-row handlers fill from GetNextOrder, so
            // rows appear in the order they were added.
            dsConfigPrinter.Sort = "FOrder";
            dsColumn.Sort = "FOrder";

            // Loaded once and cached; frames receive this same table under the OwnerTable key, and
            // its rows are not refreshed while the form is open.
            ownerTable = DbSelvirio.ExecuteTable("Select * From V_Erp");

            // 初始化数据源构建器
            sourceBuilder.DbAccess = DbSelvirio;

            // 确保存在记录
            if (dsMaster.CurrentRowView == null)
            {
                // With an empty root table the tree builder would have no master row to attach its
                // three fixed nodes to, so a row is created and accepted here.
                dsMaster.AddNew();
                dsMaster.AcceptChanges();
            }
        }

        /// <summary>
        /// 初始化树列表
        /// </summary>
        protected override void OnInitializationTree()
        {
            base.OnInitializationTree();

            // Clearing first lets this method run again without duplicating nodes.
            treeList.ClearNodes();
            // The root, printer-list and config-list nodes all carry the master row; their node
            // type, not the row, tells the handlers which folder was picked.
            rootNode = CreateNode(NodeType.Root, dsMaster.CurrentRowView.Row, "宏图远程打印系统", null, "Root");
            printsNode = CreateNode(NodeType.Printers, dsMaster.CurrentRowView.Row, "远程打印机清单", rootNode, "PrinterSetting");
            configsNode = CreateNode(NodeType.Configs, dsMaster.CurrentRowView.Row, "远程打印设置清单", rootNode, "Folder");

            // One Printer node per row currently visible in dsPrinter, captioned by the row's
            // local name.
            foreach (DataRowView row in dsPrinter.CurrentView)
            {
                CreateNode(NodeType.Printer, row.Row, printsNode, "Printer");
            }

            TreeListNode configNode;

            // Each configuration node gets its two child nodes at once, so the tree shows the
            // source and template kind stored on that row.
            foreach (DataRowView row in dsConfigs.CurrentView)
            {
                configNode = CreateNode(NodeType.Config, row.Row, configsNode, "RemotePrint");
                CreateConfigChildNodes(configNode, row.Row);
            }

            // Only the root and the config list are expanded, so the printer list starts
            // collapsed.
            rootNode.Expanded = true;
            configsNode.Expanded = true;
        }

        /// <summary>
        /// 创建一个远程打印设置下的子节点。
        /// </summary>
        /// <param name="configNode">远程打印设置的节点。</param>
        /// <param name="row">远程打印设置所在行，或者一个<see cref="DataRow"/>行。</param>
        private void CreateConfigChildNodes(TreeListNode configNode, DataRow row)
        {
            // The values are compared as boxed objects, so only an int 0 counts as zero. For
            // example, FSourceType 1 or DBNull gives SmartSource, and FTemplateType 0 gives
            // PrivateTemplate.
            NodeType sourceType = Equals(row["FSourceType"], 0) ? NodeType.MetaSource : NodeType.SmartSource;
            NodeType templateType = Equals(row["FTemplateType"], 0) ? NodeType.PrivateTemplate : NodeType.PublicTemplate;
            string sourceIcon = (sourceType == NodeType.MetaSource) ? "DataSource" : "SmartSource";
            string templateIcon = (templateType == NodeType.PrivateTemplate) ? "PrivateTemplate" : "PublicTemplate";

            // Moving dsConfigs to this configuration makes the linked dsSource show the source row
            // whose FConfigID matches it; without this step the nodes below would carry another
            // configuration's source.
            dsConfigs.Position = dsConfigs.Find("FRowID", row["FRowID"]);

            // A configuration with no source row yet gets an empty one, so the two child nodes
            // always have a row to carry.
            if (dsSource.CurrentRowView == null)
            {
                dsSource.AddNew().EndEdit(); // endedit 确保有一个 Changed 的状态，以便 接下来的 加载
            }

            // Accepts the new or existing source row, so a blank row made here is not left as a
            // pending edit.
            dsSource.AcceptChanges(true);
            // Both child nodes carry the same dsSource row; OnUpdateDataSourcePosition later uses
            // its FConfigID and FRowID to move dsConfigs and dsSource back to it.
            CreateNode(sourceType, dsSource.CurrentRowView.Row, "数据源设置", configNode, sourceIcon);
            CreateNode(templateType, dsSource.CurrentRowView.Row, "报表模板设置", configNode, templateIcon);
        }

        /// <summary>
        /// 初始化小图表
        /// </summary>
        protected override void OnInitializationImages()
        {
            // Each key added below is a string later passed to CreateNode as imageKey and resolved
            // by GetImageIndex, so the keys used in the tree must match these exactly.
            base.OnInitializationImages();

            // 初始化树表的图表
            imageSmall.AddImage(Properties.Resources.Simg_Nav, "Root");
            imageSmall.AddImage(Properties.Resources.Simg_Column, "Column");
            imageSmall.AddImage(Properties.Resources.Simg_Printer, "Printer");
            imageSmall.AddImage(Properties.Resources.Simg_RemotePrint, "RemotePrint");
            imageSmall.AddImage(Properties.Resources.Simg_Folder, "Folder");
            imageSmall.AddImage(Properties.Resources.Simg_Printer_Setting, "PrinterSetting");
            imageSmall.AddImage(Properties.Resources.Simg_PrintSetting_DataSources, "DataSource");
            imageSmall.AddImage(Properties.Resources.Simg_PrintSetting_SmartSource, "SmartSource");
            imageSmall.AddImage(Properties.Resources.Simg_Report_Public, "PublicTemplate");
            imageSmall.AddImage(Properties.Resources.Simg_Report_Private, "PrivateTemplate");
            imageSmall.AddImage(Properties.Resources.Simg_Field, "Field");
            imageSmall.AddImage(Properties.Resources.Simg_Report, "Report");
        }

        /// <summary>
        /// 初始化顶部的操作组。
        /// </summary>
        /// <param name="actionGroups"></param>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            // The first argument of AppendActionInfo groups the buttons; actions sharing a number,
            // such as Save and Undo under 4, sit together.
            base.OnInitializationActionGroups(actionGroups);

            // 清除所有预设的定义
            actionGroups.Clear();

            // 以下定义可以随意改动。
            AppendActionInfo(0, "AppendPrinter", "添加打印机", Properties.Resources.Simg_Printer_Add);
            AppendActionInfo(0, "DeletePrinter", "删除打印机", Properties.Resources.Simg_Printer_Remove);
            AppendActionInfo(1, "AppendConfig", "添加远程打印项", Properties.Resources.Simg_RemotePrint_Add);
            AppendActionInfo(1, "DeleteConfig", "删除远程打印项", Properties.Resources.Simg_RemotePrint_Remove);
            AppendActionInfo(4, "Save", "保存", Properties.Resources.Common_Save, Shortcut.CtrlS);
            AppendActionInfo(4, "Undo", "取消", Properties.Resources.Common_Undo, Shortcut.CtrlZ);
            AppendActionInfo(5, "DesignTemplate", "设计模板", Properties.Resources.Simg_TemplateEdit);
            AppendActionInfo(5, "MappingTemplate", "映射模板", Properties.Resources.Simg_TemplateMapping);
            AppendActionInfo(6, "Close", "关闭", Properties.Resources.Common_Close);
        }

        /// <summary>
        /// 初始化操作的事件处理函数。
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            // Every key registered here matches a key added in OnInitializationActionGroups, and
            // OnCanUseAction decides when each one can run.
            base.OnInitializationActionHandlers();

            RegisterActionHandler("AppendPrinter", OnAppendPrinter);
            RegisterActionHandler("Save", OnSave);
            RegisterActionHandler("Undo", OnUndo);
            RegisterActionHandler("DeletePrinter", OnDeletePrinter);
            RegisterActionHandler("AppendConfig", OnAppendConfig);
            RegisterActionHandler("DeleteConfig", OnDeleteConfig);
            RegisterActionHandler("DesignTemplate", OnDesignTemplate);
            RegisterActionHandler("MappingTemplate", OnMappingTemplate);
            // Close has no separate method; OnCanUseAction allows it only while EditMode is false.
            RegisterActionHandler("Close", delegate { Close(); });
        }

        #endregion


        #region 操作事件处理方法

        /// <summary>
        /// 映射模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMappingTemplate(object sender, ActionEventArgs e)
        {
        }

        /// <summary>
        /// 设计模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDesignTemplate(object sender, ActionEventArgs e)
        {
            // Stops before any ERP login or schema work when the configuration has no source row
            // or no chosen source.
            if (dsSource.CurrentRowView == null || dsSource.CurrentRowView["FSourceID"] == DBNull.Value)
                throw new FuriousException("数据源设置不完整，请先设置数据源!");

            Guid ownerId = (Guid)dsConfigs.CurrentRowView["FOwnerID"];
            Guid sourceId = (Guid)dsSource.CurrentRowView["FSourceID"];
            Guid configId = (Guid)dsConfigs.CurrentRowView["FRowID"];
            // The 0/1 meaning matches CreateConfigChildNodes: 0 is a metadata source, any other
            // value a smart source.
            int sourceType = (int)dsConfigs.CurrentRowView["FSourceType"];
            
            ISmartDbAccess dbAccess = ProxyFactory.ResolveProxy<ISmartDbAccess>();
            SmartSource smartSource;

            // Both branches produce a SmartSource: a metadata source is converted by
            // sourceBuilder, and a smart-source setting is built by smartSourceBuilder with the
            // same owner.
            if (sourceType == 0)
            {
                ISource source = dbAccess.CreateSource(sourceId, ownerId);
                smartSource = sourceBuilder.CreateSmartSource(source, null);
            }
            else
            {
                SmartSourceSetting setting = dbAccess.CreateSmartSourceSetting(sourceId, ownerId);
                smartSource = smartSourceBuilder.CreateSmartSource(sourceId, setting, ownerId);
            }

            // Schema loading needs a database, so the ERP connection is attached before
            // InitializationSchema runs.
            smartSource.DbAccess = GetDbInstance();

            // A null here means the user cancelled the ERP login in GetDbInstance, so the method
            // returns without showing the designer.
            if (smartSource.DbAccess == null) // 取消窗体时返回null
                return;

            smartSource.InitializationSchema();

            TemplateSourceBuilder sourceManager = new TemplateSourceBuilder(ProxyFactory.ResolveProxy<ISmartDbAccess>());
            List<DataRow> relationColumns = new List<DataRow>();
            // The empty relationColumns list is passed in for CreateDataSource to use; it is not
            // read afterwards in this method.
            DataSet dataSet = sourceManager.CreateDataSource(smartSource, relationColumns, null);

            // The DataSet is named after the configuration's local name, the same text passed to
            // TemplateForm as its caption.
            dataSet.DataSetName = CommonHelper.GetLocalName(dsConfigs.CurrentRowView);

            TemplateForm frm = new TemplateForm(configId, CommonHelper.GetLocalName(dsConfigs.CurrentRowView), dataSet);
            // The dialog is modal, so the refresh below runs only after the designer closes.
            frm.ShowDialog();

            // Only a private template frame is refreshed, so its column list reflects whatever the
            // designer changed.
            if (CurrentFrame is PrivateTemplateFrame)
                ((PrivateTemplateFrame)CurrentFrame).RefrushColumns();
        }

        /// <summary>
        /// 获取一个数据库实例。
        /// </summary>
        /// <returns>数据库实例。</returns>
        private ISingleDbAccess GetDbInstance()
        {
            // The ERP login form appears only while no SelvirioAuthInfo is stored. Later calls
            // reuse the stored account.
            if (!Global.Instance.ContainsKey("SelvirioAuthInfo"))
            {
                ErpLoginForm frmKey = new ErpLoginForm();

                if (frmKey.ShowDialog() == DialogResult.Cancel)
                    return null;
            }

            // The cast expects the object stored under this key to be the auth-info type; after a
            // first login, later calls reach this line without showing the form.
            SelvirioAuthInfo authObj = (SelvirioAuthInfo)GlobalObject["SelvirioAuthInfo"];
            IMiddleAdapter middleAdapter = ProxyFactory.ResolveProxy<IMiddleAdapter>();

            // The account's database access is initialized through the adapter before the
            // single-database proxy for that same account number is resolved.
            middleAdapter.InitializeAccountDbAccess(authObj.ErpAccountNumber);

            ISingleDbAccess dbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(authObj.ErpAccountNumber);

            return dbAccess;
        }

        /// <summary>
        /// 添加一个远程打印设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAppendConfig(object sender, ActionEventArgs e)
        {
            // AddNew raises ConfigTableNewRow, so the new row already has FSourceType and
            // FTemplateType set to 0.
            DataRowView row = dsConfigs.AddNew();

            // Only the configuration node is created here; its source and template children are
            // added by OnSave once the row is saved.
            treeList.FocusedNode = CreateNode(NodeType.Config, row.Row, CommonHelper.GetLocalName(row), configsNode, "RemotePrint");
            // Edit mode, applied by ReBuildActions, leaves only Save and Undo enabled until the
            // new row is saved or undone.
            EditMode = true;
            ReBuildActions();
        }

        /// <summary>
        /// 删除一个远程打印设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteConfig(object sender, ActionEventArgs e)
        {
            // Returns quietly when no configuration is current, so the prompt is never shown for
            // nothing.
            if (dsConfigs.CurrentRowView == null) return;

            if (LtMessageBox.MessageQuestion("您确定要删除当前选定的远程打印项吗？"))
            {
                // Deletion is refused while the configuration still has linked rows: assigned
                // printers, filter columns of its current source, or templates. Each must be
                // removed first, and the first non-empty list found stops the check.
                if (dsConfigPrinter.CurrentView.Count > 0)
                {
                    LtMessageBox.MessageExclamation("请先取消所有配置的打印机!");
                    return;
                }

                if (dsColumn.CurrentView.Count > 0)
                {
                    LtMessageBox.MessageExclamation("请先取消 数据源设置 里的所有选中列!");
                    return;
                }

                if (dsTemplate.CurrentView.Count > 0)
                {
                    LtMessageBox.MessageExclamation("请先删除所有 报表模板设置 里的模板!");
                    return;
                }

                // The row is removed before the tree node, and the node removed is the focused
                // one, which is the configuration here because DeleteConfig is enabled only on
                // Config nodes.
                dsConfigs.DeleteCurrent();
                treeList.DeleteNode(CurrentNode);
            }
        }

        /// <summary>
        /// 删除一个打印机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeletePrinter(object sender, ActionEventArgs e)
        {
            if (dsPrinter.CurrentRowView == null) return;

            if (LtMessageBox.MessageQuestion("您确定要删除当前选定的打印机吗？"))
            {
                // Unlike configurations, a printer is deleted after confirmation alone, with no
                // check on dsConfigPrinter.
                dsPrinter.DeleteCurrent();
                treeList.DeleteNode(CurrentNode);
            }
        }

        /// <summary>
        /// 添加一个打印机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAppendPrinter(object sender, ActionEventArgs e)
        {
            // AddNew raises PrinterTableNewRow, which sets FOrder from GetNextOrder(dsPrinter).
            DataRowView drv = dsPrinter.AddNew();

            // Focusing the new node makes it current, so OnCanUseAction and the frame editor act
            // on the new printer.
            treeList.FocusedNode = CreateNode(NodeType.Printer, drv.Row, printsNode, "Printer");
            EditMode = true;
            ReBuildActions();
        }

        #endregion


        #region 树图表结构操作方法

        /// <summary>
        /// 创建一个指定类型的节点
        /// </summary>
        /// <param name="nodeType">节点类型</param>
        /// <param name="row">打印设置的类型行数据</param>
        /// <param name="parentNode">父节点</param>
        /// <param name="imageKey">图像名称</param>
        /// <returns>返回新创建的节点</returns>
        private TreeListNode CreateNode(NodeType nodeType, DataRow row, TreeListNode parentNode, string imageKey)
        {
            // The caption comes from CommonHelper.GetLocalName on the row, the same helper used
            // for configuration captions elsewhere in this form.
            return CreateNode(nodeType, row, CommonHelper.GetLocalName(row), parentNode, imageKey);
        }

        /// <summary>
        /// 创建一个指定标题名称的节点
        /// </summary>
        /// <param name="nodeType">节点类型</param>
        /// <param name="row">打印设置的类型行数据</param>
        /// <param name="caption">标题名称</param>
        /// <param name="parentNode">父节点</param>
        /// <param name="imageKey">图像名称</param>
        /// <returns>返回新创建的节点</returns>
        private TreeListNode CreateNode(NodeType nodeType, DataRow row, string caption, TreeListNode parentNode, string imageKey)
        {
            // The node's values are the node type, the caption and the row, in that order; the
            // handlers read the type back through the node's FType value and cast it to NodeType.
            TreeListNode node = treeList.AppendNode(new object[] { nodeType, caption, row }, parentNode);
            // Using one index for both images keeps the icon the same whether or not the node is
            // selected.
            node.SelectImageIndex = node.ImageIndex = GetImageIndex(imageKey);
            return node;
        }

        #endregion


        #region 框架级方法的重写 (框架属性、控件、事件 与 操作编辑器)

        /// <summary>
        /// 初始化框架的属性集。(这里初始化的属性集将会传到各右侧框架内，用于共享数据源)
        /// </summary>
        /// <param name="frame"></param>
        protected override void OnInitializationFrameProperites(FrameBase frame)
        {
            base.OnInitializationFrameProperites(frame);

            // Each key below is how a frame finds a shared instance; dsColumn is exposed as Filter
            // and dsTemplate as Template, so a frame edits the same rows this form later saves.
            frame.Properties["Printers"] = dsPrinter;
            frame.Properties["Images"] = imageSmall;
            // CurrentNode is the node at the moment this frame is set up; the frame does not
            // receive later changes of focus through this value.
            frame.Properties["CurrentNode"] = CurrentNode;
            frame.Properties["Configs"] = dsConfigs;
            frame.Properties["CurrentNode"] = CurrentNode;
            frame.Properties["ConfigPrinter"] = dsConfigPrinter;
            frame.Properties["OwnerTable"] = ownerTable;
            frame.Properties["Filter"] = dsColumn;
            frame.Properties["Template"] = dsTemplate;
        }

        /// <summary>
        /// 初始化各个节点类型对应的框架编辑器。
        /// </summary>
        protected override void OnInitializationFrameEditors()
        {
            base.OnInitializationFrameEditors();

            // Editors are registered for Printer, Config, SmartSource, MetaSource and
            // PrivateTemplate only; Root, Printers, Configs and PublicTemplate get no frame type
            // here.
            RegisterFrameEditor(NodeType.Printer, typeof(PrinterFrame));
            RegisterFrameEditor(NodeType.Config, typeof(PrintConfigFrame));
            RegisterFrameEditor(NodeType.SmartSource, typeof(SmartSourceFrame));
            RegisterFrameEditor(NodeType.MetaSource, typeof(MetaSourceFrame));
            RegisterFrameEditor(NodeType.PrivateTemplate, typeof(PrivateTemplateFrame));
        }

        /// <summary>
        /// 确定指定操作能否被执行。
        /// <br />修改默认的操作执行状态。
        /// </summary>
        /// <param name="actionInfo">操作信息</param>
        /// <returns>如果能 则返回 true ， 否则返回 false。</returns>
        public override bool OnCanUseAction(ActionInfo actionInfo)
        {
            // Every case below depends on the focused node's type. For example, on a Printer node
            // outside edit mode, AppendPrinter and DeletePrinter are true and AppendConfig is
            // false.
            NodeType nodeType = (NodeType)CurrentNode["FType"];

            switch (actionInfo.Key)
            {
                case "AppendPrinter":
                    // Structural actions are blocked in edit mode, so a second row cannot be
                    // appended before the first is saved or undone.
                    if (EditMode) return false;
                    return (nodeType == NodeType.Root || nodeType == NodeType.Printers || nodeType == NodeType.Printer);
                case "DeletePrinter":
                    if (EditMode) return false;
                    return (nodeType == NodeType.Printer);
                case "AppendConfig":
                    if (EditMode) return false;
                    return (nodeType == NodeType.Root || nodeType == NodeType.Configs || nodeType == NodeType.Config);
                case "DeleteConfig":
                    if (EditMode) return false;
                    return (nodeType == NodeType.Config);
                // Save and Undo are the reverse of every other action: they are available only in
                // edit mode.
                case "Save":
                    return EditMode;
                case "Undo":
                    return EditMode;
                case "DesignTemplate":
                    if (EditMode) return false;
                    // DesignTemplate is allowed only on a private template node and
                    // MappingTemplate only on a public one, which matches the template type chosen
                    // in CreateConfigChildNodes.
                    return Equals(NodeType.PrivateTemplate, nodeType);
                case "MappingTemplate":
                    if (EditMode) return false;
                    return Equals(NodeType.PublicTemplate, nodeType);
                case "Close":
                    return !EditMode;
            }

            // Any key not listed above falls back to the base class rule.
            return base.OnCanUseAction(actionInfo);
        }

        #endregion


        /// <summary>
        /// 撤销
        /// </summary>
        private void OnUndo(object sender, ActionEventArgs e)
        {
            if (LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_UndoMessage))
            {
                // The current frame's pending edits are also discarded, so the editor stops
                // showing values that no longer exist in the data.
                dsMaster.CancelChanges();

                if (CurrentFrame != null)
                    CurrentFrame.CancelChanges();

                dsMaster.CancelChanges();

                // Edit mode is turned off before the node cleanup, so ReBuildActions at the end
                // sees the normal state.
                EditMode = false;

                // A row that was appended and never saved is Detached or Added, so its tree node
                // would point at a row that no longer exists and is removed.
                if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
                {
                    // The node is captured first because moving focus to PreviousNode changes
                    // CurrentNode; deleting after the move also avoids removing the focused node.
                    TreeListNode node = CurrentNode;
                    treeList.FocusedNode = PreviousNode;
                    treeList.DeleteNode(node);
                }

                ReBuildActions();
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSave(object sender, ActionEventArgs e)
        {
            // The original cursor is kept so the finally block can restore it on success or
            // failure.
            Cursor cursorB = Cursor;

            try
            {
                Cursor = Cursors.AppStarting;

                // The frame pushes its edits into the shared sources first, then the whole tree
                // from dsMaster down is accepted. If either call throws, the error is shown and
                // EditMode stays on, so the user can correct it and save again.
                CurrentFrame.AcceptChanges();
                dsMaster.AcceptChanges(true);
                EditMode = false;
                ReBuildActions();

                
                NodeType nodeType = (NodeType)CurrentNode["FType"];

                // A saved configuration may have changed its source or template type, so its child
                // nodes are rebuilt to match the new values.
                if (nodeType == NodeType.Config)
                {
                    // BeginUpdate and EndUpdate, the latter in finally, keep the tree from
                    // repainting between deleting the old children and adding the new ones.
                    treeList.BeginUpdate();

                    try
                    {
                        bool oldExpanded = CurrentNode.Expanded;

                        // Deleting index 0 until the list is empty avoids skipping nodes while the
                        // collection shrinks.
                        while (CurrentNode.Nodes.Count > 0)
                            treeList.DeleteNode(CurrentNode.Nodes[0]);

                        CreateConfigChildNodes(CurrentNode, CurrentRow);
                        // The expanded state is restored because rebuilding the children would
                        // otherwise leave the node collapsed.
                        CurrentNode.Expanded = oldExpanded;
                    }
                    finally
                    {
                        treeList.EndUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Save errors are shown in a message box and not rethrown, so the form stays open.
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                Cursor = cursorB;
            }
        }

        /// <summary>
        /// 初始化子主数据源的事件
        /// </summary>
        protected override void OnInitializationEvents()
        {
            base.OnInitializationEvents();

            // These handlers fill default values when rows are added through AddNew in the append
            // actions or in the frames.
            dsPrinter.SourceEvents.CurrentTableNewRow += PrinterTableNewRow;
            dsConfigs.SourceEvents.CurrentTableNewRow += ConfigTableNewRow;
            dsConfigPrinter.SourceEvents.CurrentTableNewRow += ConfigPrinterTableNewRow;
        }

        /// <summary>
        /// 配置的打印机新增行事件的监听方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigPrinterTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // 生成次序号
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsConfigPrinter);
        }

        /// <summary>
        /// 配置的新增行事件的监听方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // New configurations start at 0 for both types, so after saving they get a
            // metadata-source node and a private-template node.
            e.Row["FSourceType"] = 0;
            e.Row["FTemplateType"] = 0;
        }

        /// <summary>
        /// 打印机的新增行事件的监听方法。
        /// </summary>
        /// <param name="sender">事件提交者。</param>
        /// <param name="e">事件参数。</param>
        private void PrinterTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // 生成次序号
            e.Row["FOrder"] = CommonHelper.GetNextOrder(dsPrinter);
        }

        /// <summary>
        /// 当前节点改变事件
        /// </summary>
        /// <param name="curNode"></param>
        protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
        {
            base.OnUpdateDataSourcePosition(curNode);

            NodeType nodeType = (NodeType)curNode["FType"];

            // A row not yet added to its table (Detached) has no position to find, so the sources
            // are left where they are.
            if (CurrentRow.RowState == DataRowState.Detached)
                return;

            switch (nodeType)
            {
                case NodeType.Printer:
                    // Printer and Config nodes carry their own rows, so each is located by its
                    // FRowID.
                    dsPrinter.Position = dsPrinter.Find("FRowID", CurrentRow["FRowID"]);
                    break;
                case NodeType.Config:
                    dsConfigs.Position = dsConfigs.Find("FRowID", CurrentRow["FRowID"]);
                    break;
                case NodeType.MetaSource:
                case NodeType.SmartSource:
                case NodeType.PrivateTemplate:
                case NodeType.PublicTemplate:
                    // Source and template nodes carry the dsSource row. dsConfigs is positioned
                    // first through FConfigID so the linked dsSource holds that configuration's
                    // rows, and only then is the source row found by FRowID.
                    dsConfigs.Position = dsConfigs.Find("FRowID", CurrentRow["FConfigID"]);
                    dsSource.Position = dsSource.Find("FRowID", CurrentRow["FRowID"]);
                    break;
            }
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base Dispose releases everything
            // else the base form owns.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 导航节点类型
        /// </summary>
        private enum NodeType
        {
            /// <summary>
            /// 根节点
            /// </summary>
            Root = 0,

            /// <summary>
            /// 打印机文件夹
            /// </summary>
            Printers = 1,

            /// <summary>
            /// 打印机
            /// </summary>
            Printer = 2,

            /// <summary>
            /// 配置文件夹
            /// </summary>
            Configs = 3,

            /// <summary>
            /// 配置
            /// </summary>
            Config = 4,

            /// <summary>
            /// 元数据源配置
            /// </summary>
            MetaSource = 5,

            /// <summary>
            /// 智能数据源配置
            /// </summary>
            SmartSource = 6,

            /// <summary>
            /// 私有模版配置
            /// </summary>
            PrivateTemplate = 7,

            /// <summary>
            /// 公开模版配置
            /// </summary>
            PublicTemplate = 8
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintSettingForm));
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsPrinter = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFRootID = new Furious.Data.SmartColumn();
            this.dsColumnFPrinterNumber = new Furious.Data.SmartColumn();
            this.dsColumnFPrinterName = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsConfigs = new Furious.Data.SmartSource();
            this.dsConfigPrinter = new Furious.Data.SmartSource();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.dsColumnFConfigID = new Furious.Data.SmartColumn();
            this.dsColumnFPrinterID = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsSource = new Furious.Data.SmartSource();
            this.dsColumn = new Furious.Data.SmartSource();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFParamName = new Furious.Data.SmartColumn();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.dsColumnFSourceID = new Furious.Data.SmartColumn();
            this.dsTemplate = new Furious.Data.SmartSource();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.dsColumnFTemplateID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.dsColumnFSourceType = new Furious.Data.SmartColumn();
            this.dsColumnFTemplateType = new Furious.Data.SmartColumn();
            this.dsColumnFNumber = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfigs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfigPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.splitContainer.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.splitContainer.Size = new System.Drawing.Size(698, 407);
            // 
            // gpTree
            // 
            this.gpTree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gpTree.Size = new System.Drawing.Size(196, 403);
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsPrinter);
            this.dsMaster.Childs.Add(this.dsConfigs);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID\r\nFROM \r\n  T_PrintSetting_Root", null, null);
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_PrintSetting_Root";
            // 
            // dsPrinter
            // 
            this.dsPrinter.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFRootID,
            this.dsColumnFPrinterNumber,
            this.dsColumnFPrinterName,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFOrder});
            this.dsPrinter.Key = "dsPrinter";
            this.dsPrinter.OwnerControl = this;
            this.dsPrinter.ParentSource = this.dsMaster;
            this.dsPrinter.PrimaryColumns.Add(this.smartColumn1);
            this.dsPrinter.Relation.CurrentColumns.Add(this.dsColumnFRootID);
            this.dsPrinter.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsPrinter.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FRootID,\r\n  FPrinterNumber,\r\n  FPrinterName,\r\n  FChsName,\r\n  FChtName,\r\n " +
                    " FEnName,\r\n  FOrder\r\nFROM \r\n  T_PrintSetting_Printer", null, null);
            this.dsPrinter.TableCaption = null;
            this.dsPrinter.TableName = "T_PrintSetting_Printer";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFRootID
            // 
            this.dsColumnFRootID.FieldAlias = null;
            this.dsColumnFRootID.FieldName = "FRootID";
            this.dsColumnFRootID.FullName = "FRootID";
            // 
            // dsColumnFPrinterNumber
            // 
            this.dsColumnFPrinterNumber.AllowEmpty = false;
            this.dsColumnFPrinterNumber.AllowExists = false;
            this.dsColumnFPrinterNumber.FieldAlias = null;
            this.dsColumnFPrinterNumber.FieldCaption = "打印机编码";
            this.dsColumnFPrinterNumber.FieldName = "FPrinterNumber";
            this.dsColumnFPrinterNumber.FullName = "FPrinterNumber";
            // 
            // dsColumnFPrinterName
            // 
            this.dsColumnFPrinterName.AllowEmpty = false;
            this.dsColumnFPrinterName.AllowExists = false;
            this.dsColumnFPrinterName.FieldAlias = null;
            this.dsColumnFPrinterName.FieldCaption = "打印机";
            this.dsColumnFPrinterName.FieldName = "FPrinterName";
            this.dsColumnFPrinterName.FullName = "FPrinterName";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.AllowEmpty = false;
            this.dsColumnFChsName.AllowExists = false;
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "打印机名称(简体)";
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.AllowEmpty = false;
            this.dsColumnFChtName.AllowExists = false;
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldCaption = "打印机名称(繁体)";
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.AllowEmpty = false;
            this.dsColumnFEnName.AllowExists = false;
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldCaption = "打印机名称(英文)";
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsConfigs
            // 
            this.dsConfigs.Childs.Add(this.dsConfigPrinter);
            this.dsConfigs.Childs.Add(this.dsSource);
            this.dsConfigs.Childs.Add(this.dsTemplate);
            this.dsConfigs.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn2,
            this.dsColumnFOwnerID,
            this.smartColumn3,
            this.dsColumnFSourceType,
            this.dsColumnFTemplateType,
            this.dsColumnFNumber,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6});
            this.dsConfigs.Key = "dsConfigs";
            this.dsConfigs.OwnerControl = this;
            this.dsConfigs.ParentSource = this.dsMaster;
            this.dsConfigs.PrimaryColumns.Add(this.smartColumn2);
            this.dsConfigs.Relation.CurrentColumns.Add(this.smartColumn3);
            this.dsConfigs.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsConfigs.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FOwnerID,\r\n  FRootID,\r\n  FSourceType,\r\n  FTemplateType,\r\n  FNu" +
                    "mber,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName\r\nFROM \r\n  T_PrintSetting_Config", null, null);
            this.dsConfigs.TableCaption = "远程打印配置";
            this.dsConfigs.TableName = "T_PrintSetting_Config";
            // 
            // dsConfigPrinter
            // 
            this.dsConfigPrinter.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn7,
            this.dsColumnFConfigID,
            this.dsColumnFPrinterID,
            this.smartColumn8});
            this.dsConfigPrinter.Key = "dsConfigPrinter";
            this.dsConfigPrinter.OwnerControl = this;
            this.dsConfigPrinter.ParentSource = this.dsConfigs;
            this.dsConfigPrinter.PrimaryColumns.Add(this.smartColumn7);
            this.dsConfigPrinter.Relation.CurrentColumns.Add(this.dsColumnFConfigID);
            this.dsConfigPrinter.Relation.ParentColumns.Add(this.smartColumn2);
            this.dsConfigPrinter.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FConfigID,\r\n  FPrinterID,\r\n  FOrder\r\nFROM \r\n  T_PrintSe" +
                    "tting_Config_Printer", null, null);
            this.dsConfigPrinter.TableCaption = null;
            this.dsConfigPrinter.TableName = "T_PrintSetting_Config_Printer";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FRowID";
            this.smartColumn7.FullName = "FRowID";
            // 
            // dsColumnFConfigID
            // 
            this.dsColumnFConfigID.FieldAlias = null;
            this.dsColumnFConfigID.FieldName = "FConfigID";
            this.dsColumnFConfigID.FullName = "FConfigID";
            // 
            // dsColumnFPrinterID
            // 
            this.dsColumnFPrinterID.FieldAlias = null;
            this.dsColumnFPrinterID.FieldName = "FPrinterID";
            this.dsColumnFPrinterID.FullName = "FPrinterID";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FOrder";
            this.smartColumn8.FullName = "FOrder";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FRowID";
            this.smartColumn2.FullName = "FRowID";
            // 
            // dsSource
            // 
            this.dsSource.Childs.Add(this.dsColumn);
            this.dsSource.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn9,
            this.smartColumn10,
            this.dsColumnFSourceID});
            this.dsSource.Key = "dsSource";
            this.dsSource.OwnerControl = this;
            this.dsSource.ParentSource = this.dsConfigs;
            this.dsSource.PrimaryColumns.Add(this.smartColumn9);
            this.dsSource.Relation.CurrentColumns.Add(this.smartColumn10);
            this.dsSource.Relation.ParentColumns.Add(this.smartColumn2);
            this.dsSource.SourceScript = new Furious.Data.SqlScript("SELECT FRowID,\r\n       FConfigID,\r\n       FSourceID\r\n  FROM T_PrintSetting_Confi" +
                    "g_Source", null, null);
            this.dsSource.TableCaption = null;
            this.dsSource.TableName = "T_PrintSetting_Config_Source";
            // 
            // dsColumn
            // 
            this.dsColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn11,
            this.smartColumn12,
            this.dsColumnFLinkColumnID,
            this.dsColumnFParamName});
            this.dsColumn.Key = "dsColumn";
            this.dsColumn.OwnerControl = this;
            this.dsColumn.ParentSource = this.dsSource;
            this.dsColumn.PrimaryColumns.Add(this.smartColumn11);
            this.dsColumn.Relation.CurrentColumns.Add(this.smartColumn12);
            this.dsColumn.Relation.ParentColumns.Add(this.smartColumn9);
            this.dsColumn.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FSourceID,\r\n  FLinkColumnID,\r\n  FParamName,\r\n  FOrder\r" +
                    "\nFROM \r\n  T_PrintSetting_Config_Filter", null, null);
            this.dsColumn.TableCaption = null;
            this.dsColumn.TableName = "T_PrintSetting_Config_Filter";
            // 
            // smartColumn11
            // 
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldName = "FRowID";
            this.smartColumn11.FullName = "FRowID";
            // 
            // smartColumn12
            // 
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldName = "FSourceID";
            this.smartColumn12.FullName = "FSourceID";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
            // 
            // dsColumnFParamName
            // 
            this.dsColumnFParamName.FieldAlias = null;
            this.dsColumnFParamName.FieldName = "FParamName";
            this.dsColumnFParamName.FullName = "FParamName";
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
            this.smartColumn10.FieldName = "FConfigID";
            this.smartColumn10.FullName = "FConfigID";
            // 
            // dsColumnFSourceID
            // 
            this.dsColumnFSourceID.FieldAlias = null;
            this.dsColumnFSourceID.FieldName = "FSourceID";
            this.dsColumnFSourceID.FullName = "FSourceID";
            // 
            // dsTemplate
            // 
            this.dsTemplate.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn13,
            this.smartColumn14,
            this.dsColumnFTemplateID});
            this.dsTemplate.Key = "dsTemplate";
            this.dsTemplate.OwnerControl = this;
            this.dsTemplate.ParentSource = this.dsConfigs;
            this.dsTemplate.PrimaryColumns.Add(this.smartColumn13);
            this.dsTemplate.Relation.CurrentColumns.Add(this.smartColumn14);
            this.dsTemplate.Relation.ParentColumns.Add(this.smartColumn2);
            this.dsTemplate.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FConfigID,\r\n  FTemplateID,\r\n  FOrder\r\nFROM \r\n  T_PrintSe" +
                    "tting_Config_Template", null, null);
            this.dsTemplate.TableCaption = null;
            this.dsTemplate.TableName = "T_PrintSetting_Config_Template";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = null;
            this.smartColumn13.FieldName = "FRowID";
            this.smartColumn13.FullName = "FRowID";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FConfigID";
            this.smartColumn14.FullName = "FConfigID";
            // 
            // dsColumnFTemplateID
            // 
            this.dsColumnFTemplateID.FieldAlias = null;
            this.dsColumnFTemplateID.FieldName = "FTemplateID";
            this.dsColumnFTemplateID.FullName = "FTemplateID";
            // 
            // dsColumnFOwnerID
            // 
            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FRootID";
            this.smartColumn3.FullName = "FRootID";
            // 
            // dsColumnFSourceType
            // 
            this.dsColumnFSourceType.FieldAlias = null;
            this.dsColumnFSourceType.FieldName = "FSourceType";
            this.dsColumnFSourceType.FullName = "FSourceType";
            // 
            // dsColumnFTemplateType
            // 
            this.dsColumnFTemplateType.FieldAlias = null;
            this.dsColumnFTemplateType.FieldName = "FTemplateType";
            this.dsColumnFTemplateType.FullName = "FTemplateType";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.AllowExists = false;
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldCaption = "远程打印配置编码";
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            // 
            // smartColumn4
            // 
            this.smartColumn4.AllowEmpty = false;
            this.smartColumn4.AllowExists = false;
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldCaption = "远程打印配置(简体)";
            this.smartColumn4.FieldName = "FChsName";
            this.smartColumn4.FullName = "FChsName";
            // 
            // smartColumn5
            // 
            this.smartColumn5.AllowEmpty = false;
            this.smartColumn5.AllowExists = false;
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldCaption = "远程打印配置(繁体)";
            this.smartColumn5.FieldName = "FChtName";
            this.smartColumn5.FullName = "FChtName";
            // 
            // smartColumn6
            // 
            this.smartColumn6.AllowEmpty = false;
            this.smartColumn6.AllowExists = false;
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldCaption = "远程打印配置(英文)";
            this.smartColumn6.FieldName = "FEnName";
            this.smartColumn6.FullName = "FEnName";
            // 
            // PrintSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 407);
            this.Name = "PrintSettingForm";
            this.Text = "PrintSettingForm";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfigs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConfigPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region 设计器控件

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 主数据源
        /// </summary>
        private SmartSource dsMaster;

        /// <summary>
        /// 打印机数据源
        /// </summary>
        private SmartSource dsPrinter;

        /// <summary>
        /// 打印机主键列
        /// </summary>
        private SmartColumn smartColumn1;

        /// <summary>
        /// 打印机:所属根节点列
        /// </summary>
        private SmartColumn dsColumnFRootID;

        /// <summary>
        /// 打印机:打印机代号列
        /// </summary>
        private SmartColumn dsColumnFPrinterNumber;

        /// <summary>
        /// 打印机:打印机名称列
        /// </summary>
        private SmartColumn dsColumnFPrinterName;

        /// <summary>
        /// 打印机:简体列
        /// </summary>
        private SmartColumn dsColumnFChsName;

        /// <summary>
        /// 打印机:繁体列
        /// </summary>
        private SmartColumn dsColumnFChtName;

        /// <summary>
        /// 打印机:英文列
        /// </summary>
        private SmartColumn dsColumnFEnName;

        /// <summary>
        /// 主数据源:主键列
        /// </summary>
        private SmartColumn dsColumnFRowID;

        /// <summary>
        /// 打印机:次序列
        /// </summary>
        private SmartColumn dsColumnFOrder;

        /// <summary>
        /// 远程打印设置数据源
        /// </summary>
        private SmartSource dsConfigs;

        /// <summary>
        /// 远程打印设置:主键列
        /// </summary>
        private SmartColumn smartColumn2;

        /// <summary>
        /// 远程打印设置:组织ID列
        /// </summary>
        private SmartColumn dsColumnFOwnerID;

        /// <summary>
        /// 远程打印设置:所属根节点列
        /// </summary>
        private SmartColumn smartColumn3;

        /// <summary>
        /// 远程打印设置:数据源类型列
        /// </summary>
        private SmartColumn dsColumnFSourceType;

        /// <summary>
        /// 远程打印设置:模板类型列
        /// </summary>
        private SmartColumn dsColumnFTemplateType;

        /// <summary>
        /// 远程打印设置:简体列
        /// </summary>
        private SmartColumn smartColumn4;

        /// <summary>
        /// 远程打印设置:繁体列
        /// </summary>
        private SmartColumn smartColumn5;

        /// <summary>
        /// 远程打印设置:英文列
        /// </summary>
        private SmartColumn smartColumn6;

        /// <summary>
        /// 远程打印设置:远程打印设置编号列
        /// </summary>
        private SmartColumn dsColumnFNumber;

        /// <summary>
        /// 配置的打印机数据源
        /// </summary>
        private SmartSource dsConfigPrinter;

        /// <summary>
        /// 配置的打印机:主键列
        /// </summary>
        private SmartColumn smartColumn7;

        /// <summary>
        /// 配置的打印机:远程打印设置ID列
        /// </summary>
        private SmartColumn dsColumnFConfigID;

        /// <summary>
        /// 配置的打印机:打印机ID列
        /// </summary>
        private SmartColumn dsColumnFPrinterID;

        /// <summary>
        /// 配置的打印机:次序列
        /// </summary>
        private SmartColumn smartColumn8;

        /// <summary>
        /// 数据源数据源
        /// </summary>
        private SmartSource dsSource;

        /// <summary>
        /// 数据源:主键列
        /// </summary>
        private SmartColumn smartColumn9;

        /// <summary>
        /// 数据源:远程打印设置ID列
        /// </summary>
        private SmartColumn smartColumn10;

        /// <summary>
        /// 数据源:数据源ID列
        /// </summary>
        private SmartColumn dsColumnFSourceID;

        /// <summary>
        /// 数据源字段数据源
        /// </summary>
        private SmartSource dsColumn;

        /// <summary>
        /// 数据源字段:主键列
        /// </summary>
        private SmartColumn smartColumn11;

        /// <summary>
        /// 数据源字段:数据源ID列
        /// </summary>
        private SmartColumn smartColumn12;

        /// <summary>
        /// 数据源字段:字段ID列
        /// </summary>
        private SmartColumn dsColumnFLinkColumnID;

        /// <summary>
        /// 数据源字段:过滤参数名列
        /// </summary>
        private SmartColumn dsColumnFParamName;

        /// <summary>
        /// 报表模板数据源
        /// </summary>
        private SmartSource dsTemplate;

        /// <summary>
        /// 报表模板:主键列
        /// </summary>
        private SmartColumn smartColumn13;

        /// <summary>
        /// 报表模板:远程打印设置ID列
        /// </summary>
        private SmartColumn smartColumn14;

        /// <summary>
        /// 报表模板:报表模板ID列
        /// </summary>
        private SmartColumn dsColumnFTemplateID;

        #endregion
    }
}
