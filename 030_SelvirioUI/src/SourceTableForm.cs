/*
 * Shows metadata as a tree of catalogs, source tables and source columns, built from the linked
 * SmartSource sets dsCatalog, dsTable and dsColumn, and edits the selected node in a detail frame
 * shown in the right panel. Each tree node holds three cells: FType (a MetadataNodeType), FCaption
 * (the shown text) and FObject (the DataRow behind it), and most methods read the selection
 * through CurrentNode, CurrentRow and CurrentNodeType. OnInitialization registers icons, toolbar
 * actions, their handlers and the frame types, then builds the tree. OnCanUseAction enables
 * buttons and mostly blocks structure changes while EditMode is true. Focus changes create or
 * reuse one frame per node type and move the data-set positions to match the node. Add and remove
 * actions open dialogs or ask stored procedures before changing rows and nodes, while Save, Undo
 * and the move actions write frame edits back to rows and refresh captions or order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using Selvirio.Business;

namespace Selvirio.UI
{
	/// <summary>
	/// 源表结构
	/// </summary>
	public class SourceTableForm : MdiChildForm, IFrameContainer
	{
		#region 应用程序逻辑
		/// <summary>
		/// Image collection used by the tree and passed to every dialog and frame; OnInitialization
		/// adds images under string keys that node creation later looks up by name, such as
		/// "Catalog", "Table" and "Field".
		/// </summary>
		public DevExpress.Utils.ImageCollection imageSmall;

		/// <summary>
		/// 默认Catalog
		/// </summary>
		public static readonly Guid DefaultCatalogId = new Guid("70000000-0000-0000-0000-000000000001");
		/// <summary>
		/// Maps a node type to the frame class that edits it; InitializationFrameEditors fills it
		/// with three entries, and a focused node whose type is missing here gets no frame.
		/// </summary>
		private readonly Dictionary<MetadataNodeType, Type> frameEditors = new Dictionary<MetadataNodeType, Type>();
		/// <summary>
		/// Frames already created, at most one per node type, so moving between nodes of the same
		/// type reuses the frame and only reloads its values.
		/// </summary>
		private readonly Dictionary<MetadataNodeType, FrameBase> frameInstances = new Dictionary<MetadataNodeType, FrameBase>();

		/// <summary>
		/// 创建一个新的SourceTableForm
		/// </summary>
		public SourceTableForm()
		{
			InitializeComponent();
			// The scalar query result is cast straight to Guid, so the SQL resource must return a
			// Guid; OnAppendCatalog writes this value into FVersionID of each new catalog row.
			version = (Guid)DbSelvirio.ExecuteScalar(Selvirio.UI.Properties.SqlResources.Metadata_SqlVersion);
		}

		/// <summary>
		/// 当前选择节点
		/// </summary>
		public TreeListNode CurrentNode
		{
			// Takes the first entry of the tree selection as the node every action works on.
			get { return treeList.Selection[0]; }
		}

		/// <summary>
		/// 当前选择节点对应的数据模型
		/// </summary>
		public DataRow CurrentRow
		{
			get
			{
				// Gives the DataRow kept in the node's FObject cell, or null when no node is
				// selected.
				if (CurrentNode != null)
					return (DataRow)CurrentNode["FObject"];
				return null;
			}
		}

		/// <summary>
		/// 当前节点类型
		/// </summary>
		internal MetadataNodeType CurrentNodeType
		{
			// Falls back to Catalog when nothing is selected or the node has no FType, so
			// catalog-level actions such as AppendCatalog stay available on an empty tree.
			get
			{
				//如果没有选择节点
				if (CurrentNode == null || CurrentNode["FType"] == null) return MetadataNodeType.Catalog;
				//获取当前节点类型
				return (MetadataNodeType)CurrentNode["FType"];
			}
		}

		/// <summary>
		/// Smart使用对象
		/// </summary>
		public ISmartDbAccess SmartAccess
		{
			// Resolves the data access proxy on first use and keeps it in smartAccess for later
			// calls.
			get { return smartAccess ?? (smartAccess = ProxyFactory.ResolveProxy<ISmartDbAccess>()); }
		}

		/// <summary>
		/// 编辑状态
		/// </summary>
		public bool EditMode
		{
			// Editing counts as on when editMode was set explicitly or when the active frame
			// reports changes, so OnCanUseAction and the tree guards notice frame edits without
			// any flag being set.
			get
			{
				//主动编辑
				if (editMode) return true;
				//被动编辑
				return currentFrame != null && currentFrame.HasChanged;
			}
			// Setting the same value does nothing; a real change rebuilds the toolbar so buttons
			// that depend on EditMode are checked again.
			set
			{
				//没有变动
				if (Equals(editMode, value)) return;
				//变更编辑状态
				editMode = value;
				//刷新界面
				FunctionalContainer.BuildCurrentUI();
			}
		}

		/// <summary>
		/// 公用对象
		/// </summary>
		private IHelper CommHelper
		{
			// Creates the helper on first use; it supplies GetLocalName for node captions.
			get { return commHelper ?? (commHelper = new Helper()); }
		}

		/// <summary>
		/// 初始化功能
		/// </summary>
		protected override void OnInitialization()
		{
			// Base initialization runs first; the tree is built last, after the image keys that
			// node creation looks up by name are in place.
			base.OnInitialization();

			//图片集合
			imageSmall.AddImage(Properties.Resources.Simg_Field,"Owner");
			imageSmall.AddImage(Properties.Resources.Simg_Acct, "Instance");
			imageSmall.AddImage(Properties.Resources.Common_FunctionalNode, "Catalog");
			imageSmall.AddImage(Properties.Resources.Common_Functional, "Functional");
			imageSmall.AddImage(Properties.Resources.Simg_Setting, "MetadataNode");
			// Sub-node image keys are built from the enum value, the text "MetadataSubNode"
			// followed by the integer of the member, one key per member listed here.
			imageSmall.AddImage(Properties.Resources.Simg_Status1, "MetadataSubNode" + (int)MetadataSubNode.Manage);
			imageSmall.AddImage(Properties.Resources.Simg_Status2, "MetadataSubNode" + (int)MetadataSubNode.BusinessReport);
			imageSmall.AddImage(Properties.Resources.Simg_Status3, "MetadataSubNode" + (int)MetadataSubNode.View);
			imageSmall.AddImage(Properties.Resources.Simg_Status4, "MetadataSubNode" + (int)MetadataSubNode.ViewQuery);
			imageSmall.AddImage(Properties.Resources.Simg_Table, "Table");
			imageSmall.AddImage(Properties.Resources.Simg_Table_Setting, "DesignerTable");
			imageSmall.AddImage(Properties.Resources.Simg_Column, "Field");

			//初始化功能按钮组
			InitializationActionGroups();
			//初始化功能按钮对应事件入口
			InitializationActionHandlers();
			//初始化明细编辑界面
			InitializationFrameEditors();
			//构建树型数据
			InitializationTree();
		}

		/// <summary>
		/// 初始化功能分组
		/// </summary>
		private void InitializationActionGroups()
		{
			// Clears the existing groups so running this again does not duplicate buttons; five
			// groups are then added in display order.
			List<ActionInfoGroup> groups = CurrentFunctionalInfo.ActionGroups;
			groups.Clear();

			#region 基础设置[11]
			// Catalog actions; each key here must match a key registered in
			// InitializationActionHandlers and a case in OnCanUseAction.
			ActionInfoGroup groupStep1 = new ActionInfoGroup
			{
				new ActionInfo("AppendCatalog", Properties.Resources.SourceTableForm_AppendCatalog, Properties.Resources.FunctionalTree_AddGroup,Shortcut.None, true),
				new ActionInfo("RemoveCatalog", Properties.Resources.SourceTableForm_RemoveCatalog, Properties.Resources.Simg_Folder_Delete, Shortcut.None, true)
			};
			// Table and column actions; only AppendSourceTable and AppendSourceColumn have
			// keyboard shortcuts.
			ActionInfoGroup groupStep2 = new ActionInfoGroup
			{
				new ActionInfo("AppendSourceTable", Properties.Resources.SourceTableForm_AppendSourceTable, Properties.Resources.Simg_Table_Add,Shortcut.CtrlShiftS, true),
				new ActionInfo("RemoveSourceTable", Properties.Resources.SourceTableForm_RemoveSourceTable, Properties.Resources.Simg_Table_Delete, Shortcut.None, true),
				new ActionInfo("AppendSourceColumn", Properties.Resources.SourceTableForm_AppendSourceColumn, Properties.Resources.Simg_Column_Add, Shortcut.CtrlShiftC, true),
				new ActionInfo("RemoveSourceColumn", Properties.Resources.SourceTableForm_RemoveSourceColumn, Properties.Resources.Simg_Column_Delete, Shortcut.None, true),
				new ActionInfo("CleanNoneColumn", Properties.Resources.SourceTableForm_CleanNoneColumn, Properties.Resources.Simg_Column_Clean, Shortcut.None, true)
			};
			groups.Add(groupStep1);
			groups.Add(groupStep2);
			#endregion

			#region 数据编辑[12]
			// Save and Undo, enabled only while EditMode is true.
			ActionInfoGroup groupStep11 = new ActionInfoGroup
			{
				new ActionInfo("Save", Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save, Shortcut.None, true),
				new ActionInfo("Undo", Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo, Shortcut.None, true)
			};
			// Reordering of sibling nodes, handled by OnMoveUp and OnMoveDown.
			ActionInfoGroup groupStep12 = new ActionInfoGroup
			{
				new ActionInfo("MoveUp", Properties.Resources.FunctionalTree_Up, Properties.Resources.Simg_Up, Shortcut.None, true),
				new ActionInfo("MoveDown", Properties.Resources.FunctionalTree_Down, Properties.Resources.Simg_Down, Shortcut.None, true)
			};

			groups.Add(groupStep11);
			groups.Add(groupStep12);
			#endregion

			#region 返回界面[14]
			// Closing the form, enabled only while nothing is being edited.
			ActionInfoGroup groupStep14 = new ActionInfoGroup
			{
				new ActionInfo("Exit", Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close, Shortcut.None, true)
			};
			groups.Add(groupStep14);
			#endregion
		}

		/// <summary>
		/// 功能事件映射登记表
		/// </summary>
		/// <param name="actionKey"></param>
		/// <param name="handler"></param>
		private void RegisterActionHandler(string actionKey, ActionHandler handler)
		{
			//建立功能群组入口映射索引
			if (ActionHandlers.ContainsKey(actionKey))
			{
				// Replaces an existing entry instead of calling Add, so registering the same key
				// twice does not throw.
				ActionHandlers[actionKey] = handler;
				return;
			}
			ActionHandlers.Add(actionKey, handler);
		}

		/// <summary>
		/// 初始化功能事件映射登记
		/// </summary>
		private void InitializationActionHandlers()
		{
			#region 基础设置[11]
			RegisterActionHandler("AppendCatalog", OnAppendCatalog);
			RegisterActionHandler("RemoveCatalog", OnRemoveCatalog);
			RegisterActionHandler("AppendSourceTable", OnAppendSourceTable);
			RegisterActionHandler("RemoveSourceTable", OnRemoveSourceTable);
			RegisterActionHandler("AppendSourceColumn", OnAppendSourceColumn);
			RegisterActionHandler("RemoveSourceColumn", OnRemoveSourceColumn);
			// The CleanNoneColumn key is handled by OnCleanErrorSourceColumn.
			RegisterActionHandler("CleanNoneColumn", OnCleanErrorSourceColumn);
			#endregion

			#region 数据编辑[12]
			RegisterActionHandler("Save", OnSave);
			RegisterActionHandler("Undo", OnUndo);
			RegisterActionHandler("MoveUp", OnMoveUp);
			RegisterActionHandler("MoveDown", OnMoveDown);
			#endregion

			#region 返回界面[14]
			// Exit needs no method of its own; it closes the form directly.
			RegisterActionHandler("Exit", (sender, e) => Close());
			#endregion
		}

		/// <summary>
		/// 按钮是否可用
		/// </summary>
		/// <param name="actionInfo">按钮</param>
		/// <returns>是否可用</returns>
		public override bool OnCanUseAction(ActionInfo actionInfo)
		{
			//父节点状态
			var baseCan = base.OnCanUseAction(actionInfo);
			// Any action the base class disables stays disabled, whatever the rules below say.
			if (!baseCan) return false;
			switch (actionInfo.Key)
			{
				#region 数据
				case "Save":
				case "Undo":
					// Save and Undo are offered only while there is something to commit or
					// discard.
					return EditMode;
				case "MoveUp":
					// Moving is blocked during editing and when there is no previous sibling.
					if (EditMode) return false;
					if (CurrentNode == null || CurrentNode.PrevNode == null) return false;
					// The default catalog is pinned: it cannot move and no catalog can swap with
					// it, which keeps it first as InitializationTree builds it.
					if (CurrentNodeType == MetadataNodeType.Catalog)
					{
						//如果当前节点或者上节点为Default的元数据目录，则不能移动
						if ((Guid)CurrentRow["FRowID"] == DefaultCatalogId || (Guid)((DataRow)CurrentNode.PrevNode["FObject"])["FRowID"] == DefaultCatalogId)
							return false;
					}
					return true;
				// Mirror of MoveUp, checking the next sibling instead of the previous one.
				case "MoveDown":
					if (EditMode) return false;
					if (CurrentNode == null || CurrentNode.NextNode == null) return false;
					if (CurrentNodeType == MetadataNodeType.Catalog)
					{
						//如果当前节点或者下节点为Default的元数据目录，则不能移动
						if ((Guid)CurrentRow["FRowID"] == DefaultCatalogId || (Guid)((DataRow)CurrentNode.NextNode["FObject"])["FRowID"] == DefaultCatalogId)
							return false;
					}
					return true;
				case "Exit":
					return !EditMode;
				#endregion

				#region 分类
				case "AppendCatalog":
					if (EditMode) return false;
					// New catalogs are top-level, so the action is offered with a catalog selected
					// or with nothing selected, which CurrentNodeType reports as Catalog.
					return CurrentNodeType == MetadataNodeType.Catalog;
				case "RemoveCatalog":
					if (EditMode) return false;
					if (CurrentNodeType != MetadataNodeType.Catalog) return false;
					// Only an empty catalog can be removed: it must have no child nodes, must not
					// be the default catalog, and must have no current rows in dsTable.
					if (CurrentNode == null || CurrentNode.Nodes.Count > 0) return false;
					var catalogId = (Guid)CurrentRow["FRowID"];
					if (catalogId == DefaultCatalogId) return false;
					// The filter embeds the Guid text in quotes and CurrentRows leaves deleted
					// rows out, so tables already removed from dsTable no longer block removal.
					DataView viewSourceTables = new DataView(dsTable.CurrentTable, string.Format("FCatalogID = '{0}'", catalogId), string.Empty, DataViewRowState.CurrentRows);
					if (viewSourceTables.Count > 0) return false;

					return true;
				#endregion

				#region 源数据表
				case "AppendSourceTable":
					if (EditMode) return false;
					// Tables are always added under a catalog.
					return CurrentNodeType == MetadataNodeType.Catalog;
				case "RemoveSourceTable":
					if (EditMode) return false;
					// A table can be removed only when it has no column nodes and is not a
					// designer table; a DBNull FIsDesigner counts as false.
					if (CurrentNodeType != MetadataNodeType.SourceTable) return false;
					if (CurrentNode == null || CurrentNode.Nodes.Count > 0) return false;
					if ((CurrentRow["FIsDesigner"] != DBNull.Value) && (bool)CurrentRow["FIsDesigner"]) return false;
					return true;
				case "AppendSourceColumn":
					if (EditMode) return false;
					// Columns can be added from a table node or a SourceColumns node; designer
					// tables are excluded in both cases.
					if (CurrentNodeType != MetadataNodeType.SourceTable && CurrentNodeType != MetadataNodeType.SourceColumns) return false;
					if ((CurrentRow["FIsDesigner"] != DBNull.Value) && (bool)CurrentRow["FIsDesigner"]) return false;
					return true;
				case "RemoveSourceColumn":
					if (EditMode) return false;
					// Reads FIsDesigner from the selected column's own row, so designer columns
					// cannot be removed.
					if (CurrentNodeType != MetadataNodeType.SourceColumn) return false;
					if ((CurrentRow["FIsDesigner"] != DBNull.Value) && (bool)CurrentRow["FIsDesigner"]) return false;
					return true;
				case "CleanNoneColumn":
					if (EditMode) return false;
					// Same rule as AppendSourceColumn: a table or SourceColumns node that is not a
					// designer table.
					if (CurrentNodeType != MetadataNodeType.SourceTable && CurrentNodeType != MetadataNodeType.SourceColumns) return false;
					if ((CurrentRow["FIsDesigner"] != DBNull.Value) && (bool)CurrentRow["FIsDesigner"]) return false;
					return true;
				#endregion
			}
			// Keys not handled above fall back to the base decision, which was already true at
			// this point.
			return base.OnCanUseAction(actionInfo);
		}
		#endregion

		/// <summary>
		/// 新增分类
		/// </summary>
		protected void OnAppendCatalog(object sender, ActionEventArgs e)
		{
			// Remembers the node focused before adding, so OnUndo can return focus there if the
			// new catalog is dropped.
			prevFocuNode = CurrentNode;
			DataView catalogView = new DataView(dsCatalog.CurrentTable, string.Empty, "FOrder", DataViewRowState.CurrentRows);
			// Sorts current catalogs by FOrder and adds one to the first row's value; for orders
			// 3, 5 and 9 the new order is 4. With no catalogs or a DBNull order it uses 1.
			int order = catalogView.Count > 0 && catalogView[0]["FOrder"] != DBNull.Value ? (int)catalogView[0]["FOrder"] + 1 : 1;
			// OnUndo treats a Detached catalog row as one added here and not yet saved.
			var newRow = dsCatalog.AddNew();
			newRow["FRowID"] = Guid.NewGuid();
			newRow["FOrder"] = order;
			newRow["FVersionID"] = version;
			// The new node is appended as a root; focusing it runs TreeListFocusedNodeChanged,
			// which makes the catalog frame current, so the cast below depends on that event
			// having run.
			TreeListNode node = CreateCatalogNode(newRow.Row);
			treeList.SetFocusedNode(node);
			//更新控制的值
			((CatalogFrame)currentFrame).UpdateValue(Properties.Resources.SourceTableForm_CatalogDefaultName,Properties.Resources.SourceTableForm_CatalogDefaultName,Properties.Resources.SourceTableForm_CatalogDefaultName);
			FunctionalContainer.BuildCurrentUI();
		}

		/// <summary>
		/// 删除分类
		/// </summary>
		protected void OnRemoveCatalog(object sender, ActionEventArgs e)
		{
			if (CurrentNodeType != MetadataNodeType.Catalog) return;
			// Asks for confirmation, passing the node caption into the message.
			if (!LtMessageBox.MessageQuestion(Properties.Resources.SourceTable_ConfirmRemoveCatalog, CurrentNode.GetValue("FCaption"))) return;

			var paramCatDel = new IgnoreCaseHashtable { { "@FCatalogID", CurrentRow["FRowID"] } };
			// A stored procedure reports whether the catalog is still in use; a null record is
			// treated as removable.
			IgnoreCaseHashtable retCatDel = SmartAccess.ExecuteDbRecord("DevClient_Metadata_CatalogCanDelete", paramCatDel);

			// A SourceCount above zero blocks removal and shows a message.
			if (retCatDel != null && Convert.ToInt32(retCatDel["SourceCount"]) > 0)
			{
				LtMessageBox.MessageExclamation(Properties.Resources.SourceTableForm_RemoveCatalogFaild);
				return;
			}
			// Marks the row deleted, drops its root node, then commits with AcceptChanges on
			// dsCatalog.
			CurrentRow.Delete();
			treeList.Nodes.Remove(CurrentNode);
			dsCatalog.AcceptChanges();
		}

		/// <summary>
		/// 新增数据表
		/// </summary>
		protected void OnAppendSourceTable(object sender, ActionEventArgs e)
		{
			if (CurrentNodeType != MetadataNodeType.Catalog) return;
			using (AddSourceTableForm dlg = new AddSourceTableForm())
			{
				// The dialog works on these same data-set instances, so after OK the table row it
				// added is dsTable's current row.
				dlg.Properties["CatalogSource"] = dsCatalog;
				dlg.Properties["TableSource"] = dsTable;
				dlg.Properties["ColumnSource"] = dsColumn;
				dlg.Properties["ErpSource"] = dsErp;
				dlg.Properties["ImageList"] = imageSmall;
				dlg.StartPosition = FormStartPosition.CenterScreen;
				if (dlg.ShowDialog() != DialogResult.OK) return;
				// Appends a node for the new table under the selected catalog and focuses it.
				treeList.FocusedNode = CreateTableNode(dsTable.CurrentRowView.Row, CurrentNode);
				CurrentNode.Expanded = true;
			}
		}

		/// <summary>
		/// 删除数据表
		/// </summary>
		protected void OnRemoveSourceTable(object sender, ActionEventArgs e)
		{
			if (CurrentNodeType != MetadataNodeType.SourceTable) return;

			var paramCatDel = new IgnoreCaseHashtable { { "@FTableID", CurrentRow["FRowID"] } };
			// A stored procedure reports how often the table is used; UseCount above zero blocks
			// removal, and a null record lets it go ahead.
			IgnoreCaseHashtable retCatDel = SmartAccess.ExecuteDbRecord("DevClient_Metadata_PhysicalSourceCanDelete", paramCatDel);

			if (retCatDel != null && Convert.ToInt32(retCatDel["UseCount"]) > 0)
			{
				LtMessageBox.MessageExclamation(Properties.Resources.SourceTableForm_RemoveTableFaild);
				return;
			}
			// Marks the table row deleted, removes its node from the catalog, and commits dsTable.
			CurrentRow.Delete();
			CurrentNode.ParentNode.Nodes.Remove(CurrentNode);
			dsTable.AcceptChanges();
		}

		/// <summary>
		/// 新增字段
		/// </summary>
		protected void OnAppendSourceColumn(object sender, ActionEventArgs e)
		{
			if (CurrentNodeType != MetadataNodeType.SourceTable) return;
			// Keeps the table node in a local so the new column nodes go under it and focus can
			// return to it.
			TreeListNode tableNode = CurrentNode;
			using (AddSourceColumnForm dlg = new AddSourceColumnForm())
			{
				dlg.Properties["CatalogSource"] = dsCatalog;
				dlg.Properties["TableSource"] = dsTable;
				dlg.Properties["ColumnSource"] = dsColumn;
				dlg.Properties["ErpSource"] = dsErp;
				dlg.Properties["ImageList"] = imageSmall;
				dlg.StartPosition = FormStartPosition.CenterScreen;
				if (dlg.ShowDialog() != DialogResult.OK) return;
				// Appends one node per row the dialog lists in AddFields, after the existing
				// column nodes, without sorting again by FOrder.
				foreach (DataRowView row in dlg.AddFields)
				{
					CreateColumnNode(row.Row, tableNode);
				}
				treeList.FocusedNode = tableNode;
				CurrentNode.Expanded = true;
			}
		}

		/// <summary>
		/// 删除字段
		/// </summary>
		protected void OnRemoveSourceColumn(object sender, ActionEventArgs e)
		{
			if (CurrentNodeType != MetadataNodeType.SourceColumn) return;
			var param = new IgnoreCaseHashtable {{ "@FColumnID", CurrentRow["FRowID"] }};
			// The stored procedure returns ErrorCode: 0 allows removal, 1 picks the first message
			// and any other nonzero code the second, both filled with a local name read from the
			// returned record.
			var ret = SmartAccess.ExecuteDbRecord("DevClient_Metadata_ColumnCanDelete", param);
			if (ret != null && Convert.ToInt32(ret["ErrorCode"]) != 0)
			{
				var code = Convert.ToInt32(ret["ErrorCode"]);
				string msg = string.Format(code == 1 ? Properties.Resources.LogicalColumnsFrame_RemoveError1 : Properties.Resources.LogicalColumnsFrame_RemoveError2, ContainerAdapter.Resolve<IHelper>().GetLocalName(ret));
				LtMessageBox.MessageExclamation(msg);
				return;
			}
			// Marks the column row deleted, removes its node, and commits dsColumn.
			CurrentRow.Delete();
			CurrentNode.ParentNode.Nodes.Remove(CurrentNode);
			dsColumn.AcceptChanges();
		}
		
		/// <summary>
		/// 清理无效的列
		/// </summary>
		private void OnCleanErrorSourceColumn(object sender, ActionEventArgs e)
		{
			if (CurrentNodeType != MetadataNodeType.SourceTable)return;
			// Needs a selected table row, since its FRowID drives the column lookup.
			if (CurrentRow == null) return;
			//[1]从数据源中获取列表
			DataRow[] ColumnRows = dsColumn.CurrentTable.Select(string.Format("FTableID='{0}'", CurrentRow["FRowID"]));
			IgnoreCaseHashtable paramTable= ContainerAdapter.Resolve<IHelper>().GetHashtableByRow(CurrentRow);
			List<IgnoreCaseHashtable> columnSources= new List<IgnoreCaseHashtable>();
			foreach (DataRow rowColumn in ColumnRows)
			{
				columnSources.Add(ContainerAdapter.Resolve<IHelper>().GetHashtableByRow(rowColumn));
			}
			using (CleanColumnForm dlg = new CleanColumnForm())
			{
				dlg.Properties["ErpSource"] = dsErp;
				dlg.Properties["TableRecord"] = paramTable;
				dlg.Properties["ColumnRecords"] = columnSources;
				dlg.Properties["ColumnSource"] = dsColumn;
				dlg.Properties["ImageList"] = imageSmall;
				// The dialog also gets dsColumn and SmartAccess, so it can act on the column data
				// itself.
				dlg.Properties["SmartAccess"] = SmartAccess;
				if (dlg.ShowDialog() != DialogResult.OK) return;
				// DeleteColumns holds the records the dialog reports for deletion; their tree
				// nodes are matched by FRowID and removed below.
				var deleteColumns = dlg.DeleteColumns;
				//删除无效的节点
				var deleteNodes=new List<TreeListNode>();
				foreach (TreeListNode node in CurrentNode.Nodes)
				{
					foreach (var column in deleteColumns)
					{
						// Equals compares the boxed FRowID values, so Guids match by value.
						if(Equals(((DataRow) node["FObject"])["FRowID"],column["FRowID"]))
						{
							deleteNodes.Add(node);
							break;
						}
					}
				}
				foreach (TreeListNode node in deleteNodes)
				{
					node.ParentNode.Nodes.Remove(node);
				}
			}
		}

		/// <summary>
		/// 保存
		/// </summary>
		protected void OnSave(object sender, ActionEventArgs e)
		{
			// Remembers the MDI parent's cursor and puts it back in finally whatever happens.
			Cursor oldCursor = MdiParent.Cursor;
			// Any exception from the frame or the data sources is shown in an error box instead of
			// propagating.
			try
			{
				//把数据更新到DataRow对象中
				currentFrame.AcceptChanges();
				//根据不同的数据模型选取做不同的处理
				if (currentFrame is CatalogFrame)
				{
					//更改数据关系
					dsCatalog.AcceptChanges(true);
					//变更节点值
					CurrentNode.SetValue("FCaption", CommHelper.GetLocalName((DataRow)(CurrentNode.GetValue("FObject"))));
					
				}
				else if (currentFrame is SourceTableFrame)
				{
					// For a table, the caption is refreshed and then the row's FCatalogID is
					// compared with the parent catalog node's FRowID to see whether the frame
					// moved it.
					dsTable.AcceptChanges(false);
					TreeListNode node = CurrentNode;
					CurrentNode.SetValue("FCaption", CommHelper.GetLocalName((DataRow)(node.GetValue("FObject"))));
					Guid oldCatalogId = (Guid)((DataRow) node["FObject"])["FCatalogID"];
					// oldCatalogId holds the row's FCatalogID after the commit; when it differs,
					// say the row now names catalog B while the node sits under A, a new node is
					// built under B and the node under A is removed.
					if (oldCatalogId != (Guid)((DataRow)node.ParentNode["FObject"])["FRowID"])
					{
						// Scans root nodes only, since catalogs are the only roots.
						foreach (TreeListNode target in treeList.Nodes)
						{
							if ((Guid)((DataRow) target["FObject"])["FRowID"] == oldCatalogId)
							{
								CreateTableNode((DataRow)node["FObject"],target);
							}
						}
						node.ParentNode.Nodes.Remove(node);
					}
				}
				else if (currentFrame is SourceColumnFrame)
				{
					// Columns only need their caption refreshed after commit.
					dsColumn.AcceptChanges(false);
					CurrentNode.SetValue("FCaption", CommHelper.GetLocalName((DataRow)(CurrentNode.GetValue("FObject"))));
				}
				
				// Rebuilds the toolbar so Save and Undo turn off once the frame has no pending
				// changes.
				FunctionalContainer.BuildCurrentUI();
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

		/// <summary>
		/// 取消修改
		/// </summary>
		protected void OnUndo(object sender, ActionEventArgs e)
		{
			//是否为新增的分类
			bool add = false;
			if (currentFrame is CatalogFrame)
			{
				// A Detached catalog row means OnAppendCatalog added it and it was never saved;
				// the flag is read before the cancels below.
				add = dsCatalog.CurrentRowView.Row.RowState == DataRowState.Detached;
			}
			// The frame discards its editor values and dsCatalog discards pending catalog changes;
			// only the catalog source is cancelled, whatever frame is current.
			currentFrame.CancelChanges();
			dsCatalog.CancelChanges();

			if (add)
			{
				// Drops the unsaved catalog's node and, when one was recorded, refocuses the node
				// selected before it was added.
				this.treeList.Nodes.Remove(CurrentNode);
				if (prevFocuNode != null)
				{
					treeList.SetFocusedNode(prevFocuNode);
				}
			}

			FunctionalContainer.BuildCurrentUI();
		}
		/// <summary>
		/// 向上移动
		/// </summary>
		protected void OnMoveUp(object sender, ActionEventArgs e)
		{
			//基本判断
			if (CurrentNode == null || CurrentNode.PrevNode == null)
			{
				// With nothing to move only the toolbar is rebuilt, so the button states are
				// checked again.
				FunctionalContainer.BuildCurrentUI();
				return;
			}
			Cursor oldCursor = MdiParent.Cursor;
			try
			{
				// Shows a busy cursor during the swap; finally restores the old one.
				MdiParent.Cursor = Cursors.AppStarting;
				TreeListNode node = CurrentNode;
				TreeListNode prevNode = CurrentNode.PrevNode;
				// FOrder values of DBNull are read as 0. If both rows hold the same order, the
				// previous row gets one more than the current row so that the swap really changes the
				// order. For example, 5 and 5 become 6 for the previous row and 5 for this one.
				int nodeOrder = (((DataRow)node["FObject"])["FOrder"] == DBNull.Value) ? 0 : (int)((DataRow)node["FObject"])["FOrder"];
				int prevNodeOrder = (((DataRow)prevNode["FObject"])["FOrder"] == DBNull.Value) ? 0 : (int)((DataRow)prevNode["FObject"])["FOrder"];
				if (nodeOrder == prevNodeOrder)
				{
					nodeOrder = prevNodeOrder + 1;
				}
				((DataRow)prevNode["FObject"])["FOrder"] = nodeOrder;
				((DataRow)node["FObject"])["FOrder"] = prevNodeOrder;
				// Swaps node contents rather than the nodes themselves, so the focused node now
				// shows the previous sibling's data and prevNode shows the moved item; focusing
				// prevNode afterwards keeps the moved item selected.
				SwapNodeSort(node, prevNode);
				//如果交换的是数据表的话则需要更新该数据表下的节点排序
				if (CurrentNodeType == MetadataNodeType.SourceTable)
				{
					// Column nodes stay attached to their tree nodes after the swap, so for tables
					// both column lists are cleared and rebuilt from the rows now held in FObject;
					// BeginUpdate and EndUpdate hold redraws until both are rebuilt.
					try
					{
						treeList.BeginUpdate();
						node.Nodes.Clear();
						prevNode.Nodes.Clear();
						CreateColumnNodes(node, (DataRow)node["FObject"]);
						CreateColumnNodes(prevNode, (DataRow)prevNode["FObject"]);
					}
					finally
					{
						treeList.EndUpdate();
					}
				}
				treeList.FocusedNode = prevNode;
			}
			catch (Exception ex)
			{
				LtMessageBox.MessageError(ex.Message);
			}
			finally
			{
				// Runs in finally, so dsTable.AcceptChanges is called even when the swap threw.
				dsTable.AcceptChanges();
				MdiParent.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// 向下移动
		/// </summary>
		protected void OnMoveDown(object sender, ActionEventArgs e)
		{
			//基本判断
			if (CurrentNode == null || CurrentNode.NextNode == null)
			{
				FunctionalContainer.BuildCurrentUI();
				return;
			}
			Cursor oldCursor = MdiParent.Cursor;
			try
			{
				MdiParent.Cursor = Cursors.AppStarting;
				TreeListNode node = CurrentNode;
				TreeListNode nextNode = CurrentNode.NextNode;
				// Same as OnMoveUp in the other direction: DBNull reads as 0, and when both orders
				// are equal the moving row gets one more; 5 and 5 give the next row 5 and this row
				// 6.
				int nodeOrder = (((DataRow)node["FObject"])["FOrder"] == DBNull.Value) ? 0 : (int)((DataRow)node["FObject"])["FOrder"];
				int nextNodeOrder = (((DataRow)nextNode["FObject"])["FOrder"] == DBNull.Value) ? 0 : (int)((DataRow)nextNode["FObject"])["FOrder"];
				if (nodeOrder == nextNodeOrder)
				{
					nextNodeOrder = nodeOrder + 1;
				}
				((DataRow)nextNode["FObject"])["FOrder"] = nodeOrder;
				((DataRow)node["FObject"])["FOrder"] = nextNodeOrder;
				// After the content swap the focused node holds the next sibling's data and
				// nextNode holds the moved item.
				SwapNodeSort(node, nextNode);
				//如果交换的是数据表的话则需要更新该数据表下的节点排序
				if (CurrentNodeType == MetadataNodeType.SourceTable)
				{
					// Rebuilds both tables' column nodes from their rows, as in OnMoveUp.
					try
					{
						treeList.BeginUpdate();
						node.Nodes.Clear();
						nextNode.Nodes.Clear();
						CreateColumnNodes(node, (DataRow)node["FObject"]);
						CreateColumnNodes(nextNode, (DataRow)nextNode["FObject"]);
					}
					finally
					{
						treeList.EndUpdate();
					}
				}
				// Focus follows the moved item to its new position.
				treeList.FocusedNode = nextNode;
			}
			catch (Exception ex)
			{
				LtMessageBox.MessageError(ex.Message);
			}
			finally
			{
				// Commits dsTable and restores the cursor even if the swap failed.
				dsTable.AcceptChanges();
				MdiParent.Cursor = oldCursor;
			}
		}
		
		/// <summary>
		/// 交换节点排序
		/// </summary>
		protected void SwapNodeSort(TreeListNode node1, TreeListNode node2)
		{
			// Only two non-null nodes of the same type are swapped; anything else returns
			// unchanged, so a catalog can never trade places with a table.
			if (node1 == null || node2 == null) return;
			if (node1["FType"] == null || node2["FType"] == null)return;
			if (((MetadataNodeType)node1["FType"]) != ((MetadataNodeType)node2["FType"])) return;
			try
			{
				treeList.BeginUpdate();
				// node1's values are saved first because node1 is overwritten before node2 is set.
				int img = node1.ImageIndex;
				MetadataNodeType type = (MetadataNodeType)node1["FType"];
				DataRow row = (DataRow)node1["FObject"];
				string caption = node1["FCaption"].ToString();
				bool expanded = node1.Expanded;

				node1["FObject"] = node2["FObject"];
				node1["FType"] = node2["FType"];
				node1["FCaption"] = node2["FCaption"];
				// SelectImageIndex is set along with ImageIndex so the icon stays the same while
				// the node is selected.
				node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
				node1.Expanded = node2.Expanded;

				node2["FObject"] = row;
				node2["FCaption"] = caption;
				node2["FType"] = type;
				node2.ImageIndex = node2.SelectImageIndex = img;
				// Child nodes are not part of the swap; callers that need children to follow
				// rebuild them, as the move handlers do for tables.
				node2.Expanded = expanded;
			}
			finally
			{
				treeList.EndUpdate();
			}
		}

		/// <summary>
		/// 移动树形节点到下一级
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="moveNode">移动节点</param>
		protected void MoveTreeNodeToChilds(TreeListNode parentNode, TreeListNode moveNode)
		{
			//复制节点
			TreeListNode node = treeList.AppendNode(new object[] { moveNode["FType"], moveNode["FCaption"], moveNode["FObject"] }, parentNode);
			// The copy gets the same three cell values, so it shares the DataRow object with the
			// original.
			node.Expanded = moveNode.Expanded;
			node.SelectImageIndex = node.ImageIndex = moveNode.ImageIndex;
			//移动下级节点
			foreach (TreeListNode son in moveNode.Nodes)
			{
				// Recursion copies each child under the new node before the original children are
				// cleared, so the whole subtree is reproduced; moveNode itself stays in place,
				// empty.
				MoveTreeNodeToChilds(node, son);
			}
			//清除下级节点
			moveNode.Nodes.Clear();
		}

		#region 业务逻辑
		/// <summary>
		/// 初始化详细界面编辑器
		/// </summary>
		private void InitializationFrameEditors()
		{
			// Only Catalog, SourceTable and SourceColumn get editors; focusing any other node type
			// leaves currentFrame null.
			frameEditors.Add(MetadataNodeType.Catalog, typeof(CatalogFrame));
			frameEditors.Add(MetadataNodeType.SourceTable, typeof(SourceTableFrame));
			frameEditors.Add(MetadataNodeType.SourceColumn, typeof(SourceColumnFrame));
		}

		/// <summary>
		/// 重建功能清单
		/// </summary>
		public void ReBuildActions()
		{
			//更新当前功能的按钮状态
			FunctionalContainer.BuildCurrentUI();
		}

		#region IFrameContainer 成员
		/// <summary>
		/// 控件容器
		/// </summary>
		Control IFrameContainer.Parent
		{
			// Frames place themselves in the right panel; implemented explicitly because the form
			// already has its own Parent property.
			get { return splitContainerControl.Panel2; }
		}
		#endregion

		#region 树型结构
		//编辑状态
		private bool editMode;
		/// <summary>
		/// Created on first use through the CommHelper property.
		/// </summary>
		private IHelper commHelper;
		/// <summary>
		/// Read once in the constructor and written into FVersionID of new catalogs.
		/// </summary>
		private readonly Guid version;
		//treeList上次选择的Node
		private TreeListNode prevFocuNode;
		//当前使用的FrameEditor
		private FrameBase currentFrame;
		/// <summary>
		/// Filled on first use through the SmartAccess property.
		/// </summary>
		private ISmartDbAccess smartAccess;

		/// <summary>
		/// 初始化显示树
		/// </summary>
		private void InitializationTree()
		{
			// Clears the placeholder nodes added in InitializeComponent before loading real data.
			treeList.ClearNodes();
			//创建树型结构表
			dsCatalog.DbAccess = dsErp.DbAccess = DbSelvirio;
			dsCatalog.ReloadRecords();//装载数据
			dsErp.ReloadRecords();
			// Sorts the table view by FOrder.
			dsTable.CurrentView.Sort = "FOrder";
			//优先生成Default的树形节点
			foreach (DataRowView rowView in dsCatalog.CurrentView)
			{
				// The default catalog gets a separate first pass, then every other catalog follows
				// in view order; view order A, Default, B becomes Default, A, B.
				if ((Guid)rowView["FRowID"] == DefaultCatalogId)
				{
					CreateCatalogNode(rowView.Row);
				}
			}
			//生成自定义catalog节点
			foreach (DataRowView rowView in dsCatalog.CurrentView)
			{
				if ((Guid)rowView["FRowID"] != DefaultCatalogId)
				{
					CreateCatalogNode(rowView.Row);
				}
			}
		}

		/// <summary>
		/// 创建类型节点
		/// </summary>
		/// <param name="row">数据记录资料</param>
		/// <returns>类型节点实例</returns>
		protected TreeListNode CreateCatalogNode(DataRow row)
		{
			// Parent -1 makes a root node; cells go in the order FType, FCaption, FObject to match
			// the tree columns.
			TreeListNode node = treeList.AppendNode(new object[] { MetadataNodeType.Catalog, CommHelper.GetLocalName(row), row }, -1);
			// The icon index is found by looking up the "Catalog" image key.
			node.ImageIndex = node.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Catalog"]);
			//创建类型节点下的详细节点
			string filter = string.Format("FCatalogID = '{0}'", row["FRowID"]);
			// Child tables are selected by FCatalogID and sorted by FOrder, skipping deleted rows,
			// and each one builds its own column nodes.
			DataRow[] rows = dsTable.CurrentTable.Select(filter, "FOrder", DataViewRowState.CurrentRows);
			foreach (DataRow row1 in rows)
			{
				CreateTableNode(row1, node);
			}
			// Catalogs start expanded so their tables are visible.
			node.Expanded = true;
			return node;
		}

		/// <summary>
		/// 创建数据表节点
		/// </summary>
		/// <param name="row">数据表格数据</param>
		/// <param name="groupNode">分类节点</param>
		/// <returns>分类节点下的节点</returns>
		protected TreeListNode CreateTableNode(DataRow row, TreeListNode groupNode)
		{
			TreeListNode node = treeList.AppendNode(new object[] { MetadataNodeType.SourceTable, GetTableName(row), row }, groupNode);
			// Designer tables, with FIsDesigner true, get the DesignerTable icon; DBNull or false
			// gets Table.
			node.ImageIndex = node.SelectImageIndex = row["FIsDesigner"] != DBNull.Value && (bool)row["FIsDesigner"] ? imageSmall.Images.IndexOf(imageSmall.Images["DesignerTable"]) : imageSmall.Images.IndexOf(imageSmall.Images["Table"]);
			//创建数据表节点下列
			CreateColumnNodes(node, row);
			return node;
		}

		/// <summary>
		/// 创建列节点
		/// </summary>
		/// <param name="tableNode">所属的表节点</param>
		/// <param name="tableRow">源数据表记录集</param>
		protected List<TreeListNode> CreateColumnNodes(TreeListNode tableNode, DataRow tableRow)
		{
			List<TreeListNode> ret = new List<TreeListNode>();
			//创建数据表节点下列
			string filter = string.Format("FTableID = '{0}'", tableRow["FRowID"]);
			// Columns of the table are selected by FTableID and sorted by FOrder, leaving out
			// deleted rows; the returned list holds each created node.
			DataRow[] rows = dsColumn.CurrentTable.Select(filter, "FOrder", DataViewRowState.CurrentRows);
			foreach (DataRow row in rows)
			{
				TreeListNode column = CreateColumnNode(row, tableNode);
				if (column != null)
				{
					ret.Add(column);
				}
			}
			return ret;
		}

		/// <summary>
		/// 创建列节点
		/// </summary>
		/// <param name="row">数据表格数据</param>
		/// <param name="groupNode">分类节点</param>
		/// <returns>分类节点下的节点</returns>
		protected TreeListNode CreateColumnNode(DataRow row, TreeListNode groupNode)
		{
			TreeListNode node = treeList.AppendNode(new object[] { MetadataNodeType.SourceColumn, GetColumnName(row), row }, groupNode);
			// Column nodes always get the "Field" icon.
			node.ImageIndex = node.SelectImageIndex = imageSmall.Images.IndexOf(imageSmall.Images["Field"]);
			return node;
		}

		/// <summary>
		/// 重建树型节点
		/// </summary>
		/// <param name="currentNode">源节点树型数据</param>
		public void ReBuildTreeNode(TreeListNode currentNode)
		{
			if (currentNode == null) return;
			DataRow recoverRow = currentNode["FObject"] as DataRow;
			// A node whose row is missing, deleted or detached is removed; otherwise only its
			// caption is computed again.
			if (recoverRow == null || recoverRow.RowState == DataRowState.Deleted || recoverRow.RowState == DataRowState.Detached)
			{
				treeList.DeleteNode(currentNode);
				return;
			}
			if (Equals(MetadataNodeType.SourceTable, currentNode["FType"]))
			{
				currentNode["FCaption"] = GetTableName(recoverRow);
				return;
			}
			if (Equals(MetadataNodeType.SourceColumn, currentNode["FType"]))
			{
				currentNode["FCaption"] = GetColumnName(recoverRow);
				return;
			}
			// Catalogs, and any other type, show the local name alone, while tables and columns
			// add it after their physical name.
			currentNode["FCaption"] = CommHelper.GetLocalName(recoverRow);
			
		}

		//点击事件限制
		private void TreeListBeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
		{
			if (e.Node == e.OldNode)
				return;
			// Moving between two column nodes while dsCatalog has no errors commits catalog
			// changes and refreshes the old node's caption, returning before the EditMode check.
			if (Equals(e.Node["FType"], MetadataNodeType.SourceColumn)
				&& Equals(e.Node["FType"], e.OldNode["FType"])
				&& !dsCatalog.HasErrors)
			{
				dsCatalog.AcceptChanges();
				ReBuildTreeNode(e.OldNode);
				return;
			}
			// Any other move while editing is refused with a message, keeping the current frame on
			// its node.
			if (EditMode)
			{
				LtMessageBox.MessageExclamation(Properties.Resources.SourceTable_CannotChangeNode);
				e.CanFocus = false;
			}
		}

		//允许闭合判断
		private void TreeListBeforeCollapse(object sender, BeforeCollapseEventArgs e)
		{
			// Collapsing is allowed only while nothing is being edited.
			e.CanCollapse = !EditMode;
		}

		//焦点改变
		private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			if (e.Node == e.OldNode)
				return;
			if (e.Node == null)
				return;
			// The FType cast requires the new node to carry a type.
			MetadataNodeType nodeType = (MetadataNodeType)e.Node["FType"];
			if (currentFrame != null)
			{
				// Hides the previous frame when there is no old node or the old node's FType cell
				// differs from the new one.
				if (e.OldNode == null || e.OldNode["FType"] != e.Node["FType"])
					currentFrame.Visible = currentFrame.Enabled = false;
			}
			//设置当前节点类型编辑窗口
			if (frameInstances.ContainsKey(nodeType))
			{
				//如果编辑对象已经创建
				currentFrame = frameInstances[nodeType];
				// A cached frame only reloads its values from the new node's row.
				currentFrame.UpdateEditorValues(e.Node["FObject"]);
			}else
			{
				if(frameEditors.ContainsKey(nodeType))
				{
					//创建新控件
					Type type = frameEditors[nodeType];
					// A new frame gets the image list and data sources in Properties before
					// Initialization, and is then cached by node type.
					FrameBase frame = (FrameBase)Activator.CreateInstance(type);
					//初始化上下文关联
					frame.Properties["ImageList"] = imageSmall;
					frame.Properties["ErpSource"] = dsErp;
					frame.Properties["CatalogSource"] = dsCatalog;
					frame.Properties["TableSource"] = dsTable;
					frame.Initialization(e.Node["FObject"], this);
					frameInstances.Add(nodeType, frame);
					currentFrame = frame;
				}else
				{
					//节点未找到创建控件
					currentFrame = null;
				}
			}
			if (currentFrame != null)
			{
				currentFrame.Enabled = currentFrame.Visible = true;
				//设置关联数据
				switch (nodeType)
				{
					case MetadataNodeType.Catalog:
						// Data-set positions are moved only for rows already stored; Added or
						// Detached rows are not looked up with Find.
						if (CurrentRow.RowState != DataRowState.Detached && CurrentRow.RowState != DataRowState.Added)
						{
							//[1]设置数据源的位置
							Guid catalogId = (Guid)(((DataRow)e.Node["FObject"])["FRowID"]);
							dsCatalog.Position = dsCatalog.Find("FRowID", catalogId);
							//[2]设置Catalog不允许编辑
							CatalogFrame catalogFrame = (CatalogFrame)currentFrame;
							// The default catalog's frame is read-only.
							catalogFrame.ReadOnly = catalogId == DefaultCatalogId;
						}
						break;
					case MetadataNodeType.SourceTable:
						if (CurrentRow.RowState != DataRowState.Detached && CurrentRow.RowState != DataRowState.Added)
						{
							//[1]设置 catalog 位置
							if (e.Node != null && e.Node.ParentNode != null)
							{
								// For a table, the parent node is its catalog, so dsCatalog and
								// dsTable both point along the path to the node.
								dsCatalog.Position = dsCatalog.Find("FRowID", ((DataRow)e.Node.ParentNode["FObject"])["FRowID"]);
							}
							//[2]设置 table 位置
							if (e.Node != null)
							{
								dsTable.Position = dsTable.Find("FRowID", ((DataRow)e.Node["FObject"])["FRowID"]);
							}
						}
						break;
					case MetadataNodeType.SourceColumn:
						if (CurrentRow.RowState != DataRowState.Detached && CurrentRow.RowState != DataRowState.Added)
						{
							//[1]设置 catalog 位置
							if (e.Node != null && e.Node.ParentNode != null && e.Node.ParentNode.ParentNode != null)
							{
								// For a column, the grandparent is its catalog and the parent its
								// table, so all three sources point along the path to the node.
								dsCatalog.Position = dsCatalog.Find("FRowID", ((DataRow) e.Node.ParentNode.ParentNode["FObject"])["FRowID"]);
							}

							//[2]设置 table 位置
							if (e.Node != null && e.Node.ParentNode != null)
							{
								dsTable.Position = dsTable.Find("FRowID", ((DataRow)e.Node.ParentNode["FObject"])["FRowID"]);
							}

							//[3]设置 column 位置
							dsColumn.Position = dsColumn.Find("FRowID", ((DataRow)e.Node["FObject"])["FRowID"]);
						}
						break;
				}
			}
			// Rebuilds the toolbar for the new selection.
			FunctionalContainer.BuildCurrentUI();
		}

		/// <summary>
		/// 获取数据表名称
		/// </summary>
		/// <param name="row">数据表</param>
		/// <returns>数据表名称</returns>
		protected string GetTableName(DataRow row)
		{
			string name = CommHelper.GetLocalName(row);
			// Returns FTableName alone when the local name is null or blank, otherwise
			// "name[local]"; FTableName T_Item with local name Goods gives T_Item[Goods].
			return (name == null || name.Trim().Length <= 0) ? row["FTableName"].ToString() : string.Format("{0}[{1}]", row["FTableName"], name);
		}

		/// <summary>
		/// 获取数据列名称
		/// </summary>
		/// <param name="row">数据列</param>
		/// <returns>数据列名称</returns>
		protected string GetColumnName(DataRow row)
		{
			string name = CommHelper.GetLocalName(row);
			// Same rule for columns, using FColumnName.
			return (name == null || name.Trim().Length <= 0) ? row["FColumnName"].ToString() : string.Format("{0}[{1}]", row["FColumnName"], name);
		}

		/// <summary>
		/// 关键字跳跃
		/// </summary>
		private void SourceTableForm_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Typeahead search runs only while the tree has entered focus, as tracked by the Enter
			// and Leave handlers.
			if (!treeListActive) return;
			if (!treeList.Focused)
			{
				if (CurrentNode != null && !CurrentNode.Focused)
					return;
			}
			char temp = e.KeyChar;
			// Only letters and underscore extend the search; any other key is ignored.
			if ("abcdefghijklmnopqrstuvwxyz_".IndexOf(temp.ToString().ToLower()) < 0)
				return;
			// A key within one second of the previous one extends keyString; after a longer pause
			// the search restarts with this key, so typing o, r, d quickly searches "ord".
			if (lastKeyTime.AddSeconds(1) < DateTime.Now)
			{
				keyString = e.KeyChar.ToString();
			}
			else
			{
				keyString += e.KeyChar;
			}
			lastKeyTime = DateTime.Now;
			TreeListNode node = CurrentNode;
			MetadataNodeType type = CurrentNodeType;
			if (keyString.Length <= 0) return;
			if (node == null) return;
			if (type != MetadataNodeType.SourceColumn && type != MetadataNodeType.SourceTable)
				return;
			// Columns are matched on FColumnName and tables on FTableName; catalogs are not
			// searched.
			string columnName = type == MetadataNodeType.SourceColumn ? "FColumnName" : "FTableName";
			// Searches only among siblings under the same parent as the selected node.
			TreeListNodes siblings = node.ParentNode.Nodes;
			//制作逐次整体查找
			foreach (TreeListNode sibling in siblings)
			{
				DataRow columnRow = sibling["FObject"] as DataRow;
				if (columnRow == null) continue;
				// First pass looks for a name that starts with keyString, ignoring case; the first
				// match in sibling order wins.
				if (columnRow[columnName].ToString().ToLower().IndexOf(keyString.ToLower()) == 0)
				{
					treeList.SetFocusedNode(sibling);
					treeListActive = true;
					return;
				}
			}
			//制作逐次模糊查找
			foreach (TreeListNode sibling in siblings)
			{
				DataRow columnRow = sibling["FObject"] as DataRow;
				if (columnRow == null) continue;
				// Second pass, reached only with no prefix match, accepts the text anywhere after
				// the first character.
				if (columnRow[columnName].ToString().ToLower().IndexOf(keyString.ToLower()) > 0)
				{
					treeList.SetFocusedNode(sibling);
					treeListActive = true;
					return;
				}
			}

		}

		//下列可以设置激活与否
		private void treeList_Enter(object sender, EventArgs e)
		{
			// Set when the tree gains focus and cleared when it loses it; SourceTableForm_KeyPress
			// checks it.
			treeListActive = true;
		}

		private void treeList_Leave(object sender, EventArgs e)
		{
			treeListActive = false;
		}

		#endregion

		//按键关键词时间
		private DateTime lastKeyTime;
		/// <summary>
		/// Characters typed so far for the typeahead search.
		/// </summary>
		private string keyString;
		//树型节点激活
		private bool treeListActive;
		#endregion

		#region 窗体设计
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components, including the image collection created with this
			// container.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the tree in the left panel, frames in the right, and four SmartSource
		/// sets. dsCatalog, dsTable and dsColumn form a parent-child chain through their Relation
		/// columns, while dsErp is offline and reads V_Erp. KeyPreview lets the form see key
		/// presses for the typeahead search.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceTableForm));
			this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
			this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.treeList = new DevExpress.XtraTreeList.TreeList();
			this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.dsCatalog = new Furious.Data.SmartSource();
			this.dsTable = new Furious.Data.SmartSource();
			this.dsColumn = new Furious.Data.SmartSource();
			this.smartColumn7 = new Furious.Data.SmartColumn();
			this.smartColumn8 = new Furious.Data.SmartColumn();
			this.dsColumnFTableID = new Furious.Data.SmartColumn();
			this.dsColumnFColumnName = new Furious.Data.SmartColumn();
			this.smartColumn9 = new Furious.Data.SmartColumn();
			this.smartColumn10 = new Furious.Data.SmartColumn();
			this.smartColumn11 = new Furious.Data.SmartColumn();
			this.smartColumn12 = new Furious.Data.SmartColumn();
			this.smartColumn13 = new Furious.Data.SmartColumn();
			this.smartColumn21 = new Furious.Data.SmartColumn();
			this.smartColumn15 = new Furious.Data.SmartColumn();
			this.smartColumn1 = new Furious.Data.SmartColumn();
			this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
			this.dsColumnFCatalogID = new Furious.Data.SmartColumn();
			this.dsColumnFTableName = new Furious.Data.SmartColumn();
			this.smartColumn2 = new Furious.Data.SmartColumn();
			this.smartColumn3 = new Furious.Data.SmartColumn();
			this.smartColumn4 = new Furious.Data.SmartColumn();
			this.smartColumn5 = new Furious.Data.SmartColumn();
			this.smartColumn6 = new Furious.Data.SmartColumn();
			this.dsColumnFIsDesigner = new Furious.Data.SmartColumn();
			this.smartColumn14 = new Furious.Data.SmartColumn();
			this.smartColumn16 = new Furious.Data.SmartColumn();
			this.smartColumn17 = new Furious.Data.SmartColumn();
			this.smartColumn18 = new Furious.Data.SmartColumn();
			this.dsColumnFRowID = new Furious.Data.SmartColumn();
			this.dsColumnFChsName = new Furious.Data.SmartColumn();
			this.dsColumnFChtName = new Furious.Data.SmartColumn();
			this.dsColumnFEnName = new Furious.Data.SmartColumn();
			this.dsColumnFOrder = new Furious.Data.SmartColumn();
			this.dsColumnFVersionID = new Furious.Data.SmartColumn();
			this.smartColumn19 = new Furious.Data.SmartColumn();
			this.smartColumn20 = new Furious.Data.SmartColumn();
			this.dsErp = new Furious.Data.SmartSource();
			this.dsColumnFErpType = new Furious.Data.SmartColumn();
			this.dsColumnFParentErpID = new Furious.Data.SmartColumn();
			this.dsColumnFName = new Furious.Data.SmartColumn();
			this.dsColumnFAdapterID = new Furious.Data.SmartColumn();
			((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
			this.splitContainerControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsCatalog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsColumn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsErp)).BeginInit();
			this.SuspendLayout();
			// 
			// imageSmall
			// 
			this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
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
			this.splitContainerControl.Size = new System.Drawing.Size(664, 457);
			this.splitContainerControl.SplitterPosition = 179;
			this.splitContainerControl.TabIndex = 1;
			this.splitContainerControl.Text = "splitContainerControl1";
			// 
			// treeList
			// 
			this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colType,
            this.colCaption,
            this.colObject});
			this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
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
			this.treeList.Size = new System.Drawing.Size(179, 457);
			this.treeList.TabIndex = 0;
			this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeListFocusedNodeChanged);
			this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.TreeListBeforeCollapse);
			this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.TreeListBeforeFocusNode);
			this.treeList.Enter += new System.EventHandler(this.treeList_Enter);
			this.treeList.Leave += new System.EventHandler(this.treeList_Leave);
			// 
			// colType
			// 
			this.colType.Caption = "节点类型";
			this.colType.FieldName = "FType";
			this.colType.Name = "colType";
			// 
			// colCaption
			// 
			this.colCaption.Caption = "节点名称";
			this.colCaption.FieldName = "FCaption";
			this.colCaption.MinWidth = 55;
			this.colCaption.Name = "colCaption";
			this.colCaption.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.colCaption.Visible = true;
			this.colCaption.VisibleIndex = 0;
			// 
			// colObject
			// 
			this.colObject.Caption = "节点数据";
			this.colObject.FieldName = "FObject";
			this.colObject.Name = "colObject";
			// 
			// dsCatalog
			// 
			this.dsCatalog.Childs.Add(this.dsTable);
			this.dsCatalog.Columns.Add(this.dsColumnFRowID);
			this.dsCatalog.Columns.Add(this.dsColumnFChsName);
			this.dsCatalog.Columns.Add(this.dsColumnFChtName);
			this.dsCatalog.Columns.Add(this.dsColumnFEnName);
			this.dsCatalog.Columns.Add(this.dsColumnFOrder);
			this.dsCatalog.Columns.Add(this.dsColumnFVersionID);
			this.dsCatalog.Columns.Add(this.smartColumn19);
			this.dsCatalog.Columns.Add(this.smartColumn20);
			this.dsCatalog.Fill = Furious.Data.FillMode.Exec;
			this.dsCatalog.Key = "dsCatalog";
			this.dsCatalog.OwnerControl = this;
			this.dsCatalog.ParentSource = null;
			this.dsCatalog.PrimaryColumns.Add(this.dsColumnFRowID);
			this.dsCatalog.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsCatalog.SourceScript"), null, "FOrder");
			this.dsCatalog.TableCaption = "元数据分类";
			this.dsCatalog.TableName = "T_Metadata_Catalog";
			// 
			// dsTable
			// 
			this.dsTable.Childs.Add(this.dsColumn);
			this.dsTable.Columns.Add(this.smartColumn1);
			this.dsTable.Columns.Add(this.dsColumnFOwnerID);
			this.dsTable.Columns.Add(this.dsColumnFCatalogID);
			this.dsTable.Columns.Add(this.dsColumnFTableName);
			this.dsTable.Columns.Add(this.smartColumn2);
			this.dsTable.Columns.Add(this.smartColumn3);
			this.dsTable.Columns.Add(this.smartColumn4);
			this.dsTable.Columns.Add(this.smartColumn5);
			this.dsTable.Columns.Add(this.smartColumn6);
			this.dsTable.Columns.Add(this.dsColumnFIsDesigner);
			this.dsTable.Columns.Add(this.smartColumn14);
			this.dsTable.Columns.Add(this.smartColumn16);
			this.dsTable.Columns.Add(this.smartColumn17);
			this.dsTable.Columns.Add(this.smartColumn18);
			this.dsTable.Fill = Furious.Data.FillMode.Exec;
			this.dsTable.Key = "dsTable";
			this.dsTable.LimitLoadRecords = 20000;
			this.dsTable.OwnerControl = this;
			this.dsTable.ParentSource = this.dsCatalog;
			this.dsTable.PrimaryColumns.Add(this.smartColumn1);
			this.dsTable.Relation.CurrentColumns.Add(this.dsColumnFCatalogID);
			this.dsTable.Relation.ParentColumns.Add(this.dsColumnFRowID);
			this.dsTable.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsTable.SourceScript"), "", "T.FOrder");
			this.dsTable.TableCaption = "物理数据表";
			this.dsTable.TableName = "T_Metadata_SourceTable";
			// 
			// dsColumn
			// 
			this.dsColumn.Columns.Add(this.smartColumn7);
			this.dsColumn.Columns.Add(this.smartColumn8);
			this.dsColumn.Columns.Add(this.dsColumnFTableID);
			this.dsColumn.Columns.Add(this.dsColumnFColumnName);
			this.dsColumn.Columns.Add(this.smartColumn9);
			this.dsColumn.Columns.Add(this.smartColumn10);
			this.dsColumn.Columns.Add(this.smartColumn11);
			this.dsColumn.Columns.Add(this.smartColumn12);
			this.dsColumn.Columns.Add(this.smartColumn13);
			this.dsColumn.Columns.Add(this.smartColumn21);
			this.dsColumn.Columns.Add(this.smartColumn15);
			this.dsColumn.Fill = Furious.Data.FillMode.Exec;
			this.dsColumn.Key = "dsColumn";
			this.dsColumn.LimitLoadRecords = 200000;
			this.dsColumn.OwnerControl = this;
			this.dsColumn.ParentSource = this.dsTable;
			this.dsColumn.PrimaryColumns.Add(this.smartColumn7);
			this.dsColumn.Relation.CurrentColumns.Add(this.dsColumnFTableID);
			this.dsColumn.Relation.ParentColumns.Add(this.smartColumn1);
			this.dsColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsColumn.SourceScript"), null, "FOrder");
			this.dsColumn.TableCaption = "物理数据列";
			this.dsColumn.TableName = "T_Metadata_SourceColumn";
			// 
			// smartColumn7
			// 
			this.smartColumn7.FieldAlias = null;
			this.smartColumn7.FieldCaption = "FRowID";
			this.smartColumn7.FieldName = "FRowID";
			this.smartColumn7.FullName = "C.FRowID";
			// 
			// smartColumn8
			// 
			this.smartColumn8.FieldAlias = null;
			this.smartColumn8.FieldName = "FOwnerID";
			this.smartColumn8.FullName = "C.FOwnerID";
			// 
			// dsColumnFTableID
			// 
			this.dsColumnFTableID.FieldAlias = null;
			this.dsColumnFTableID.FieldName = "FTableID";
			this.dsColumnFTableID.FullName = "C.FTableID";
			// 
			// dsColumnFColumnName
			// 
			this.dsColumnFColumnName.FieldAlias = null;
			this.dsColumnFColumnName.FieldCaption = "数据列名称";
			this.dsColumnFColumnName.FieldName = "FColumnName";
			this.dsColumnFColumnName.FullName = "C.FColumnName";
			// 
			// smartColumn9
			// 
			this.smartColumn9.FieldAlias = null;
			this.smartColumn9.FieldCaption = "数据列标题(简体)";
			this.smartColumn9.FieldName = "FChsName";
			this.smartColumn9.FullName = "C.FChsName";
			// 
			// smartColumn10
			// 
			this.smartColumn10.FieldAlias = null;
			this.smartColumn10.FieldCaption = "数据列标题(繁体)";
			this.smartColumn10.FieldName = "FChtName";
			this.smartColumn10.FullName = "C.FChtName";
			// 
			// smartColumn11
			// 
			this.smartColumn11.FieldAlias = null;
			this.smartColumn11.FieldCaption = "数据列标题(英文)";
			this.smartColumn11.FieldName = "FEnName";
			this.smartColumn11.FullName = "C.FEnName";
			// 
			// smartColumn12
			// 
			this.smartColumn12.FieldAlias = null;
			this.smartColumn12.FieldCaption = "数据列序号";
			this.smartColumn12.FieldName = "FOrder";
			this.smartColumn12.FullName = "C.FOrder";
			// 
			// smartColumn13
			// 
			this.smartColumn13.FieldAlias = null;
			this.smartColumn13.FieldName = "FVersionID";
			this.smartColumn13.FullName = "C.FVersionID";
			// 
			// smartColumn21
			// 
			this.smartColumn21.FieldAlias = null;
			this.smartColumn21.FieldName = "FIsDesigner";
			this.smartColumn21.FullName = "C.FIsDesigner";
			// 
			// smartColumn15
			// 
			this.smartColumn15.FieldAlias = "FOwnerName";
			this.smartColumn15.FieldCaption = "所属级别";
			this.smartColumn15.FieldName = "FOwnerName";
			this.smartColumn15.FullName = "E.FName";
			// 
			// smartColumn1
			// 
			this.smartColumn1.FieldAlias = "FRowID";
			this.smartColumn1.FieldName = "FRowID";
			this.smartColumn1.FullName = "T.FRowID";
			// 
			// dsColumnFOwnerID
			// 
			this.dsColumnFOwnerID.FieldAlias = null;
			this.dsColumnFOwnerID.FieldName = "FOwnerID";
			this.dsColumnFOwnerID.FullName = "T.FOwnerID";
			// 
			// dsColumnFCatalogID
			// 
			this.dsColumnFCatalogID.FieldAlias = null;
			this.dsColumnFCatalogID.FieldName = "FCatalogID";
			this.dsColumnFCatalogID.FullName = "T.FCatalogID";
			// 
			// dsColumnFTableName
			// 
			this.dsColumnFTableName.FieldAlias = null;
			this.dsColumnFTableName.FieldCaption = "数据源名称";
			this.dsColumnFTableName.FieldName = "FTableName";
			this.dsColumnFTableName.FullName = "T.FTableName";
			// 
			// smartColumn2
			// 
			this.smartColumn2.FieldAlias = null;
			this.smartColumn2.FieldCaption = "数据源标题(简体)";
			this.smartColumn2.FieldName = "FChsName";
			this.smartColumn2.FullName = "T.FChsName";
			// 
			// smartColumn3
			// 
			this.smartColumn3.FieldAlias = null;
			this.smartColumn3.FieldCaption = "数据源标题(繁体)";
			this.smartColumn3.FieldName = "FChtName";
			this.smartColumn3.FullName = "T.FChtName";
			// 
			// smartColumn4
			// 
			this.smartColumn4.FieldAlias = null;
			this.smartColumn4.FieldCaption = "数据源标题(英文)";
			this.smartColumn4.FieldName = "FEnName";
			this.smartColumn4.FullName = "T.FEnName";
			// 
			// smartColumn5
			// 
			this.smartColumn5.AllowEmpty = false;
			this.smartColumn5.FieldAlias = null;
			this.smartColumn5.FieldCaption = "数据源序号";
			this.smartColumn5.FieldName = "FOrder";
			this.smartColumn5.FullName = "T.FOrder";
			// 
			// smartColumn6
			// 
			this.smartColumn6.AllowEmpty = false;
			this.smartColumn6.FieldAlias = null;
			this.smartColumn6.FieldName = "FVersionID";
			this.smartColumn6.FullName = "T.FVersionID";
			// 
			// dsColumnFIsDesigner
			// 
			this.dsColumnFIsDesigner.FieldAlias = null;
			this.dsColumnFIsDesigner.FieldName = "FIsDesigner";
			this.dsColumnFIsDesigner.FullName = "T.FIsDesigner";
			// 
			// smartColumn14
			// 
			this.smartColumn14.FieldAlias = "FOwnerName";
			this.smartColumn14.FieldCaption = "所属级别";
			this.smartColumn14.FieldName = "FOwnerName";
			this.smartColumn14.FullName = "E.FName";
			// 
			// smartColumn16
			// 
			this.smartColumn16.FieldAlias = "FCatalogChsName";
			this.smartColumn16.FieldCaption = "所属分类[简]";
			this.smartColumn16.FieldName = "FCatalogChsName";
			this.smartColumn16.FullName = "C.FChsName";
			// 
			// smartColumn17
			// 
			this.smartColumn17.FieldAlias = "FCatalogChtName";
			this.smartColumn17.FieldCaption = "所属分类[繁]";
			this.smartColumn17.FieldName = "FCatalogChtName";
			this.smartColumn17.FullName = "C.FChtName";
			// 
			// smartColumn18
			// 
			this.smartColumn18.FieldAlias = "FCatalogEnName";
			this.smartColumn18.FieldCaption = "所属分类[英]";
			this.smartColumn18.FieldName = "FCatalogEnName";
			this.smartColumn18.FullName = "C.FEnName";
			// 
			// dsColumnFRowID
			// 
			this.dsColumnFRowID.AllowEmpty = false;
			this.dsColumnFRowID.AllowExists = false;
			this.dsColumnFRowID.FieldAlias = null;
			this.dsColumnFRowID.FieldName = "FRowID";
			this.dsColumnFRowID.FullName = "FRowID";
			// 
			// dsColumnFChsName
			// 
			this.dsColumnFChsName.AllowEmpty = false;
			this.dsColumnFChsName.AllowExists = false;
			this.dsColumnFChsName.FieldAlias = null;
			this.dsColumnFChsName.FieldCaption = "字段标题(简体)";
			this.dsColumnFChsName.FieldName = "FChsName";
			this.dsColumnFChsName.FullName = "FChsName";
			// 
			// dsColumnFChtName
			// 
			this.dsColumnFChtName.AllowEmpty = false;
			this.dsColumnFChtName.AllowExists = false;
			this.dsColumnFChtName.FieldAlias = null;
			this.dsColumnFChtName.FieldCaption = "字段标题(繁体)";
			this.dsColumnFChtName.FieldName = "FChtName";
			this.dsColumnFChtName.FullName = "FChtName";
			// 
			// dsColumnFEnName
			// 
			this.dsColumnFEnName.AllowEmpty = false;
			this.dsColumnFEnName.AllowExists = false;
			this.dsColumnFEnName.FieldAlias = null;
			this.dsColumnFEnName.FieldCaption = "字段标题(英文)";
			this.dsColumnFEnName.FieldName = "FEnName";
			this.dsColumnFEnName.FullName = "FEnName";
			// 
			// dsColumnFOrder
			// 
			this.dsColumnFOrder.AllowEmpty = false;
			this.dsColumnFOrder.FieldAlias = null;
			this.dsColumnFOrder.FieldCaption = "分类序号";
			this.dsColumnFOrder.FieldName = "FOrder";
			this.dsColumnFOrder.FullName = "FOrder";
			// 
			// dsColumnFVersionID
			// 
			this.dsColumnFVersionID.FieldAlias = null;
			this.dsColumnFVersionID.FieldName = "FVersionID";
			this.dsColumnFVersionID.FullName = "FVersionID";
			// 
			// smartColumn19
			// 
			this.smartColumn19.FieldName = "SCount";
			this.smartColumn19.FullName = "SCount";
			// 
			// smartColumn20
			// 
			this.smartColumn20.FieldName = "LCount";
			this.smartColumn20.FullName = "LCount";
			// 
			// dsErp
			// 
			this.dsErp.Columns.Add(this.dsColumnFErpType);
			this.dsErp.Columns.Add(this.dsColumnFRowID);
			this.dsErp.Columns.Add(this.dsColumnFParentErpID);
			this.dsErp.Columns.Add(this.dsColumnFName);
			this.dsErp.Columns.Add(this.dsColumnFAdapterID);
			this.dsErp.IsOffline = true;
			this.dsErp.Key = "smartSource1";
			this.dsErp.OwnerControl = null;
			this.dsErp.ParentSource = null;
			this.dsErp.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FErpType,\r\n  FRowID,\r\n  FParentErpID,\r\n  FName,\r\n  FAdapterID" +
					"\r\nFROM \r\n  V_Erp", null, null);
			this.dsErp.TableCaption = null;
			this.dsErp.TableName = "V_Erp";
			// 
			// dsColumnFErpType
			// 
			this.dsColumnFErpType.FieldAlias = null;
			this.dsColumnFErpType.FieldName = "FErpType";
			this.dsColumnFErpType.FullName = "FErpType";
			// 
			// dsColumnFParentErpID
			// 
			this.dsColumnFParentErpID.FieldAlias = null;
			this.dsColumnFParentErpID.FieldName = "FParentErpID";
			this.dsColumnFParentErpID.FullName = "FParentErpID";
			// 
			// dsColumnFName
			// 
			this.dsColumnFName.FieldAlias = null;
			this.dsColumnFName.FieldName = "FName";
			this.dsColumnFName.FullName = "FName";
			// 
			// dsColumnFAdapterID
			// 
			this.dsColumnFAdapterID.FieldAlias = null;
			this.dsColumnFAdapterID.FieldName = "FAdapterID";
			this.dsColumnFAdapterID.FullName = "FAdapterID";
			// 
			// SourceTableForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(664, 457);
			this.Controls.Add(this.splitContainerControl);
			this.KeyPreview = true;
			this.Name = "SourceTableForm";
			this.Text = "物理元数据";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SourceTableForm_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
			this.splitContainerControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsCatalog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsColumn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsErp)).EndInit();
			this.ResumeLayout(false);

		}

		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
		/// <summary>
		/// Tree with three columns, FType, FCaption and FObject, holding each node's data; only
		/// FCaption is visible.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList treeList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colCaption;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colObject;
		/// <summary>
		/// Catalog rows keyed by FRowID; parent of dsTable.
		/// </summary>
		private SmartSource dsCatalog;
		private SmartColumn dsColumnFRowID;
		private SmartColumn dsColumnFChsName;
		private SmartColumn dsColumnFChtName;
		private SmartColumn dsColumnFEnName;
		private SmartColumn dsColumnFOrder;
		private SmartColumn dsColumnFVersionID;
		/// <summary>
		/// Table rows linked to catalogs through FCatalogID, with LimitLoadRecords set to 20000.
		/// </summary>
		private SmartSource dsTable;
		private SmartColumn smartColumn1;
		private SmartColumn dsColumnFOwnerID;
		private SmartColumn dsColumnFCatalogID;
		private SmartColumn dsColumnFTableName;
		private SmartColumn smartColumn2;
		private SmartColumn smartColumn3;
		private SmartColumn smartColumn4;
		private SmartColumn smartColumn5;
		private SmartColumn smartColumn6;
		/// <summary>
		/// Column rows linked to tables through FTableID, with LimitLoadRecords set to 200000.
		/// </summary>
		private SmartSource dsColumn;
		private SmartColumn smartColumn7;
		private SmartColumn smartColumn8;
		private SmartColumn dsColumnFTableID;
		private SmartColumn dsColumnFColumnName;
		private SmartColumn smartColumn9;
		private SmartColumn smartColumn10;
		private SmartColumn smartColumn11;
		private SmartColumn smartColumn12;
		private SmartColumn smartColumn13;
		/// <summary>
		/// Offline source read from V_Erp and passed to dialogs and frames.
		/// </summary>
		private SmartSource dsErp;
		private SmartColumn dsColumnFErpType;
		private SmartColumn dsColumnFParentErpID;
		private SmartColumn dsColumnFName;
		private SmartColumn dsColumnFAdapterID;
		private SmartColumn smartColumn14;
		private SmartColumn smartColumn15;
		private SmartColumn smartColumn16;
		private SmartColumn smartColumn17;
		private SmartColumn smartColumn18;
		private SmartColumn smartColumn19;
		private SmartColumn smartColumn20;
		private SmartColumn smartColumn21;
		private SmartColumn dsColumnFIsDesigner;
		#endregion
	}
}
