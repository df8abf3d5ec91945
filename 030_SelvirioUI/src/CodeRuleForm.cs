/*
 * Maintains numbering rules in a two-level tree, with rules from dsMaster as root nodes and their
 * entries from the child source dsRuleEntry beneath them. Each node carries its NodeType, a
 * caption and its DataRow, read back as "FType", "FCaption" and "FObject". When focus changes,
 * OnUpdateDataSourcePosition moves both sources to the focused row, and the frame editor
 * registered for that node type edits it. OnCanUseAction enables actions from the focused node's
 * type and EditMode. The append handlers add a row and a node, focus the node and enter edit mode,
 * which Save or Undo then ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Furious.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Selvirio.Business;
using Selvirio.Business.CodeRule;

namespace Selvirio.UI {
	public partial class CodeRuleForm : MdiContainerForm {

		/// <summary>
		/// Kinds of tree node. Each value is stored as a node's "FType" and picks the frame editor
		/// registered in OnInitializationFrameEditors. Constant, Variable and Sequence each stand
		/// for one RuleType of an entry.
		/// </summary>
		enum NodeType {
			CodeRule,
			Constant,
			Variable,
			Sequence,
		}

		public CodeRuleForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Sorting the entry view by FOrder makes both tree building and ReBuildOrders walk a
		/// rule's entries in their stored order.
		/// </summary>
		protected override void OnInitializationDataSources() {
			base.OnInitializationDataSources();
			dsMaster.DbAccess = DbSelvirio;
			dsMaster.ReloadRecords();
			this.dsRuleEntry.CurrentView.Sort = "FOrder";
		}

		/// <summary>
		/// Rebuilds the tree from scratch: one root node per rule, then that rule's entries as
		/// child nodes.
		/// </summary>
		protected override void OnInitializationTree() {
			base.OnInitializationTree();
			this.treeList.ClearNodes();
			foreach (DataRowView rv in this.dsMaster.CurrentView) {
				TreeListNode node = this.treeList.AppendNode(new object[] {	NodeType.CodeRule,
																			CommonHelper.GetLocalName(rv),
																			rv.Row }, null);
				node.SelectImageIndex = node.ImageIndex = this.GetImageIndex("CodeRule");

				// Positioning the master on this rule narrows dsRuleEntry's current view to this
				// rule's entries, since the two sources are linked from FRuleID to the master's
				// FRowID. Without this step the inner loop would list the entries of whichever
				// rule was current.
				this.dsMaster.Position = this.dsMaster.Find("FRowID", rv["FRowID"]);
				foreach (DataRowView entryRV in this.dsRuleEntry.CurrentView) {
					RuleType type = (RuleType)entryRV["FItemType"];
					// An FItemType that matches none of the cases keeps CodeRule and image -1, so
					// the entry gets no icon and is treated as a rule node; for example,
					// OnUpdateDataSourcePosition would look up its FRowID among the rules.
					NodeType nodeType = NodeType.CodeRule;
					int img = -1;
					switch (type) {
						case RuleType.ConstValue: img = this.GetImageIndex("Constant"); nodeType = NodeType.Constant; break;
						case RuleType.Variable: img = this.GetImageIndex("Variable"); nodeType = NodeType.Variable; break;
						case RuleType.AutoNumber: img = this.GetImageIndex("Sequence"); nodeType = NodeType.Sequence; break;
					}
					TreeListNode entryNode = this.treeList.AppendNode(new object[] { nodeType,
																					 CommonHelper.GetLocalName(entryRV),
																					 entryRV.Row }, node);
					entryNode.SelectImageIndex = entryNode.ImageIndex = img;
				}
			}
		}

		/// <summary>
		/// The list is cleared before the base adds its groups. The action keys used here must
		/// match the keys in OnCanUseAction and in OnInitializationActionHandlers.
		/// </summary>
		protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups) {
			actionGroups.Clear();
			base.OnInitializationActionGroups(actionGroups);
			ActionInfoGroup ruleGroup = new ActionInfoGroup() { new ActionInfo("AppendRule", Properties.CodeRuleResources.Txt_AppendRule, Properties.Resources.Simg_Schema_Add),
																new ActionInfo("DeleteRule", Properties.CodeRuleResources.Txt_RemoveRule, Properties.Resources.Simg_Schema_Remove) };
			ActionInfoGroup ruleEntryGroup = new ActionInfoGroup() { new ActionInfo("AppendRuleItem", Properties.CodeRuleResources.Txt_AppendRuleItem, Properties.Resources.Simg_Column_Add),
																	 new ActionInfo("DeleteRuleItem", Properties.CodeRuleResources.Txt_RemoveRuleItem, Properties.Resources.Simg_Column_Delete) };
			ActionInfoGroup moveGroup = new ActionInfoGroup() {	new ActionInfo("MoveUp", Properties.Resources.FunctionalTree_Up, Properties.Resources.Simg_Up),
																new ActionInfo("MoveDown", Properties.Resources.FunctionalTree_Down, Properties.Resources.Simg_Down) };
			ActionInfoGroup saveGroup = new ActionInfoGroup() { new ActionInfo("Save", Properties.Resources.DocumentBase_Save, Properties.Resources.Common_Save),
																new ActionInfo("Undo", Properties.Resources.DocumentBase_Undo, Properties.Resources.Common_Undo) };
			ActionInfoGroup closeGroup = new ActionInfoGroup() { new ActionInfo("Close", Properties.Resources.DocumentBase_Close, Properties.Resources.Common_Close) };

			actionGroups.Add(ruleGroup);
			actionGroups.Add(moveGroup);
			actionGroups.Add(ruleEntryGroup);
			actionGroups.Add(saveGroup);
			actionGroups.Add(closeGroup);
		}

		/// <summary>
		/// These names are the keys GetImageIndex looks up. OnAppendRuleItem passes
		/// nodetype.ToString(), so the three entry images must be named exactly like their NodeType
		/// members.
		/// </summary>
		protected override void OnInitializationImages() {
			this.imageSmall.AddImage(Properties.Resources.Simg_Nav, "CodeRule");
			this.imageSmall.AddImage(Properties.Resources.Simg_Constant, "Constant");
			this.imageSmall.AddImage(Properties.Resources.Simg_Variable, "Variable");
			this.imageSmall.AddImage(Properties.Resources.Simg_Sequence, "Sequence");
		}

		protected override void OnInitializationFrameProperites(FrameBase frame) {
			base.OnInitializationFrameProperites(frame);
			frame.Properties["Images"] = CurrentImages;
		}

		protected override void OnInitializationFrameEditors() {
			base.OnInitializationFrameEditors();
			RegisterFrameEditor(NodeType.CodeRule, typeof(CodeRuleFrame));
			RegisterFrameEditor(NodeType.Constant, typeof(ConstantItemFrame));
			RegisterFrameEditor(NodeType.Variable, typeof(VariableItemFrame));
			RegisterFrameEditor(NodeType.Sequence, typeof(SequenceItemFrame));
		}

		/// <summary>
		/// Worked example: with a Constant node focused that has a previous sibling and no edit in
		/// progress, MoveUp and DeleteRuleItem are enabled while AppendRule is not. With nothing
		/// focused, only AppendRule and Close are enabled here. Save and Undo are enabled only in
		/// EditMode.
		/// </summary>
		public override bool OnCanUseAction(ActionInfo actionInfo) {
			TreeListNode node = this.treeList.FocusedNode;
			NodeType? nt = node == null ? null : (NodeType?)node["FType"];
			switch (actionInfo.Key) {
				case "Save":
				case "Undo": return this.EditMode;
				// AppendRule is enabled when no node is focused or a rule node is focused, in both
				// cases only outside edit mode.
				case "AppendRule":  return !nt.HasValue && !EditMode ? true : (nt.HasValue && nt.Value == NodeType.CodeRule ? !this.EditMode : false);
				case "DeleteRule": return nt.HasValue && nt.Value == NodeType.CodeRule ? !this.EditMode : false;
				case "MoveUp": return !this.EditMode && nt.HasValue && nt.Value != NodeType.CodeRule ? node.PrevNode != null : false;
				case "MoveDown": return !this.EditMode && nt.HasValue && nt.Value != NodeType.CodeRule ? node.NextNode != null : false;
				// Entry nodes allow AppendRuleItem as well, because OnAppendRuleItem adds the new
				// entry under the focused entry's parent rule.
				case "AppendRuleItem": return nt.HasValue ? !this.EditMode : false;
				case "DeleteRuleItem": return !this.EditMode && nt.HasValue ? nt.Value != NodeType.CodeRule : false;
				case "Close": return !this.EditMode;
				default: return base.OnCanUseAction(actionInfo);
			}
		}

		/// <summary>
		/// Keeps dsMaster and dsRuleEntry positioned on the row behind the focused node, so that
		/// frames and the AcceptChanges calls act on that row.
		/// </summary>
		protected override void OnUpdateDataSourcePosition(TreeListNode curNode) {
			base.OnUpdateDataSourcePosition(curNode);
			if (curNode != null) {
				NodeType nodeType = (NodeType)curNode["FType"];
				switch (nodeType) {
					case NodeType.CodeRule: 
						// Find is called only when the current row differs, which avoids
						// repositioning on every focus change.
						if (!object.Equals(this.dsMaster.CurrentRowView["FRowID"], ((DataRow)curNode["FObject"])["FRowID"]))
							this.dsMaster.Position = this.dsMaster.Find("FRowID", ((DataRow)curNode["FObject"])["FRowID"]); 
						break;
					// The master must be positioned on the entry's FRuleID first, because
					// dsRuleEntry can only find entries that belong to the current rule.
					default: 
						if (!object.Equals(this.dsMaster.CurrentRowView["FRowID"], ((DataRow)curNode["FObject"])["FRuleID"]))
							this.dsMaster.Position = this.dsMaster.Find("FRowID", ((DataRow)curNode["FObject"])["FRuleID"]);
						if (!object.Equals(this.dsRuleEntry.CurrentRowView["FRowID"], ((DataRow)curNode["FObject"])["FRowID"]))
							this.dsRuleEntry.Position = this.dsRuleEntry.Find("FRowID", ((DataRow)curNode["FObject"])["FRowID"]); 
						break;
				}
			}
		}

		protected override void OnInitializationActionHandlers() {
			base.OnInitializationActionHandlers();
			this.RegisterActionHandler("MoveUp", new ActionHandler(this.OnMoveUp));
			this.RegisterActionHandler("MoveDown", new ActionHandler(this.OnMoveDown));
			this.RegisterActionHandler("Save", new ActionHandler(this.OnSave));
			this.RegisterActionHandler("Undo", new ActionHandler(this.OnUndo));
			this.RegisterActionHandler("AppendRule", new ActionHandler(this.OnAppendRule));
			this.RegisterActionHandler("DeleteRule", new ActionHandler(this.OnDeleteRule));
			this.RegisterActionHandler("AppendRuleItem", new ActionHandler(this.OnAppendRuleItem));
			this.RegisterActionHandler("DeleteRuleItem", new ActionHandler(this.OnDeleteRuleItem));
			this.RegisterActionHandler("Close", new ActionHandler(this.OnClose));
		}

		/// <summary>
		/// Renumbers the current rule's entries 1..n in view order and accepts the changes. For
		/// example, orders 2, 5, 9 become 1, 2, 3.
		/// </summary>
		private void ReBuildOrders() {
			int row = 0;
			foreach (DataRowView drv in this.dsRuleEntry.CurrentView) {
				drv["FOrder"] = ++row;
				drv.EndEdit();
			}
			this.dsRuleEntry.AcceptChanges();
		}

		/// <summary>
		/// Renumbering first ensures that the two nodes swapped by SwapNodeSort carry consecutive,
		/// distinct FOrder values. OnCanUseAction enables MoveUp only when a previous sibling
		/// exists.
		/// </summary>
		void OnMoveUp(object sender, ActionEventArgs e) {
			this.ReBuildOrders();
			this.SwapNodeSort(treeList.FocusedNode, treeList.FocusedNode.PrevNode, "FOrder");
			this.treeList.FocusedNode = treeList.FocusedNode.PrevNode;
			this.dsRuleEntry.AcceptChanges();
		}

		void OnMoveDown(object sender, ActionEventArgs e) {
			this.ReBuildOrders();
			this.SwapNodeSort(treeList.FocusedNode, treeList.FocusedNode.NextNode, "FOrder");
			this.treeList.FocusedNode = treeList.FocusedNode.NextNode;
			this.dsRuleEntry.AcceptChanges();
		}
					
		/// <summary>
		/// Commits only the source that matches the focused node's type, then the frame's changes,
		/// and refreshes the caption from the saved row.
		/// </summary>
		private void OnSave(Object sender, ActionEventArgs e) {
			Cursor old = base.MdiParent.Cursor;
			try {
				base.MdiParent.Cursor = Cursors.AppStarting;
				if (object.Equals(this.CurrentNode["FType"], NodeType.CodeRule))
					this.dsMaster.AcceptChanges(true);
				else
					this.dsRuleEntry.AcceptChanges(true);
				this.CurrentFrame.AcceptChanges();
				CurrentNode["FCaption"] = CommonHelper.GetLocalName(CurrentRow);
				this.EditMode = false;
				ReBuildActions();
			} catch (Exception ex) {
				LtMessageBox.MessageError(ex.Message);
			} finally {
				base.MdiParent.Cursor = old;
			}
		}

		/// <summary>
		/// Cancels pending edits in both sources and in the frame after the user confirms.
		/// </summary>
		private void OnUndo(Object sender, ActionEventArgs e) {
			if (LtMessageBox.MessageQuestion(Properties.Resources.DocumentBase_UndoMessage)) {
				this.dsMaster.CancelChanges();
				this.CurrentFrame.CancelChanges();
				this.dsRuleEntry.CancelChanges();
				this.EditMode = false;				
				// A row that was never saved (Added or Detached) has no place in the tree after
				// the cancel. Focus moves to PreviousNode before the node is deleted, so focus
				// never sits on a removed node.
				if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added) {
					TreeListNode node = CurrentNode;
					treeList.FocusedNode = PreviousNode;
					treeList.DeleteNode(node);
				}
			}
		}

		/// <summary>
		/// The new rule starts with an empty caption, which OnSave later replaces with the row's
		/// local name.
		/// </summary>
		private void OnAppendRule(Object sender, ActionEventArgs e) {
			DataRowView view = this.dsMaster.AddNew();
			TreeListNode node = this.treeList.AppendNode(new object[] { NodeType.CodeRule, string.Empty, view.Row }, null);
			node.ImageIndex = node.SelectImageIndex = this.GetImageIndex("CodeRule");
			treeList.FocusedNode = node;
			EditMode = true;
			ReBuildActions();
		}

		private void OnDeleteRule(Object sender, ActionEventArgs e) {
			if (LtMessageBox.MessageQuestion(Properties.CodeRuleResources.Txt_DeleteRuleMessage, CurrentNode["FCaption"])) {
				// The delete is accepted right away, without going through edit mode, and only
				// then is the node removed.
				dsMaster.CurrentRowView.Delete();
				dsMaster.AcceptChanges();
				this.treeList.DeleteNode(this.CurrentNode);
			}
		}

		private void OnAppendRuleItem(Object sender, ActionEventArgs e) {
			SelectItemTypeForm frm = new SelectItemTypeForm();
			// Cancelling the dialog leaves the tree and the data unchanged.
			if (frm.ShowDialog() == DialogResult.Cancel) return;
			NodeType nodetype = NodeType.CodeRule;
			switch (frm.CurrentRuleType) {
				case RuleType.ConstValue: nodetype = NodeType.Constant; break;
				case RuleType.AutoNumber: nodetype = NodeType.Sequence; break;
				case RuleType.Variable: nodetype = NodeType.Variable; break;
			}
			// Focusing an entry adds the new item as its sibling under the same rule.
			TreeListNode parent = object.Equals(CurrentNode["FType"], NodeType.CodeRule) ? CurrentNode : CurrentNode.ParentNode;
			parent.Expanded = true;
			DataRowView drv = dsRuleEntry.AddNew();
			drv["FItemType"] = (int)frm.CurrentRuleType;
			drv["FLength"] = 0;
			// Constant and Sequence entries get an Unknown extended type, while Variable entries
			// leave FExtendedType unset.
			if (nodetype == NodeType.Constant)
				drv["FExtendedType"] = (int)ConstantExtendedType.Unknown;
			else if (nodetype == NodeType.Sequence)
				drv["FExtendedType"] = (int)SequenceExtendedType.Unknown;
			drv["FAlginType"] = (int)AlginType.Left;
			// The next order is computed only over the current rule's entries, using the filter
			// built from the parent row. This relies on dsMaster having been positioned on that
			// rule by OnUpdateDataSourcePosition.
			drv["FOrder"] = CommonHelper.GetNextOrder(this.dsRuleEntry.CurrentTable, "FOrder", this.dsRuleEntry.CreateCurrentFilterByParentRow());
			TreeListNode node = this.treeList.AppendNode(new object[] { nodetype, string.Empty, drv.Row }, parent);
			node.ImageIndex = node.SelectImageIndex = this.GetImageIndex(nodetype.ToString());
			treeList.FocusedNode = node;
			EditMode = true;
			ReBuildActions();
		}

		private void OnDeleteRuleItem(Object sender, ActionEventArgs e) {
			if (LtMessageBox.MessageQuestion(Properties.CodeRuleResources.Txt_DeleteRuleMessage, CurrentNode["FCaption"])) {
				// The entry is deleted through the entry source's current row, which
				// OnUpdateDataSourcePosition has moved to the focused entry.
				dsRuleEntry.CurrentRowView.Delete();
				dsRuleEntry.AcceptChanges();
				this.treeList.DeleteNode(this.CurrentNode);
			}
		}

		private void OnClose(Object sender, ActionEventArgs e) {
			this.Close();
		}

	}
}
