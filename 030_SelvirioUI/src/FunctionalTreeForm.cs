/*
 * Maintains an editable tree of group nodes, function nodes and permission entries, built from
 * three linked data sources plus an image source and shown beside an editor frame. Focusing a node
 * moves each source's position to that node's row. It then shows a cached editor frame for the
 * node type in the right panel. Toolbar actions are registered by key during initialization and
 * enabled per node type and edit state in OnCanUseAction. Add actions create rows and nodes and
 * set EditMode, which locks focus changes and collapsing until Save commits or Undo cancels.
 * Drag-and-drop regrouping, sibling reordering, XML export and adapter-based import and export
 * work on the same rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.UI.Properties;
using Constants=Selvirio.Common.Constants;
using Resources=Selvirio.UI.Properties.Resources;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionInfoGroup = Selvirio.Business.ActionInfoGroup;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;
using ActionHandler = Selvirio.Business.ActionHandler;

namespace Selvirio.UI
{
    /// <summary>
    /// Tree form that also serves as the IFrameContainer for its editor frames. It exposes its
    /// right split panel as their Parent, and frames read edit state from it.
    /// </summary>
    public class FunctionalTreeForm : MdiChildForm, IFrameContainer
    {
        /// <summary>
        /// A root row whose FRowID equals this value becomes a DesktopRoot node; every other root
        /// row becomes a CompactRoot node.
        /// </summary>
        private static readonly  Guid DesktopRootId = new Guid ( "{30000000-0000-0000-0000-000000000001}" );
    /// <summary>
    /// Built by parsing Guid.Empty's text, so it equals Guid.Empty; InitializationTree treats rows
    /// whose FOwnerID matches it and whose FParentID is null as tree roots.
    /// </summary>
    private static readonly  Guid RootOwnerId = new Guid(Guid.Empty.ToString());
    
        /// <summary>
        /// Frame currently shown for the focused node, taken from frameInstances; null when the
        /// node type has no registered editor. Its HasChanged flag feeds EditMode.
        /// </summary>
        private FrameBase currentFrame;
    /// <summary>
    /// Node that had focus before the current one, recorded in TreeListFocusedNodeChanged; OnUndo
    /// moves focus back here before deleting an unsaved node.
    /// </summary>
    private TreeListNode previousNode;
    /// <summary>
    /// Set by a single left click in TreeListMouseDown and cleared by the next qualifying
    /// TreeListMouseMove, so one press starts at most one drag.
    /// </summary>
    private bool templateFolderNodeDraging;
     /// <summary>
     /// Explicit edit flag raised by the add actions; the EditMode property also reports true when
     /// the frame has changes, even if this is false.
     /// </summary>
     private bool editMode;

        /// <summary>
        /// Assigned in InitializationTree from the proxy factory and shared with the data sources;
        /// the add actions and schema export query through it.
        /// </summary>
        public ISingleDbAccess DbAccess
    {
      get; private set;
    }

    /// <summary>
    /// First selected node; callers assume the selection is not empty.
    /// </summary>
    public TreeListNode CurrentNode
    {
      get
      {
        return treeList.Selection[0];
      }
    }
    
    /// <summary>
    /// Every node this form builds stores its DataRow in the FObject cell, so the cast yields the
    /// group, function or permission row behind the current node.
    /// </summary>
    public DataRow CurrentRow
    {
      get
      {
        return ( DataRow )CurrentNode[ "FObject" ];
      }
    }

    /// <summary>
    /// The node type is stored in the hidden FNodeType cell when each node is appended.
    /// </summary>
    internal FunctaionalTreeNodeType CurrentNodeType
    {
      get
      {
        return ( FunctaionalTreeNodeType )CurrentNode[ "FNodeType" ];
      }
    }

    /// <summary>
    /// Maps each node type to the frame class that edits it, filled once by
    /// InitializationFrameEditors; desktop and compact variants share a frame class.
    /// </summary>
    private readonly Dictionary<FunctaionalTreeNodeType, Type> frameEditors = new Dictionary<FunctaionalTreeNodeType, Type> ();
    /// <summary>
    /// Frames created lazily, one per node type, and reused for every later node of that type.
    /// DesktopFunc and CompactFunc each get their own instance even though they share a class.
    /// </summary>
    private readonly Dictionary<FunctaionalTreeNodeType, FrameBase> frameInstances = new Dictionary<FunctaionalTreeNodeType, FrameBase> ();

        public FunctionalTreeForm()
        {
            InitializeComponent();
        }
        
        #region Override Methods

        /// <summary>
        /// 功能改动状态。可以引起树节点重绘等功能限制。
        /// </summary>
        public bool EditMode
    {
      // True while the explicit flag is set or while the shown frame reports unsaved changes, so
      // edits typed into a frame also lock the tree.
      get
      {
        if (editMode)
          return true;
        return currentFrame != null && currentFrame.HasChanged;
      }
      // Only an actual change of the flag rebuilds the action UI; assigning the current value does
      // nothing.
      set
      {
        if(!Equals( editMode, value))
        {
          editMode = value;
          // Rebuilds the container's actions so their enabled state is computed again for the new
          // mode.
          this.FunctionalContainer.BuildCurrentUI ();
        }
      }
    }

    /// <summary>
    /// Initialization order matters. Action groups come first because they register adapter editor
    /// handlers. The fixed handlers are registered next and overwrite any same-named key. The frame
    /// editor map is filled before the tree is loaded, so editors exist by the time nodes appear.
    /// </summary>
    protected override void OnInitialization ()
    {
      base.OnInitialization ();

      // Images are added under keys so later code can look them up by name; the data-driven images
      // are added in InitializationTree.
      this.imageSmall.AddImage ( Resources.Common_FunctionalTree, "Tree" );
      this.imageSmall.AddImage ( Resources.Common_FunctionalNode, "Node" );
      this.imageSmall.AddImage ( Resources.Common_Functional, "Item" );
      this.imageSmall.AddImage ( Resources.Simg_Field );
      this.imageSmall.AddImage ( Resources.Simg_Lock, "Permission" );

      this.InitializationActionGroups ();
      this.InitializationActionHandlers ();
      this.InitializationFrameEditors ();
      this.InitializationTree ();

      // Dragging is started by hand: MouseDown arms a flag and MouseMove calls DoDragDrop.
      this.treeList.MouseDown += new MouseEventHandler ( TreeListMouseDown );
      this.treeList.MouseMove += new MouseEventHandler ( TreeListMouseMove );

      // The tree's AllowDrop is set in InitializeComponent; these handlers decide the drop effect
      // and perform the move.
      treeList.DragDrop += this.TreeListDragDrop;
      treeList.DragOver += this.TreeListDragOver;
    }
        #region Event Drop
        /// <summary>
        /// Decides the drop effect while a node is dragged over the tree. Pointing at empty space
        /// or at the dragged node's own parent gives None. A CompactFunc may only move onto a
        /// CompactNode, and a DesktopFunc only onto a DesktopNode. Other drags leave the effect
        /// unchanged. For example, dragging a desktop function over a compact group yields None.
        /// </summary>
        private void TreeListDragOver(object sender, DragEventArgs e)
    {
      // Drag coordinates arrive in screen space and must be converted before hit-testing.
      Point p = treeList.PointToClient ( new Point ( e.X, e.Y ) );
      TreeListHitInfo hitInfo = treeList.CalcHitInfo ( p );

      // The payload is the node passed to DoDragDrop in TreeListMouseMove; other data gives null
      // and skips the type checks.
      TreeListNode curNode = e.Data.GetData ( typeof ( TreeListNode ) ) as TreeListNode;

      if (hitInfo.HitInfoType != HitInfoType.None && hitInfo.Node != null)
      {
        if (curNode != null)
        {
          if (hitInfo.Node == curNode)
          {
            e.Effect = DragDropEffects.None;
          }

          // Dropping into the group that already holds the node would only re-append it there, so
          // it is refused.
          if (hitInfo.Node == curNode.ParentNode)
          {
            e.Effect = DragDropEffects.None;
            return;
          }

          FunctaionalTreeNodeType curType = ( FunctaionalTreeNodeType )curNode["FNodeType"];
          FunctaionalTreeNodeType dragType = ( FunctaionalTreeNodeType )hitInfo.Node["FNodeType"];

          // Function nodes can move only between groups of their own flavor, which keeps a
          // function inside the root it belongs to.
          if (curType == FunctaionalTreeNodeType.CompactFunc)
          {
            e.Effect = (dragType == FunctaionalTreeNodeType.CompactNode) ? DragDropEffects.Move : DragDropEffects.None;
          }

          if (curType == FunctaionalTreeNodeType.DesktopFunc)
          {
            e.Effect = (dragType == FunctaionalTreeNodeType.DesktopNode) ? DragDropEffects.Move : DragDropEffects.None;
            return;
          }
        }
      }
      else
      {
        e.Effect = DragDropEffects.None;
        return;
      }
    }

    /// <summary>
    /// Moves a dragged function row to the group under the cursor and rebuilds its node there. It
    /// points the row's FNodeID at the drop group's FRowID and gives it the next FOrder in that
    /// group, placing it last. It then commits dsFunctional and appends a copy of the node and its
    /// children under the drop node. This relies on DragOver having allowed only drops onto a group
    /// node.
    /// </summary>
    private void TreeListDragDrop(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;

      Point p = treeList.PointToClient ( new Point ( e.X, e.Y ) );
      TreeListHitInfo hitInfo = treeList.CalcHitInfo ( p );

      TreeListNode dropNode = hitInfo.Node;
      TreeListNode curNode = e.Data.GetData ( typeof ( TreeListNode ) ) as TreeListNode;

      if (curNode == null)
        return;

      treeList.BeginUpdate ();
      try
      {
        DataRow curRow = ( DataRow )curNode["FObject"];
        // The group link is changed on the same DataRow the node holds, so the new node and the
        // data stay in step.
        curRow["FNodeID"] = ( ( DataRow )dropNode["FObject"] )["FRowID"];

        // The filter limits the order computation to rows of the target group, e.g.
        // FNodeID='<group id>', so the numbering continues from that group's own maximum.
        string filter = string.Format ( "FNodeID='{0}'", curRow["FNodeID"] );
        curRow["FOrder"] = CommonHelper.GetNextOrder ( curRow.Table, "FOrder", filter );
        curRow.EndEdit ();

        // This is the same commit call OnSave uses for function rows, so a drop is committed at
        // once rather than waiting for Save.
        dsFunctional.AcceptChanges ( true );
        TreeListNode newNode = treeList.AppendNode ( new object[] { curNode["FNodeType"], curNode["FCaption"], curNode["FObject"] }, dropNode );

        newNode.ImageIndex = newNode.SelectImageIndex = curNode.ImageIndex;

        TreeListNode newChildNode;
        // Function nodes only hold permission nodes, which have no children, so copying one level
        // carries the whole visible subtree.
        foreach (TreeListNode childNode in curNode.Nodes)
        {
          newChildNode = treeList.AppendNode ( new object[] { childNode["FNodeType"], childNode["FCaption"], childNode["FObject"] }, newNode );
          newChildNode.ImageIndex = newChildNode.SelectImageIndex = childNode.ImageIndex;
        }

        // The old node is removed only after its children were read and copied.
        treeList.DeleteNode ( curNode );
      }
      finally
      {
        treeList.EndUpdate ();
      }
    }

    /// <summary>
    /// Starts a drag once per armed press, and only for function nodes. The flag is cleared before
    /// hit-testing, so moving over empty space still uses up the press. The cursor position is read
    /// again rather than taken from the event args.
    /// </summary>
    private void TreeListMouseMove(object sender, MouseEventArgs e)
    {
      if (!this.templateFolderNodeDraging)
        return;

      if (treeList.Selection.Count <= 0)
        return;

      if (e.Button != MouseButtons.Left)
        return;

      this.templateFolderNodeDraging = false;

      Point p = treeList.PointToClient ( Cursor.Position );
      TreeListHitInfo hitInfo = treeList.CalcHitInfo ( p );
      if (hitInfo.HitInfoType == HitInfoType.None)
        return;

      TreeListNode node = hitInfo.Node;
      if (node != null)
      {
        FunctaionalTreeNodeType nodeType = ( FunctaionalTreeNodeType )node["FNodeType"];
        if (nodeType == FunctaionalTreeNodeType.CompactFunc || nodeType == FunctaionalTreeNodeType.DesktopFunc)
        {
          treeList.DoDragDrop ( node, DragDropEffects.Move );
        }
      }
    }

        /// <summary>
        /// Arms dragging only on a single left click with something selected; double clicks and
        /// other buttons do not.
        /// </summary>
        private void TreeListMouseDown(object sender, MouseEventArgs e)
    {
      if (treeList.Selection.Count <= 0)
        return;

      if (e.Button == MouseButtons.Left && e.Clicks == 1)
      {
        this.templateFolderNodeDraging = true;
      }
    }
        #endregion
        
        /// <summary>
    /// 初始化菜单组
    /// </summary>
    private void InitializationActionGroups ()
    {
      List<ActionInfoGroup> groups = base.CurrentFunctionalInfo.ActionGroups;
      // Clearing first keeps a repeated initialization from duplicating groups.
      groups.Clear ();

      //分组设置
      ActionInfoGroup groupManager = new ActionInfoGroup
      {
        new ActionInfo("AppendGroup",Resources.FunctionalTree_AppendGroup, Resources.FunctionalTree_AddGroup, Shortcut.None),
        new ActionInfo("AppendFunc",Resources.FunctionalTree_AppendFunctional, Resources.Simg_Report_Add, Shortcut.None),
        new ActionInfo("AppendFuncAction",Resources.FunctionalTree_AppendAction, Resources.Simg_Report_Add, Shortcut.None)
      };
      ActionInfoGroup groupDelete = new ActionInfoGroup
      {
        new ActionInfo ( "DeleteGroup", Resources.FunctionalTree_DeleteGroup, Resources.Simg_Folder_Delete, Shortcut.None ),
        new ActionInfo ( "DeleteFunc", Resources.FunctionalTree_DeleteFunc, Resources.Simg_Report_Delete, Shortcut.None ),
        new ActionInfo ( "DeletePerm", Resources.FunctionalTree_DeleteAction, Resources.Simg_Report_Delete, Shortcut.None )
      };

      ActionInfoGroup groupEditors = new ActionInfoGroup();
      
      //分组额外编辑器autoaction
      IEnumerable<ILoadAdapter> adapters = base.ContainerAdapter.ResolveAll<ILoadAdapter> ();
      // Every load adapter with an EditorAction contributes one button and its handler.
      // OnCanUseAction enables such a button only for a function whose FFuncType resolves to that
      // adapter.
      foreach (ILoadAdapter adapter in adapters)
      {
        if (adapter.EditorAction != null)
        {
          groupEditors.Add ( adapter.EditorAction );
          this.RegisterActionHandler ( adapter.EditorAction.Key, adapter.EditorActionHandler );
        }
      }

      ActionInfoGroup groupDataExchange = new ActionInfoGroup
      {
          new ActionInfo ( "FuncationalSchema_Export", Resources.FunctionalTree_ExportSchema,Resources.Simg_ReportSystem_EnumParam, Shortcut.None ),
        new ActionInfo ( "DataExchange_AllImport", Resources.FunctionalTree_AllImport, Resources.Simg_Import, Shortcut.None ),
        new ActionInfo ( "DataExchange_AllExport", Resources.FunctionalTree_AllExport, Resources.Simg_Export, Shortcut.None ),
        new ActionInfo ( "DataExchange_Import", Resources.FunctionalTree_Import, Resources.Simg_Import, Shortcut.None ),
        new ActionInfo ( "DataExchange_Export", Resources.FunctionalTree_Export, Resources.Simg_Export, Shortcut.None )
      };

      //分组保存
      ActionInfoGroup groupSave = new ActionInfoGroup
      {
        new ActionInfo("Save",Resources.DocumentBase_Save, Resources.Common_Save, Shortcut.None ),
        new ActionInfo("Undo", Resources.DocumentBase_Undo, Resources.Common_Undo, Shortcut.None )
      };


      //组MoveUpDown
      ActionInfoGroup groupSort = new ActionInfoGroup
      {
        new ActionInfo ( "MoveUp", Resources.FunctionalTree_Up, Resources.Simg_Up, Shortcut.None ),
        new ActionInfo ( "MoveDown", Resources.FunctionalTree_Down, Resources.Simg_Down, Shortcut.None )
      };

      ActionInfoGroup groupCloseWindows = new ActionInfoGroup
      {
        new ActionInfo ( "Exit", Resources.DocumentBase_Close, Resources.Common_Close, Shortcut.None )
      };


      groups.Add ( groupManager );
      groups.Add ( groupDataExchange );
      groups.Add ( groupDelete );

      // The editor group is only added when some adapter supplied an action, so no empty group is
      // shown.
      if (groupEditors.Count > 0)
        groups.Add ( groupEditors );

      groups.Add ( groupSave );
      groups.Add ( groupSort );
      groups.Add ( groupCloseWindows );

    }
        /// <summary>
        /// 注册操作方法
        /// </summary>
        /// <param name="actionKey">操作键值</param>
        /// <param name="handler">操作方法</param>
        private void RegisterActionHandler(string actionKey, ActionHandler handler)
    {
      if (ActionHandlers.ContainsKey ( actionKey ))
      {
        ActionHandlers[actionKey] = handler;
      }
      else
      {
        ActionHandlers.Add ( actionKey, handler );
      }
    }

        /// <summary>
        /// 初始化操作方法集
        /// </summary>
        private void InitializationActionHandlers()
    {
      //初始化框架操作方法映射列表
      this.RegisterActionHandler ( "AppendGroup", this.OnAppendGroup );
      // Handlers are keyed by the same strings used in InitializationActionGroups.
      this.RegisterActionHandler ( "Undo", this.OnUndo );
      this.RegisterActionHandler ( "Save", this.OnSave );

      this.RegisterActionHandler ( "AppendFunc", this.OnAppendFunctional );
      this.RegisterActionHandler ( "AppendFuncAction", this.OnAppendFuncAction );
      this.RegisterActionHandler ( "DeleteGroup", this.OnDeleteGroup );
      this.RegisterActionHandler ( "DeletePerm", this.OnDeletePerm );
      this.RegisterActionHandler ( "DeleteFunc", this.OnDeleteFunctional );

      this.RegisterActionHandler ( "MoveUp", this.OnMoveUp );
      this.RegisterActionHandler ( "MoveDown", this.OnMoveDown );
      // Closing is disabled by OnCanUseAction while EditMode is true, so unsaved edits cannot be
      // left by this action.
      this.RegisterActionHandler ( "Exit", ( sender, e ) => Close () );

      this.RegisterActionHandler ( "FuncationalSchema_Export", OnFuncationalSchema );
      this.RegisterActionHandler ( "DataExchange_AllImport", this.OnDataExchangeAllImport );
      this.RegisterActionHandler ( "DataExchange_AllExport", this.OnDataExchangeAllExport );
      this.RegisterActionHandler ( "DataExchange_Import", this.OnDataExchangeImport );
      this.RegisterActionHandler ( "DataExchange_Export", this.OnDataExchangeExport );

    }

    /// <summary>
    /// Exports every function as XML. Rows are read straight from the database, not from
    /// dsFunctional, so uncommitted rows are not included. Each Function element gets FRowID,
    /// FClientType, FKey and FChsName attributes under a Functions root. The client type is found
    /// by walking the group chain in dsFunctionalNode. The document is built before the save
    /// dialog, and cancelling discards it.
    /// </summary>
    private void OnFuncationalSchema(object sender, ActionEventArgs e)
    {
      DataTable table = this.DbAccess.ExecuteTable ( "SELECT FRowID,FNodeID,FKey,FChsName FROM T_Functional" );

      XmlDocument document = new XmlDocument ();
      document.AppendChild ( document.CreateXmlDeclaration ( "1.0", "utf-8", "" ) );

      XmlElement element = ( XmlElement )document.AppendChild ( document.CreateElement ( "Functions" ) );
      XmlElement item;
      foreach (DataRowView r in table.DefaultView)
      {
        item = ( XmlElement ) element.AppendChild ( document.CreateElement ( "Function" ) );
        this.AppendAttribute(document, item, "FRowID", r["FRowID"]);
        // FNodeID is the function's group id; FindClientType climbs from there to the root to get
        // the type.
        this.AppendAttribute ( document, item, "FClientType", FindClientType ( ( Guid ) r["FNodeID"] ) );
        this.AppendAttribute(document, item, "FKey", r["FKey"]);
        this.AppendAttribute(document, item, "FChsName", r["FChsName"]);
      }

      SaveFileDialog dlg = new SaveFileDialog { FileName = "MelnomexFuncationalList.sft", Filter = "Melnomex Funcational List Files|*.sft" };
      if (dlg.ShowDialog () != DialogResult.OK)
        return;

      document.Save ( dlg.FileName );
    }

    /// <summary>
    /// Adds or replaces a named attribute on the node. A null value becomes an empty string, and
    /// DBNull.Value also prints as empty through ToString.
    /// </summary>
    private void AppendAttribute(XmlDocument document, XmlNode node, string name, object value)
    {
      XmlAttribute attribute = document.CreateAttribute ( name );
      attribute.Value = value == null ? string.Empty : value.ToString ();
      node.Attributes.SetNamedItem ( attribute );
    }

    /// <summary>
    /// Walks up FParentID links in the loaded group rows until it reaches a row with no parent, and
    /// returns that root's FType. For example, with group G under root R, FindClientType(G)
    /// recurses to R, R's FParentID is DBNull, and R.FType is returned. It expects every id on the
    /// chain to be present among the current rows.
    /// </summary>
    private ClientType FindClientType(Guid nodeId)
    {
      DataView view = new DataView ( this.dsFunctionalNode.CurrentTable, string.Format ( "FRowID='{0}'",nodeId ), "", DataViewRowState.CurrentRows );
      if (view[0]["FParentID"] != DBNull.Value)
        return FindClientType ( ( Guid ) view[0]["FParentID"] );

      return ( ClientType ) view[0]["FType"];
    }

    /// <summary>
    /// Whole-solution import is offered only on a root node; the import form handles reading the
    /// chosen file.
    /// </summary>
    private void OnDataExchangeAllImport(object sender, ActionEventArgs e)
    {
      if (CurrentNodeType != FunctaionalTreeNodeType.DesktopRoot &&
          CurrentNodeType != FunctaionalTreeNodeType.CompactRoot)
        return;

      OpenFileDialog dlg = new OpenFileDialog {Filter = "Melnomex Solution Format|*.sfs"};
      if (dlg.ShowDialog() != DialogResult.OK)
        return;

      DataCenterImportForm dataCenterImportDilog = new DataCenterImportForm(dlg.FileName);
      dataCenterImportDilog.ShowDialog();
    }


    /// <summary>
    /// Whole-solution export, offered only on root nodes like the import.
    /// </summary>
    private void OnDataExchangeAllExport(object sender, ActionEventArgs e)
    {
      if (CurrentNodeType != FunctaionalTreeNodeType.DesktopRoot &&
          CurrentNodeType != FunctaionalTreeNodeType.CompactRoot)
        return;
      DataCenterExportForm dataCenterImportDilog = new DataCenterExportForm();
      dataCenterImportDilog.ShowDialog();
    }

    /// <summary>
    /// Imports one function file into the focused group. The file's LoadAdapterKey selects the
    /// adapter. A missing adapter or one without data-exchange support shows an error and stops.
    /// Otherwise the adapter writes into dsFunctional against the current group row, and the result
    /// is committed. Any exception is shown as a message rather than propagated.
    /// </summary>
    private void OnDataExchangeImport(object sender, ActionEventArgs e)
    {
      if (CurrentNodeType != FunctaionalTreeNodeType.DesktopNode && CurrentNodeType != FunctaionalTreeNodeType.CompactNode)
        return;

      OpenFileDialog dlg = new OpenFileDialog {Filter = "Melnomex Funcational Info|*.sfi"};
      if (dlg.ShowDialog () != DialogResult.OK)
        return;

      
      try
      {
        DataExchangeDocument document = DataExchangeDocument.LoadDocument ( dlg.FileName );
        ILoadAdapter adapter = ContainerAdapter.Resolve<ILoadAdapter> ( document.LoadAdapterKey );
        if (adapter == null)
        {
          LtMessageBox.MessageError ( Resources.FunctionalTreeForm_DataExchange_Error1 );
          return;
        }
        if(!adapter.IsSupportDataExchange)
        {
          LtMessageBox.MessageError ( Resources.FunctionalTreeForm_DataExchange_Error2 );
          return;
        }

        // dsFunctionalNode.CurrentRowView is the focused group because TreeListFocusedNodeChanged
        // positioned the source on it.
        adapter.ImportFunctionl ( dsFunctionalNode.CurrentRowView, dsFunctional, document );
        dsFunctional.AcceptChanges ( true );
      }
      catch(Exception ex)
      {
        LtMessageBox.MessageError ( ex.Message );
      }
    }

    /// <summary>
    /// Exports the focused function through the adapter named by its FFuncType. The document is
    /// filled before the save dialog opens, so cancelling the dialog discards the filled document.
    /// Adapters without data-exchange support return silently.
    /// </summary>
    private void OnDataExchangeExport(object sender, ActionEventArgs e)
    {
      if (CurrentNodeType != FunctaionalTreeNodeType.DesktopFunc && CurrentNodeType != FunctaionalTreeNodeType.CompactFunc)
        return;

      string loadAdapterKey = CurrentRow["FFuncType"].ToString ();
      ILoadAdapter adapter = ContainerAdapter.Resolve<ILoadAdapter> ( loadAdapterKey );
      if (!adapter.IsSupportDataExchange)
        return;

      try
      {
        DataExchangeDocument document = DataExchangeDocument.CreateDocument ( loadAdapterKey );
        adapter.ExportFunctionl ( document, ( Guid ) CurrentRow["FRowID"], ( Guid ) CurrentRow["FOwnerId"] );

        SaveFileDialog dlg = new SaveFileDialog { Filter = "Melnomex Funcational Info|*.sfi" };
        if (dlg.ShowDialog () != DialogResult.OK)
          return;
        document.Save ( dlg.FileName );
      }
      catch (Exception ex)
      {
        LtMessageBox.MessageError ( ex.Message );
      }
    }

    /// <summary>
    /// Deletes the focused group row and its node after confirmation. The parent is captured first
    /// so focus can move there once the node is gone. OnCanUseAction only offers this on group
    /// nodes without children, so no function rows are orphaned through this action.
    /// </summary>
    private void OnDeleteGroup(object sender, ActionEventArgs e)
    {
      if (!LtMessageBox.MessageQuestion ( Resources.FunctionalTree_DeleteFuncationalGroup ))
        return;

      TreeListNode parentNode = treeList.Selection[0].ParentNode;

      // DeleteCurrent acts on the source position, which the focus handler set to this group's
      // row.
      this.dsFunctionalNode.DeleteCurrent ();
      treeList.DeleteNode ( treeList.Selection[0] );
      treeList.FocusedNode = parentNode;
    }

    /// <summary>
    /// Same flow as group deletion, applied to the function row that dsFunctional is positioned on.
    /// </summary>
    private void OnDeleteFunctional(object sender, ActionEventArgs e)
    {
      if (!LtMessageBox.MessageQuestion ( Resources.FunctionalTree_DeleteFunctionalConfirm1 ))
        return;

      TreeListNode parentNode = treeList.Selection[0].ParentNode;

      this.dsFunctional.DeleteCurrent ();

      treeList.DeleteNode ( treeList.Selection[0] );
      treeList.FocusedNode = parentNode;
    }

    /// <summary>
    /// Same flow again for the permission row that dsPermissionSchema is positioned on.
    /// </summary>
    private void OnDeletePerm(object sender, ActionEventArgs e)
    {
      if (!LtMessageBox.MessageQuestion ( Resources.FunctionalTree_DeleteActionConfirm ))
        return;

      TreeListNode parentNode = treeList.Selection[0].ParentNode;

      this.dsPermissionSchema.DeleteCurrent ();

      treeList.DeleteNode ( treeList.Selection[0] );
      treeList.FocusedNode = parentNode;
    }

    /// <summary>
    /// Adds a permission row under the focused function, linking FFunctionalId to the function's
    /// FRowID and starting FDefaultAccess at 0. It stamps the row with the current version id
    /// queried from the database. It then appends a node with an empty caption, which OnSave fills
    /// from the row's localized name.
    /// </summary>
    private void OnAppendFuncAction(object sender, ActionEventArgs e)
    {
      DataRowView parent = dsFunctional.CurrentRowView;
      DataRowView newRow = dsPermissionSchema.AddNew ();

      newRow["FRowID"] = Guid.NewGuid ();
      newRow["FFunctionalId"] = parent["FRowID"];
      newRow["FDefaultAccess"] = 0;
      newRow["FOrder"] = CommonHelper.GetNextOrder(dsFunctional);
      newRow["FVersionID"] = this.DbAccess.ExecuteScalar("Select FRowID From V_CurrentVersion");

      TreeListNode parentNode = treeList.Selection[0];

      // The caption starts empty because the row has no names yet; OnSave sets it after the frame
      // has filled them in.
      TreeListNode node = treeList.AppendNode ( new object[] { FunctaionalTreeNodeType.Permission, string.Empty, newRow.Row }, parentNode );
      Image image = this.imageSmall.Images["Permission"];
      node.SelectImageIndex = node.ImageIndex = this.imageSmall.Images.IndexOf ( image );

      if (!parentNode.Expanded)
        parentNode.Expanded = true;

      // Focus must move before EditMode is raised, because TreeListBeforeFocusNode refuses focus
      // changes while EditMode is true.
      treeList.FocusedNode = node;

      this.EditMode = true;
    }

    /// <summary>
    /// Adds a child group under the focused root or group. The new row copies FType and FOwnerID
    /// from the parent row and starts hidden from the navigation bar. The node type follows the
    /// parent: a DesktopRoot or DesktopNode parent gives DesktopNode, anything else gives
    /// CompactNode. CreateGroupNode finds no child rows for the fresh id, so the node starts empty.
    /// </summary>
    private void OnAppendGroup(object sender, ActionEventArgs e)
    {
      DataRowView parent = dsFunctionalNode.CurrentRowView;
      DataRowView newRow = dsFunctionalNode.AddNew ();
      newRow["FRowID"] = Guid.NewGuid ();
      newRow["FParentID"] = parent["FRowID"];
      newRow["FType"] = parent["FType"];
      newRow["FOwnerID"] = parent["FOwnerID"];
      newRow["FShowInNavBar"] = false;
      newRow["FVersionID"] = this.DbAccess.ExecuteScalar("Select FRowID From V_CurrentVersion");    
      newRow["FOrder"] = CommonHelper.GetNextOrder ( dsFunctionalNode );
      

      TreeListNode parentNode = treeList.Selection[0];
      FunctaionalTreeNodeType nodeType = ( FunctaionalTreeNodeType )parentNode["FNodeType"];

      FunctaionalTreeNodeType curType = nodeType == FunctaionalTreeNodeType.DesktopRoot || nodeType ==
                                        FunctaionalTreeNodeType.DesktopNode
                                          ? FunctaionalTreeNodeType.DesktopNode
                                          : FunctaionalTreeNodeType.CompactNode;
      if (!parentNode.Expanded)
        parentNode.Expanded = true;

      // Focusing happens before EditMode is set, for the same reason as in OnAppendFuncAction.
      treeList.FocusedNode = this.CreateGroupNode ( curType, parentNode, newRow.Row );

      this.EditMode = true;
    }

    /// <summary>
    /// Adds a function row to the focused group, inheriting FOwnerID from it. The node flavor is
    /// chosen the same way as for groups: desktop parents give DesktopFunc and others give
    /// CompactFunc.
    /// </summary>
    private void OnAppendFunctional(object sender, ActionEventArgs e)
    {
      DataRowView parent = dsFunctionalNode.CurrentRowView;
      DataRowView newRow = this.dsFunctional.AddNew ();
      newRow["FRowID"] = Guid.NewGuid ();
      newRow["FNodeID"] = parent["FRowID"];
      newRow["FOwnerID"] = parent["FOwnerID"];
      newRow["FVersionID"] = this.DbAccess.ExecuteScalar("Select FRowID From V_CurrentVersion");      
      newRow["FOrder"] = CommonHelper.GetNextOrder ( dsFunctional );

      TreeListNode parentNode = treeList.Selection[0];
      FunctaionalTreeNodeType nodeType = ( FunctaionalTreeNodeType )parentNode["FNodeType"];

      FunctaionalTreeNodeType curType = nodeType == FunctaionalTreeNodeType.DesktopRoot || nodeType ==
                                        FunctaionalTreeNodeType.DesktopNode
                                          ? FunctaionalTreeNodeType.DesktopFunc
                                          : FunctaionalTreeNodeType.CompactFunc;
      if (!parentNode.Expanded)
        parentNode.Expanded = true;

      treeList.FocusedNode = CreateFunctional ( curType, parentNode, newRow.Row );

      this.EditMode = true;
    }

    /// <summary>
    /// Undoes pending edits after confirmation, cancelling group source changes and the frame's
    /// changes. The flag is cleared before refocusing, since TreeListBeforeFocusNode would
    /// otherwise refuse the move. If the current row was never saved (Detached or Added), its node
    /// is removed and focus returns to previousNode.
    /// </summary>
    private void OnUndo(object sender, ActionEventArgs e)
    {
      if (!LtMessageBox.MessageQuestion ( Properties.Resources.DocumentBase_UndoMessage ))
        return;

      this.dsFunctionalNode.CancelChanges ();
      this.currentFrame.CancelChanges ();

      this.EditMode = false;

      if (this.CurrentRow.RowState == DataRowState.Detached || this.CurrentRow.RowState == DataRowState.Added)
      {
        TreeListNode node = this.CurrentNode;
        treeList.FocusedNode = previousNode;
        treeList.DeleteNode ( node );
      }
    }

    /// <summary>
    /// Commits the focused row. The node caption is first refreshed from the row's localized name.
    /// Then only the source matching the node type is committed; root nodes match no case and
    /// commit only through the frame. The frame commits its own changes, and the node image is
    /// refreshed. The field is cleared directly and ReBuildActions performs the UI rebuild the
    /// property setter would. Errors are shown and the cursor is always restored.
    /// </summary>
    private void OnSave(object sender, ActionEventArgs e)
    {
      Cursor cursor = MdiParent.Cursor;
      try
      {
        MdiParent.Cursor = Cursors.AppStarting;
        CurrentNode["FCaption"] = ContainerAdapter.Resolve<IHelper> ().GetLocalName ( this.CurrentRow );

        switch (this.CurrentNodeType)
        {
          case FunctaionalTreeNodeType.DesktopNode:
          case FunctaionalTreeNodeType.CompactNode:
            dsFunctionalNode.AcceptChanges(true);
            break;
          case FunctaionalTreeNodeType.DesktopFunc:
          case FunctaionalTreeNodeType.CompactFunc:
            dsFunctional.AcceptChanges(true);
            break;
          case FunctaionalTreeNodeType.Permission:
            dsPermissionSchema.AcceptChanges(true);
            break;
        }

        this.currentFrame.AcceptChanges ();

        //更新图像
        if (CurrentRow.Table.Columns.Contains ( "FImageID" ))
        {
          // The image row is found by FImageID and its FImageKey names the entry added to
          // imageSmall in InitializationTree.
          int index = dsImage.Find ( "FRowID", CurrentRow["FImageID"] );
          Image image = this.imageSmall.Images[dsImage.CurrentView[index]["FImageKey"].ToString ()];
          CurrentNode.SelectImageIndex = CurrentNode.ImageIndex = this.imageSmall.Images.IndexOf ( image );
        }

        this.editMode = false;
        this.ReBuildActions ();
      }
      catch (Exception ex)
      {
        LtMessageBox.MessageError ( ex.Message );
      }
      finally
      {
        MdiParent.Cursor = cursor;
      }
    }

    /// <summary>
    /// Recreates moveNode and its whole subtree under parentNode, then removes the original. The
    /// children are copied into a list first because each recursive call removes a child from
    /// moveNode.Nodes. Iterating that collection directly would change it during enumeration.
    /// </summary>
    private void MoveTreeNodeToChilds(TreeListNode parentNode, TreeListNode moveNode)
    {
      TreeListNode node = treeList.AppendNode ( new object[] { moveNode["FNodeType"], moveNode["FCaption"], moveNode["FObject"] }, parentNode );
      node.SelectImageIndex = node.ImageIndex = moveNode.ImageIndex;

      List<TreeListNode> childs = new List<TreeListNode> ();
      foreach (TreeListNode childNode in moveNode.Nodes)
      {
        childs.Add(childNode);
      }

      foreach (TreeListNode childNode in childs)
      {
        MoveTreeNodeToChilds(node, childNode);
      }
      moveNode.ParentNode.Nodes.Remove(moveNode);
    }

    /// <summary>
    /// Swaps two sibling nodes in place. The FOrder values of their rows are exchanged, then each
    /// node's row, type, caption and image, then their children are moved crosswise so each subtree
    /// follows its row. For MoveUp with current row A (FOrder 4) and previous row B (FOrder 3), A
    /// gets 3 and B gets 4. The upper node then shows A and the lower node shows B.
    /// </summary>
    private void SwapNodeSort(TreeListNode node1, TreeListNode node2)
    {
      treeList.BeginUpdate ();
      try
      {
        // Child lists are taken before any swap, because moving children afterwards changes both
        // Nodes collections.
        List<TreeListNode> node1Childs = new List<TreeListNode> ();
        List<TreeListNode> node2Childs = new List<TreeListNode> ();

        foreach(TreeListNode childNode in node1.Nodes)
          node1Childs.Add(childNode );
        foreach (TreeListNode childNode in node2.Nodes)
          node2Childs.Add ( childNode );            
        

        int imageIndex = node1.ImageIndex;
        FunctaionalTreeNodeType nodeType = ( FunctaionalTreeNodeType )node1["FNodeType"];
        DataRow objTemp = ( DataRow )node1["FObject"];
        string captionTemp = node1["FCaption"].ToString ();

        object order = objTemp["FOrder"];
        ( ( DataRow )node1["FObject"] )["FOrder"] = ( ( DataRow )node2["FObject"] )["FOrder"];
        ( ( DataRow )node2["FObject"] )["FOrder"] = order;

        node1["FObject"] = node2["FObject"];
        node1["FNodeType"] = node2["FNodeType"];
        node1["FCaption"] = node2["FCaption"];
        node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;

        node2["FObject"] = objTemp;
        node2["FCaption"] = captionTemp;
        node2["FNodeType"] = nodeType;
        node2.ImageIndex = node2.SelectImageIndex = imageIndex;

        foreach (TreeListNode childNode in node1Childs)
        {
          MoveTreeNodeToChilds ( node2, childNode );
        }

        foreach (TreeListNode childNode in node2Childs)
        {
          MoveTreeNodeToChilds ( node1, childNode );
        }
      }
      finally
      {
        treeList.EndUpdate ();
        // The commit sits in finally, so it runs even when moving a child throws.
        this.dsFunctionalNode.AcceptChanges ();
      }

    }

    /// <summary>
    /// After the swap CurrentNode is still the lower node, now showing the other row, so focus
    /// moves to PrevNode, which holds the moved row. OnCanUseAction only enables this when a
    /// previous sibling of the same type exists.
    /// </summary>
    private void OnMoveUp(object sender, ActionEventArgs e)
    {
      Cursor cursor = MdiParent.Cursor;
      try
      {
        MdiParent.Cursor = Cursors.AppStarting;

        SwapNodeSort ( CurrentNode, CurrentNode.PrevNode );
        treeList.FocusedNode = CurrentNode.PrevNode;
      }
      catch (Exception ex)
      {
        LtMessageBox.MessageError ( ex.Message );
      }
      finally
      {
        MdiParent.Cursor = cursor;
      }
    }

    /// <summary>
    /// Mirror of OnMoveUp: after the swap the moved row sits in NextNode, so focus follows it
    /// there.
    /// </summary>
    private void OnMoveDown(object sender, ActionEventArgs e)
    {
      Cursor cursor = MdiParent.Cursor;
      try
      {
        MdiParent.Cursor = Cursors.AppStarting;

        SwapNodeSort ( CurrentNode, CurrentNode.NextNode );
        treeList.FocusedNode = CurrentNode.NextNode;
      }
      catch(Exception ex)
      {
        LtMessageBox.MessageError ( ex.Message );
      }
      finally
      {
        MdiParent.Cursor = cursor;
      }
    }
        #endregion

        #region Tree Methods Region
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this must run only once per form.
        /// </summary>
        private void InitializationFrameEditors()
    {
      frameEditors.Add ( FunctaionalTreeNodeType.DesktopRoot, typeof ( DesktopRootFrame ) );
      frameEditors.Add ( FunctaionalTreeNodeType.CompactRoot, typeof ( CompactRootFrame ) );

      frameEditors.Add ( FunctaionalTreeNodeType.DesktopNode, typeof ( FunctionalNodeFrame ) );
      frameEditors.Add ( FunctaionalTreeNodeType.CompactNode, typeof ( FunctionalNodeFrame ) );

      frameEditors.Add ( FunctaionalTreeNodeType.DesktopFunc, typeof ( FunctionalFrame ) );
      frameEditors.Add ( FunctaionalTreeNodeType.CompactFunc, typeof ( FunctionalFrame ) );

      frameEditors.Add ( FunctaionalTreeNodeType.Permission, typeof ( PermissionSchemaFrame ) );
    }

    /// <summary>
    /// Loads all data and builds the tree. Designer placeholder nodes are cleared first. The
    /// database proxy is resolved and handed to the sources, which are then reloaded. A row
    /// carrying the application title is inserted first among the ERP rows. Stored images are
    /// decoded into imageSmall under their FImageKey, and finally one root node is built per root
    /// row found by the filter.
    /// </summary>
    private void InitializationTree ()
    {
      treeList.ClearNodes ();

      DbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
      dsFunctionalNode.DbAccess = DbAccess;
      dsImage.DbAccess = DbAccess;
      dsErp.DbAccess = DbAccess;

      dsFunctionalNode.ReloadRecords ();
      dsImage.ReloadRecords ();
      dsErp.ReloadRecords ();

      // The inserted row sits at index 0 so it is listed before the loaded ERP rows wherever the
      // frames show this source.
      DataRow row = dsErp.CurrentTable.NewRow ();
      row["FErpType"] = ClientType.Desktop;
      row["FRowID"] = Guid.Empty;
      row["FName"] = Constants.ApplicationTitle;
      dsErp.CurrentTable.Rows.InsertAt ( row, 0 );
      
      imageSmall.Images.Add ( Resources.Simg_Field, "Field" );
      // Each image's bytes are decoded and added under its FImageKey, which is how node images are
      // looked up later.
      foreach (DataRowView imageRow in dsImage.CurrentView)
      {
        using (Stream stream = new MemoryStream ( ( byte[] )imageRow["FImage"] ))
        {
          System.Drawing.Image image = System.Drawing.Image.FromStream ( stream );
          imageSmall.Images.Add ( image, imageRow["FImageKey"].ToString () );
        }
      }

      // Root rows have FOwnerID equal to RootOwnerId and no parent group.
      DataRow[] rows = dsFunctionalNode.CurrentTable.Select ( string.Format ( "FOwnerID='{0}' And FParentID IS NULL", RootOwnerId ) );
      foreach (DataRow r in rows)
      {
        this.CreateRootNode ( r );
      }
    }

    /// <summary>
    /// 构建根节点。桌面级和简洁级）
    /// </summary>
    /// <param name="rootRow"></param>
    private void CreateRootNode ( DataRow rootRow )
    {
      FunctaionalTreeNodeType nodeType = DesktopRootId.Equals(rootRow["FRowID"]) ? FunctaionalTreeNodeType.DesktopRoot : FunctaionalTreeNodeType.CompactRoot;
      TreeListNode node = treeList.AppendNode ( new object[] { nodeType, ContainerAdapter.Resolve<IHelper>().GetLocalName ( rootRow ), rootRow }, -1 );

      node.ImageIndex = 0;
      node.SelectImageIndex = 0;

      string filter = string.Format ( "FParentID = '{0}'", rootRow["FRowID"] );
      DataRow[] groupRows = dsFunctionalNode.CurrentTable.Select ( filter, string.Empty, DataViewRowState.CurrentRows );
      foreach (DataRow r in groupRows)
      {
        this.CreateGroupNode ( nodeType == FunctaionalTreeNodeType.DesktopRoot ? FunctaionalTreeNodeType.DesktopNode : FunctaionalTreeNodeType.CompactNode, node, r );
      }

      node.Expanded = true;
    }

    /// <summary>
    /// 创建分组节点。桌面级/简洁级.
    /// </summary>
    /// <param name="curType"></param>
    /// <param name="parentNode"></param>
    /// <param name="groupRow"></param>
    /// <returns></returns>
    private TreeListNode CreateGroupNode(FunctaionalTreeNodeType curType, TreeListNode parentNode, DataRow groupRow)
    {
      TreeListNode node = treeList.AppendNode ( new object[] { curType, ContainerAdapter.Resolve<IHelper> ().GetLocalName ( groupRow ), groupRow }, parentNode );

      if (groupRow.RowState != DataRowState.Detached)
      {
        int index = dsImage.Find ( "FRowID", groupRow["FImageID"] );
        Image image = this.imageSmall.Images[dsImage.CurrentView[index]["FImageKey"].ToString ()];
        node.SelectImageIndex = node.ImageIndex = this.imageSmall.Images.IndexOf ( image );
      }

      string filter = string.Format ( "FParentID = '{0}'", groupRow["FRowID"] );
      DataRow[] groupRows = this.dsFunctionalNode.CurrentTable.Select ( filter, string.Empty, DataViewRowState.CurrentRows );
      foreach (DataRow r in groupRows)
      {
        // Desktop parents produce DesktopNode children and all others CompactNode, so each root's
        // subtree keeps one flavor.
        this.CreateGroupNode ( ( curType == FunctaionalTreeNodeType.DesktopRoot || curType == FunctaionalTreeNodeType.DesktopNode ? FunctaionalTreeNodeType.DesktopNode : FunctaionalTreeNodeType.CompactNode ), node, r );
      }

      //创建功能列表
      filter = string.Format ( "FNodeID = '{0}'", groupRow["FRowID"] );
      DataRow[] funcRows = this.dsFunctional.CurrentTable.Select ( filter, string.Empty, DataViewRowState.CurrentRows );
      foreach (DataRow r in funcRows)
      {
        this.CreateFunctional ( ( curType == FunctaionalTreeNodeType.DesktopRoot || curType == FunctaionalTreeNodeType.DesktopNode ? FunctaionalTreeNodeType.DesktopFunc : FunctaionalTreeNodeType.CompactFunc ), node, r );
      }

      node.Expanded = true;

      return node;
    }

    /// <summary>
    /// 创建功能节点.桌面级和简洁级
    /// </summary>
    /// <param name="curType"></param>
    /// <param name="groupNode"></param>
    /// <param name="funcRow"></param>
    /// <returns></returns>
    private TreeListNode CreateFunctional(FunctaionalTreeNodeType curType, TreeListNode groupNode, DataRow funcRow)
    {
      TreeListNode node = treeList.AppendNode ( new object[] { curType, ContainerAdapter.Resolve<IHelper> ().GetLocalName ( funcRow ), funcRow }, groupNode );

      if (funcRow.RowState != DataRowState.Detached)
      {
        int index = dsImage.Find ( "FRowID", funcRow["FImageID"]);
        Image image = this.imageSmall.Images[dsImage.CurrentView[index]["FImageKey"].ToString()];
        node.SelectImageIndex = node.ImageIndex = this.imageSmall.Images.IndexOf(image);
      }

      //添加权限列表
      string permFilter = string.Format ( "FFunctionalId='{0}'", funcRow["FRowID"] );
      // Only current rows are used, so deleted permission rows are not shown.
      DataRow[] permRows = dsPermissionSchema.CurrentTable.Select ( permFilter, "FOrder", DataViewRowState.CurrentRows );
      if (permRows.Length > 0)
        node.HasChildren = true;

      foreach (DataRow r in permRows)
      {
        TreeListNode permNode = treeList.AppendNode ( new object[] { FunctaionalTreeNodeType.Permission, ContainerAdapter.Resolve<IHelper>().GetLocalName(r), r }, node );

        var image = this.imageSmall.Images["Permission"];
        permNode.SelectImageIndex = permNode.ImageIndex = this.imageSmall.Images.IndexOf ( image );
      }

      return node;
    }

    /// <summary>
    /// Lets frames and other callers rebuild the container's actions after they change state.
    /// </summary>
    public void ReBuildActions()
    {
      FunctionalContainer.BuildCurrentUI ();
    }

    /// <summary>
    /// Frames are placed in the right split panel, beside the tree.
    /// </summary>
    Control IFrameContainer.Parent
    {
      get
      {
        return splitContainerControl.Panel2;
      }
    }

    /// <summary>
    /// 复写菜单是否可用的判断,框架中的功能菜单是随当前选择行而变化。
    /// </summary>
    /// <param name="actionInfo"></param>
    /// <returns></returns>
    public override bool OnCanUseAction ( ActionInfo actionInfo )
    {
      bool b = base.OnCanUseAction ( actionInfo );
      if (!b)
        return false;

      // CurrentRecord is published only for a row in Unchanged state while not editing, so it
      // never carries unsaved values.
      if (!this.EditMode && this.CurrentRow != null && this.CurrentRow.RowState == DataRowState.Unchanged)
        actionInfo.Properties["CurrentRecord"] = ContainerAdapter.Resolve<IHelper>().GetHashtableByRow ( this.CurrentRow );

      TreeListNode node = treeList.Selection[0];
      FunctaionalTreeNodeType curType = ( FunctaionalTreeNodeType )node["FNodeType"];

      switch (actionInfo.Key)
      {
        case "Save":
        case "Undo":
          return this.EditMode;
        case "AppendGroup":
          {
            if (this.EditMode)
              return false;

            if (curType == FunctaionalTreeNodeType.CompactFunc || curType == FunctaionalTreeNodeType.DesktopFunc)
              return false;
            //带权限菜单不能添加分组
            if (curType == FunctaionalTreeNodeType.Permission)
              return false;

            return true;
          }
        case "AppendFunc":
          {
            if (this.EditMode)
              return false;

            if (curType == FunctaionalTreeNodeType.CompactRoot ||
                curType == FunctaionalTreeNodeType.DesktopRoot)
              return false;
            if (curType == FunctaionalTreeNodeType.CompactFunc ||
                curType == FunctaionalTreeNodeType.DesktopFunc ||
                curType == FunctaionalTreeNodeType.Permission)
              return false;
            return true;
          }
        case "AppendFuncAction":
          {
            if (this.EditMode)
              return false;

            return curType == FunctaionalTreeNodeType.CompactFunc || curType == FunctaionalTreeNodeType.DesktopFunc;
          }
        case "DeleteGroup":
          {
            if (this.EditMode)
              return false;
            // Only group nodes qualify, and only as leaves, so deleting cannot leave child rows
            // without a group.
            if (curType != FunctaionalTreeNodeType.DesktopNode && curType != FunctaionalTreeNodeType.CompactNode)
              return false;

            if (curType == FunctaionalTreeNodeType.Permission)
              return false;

            //只有叶子节点可以
            if (node.HasChildren)
              return false;

            return true;
          }
        case "DeleteFunc":
          {
            if (this.EditMode)
              return false;

            if (curType == FunctaionalTreeNodeType.Permission)
              return false;

            if (curType != FunctaionalTreeNodeType.CompactFunc && curType != FunctaionalTreeNodeType.DesktopFunc)
              return false;
            return true;
          }
        case "DeletePerm":
          {
            if (this.EditMode)
              return false;

            return curType == FunctaionalTreeNodeType.Permission;
          }
        case "MoveUp":
          {
            if (this.EditMode)
              return false;

            if (curType == FunctaionalTreeNodeType.CompactRoot || curType == FunctaionalTreeNodeType.DesktopRoot)
              return false;

            // The sibling must share the node type, so a function is never swapped with a group.
            return node.PrevNode != null && Equals ( node.PrevNode["FNodeType"], curType );
          }
        case "MoveDown":
          {
            if (this.EditMode)
              return false;

            if (curType == FunctaionalTreeNodeType.CompactRoot || curType == FunctaionalTreeNodeType.DesktopRoot)
              return false;

            return node.NextNode != null && Equals ( node.NextNode["FNodeType"], curType );
          }
        case "Exit":
          if (this.EditMode)
            return false;
          return true;
        case "DataExchange_Import":
          if (this.EditMode)
            return false;

          return curType == FunctaionalTreeNodeType.CompactNode || curType == FunctaionalTreeNodeType.DesktopNode;
        case "DataExchange_AllImport":
        case "DataExchange_AllExport":
          if (this.EditMode)
            return false;

          return curType == FunctaionalTreeNodeType.CompactRoot || curType == FunctaionalTreeNodeType.DesktopRoot;
        case "FuncationalSchema_Export":
          if (this.EditMode)
              return false;

         return true;
        // Keys not listed in the switch are adapter actions and the single-function export. They
        // are enabled only for a saved function with an FFuncType while not editing.
        // DataExchange_Export is enabled when the adapter supports data exchange. Any other key
        // must match the adapter's EditorAction key, and that adapter must have a handler.
        default:
          //具体功能按钮,自定义菜单
          if (curType == FunctaionalTreeNodeType.DesktopFunc || curType == FunctaionalTreeNodeType.CompactFunc)
          {
            if (this.CurrentRow == null || CurrentRow.RowState == DataRowState.Detached || CurrentRow["FFuncType"] == DBNull.Value || EditMode)
              return false;

            ILoadAdapter adapter = ContainerAdapter.Resolve<ILoadAdapter> ( CurrentRow["FFuncType"].ToString () );
            if (adapter.IsSupportDataExchange && actionInfo.Key.Equals ( "DataExchange_Export" ))
              return true;

            if (adapter.EditorAction == null)
              return false;

            if (!string.Equals ( adapter.EditorAction.Key, actionInfo.Key ))
              return false;

            return adapter.EditorActionHandler != null;
          }

          return false;
      }
    }

        #endregion

        #region Tree Methods
        /// <summary>
        /// Keeps data, editor and actions in step with focus. It records previousNode, then
        /// positions the sources on the rows behind the node. Groups set the group source;
        /// functions set the group and function sources; permissions set all three through the
        /// parent function. Positioning is skipped for Detached or Added rows, which the sources
        /// cannot find yet. It then picks or creates the frame for the node type, loads the row
        /// into it and rebuilds the actions.
        /// </summary>
        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
    {
      if (Equals ( e.Node, e.OldNode ))
        return;

      previousNode = e.OldNode;

      if (e.Node == null)
        return;

      FunctaionalTreeNodeType nodeType = ( FunctaionalTreeNodeType )e.Node["FNodeType"];

      //设置
      switch (nodeType)
      {
        case FunctaionalTreeNodeType.DesktopRoot:
        case FunctaionalTreeNodeType.CompactRoot:
        case FunctaionalTreeNodeType.DesktopNode:
        case FunctaionalTreeNodeType.CompactNode:
          if (this.CurrentRow.RowState != DataRowState.Detached && this.CurrentRow.RowState != DataRowState.Added)
            dsFunctionalNode.Position = dsFunctionalNode.Find ( "FRowID", ( ( DataRow )e.Node["FObject"] )["FRowID"] );
          break;
        case FunctaionalTreeNodeType.DesktopFunc:
        case FunctaionalTreeNodeType.CompactFunc:
          if (this.CurrentRow.RowState != DataRowState.Detached && this.CurrentRow.RowState != DataRowState.Added)
          {
            dsFunctionalNode.Position = dsFunctionalNode.Find ( "FRowID", ( ( DataRow )e.Node["FObject"] )["FNodeID"] );
            dsFunctional.Position = dsFunctional.Find ( "FRowID", ( ( DataRow )e.Node["FObject"] )["FRowID"] );
          }
          break;
        case FunctaionalTreeNodeType.Permission:
          if (this.CurrentRow.RowState != DataRowState.Detached && this.CurrentRow.RowState != DataRowState.Added)
          {
            dsFunctionalNode.Position = dsFunctionalNode.Find ( "FRowID", ( ( DataRow )e.Node.ParentNode["FObject"] )["FNodeID"] );
            dsFunctional.Position = dsFunctional.Find ( "FRowID", ( ( DataRow )e.Node.ParentNode["FObject"] )["FRowID"] );
            dsPermissionSchema.Position = dsPermissionSchema.Find ( "FRowID", ( ( DataRow )e.Node["FObject"] )["FRowID"] );
          }

          break;
      }

      //不兼容编辑器
      if (this.currentFrame != null && !Equals ( e.OldNode["FNodeType"], e.Node["FNodeType"] ))
        this.currentFrame.Visible = false;

      if (this.frameInstances.ContainsKey ( nodeType ))
      {
        this.currentFrame = this.frameInstances[nodeType];

        // FOwnerID is reset before recomputing, so a root node, which has no parent, gets DBNull
        // instead of the previous node's value.
        this.currentFrame.Properties["FOwnerID"] = DBNull.Value;
        if (CurrentRow.Table.Columns["FOwnerID"] != null && CurrentNode.ParentNode != null)
        {
          DataRow parentRow = ( DataRow )CurrentNode.ParentNode["FObject"];
          this.currentFrame.Properties["FOwnerID"] = parentRow["FOwnerID"];
        }

        this.currentFrame.UpdateEditorValues ( e.Node["FObject"] );
      }
      else if (this.frameEditors.ContainsKey ( nodeType ))
      {
        Type frameType = this.frameEditors[nodeType];

        // Frame classes are created through their public parameterless constructor, and get the
        // shared image list and sources through Properties before Initialization.
        FrameBase frame = ( FrameBase )Activator.CreateInstance ( frameType );

        frame.Properties["ImageList"] = this.imageSmall;
        frame.Properties["ImageSource"] = this.dsImage;
        frame.Properties["ErpSource"] = this.dsErp;
        frame.Properties["FOwnerID"] = DBNull.Value;
        frame.Properties["CurrentNodeType"] = this.CurrentNodeType;

        if (CurrentRow.Table.Columns["FOwnerID"] != null && CurrentNode.ParentNode != null)
        {
          DataRow parentRow = ( DataRow )CurrentNode.ParentNode["FObject"];
          frame.Properties["FOwnerID"] = parentRow["FOwnerID"];
        }

        // The frame receives the node's row and this form as its container.
        frame.Initialization ( e.Node["FObject"], this );

        this.frameInstances.Add ( nodeType, frame );

        this.currentFrame = frame;
      }
      else
        this.currentFrame = null;

      if (this.currentFrame != null)
      {
        // Set on every display, so a reused frame always sees the type of the node it shows.
        this.currentFrame.Properties["CurrentNodeType"] = this.CurrentNodeType;
        this.currentFrame.Enabled = this.currentFrame.Visible = true;
        this.currentFrame.Focus ();
        // Moves keyboard focus into the first tab-stop control inside the frame.
        this.currentFrame.SelectNextControl( this.currentFrame, true,true,true,true );
      }

      this.FunctionalContainer.BuildCurrentUI ();
    }

    /// <summary>
    /// Refuses to leave the focused node while EditMode is true and tells the user why.
    /// </summary>
    private void TreeListBeforeFocusNode( object sender, BeforeFocusNodeEventArgs e )
    {
      if (Equals ( e.Node, e.OldNode ))
        return;

      if(this.EditMode)
      {
        LtMessageBox.MessageExclamation(Resources.FunctionalTree_CannotChangeNode);
        e.CanFocus = false;
      }
    }

    /// <summary>
    /// Collapsing is refused while editing, which keeps the edited node visible.
    /// </summary>
    private void TreeListBeforeCollapse ( object sender, BeforeCollapseEventArgs e )
    {
      e.CanCollapse = ! EditMode;
    }
        #endregion

        #region Shema Methods
        /// <summary>
    /// 根据模板架构创建功能架构节点列表。
    /// </summary>
    /// <param name="schemaTemplateId"></param>
    internal void AppendSchemaForTemplate(Guid schemaTemplateId)
    {
      if (CurrentNodeType != FunctaionalTreeNodeType.CompactFunc && CurrentNodeType != FunctaionalTreeNodeType.DesktopFunc)
        return;

      DataTable templateEntries = this.DbSelvirio.ExecuteTable ( "SELECT * FROM T_Permission_SchemaTemplateEntry WHERE FTemplateId='{0}' Order by FOrder", schemaTemplateId );
      if (templateEntries.Rows.Count == 0)
        return;

      object version = this.DbSelvirio.ExecuteScalar ( Properties.SqlResources.Metadata_SqlVersion );
      //查看是否已经存在相同权限key，跳过创建
      foreach (DataRowView entryRow in templateEntries.DefaultView)
      {
        // The view uses CurrentRows, which includes Added rows, so running the same template twice
        // adds nothing the second time.
        DataView view = new DataView ( this.dsPermissionSchema.CurrentTable, string.Format ( "FFunctionalId='{0}' AND FPermissionKey='{1}'", ( ( DataRow )CurrentNode["FObject"] )["FRowID"], entryRow["FPermissionKey"] ), "FRowID", DataViewRowState.CurrentRows );
        if (view.Count > 0)
          continue;

        //create new functional schema
        DataRowView newRow = this.dsPermissionSchema.AddNew ();
        newRow["FRowID"] = Guid.NewGuid ();
        newRow["FFunctionalId"] = ( ( DataRow )CurrentNode["FObject"] )["FRowID"];
        newRow["FPermissionKey"] = entryRow["FPermissionKey"];
        newRow["FChsName"] = entryRow["FChsName"];
        newRow["FChtName"] = entryRow["FChtName"];
        newRow["FEnName"] = entryRow["FEnName"];
        newRow["FDescription"] = entryRow["FDescription"];
        newRow["FDefaultAccess"] = entryRow["FDefaultAccess"];
        newRow["FOrder"] = CommonHelper.GetNextOrder ( dsPermissionSchema );
        newRow["FVersionID"] = version;

        //add node
        TreeListNode node = treeList.AppendNode ( new object[] { FunctaionalTreeNodeType.Permission, ContainerAdapter.Resolve<IHelper>().GetLocalName(newRow), newRow.Row }, CurrentNode );
        Image image = this.imageSmall.Images["Permission"];
        node.SelectImageIndex = node.ImageIndex = this.imageSmall.Images.IndexOf ( image );
      }

      // One commit after the loop covers every row this call added.
      this.dsPermissionSchema.AcceptChanges ();
      if (!CurrentNode.Expanded)
        CurrentNode.Expanded = true;
    }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose; the base form handles the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要与代码编辑器一起修改。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionalTreeForm));
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.colNodeType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNodeCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.dsFunctionalNode = new Furious.Data.SmartSource();
            this.dsFunctional = new Furious.Data.SmartSource();
            this.dsPermissionSchema = new Furious.Data.SmartSource();
            this.smartColumn9 = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalId = new Furious.Data.SmartColumn();
            this.dsColumnFPermissionKey = new Furious.Data.SmartColumn();
            this.smartColumn10 = new Furious.Data.SmartColumn();
            this.smartColumn11 = new Furious.Data.SmartColumn();
            this.smartColumn12 = new Furious.Data.SmartColumn();
            this.dsColumnFDescription = new Furious.Data.SmartColumn();
            this.dsColumnFDefaultAccess = new Furious.Data.SmartColumn();
            this.smartColumn13 = new Furious.Data.SmartColumn();
            this.smartColumn14 = new Furious.Data.SmartColumn();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFNodeID = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsColumnFKey = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.dsColumnFFuncType = new Furious.Data.SmartColumn();
            this.dsColumnFFullTypeName = new Furious.Data.SmartColumn();
            this.smartColumn8 = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFParentID = new Furious.Data.SmartColumn();
            this.dsColumnFType = new Furious.Data.SmartColumn();
            this.dsColumnFImageID = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFShowInNavBar = new Furious.Data.SmartColumn();
            this.dsColumnFVersionID = new Furious.Data.SmartColumn();
            this.dsImage = new Furious.Data.SmartSource();
            this.dsErp = new Furious.Data.SmartSource();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFunctionalNode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFunctional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPermissionSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl.Panel1.Text = "Panel1";
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Text = "Panel2";
            this.splitContainerControl.Size = new System.Drawing.Size(605, 412);
            this.splitContainerControl.SplitterPosition = 189;
            this.splitContainerControl.TabIndex = 0;
            this.splitContainerControl.Text = "splitContainerControl1";
            // 
            // treeList
            // 
            this.treeList.AllowDrop = true;
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colNodeType,
            this.colNodeCaption,
            this.colObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.DragNodesMode = DevExpress.XtraTreeList.TreeListDragNodesMode.Advanced;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            null,
            "系统功能清单",
            null}, -1);
            this.treeList.AppendNode(new object[] {
            null,
            "条形码基础设置",
            null}, 0);
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(220, 444);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeListFocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.TreeListBeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.TreeListBeforeFocusNode);
            // 
            // colNodeType
            // 
            this.colNodeType.Caption = "节点类型";
            this.colNodeType.FieldName = "FNodeType";
            this.colNodeType.Name = "colNodeType";
            // 
            // colNodeCaption
            // 
            this.colNodeCaption.Caption = "节点名称";
            this.colNodeCaption.FieldName = "FCaption";
            this.colNodeCaption.MinWidth = 55;
            this.colNodeCaption.Name = "colNodeCaption";
            this.colNodeCaption.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colNodeCaption.Visible = true;
            this.colNodeCaption.VisibleIndex = 0;
            // 
            // colObject
            // 
            this.colObject.Caption = "节点数据";
            this.colObject.FieldName = "FObject";
            this.colObject.Name = "colObject";
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // dsFunctionalNode
            // 
            this.dsFunctionalNode.Childs.Add(this.dsFunctional);
            this.dsFunctionalNode.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFOwnerID,
            this.dsColumnFParentID,
            this.dsColumnFType,
            this.dsColumnFImageID,
            this.dsColumnFOrder,
            this.dsColumnFEnName,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFShowInNavBar,
            this.dsColumnFVersionID});
            this.dsFunctionalNode.Fill = Furious.Data.FillMode.Primary;
            this.dsFunctionalNode.Key = "dsFunctionalNode";
            this.dsFunctionalNode.OwnerControl = null;
            this.dsFunctionalNode.ParentSource = null;
            this.dsFunctionalNode.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsFunctionalNode.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FOwnerID,\r\n  FParentID,\r\n  FType,\r\n  FImageID,\r\n  FOrder,\r\n  " +
                    "FEnName,\r\n  FChsName,\r\n  FChtName,\r\n  FShowInNavBar,\r\n  FVersionID\r\nFROM \r\n  T_Fun" +
                    "ctionalNode", null, "FOrder");
            this.dsFunctionalNode.TableCaption = "功能节点";
            this.dsFunctionalNode.TableName = "T_FunctionalNode";
            // 
            // dsFunctional
            // 
            this.dsFunctional.Childs.Add(this.dsPermissionSchema);
            this.dsFunctional.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFNodeID,
            this.smartColumn2,
            this.dsColumnFKey,
            this.smartColumn4,
            this.smartColumn3,
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.dsColumnFFuncType,
            this.dsColumnFFullTypeName,
            this.smartColumn8});
            this.dsFunctional.Fill = Furious.Data.FillMode.Primary;
            this.dsFunctional.Key = "dsFunctional";
            this.dsFunctional.OwnerControl = null;
            this.dsFunctional.ParentSource = this.dsFunctionalNode;
            this.dsFunctional.PrimaryColumns.Add(this.smartColumn1);
            this.dsFunctional.Relation.CurrentColumns.Add(this.dsColumnFNodeID);
            this.dsFunctional.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsFunctional.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsFunctional.SourceScript"), null, "FOrder");
            this.dsFunctional.TableCaption = "功能点";
            this.dsFunctional.TableName = "T_Functional";
            // 
            // dsPermissionSchema
            // 
            this.dsPermissionSchema.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn9,
            this.dsColumnFFunctionalId,
            this.dsColumnFPermissionKey,
            this.smartColumn10,
            this.smartColumn11,
            this.smartColumn12,
            this.dsColumnFDescription,
            this.dsColumnFDefaultAccess,
            this.smartColumn13,
            this.smartColumn14});
            this.dsPermissionSchema.Fill = Furious.Data.FillMode.Primary;
            this.dsPermissionSchema.Key = "dsPermissionSchema";
            this.dsPermissionSchema.OwnerControl = this;
            this.dsPermissionSchema.ParentSource = this.dsFunctional;
            this.dsPermissionSchema.PrimaryColumns.Add(this.smartColumn9);
            this.dsPermissionSchema.Relation.CurrentColumns.Add(this.dsColumnFFunctionalId);
            this.dsPermissionSchema.Relation.ParentColumns.Add(this.smartColumn1);
            this.dsPermissionSchema.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsPermissionSchema.SourceScript"), null, "FOrder");
            this.dsPermissionSchema.TableCaption = "权限架构";
            this.dsPermissionSchema.TableName = "T_Permission_Schema";
            // 
            // smartColumn9
            // 
            this.smartColumn9.FieldAlias = null;
            this.smartColumn9.FieldName = "FRowID";
            this.smartColumn9.FullName = "FRowID";
            // 
            // dsColumnFFunctionalId
            // 
            this.dsColumnFFunctionalId.FieldAlias = null;
            this.dsColumnFFunctionalId.FieldName = "FFunctionalId";
            this.dsColumnFFunctionalId.FullName = "FFunctionalId";
            // 
            // dsColumnFPermissionKey
            // 
            this.dsColumnFPermissionKey.AllowEmpty = false;
            this.dsColumnFPermissionKey.FieldAlias = null;
            this.dsColumnFPermissionKey.FieldCaption = "架构标识";
            this.dsColumnFPermissionKey.FieldName = "FPermissionKey";
            this.dsColumnFPermissionKey.FullName = "FPermissionKey";
            // 
            // smartColumn10
            // 
            this.smartColumn10.AllowEmpty = false;
            this.smartColumn10.FieldAlias = null;
            this.smartColumn10.FieldCaption = "架构名称（简体）";
            this.smartColumn10.FieldName = "FChsName";
            this.smartColumn10.FullName = "FChsName";
            // 
            // smartColumn11
            // 
            this.smartColumn11.AllowEmpty = false;
            this.smartColumn11.FieldAlias = null;
            this.smartColumn11.FieldCaption = "架构名称（繁体）";
            this.smartColumn11.FieldName = "FChtName";
            this.smartColumn11.FullName = "FChtName";
            // 
            // smartColumn12
            // 
            this.smartColumn12.AllowEmpty = false;
            this.smartColumn12.FieldAlias = null;
            this.smartColumn12.FieldCaption = "架构名称（英文）";
            this.smartColumn12.FieldName = "FEnName";
            this.smartColumn12.FullName = "FEnName";
            // 
            // dsColumnFDescription
            // 
            this.dsColumnFDescription.FieldAlias = null;
            this.dsColumnFDescription.FieldCaption = "权限架构描述";
            this.dsColumnFDescription.FieldName = "FDescription";
            this.dsColumnFDescription.FullName = "FDescription";
            // 
            // dsColumnFDefaultAccess
            // 
            this.dsColumnFDefaultAccess.FieldAlias = null;
            this.dsColumnFDefaultAccess.FieldCaption = "默认是否可访问";
            this.dsColumnFDefaultAccess.FieldName = "FDefaultAccess";
            this.dsColumnFDefaultAccess.FullName = "FDefaultAccess";
            // 
            // smartColumn13
            // 
            this.smartColumn13.FieldAlias = null;
            this.smartColumn13.FieldCaption = "架构序号";
            this.smartColumn13.FieldName = "FOrder";
            this.smartColumn13.FullName = "FOrder";
            // 
            // smartColumn14
            // 
            this.smartColumn14.FieldAlias = null;
            this.smartColumn14.FieldName = "FVersionID";
            this.smartColumn14.FullName = "FVersionID";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFNodeID
            // 
            this.dsColumnFNodeID.FieldAlias = null;
            this.dsColumnFNodeID.FieldName = "FNodeID";
            this.dsColumnFNodeID.FullName = "FNodeID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FOwnerID";
            this.smartColumn2.FullName = "FOwnerID";
            // 
            // dsColumnFKey
            // 
            this.dsColumnFKey.AllowEmpty = false;
            this.dsColumnFKey.AllowExists = false;
            this.dsColumnFKey.FieldAlias = null;
            this.dsColumnFKey.FieldCaption = "功能点标识";
            this.dsColumnFKey.FieldName = "FKey";
            this.dsColumnFKey.FullName = "FKey";
            // 
            // smartColumn4
            // 
            this.smartColumn4.AllowEmpty = false;
            this.smartColumn4.AllowExists = false;
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldCaption = "功能点名称(简体)";
            this.smartColumn4.FieldName = "FChsName";
            this.smartColumn4.FullName = "FChsName";
            // 
            // smartColumn3
            // 
            this.smartColumn3.AllowEmpty = false;
            this.smartColumn3.AllowExists = false;
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldCaption = "功能点名称(英文)";
            this.smartColumn3.FieldName = "FEnName";
            this.smartColumn3.FullName = "FEnName";
            // 
            // smartColumn5
            // 
            this.smartColumn5.AllowEmpty = false;
            this.smartColumn5.AllowExists = false;
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldCaption = "功能点名称(繁体)";
            this.smartColumn5.FieldName = "FChtName";
            this.smartColumn5.FullName = "FChtName";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FOrder";
            this.smartColumn6.FullName = "FOrder";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldCaption = "功能点图标";
            this.smartColumn7.FieldName = "FImageID";
            this.smartColumn7.FullName = "FImageID";
            // 
            // dsColumnFFuncType
            // 
            this.dsColumnFFuncType.AllowEmpty = false;
            this.dsColumnFFuncType.FieldAlias = null;
            this.dsColumnFFuncType.FieldCaption = "功能点类型";
            this.dsColumnFFuncType.FieldName = "FFuncType";
            this.dsColumnFFuncType.FullName = "FFuncType";
            // 
            // dsColumnFFullTypeName
            // 
            this.dsColumnFFullTypeName.FieldAlias = null;
            this.dsColumnFFullTypeName.FieldName = "FFullTypeName";
            this.dsColumnFFullTypeName.FullName = "FFullTypeName";
            // 
            // smartColumn8
            // 
            this.smartColumn8.FieldAlias = null;
            this.smartColumn8.FieldName = "FVersionID";
            this.smartColumn8.FullName = "FVersionID";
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
            this.dsColumnFOwnerID.FieldCaption = "所属级别";
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "FOwnerID";
            // 
            // dsColumnFParentID
            // 
            this.dsColumnFParentID.FieldAlias = null;
            this.dsColumnFParentID.FieldName = "FParentID";
            this.dsColumnFParentID.FullName = "FParentID";
            // 
            // dsColumnFType
            // 
            this.dsColumnFType.FieldAlias = null;
            this.dsColumnFType.FieldName = "FType";
            this.dsColumnFType.FullName = "FType";
            // 
            // dsColumnFImageID
            // 
            this.dsColumnFImageID.AllowEmpty = false;
            this.dsColumnFImageID.FieldAlias = null;
            this.dsColumnFImageID.FieldCaption = "功能节点图标";
            this.dsColumnFImageID.FieldName = "FImageID";
            this.dsColumnFImageID.FullName = "FImageID";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.AllowEmpty = false;
            this.dsColumnFEnName.AllowExists = false;
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldCaption = "功能节点名称(英文)";
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.AllowEmpty = false;
            this.dsColumnFChsName.AllowExists = false;
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldCaption = "功能节点名称(简体)";
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.AllowEmpty = false;
            this.dsColumnFChtName.AllowExists = false;
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldCaption = "功能节点名称(繁体)";
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFShowInNavBar
            // 
            this.dsColumnFShowInNavBar.FieldAlias = null;
            this.dsColumnFShowInNavBar.FieldName = "FShowInNavBar";
            this.dsColumnFShowInNavBar.FullName = "FShowInNavBar";
            // 
            // dsColumnFVersionID
            // 
            this.dsColumnFVersionID.FieldAlias = null;
            this.dsColumnFVersionID.FieldName = "FVersionID";
            this.dsColumnFVersionID.FullName = "FVersionID";
            // 
            // dsImage
            // 
            this.dsImage.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFVersionID});
            this.dsImage.Key = "dsImage";
            this.dsImage.OwnerControl = null;
            this.dsImage.ParentSource = null;
            this.dsImage.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FImageKey,\r\n  FImage,\r\n  FHashcode,\r\n  FWidth,\r\n  FHeight,\r\n " +
                    " FVersionID\r\nFROM \r\n  T_ImageResource", null, "FImageKey");
            this.dsImage.TableCaption = null;
            this.dsImage.TableName = "T_ImageResource";
            // 
            // dsErp
            // 
            this.dsErp.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID});
            this.dsErp.IsOffline = true;
            this.dsErp.Key = "smartSource1";
            this.dsErp.OwnerControl = null;
            this.dsErp.ParentSource = null;
            this.dsErp.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FErpType,\r\n  FRowID,\r\n  FParentErpID,\r\n  FName,\r\n  FAdapterID\r\nFR" +
                    "OM \r\n  V_Erp", null, null);
            this.dsErp.TableCaption = null;
            this.dsErp.TableName = "V_Erp";
            // 
            // FunctionalTreeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 412);
            this.Controls.Add(this.splitContainerControl);
            this.Name = "FunctionalTreeForm";
            this.Text = "功能清单管理";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFunctionalNode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFunctional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPermissionSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        /// <summary>
        /// Group rows from T_FunctionalNode ordered by FOrder. This is the parent source:
        /// dsFunctional is its child through FNodeID to FRowID.
        /// </summary>
        private Furious.Data.SmartSource dsFunctionalNode;
        /// <summary>
        /// Image rows ordered by FImageKey; node images are found here by FImageID and then looked
        /// up in imageSmall by key.
        /// </summary>
        private Furious.Data.SmartSource dsImage;
        private Furious.Data.SmartColumn dsColumnFParentID;
        private Furious.Data.SmartColumn dsColumnFImageID;
        private Furious.Data.SmartColumn dsColumnFOrder;
        /// <summary>
        /// Primary key column of dsFunctional, also the parent column for the permission relation.
        /// </summary>
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        /// <summary>
        /// Function rows, a child of dsFunctionalNode and parent of dsPermissionSchema.
        /// </summary>
        private Furious.Data.SmartSource dsFunctional;
        private Furious.Data.SmartColumn dsColumnFNodeID;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn dsColumnFFuncType;
        private Furious.Data.SmartColumn dsColumnFFullTypeName;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFKey;
        private Furious.Data.SmartColumn dsColumnFShowInNavBar;
        private Furious.Data.SmartColumn dsColumnFVersionID;
        private Furious.Data.SmartColumn dsColumnFType;
        /// <summary>
        /// ERP rows from V_Erp, given to frames as ErpSource; InitializationTree inserts one extra
        /// row at the front.
        /// </summary>
        private Furious.Data.SmartSource dsErp;
        /// <summary>
        /// Permission rows from T_Permission_Schema, linked to functions through FFunctionalId.
        /// </summary>
        private Furious.Data.SmartSource dsPermissionSchema;
        /// <summary>
        /// Primary key column of dsPermissionSchema.
        /// </summary>
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn dsColumnFFunctionalId;
        private Furious.Data.SmartColumn dsColumnFPermissionKey;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn smartColumn11;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn dsColumnFDescription;
        private Furious.Data.SmartColumn dsColumnFDefaultAccess;
        private Furious.Data.SmartColumn smartColumn13;
        private Furious.Data.SmartColumn smartColumn14;


        #endregion

        private SplitContainerControl splitContainerControl;
        /// <summary>
        /// Tree with three columns: hidden FNodeType, visible FCaption and hidden FObject, which
        /// holds each node's DataRow.
        /// </summary>
        private TreeList treeList;
        /// <summary>
        /// Shared image list: fixed images by key, plus every stored image under its FImageKey.
        /// </summary>
        private ImageCollection imageSmall;
        private TreeListColumn colNodeType;
        private TreeListColumn colNodeCaption;
    private TreeListColumn colObject;
    }
}
