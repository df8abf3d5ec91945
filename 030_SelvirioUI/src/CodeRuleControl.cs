/*
 * Hosts the code-rule editor for one application: rule rows from T_Code_Rule, filtered by the
 * "app" functional argument, form the tree roots, and their T_Code_RuleEntry rows become child
 * nodes. Each tree node holds a type, a caption and its DataRow, and moving focus repositions
 * dsMaster and dsRuleEntry to that row, so the editor frame registered for the node type and every
 * action handler work on the focused record. Append actions add a row and a node and enter edit
 * mode; Save and Undo leave it. OnCanUseAction enables each action from the focused node's type,
 * EditMode and the "EditRule" permission.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Selvirio.Business;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Selvirio.Data;
using Selvirio.Common;
using ActionInfo = Selvirio.Common.ActionInfo;
using ActionInfoGroup = Selvirio.Common.ActionInfoGroup;
using ActionEventArgs = Selvirio.Common.ActionEventArgs;
using ActionHandler = Selvirio.Common.ActionHandler;

#endregion

namespace Selvirio.UI
{
  public partial class CodeRuleControl : MdiContainerControl
  {
    /// <summary>
    /// Placeholder put into FNumber of every new rule; OnSave detects it by exact string match and
    /// swaps in a generated number, so the text must not be changed on only one side.
    /// </summary>
    private const string newItemNumber = "[保存时系统自动分配]";
    /// <summary>
    /// Value stored in each tree node's "FType" cell; it selects the frame editor registered in
    /// OnInitializationFrameEditors and, through its name, the image key used when appending items.
    /// </summary>
    private enum NodeType
    {
      CodeRule = 0,
      Constant = 1,
      Variable = 2,
      Sequence = 3
    }

    /// <summary>
    /// Set while a rule is being deleted so that focus changes caused by removing its node do not
    /// reposition the data sources in OnUpdateDataSourcePosition.
    /// </summary>
    private bool isOperation;

    public CodeRuleControl()
    {
      InitializeComponent();
    }

    #region Events
    protected override void OnInitializationDataSources()
    {
      base.OnInitializationDataSources();
      dsMaster.DbAccess = DbSelvirio;
      // Single quotes in the app name are doubled because the value is placed inside a SQL string
      // literal; e.g. app O'K gives FOwnerApp='O''K'.
      dsMaster.SourceScript.WhereBase = string.Format ("FOwnerApp='{0}'",  Convert.ToString(FunctionalArgs["app"]).Replace("'", "''"));//针对某个应用的编码规则
      // Subscribed before ReloadRecords and before any AddNew, so every rule row created later
      // gets the placeholder number and owner app.
      dsMaster.SourceEvents.CurrentTableNewRow += new DataTableNewRowEventHandler(SourceEvents_CurrentTableNewRow);
      dsMaster.ReloadRecords();
      // Sorting the child view by FOrder makes the tree build, ReBuildOrders and the move actions
      // all see items in their stored sequence.
      dsRuleEntry.CurrentView.Sort = "FOrder";
    }

    void SourceEvents_CurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
    {
      e.Row["FNumber"] = CodeRuleControl.newItemNumber;
      e.Row["FOwnerApp"] = FunctionalArgs.GetString("app");//针对某个应用的编码规则
    }

    protected override void OnInitializationTree()
    {
      base.OnInitializationTree();
      treeList.ClearNodes();
      // Each node's cells are, in order, FType, FCaption and FObject, which is how the rest of the
      // class reads them back.
      foreach (DataRowView drvMaster in dsMaster.CurrentView)
      {

        TreeListNode tlNodeMaster = treeList.AppendNode(new object[] { NodeType.CodeRule, drvMaster["FName"].ToString(), drvMaster.Row }, null);
        tlNodeMaster.ImageIndex = tlNodeMaster.SelectImageIndex = GetImageIndex("CodeRule");
        // Moving dsMaster to this rule is what limits dsRuleEntry.CurrentView to this rule's
        // entries, since the child source is related to the master by FRuleID = FRowID.
        dsMaster.Position = dsMaster.Find("FRowID", drvMaster["FRowID"]);
        foreach (DataRowView drvEntry in dsRuleEntry.CurrentView)
        {
          // An FItemType outside the three handled cases leaves the node typed as CodeRule with
          // image index -1.
          Business.CodeRule.RuleType entryType = (Business.CodeRule.RuleType)drvEntry["FItemType"];
          NodeType nodeType = NodeType.CodeRule;
          int imageIndex = -1;
          switch (entryType)
          {
            case Business.CodeRule.RuleType.Constant:
              imageIndex = GetImageIndex("Constant");
              nodeType = NodeType.Constant;
              break;
            case Business.CodeRule.RuleType.Variable:
              imageIndex = GetImageIndex("Variable");
              nodeType = NodeType.Variable;
              break;
            case Business.CodeRule.RuleType.Sequence:
              imageIndex = GetImageIndex("Sequence");
              nodeType = NodeType.Sequence;
              break;
          }

          TreeListNode tlNode = treeList.AppendNode(new object[] { nodeType, drvEntry["FName"].ToString(), drvEntry.Row }, tlNodeMaster);
          tlNode.ImageIndex = tlNode.SelectImageIndex = imageIndex;
        }
        // Expanded after its children are appended so every rule shows its items on load.
        tlNodeMaster.Expanded = true;
      }
    }

    protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
    {
      // Cleared before the base call, so only the groups the base adds back plus those below are
      // offered.
      actionGroups.Clear();
      base.OnInitializationActionGroups(actionGroups);
      AppendActionInfo(0, "AppendRule", Global.GetLangAtClient ("Global_CodeRule_AppendRule"), Properties.Resources.Img_B_020, Keys.None);
      AppendActionInfo(0, "DeleteRule", Global.GetLangAtClient ("Global_CodeRule_RemoveRule"), Properties.Resources.Img_B_021, Keys.None);
      AppendActionInfo(1, "AppendRuleItem", Global.GetLangAtClient ("Global_CodeRule_AppendRuleItem"), Properties.Resources.Img_B_022, Keys.None);
      AppendActionInfo(1, "DeleteRuleItem", Global.GetLangAtClient ("Global_CodeRule_RemoveRuleItem"), Properties.Resources.Img_B_023, Keys.None);
      AppendActionInfo(2, "MoveUp", Global.GetLangAtClient ("Global_CodeRule_MoveUp"), Properties.Resources.Img_B_032, Keys.Control | Keys.Space | Keys.MButton | Keys.RButton);
      AppendActionInfo(2, "MoveDown", Global.GetLangAtClient ("Global_CodeRule_MoveDown"), Properties.Resources.Img_B_033, Keys.Control | Keys.Space | Keys.Back);
      AppendActionInfo(3, "Save", Global.GetLangAtClient ("Global_CodeRule_Save"), Properties.Resources.Img_B_026, Keys.S | Keys.Control);
      AppendActionInfo(3, "Undo", Global.GetLangAtClient ("Global_CodeRule_Undo"), Properties.Resources.Img_B_027, Keys.Z | Keys.Control | Keys.Shift);
      AppendActionInfo(99, "Help", Global.GetLangAtClient ("Global_Common_Help"), Properties.Resources.Img_B_039);
    }

    protected override void OnInitializationImages()
    {
      imageSmall.AddImage(Properties.Resources.Img_S_001, "CodeRule");
      imageSmall.AddImage(Properties.Resources.Img_S_002, "Constant");
      imageSmall.AddImage(Properties.Resources.Img_S_003, "Variable");
      imageSmall.AddImage(Properties.Resources.Img_S_004, "Sequence");
    }

    protected override void OnInitializationFrameProperites(FrameBase frame)
    {
      base.OnInitializationFrameProperites(frame);
      frame.Properties["Images"] = CurrentImages;
    }

    protected override void OnInitializationFrameEditors()
    {
      base.OnInitializationFrameEditors();
      RegisterFrameEditor(NodeType.CodeRule, typeof(CodeRuleFrame));
      RegisterFrameEditor(NodeType.Constant, typeof(ConstantItemFrame));
      RegisterFrameEditor(NodeType.Variable, typeof(VariableItemFrame));
      RegisterFrameEditor(NodeType.Sequence, typeof(SequenceItemFrame));
    }


    public override bool OnCanUseAction(ActionInfo actionInfo)
    {
      TreeListNode curNode = treeList.FocusedNode;
      // FType is null when no node has focus, which makes nodeType empty and disables every
      // node-dependent action except AppendRule.
      NodeType? nodeType = (NodeType?)curNode?["FType"];//编辑状态时有某些按钮不能触发

      switch (actionInfo.Key)
      {
        case "Save":
        case "Undo":
          return EditMode && HasPermission("EditRule") ;

        case "AppendRule":
          // Adding a rule is allowed outside edit mode when nothing is focused or a rule node is
          // focused, but not when an item node is.
          return (!nodeType.HasValue && !EditMode) || (nodeType.HasValue && nodeType.Value == NodeType.CodeRule && !EditMode);

        case "DeleteRule":
          return nodeType.HasValue && nodeType.Value == NodeType.CodeRule && !EditMode;

        case "MoveUp":
          // Moving needs a sibling on that side, so the first item cannot move up and the last
          // cannot move down.
          return !EditMode && nodeType.HasValue && HasPermission("EditRule") && nodeType.Value != NodeType.CodeRule && curNode.PrevNode != null;

        case "MoveDown":
          return !EditMode && nodeType.HasValue && HasPermission("EditRule") && nodeType.Value != NodeType.CodeRule && curNode.NextNode != null;

        case "AppendRuleItem":
          return nodeType.HasValue && !EditMode && HasPermission("EditRule");

        case "DeleteRuleItem":
          return !EditMode && nodeType.HasValue && nodeType.Value != NodeType.CodeRule && HasPermission("EditRule");

        case "Close" :
          return !EditMode;

        default:
          return base.OnCanUseAction(actionInfo);
      }
    }

    /// <summary>
    /// Renumbers the current rule's items 1..n in view order before a move, so the swap acts on
    /// distinct, consecutive values; e.g. stored orders 2, 5, 5 become 1, 2, 3.
    /// </summary>
    private void ReBuildOrders()
    {
      int order = 0;
      foreach (DataRowView drv in dsRuleEntry.CurrentView)
      {
        drv["FOrder"] = ++order;
        drv.EndEdit();
      }
      dsRuleEntry.AcceptChanges();
    }

    /// <summary>
    /// 上移
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnMoveUp(object sender, ActionEventArgs e)
    {
      ReBuildOrders();
      // ReBuildOrders must run first, otherwise swapping two equal FOrder values would leave the
      // order unchanged.
      SwapNodeSort(treeList.FocusedNode, treeList.FocusedNode.PrevNode,"FOrder");
      treeList.FocusedNode = treeList.FocusedNode.PrevNode;
      dsMaster.AcceptChanges();
    }

    /// <summary>
    /// 下移
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnMoveDown(object sender, ActionEventArgs e)
    {
      ReBuildOrders();
      SwapNodeSort(treeList.FocusedNode, treeList.FocusedNode.NextNode,"FOrder");
      treeList.FocusedNode = treeList.FocusedNode.NextNode;
      dsMaster.AcceptChanges();
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSave(object sender, ActionEventArgs e)
    {
      try
      {
        // Moving focus away and back to the same control makes the active editor leave and
        // re-enter, pushing its pending value before validation runs.
        Control old = ActiveControl;
        this.SelectNextControl(old, true, true, true, true);
        ActiveControl = old;
        dsMaster.ValidationNow(true);
        // A rule node saves through dsMaster and an item node through dsRuleEntry, so only the
        // record type being edited is committed.
        if (object.Equals(CurrentNode["FType"], NodeType.CodeRule))
        {

          if (dsMaster.CurrentRowView.GetValue<string>("FNumber").Equals(newItemNumber))
          {
            // Takes the highest existing number of this app's rules that starts with the app prefix. The comparison is
            // by string, so it stays correct only while every suffix is exactly four digits.
            object objTemp = DbSelvirio.ExecuteScalar("select max(FNumber) from t_code_rule where FNumber like @num and FOwnerApp=@app",  new IgnoreCaseHashtable() { {"@num", string.Format("{0}%", FunctionalArgs["app"]) }, {"@app", FunctionalArgs.GetString("app") } });//统一编码规则
            if (objTemp == null || objTemp == DBNull.Value)
            {
              // No earlier number for this app starts the sequence at four digits, e.g. app "PL"
              // gives "PL0001".
              dsMaster.CurrentRowView["FNumber"] = string.Format("{0}0001",FunctionalArgs["app"]);
              dsMaster.CurrentRowView.EndEdit();
            }
            else
            {
              // The app prefix is cut off and the rest parsed, e.g. max "PL0007" gives 7 + 1 = 8
              // and then "PL0008"; a non-numeric suffix throws and is reported by the catch below.
              int numm = int.Parse(objTemp.ToString().Substring(FunctionalArgs.GetString("app").Length)) + 1;
              dsMaster.CurrentRowView["FNumber"] = string.Format("{0}{1}", FunctionalArgs["app"], numm.ToString().PadLeft(4, '0'));
              dsMaster.CurrentRowView.EndEdit();
            }
            // The frame already shows the placeholder, so it is refreshed to display the generated
            // number.
            CurrentFrame.UpdateEditorValues(this.dsMaster.CurrentRowView);
          }
          dsMaster.AcceptChanges(true);
        }
        else
        {
          dsRuleEntry.AcceptChanges(true);
        }
        CurrentFrame.AcceptChanges();
        // The node caption is refreshed only after a successful commit, so a failed save leaves
        // the old caption and edit mode on.
        CurrentNode["FCaption"] = CurrentRow["FName"];
        EditMode = false;

        ReBuildActions();
      }
      catch (Exception ex)
      {
        // Any failure, whether validation, numbering or commit, is shown as a message and the
        // control stays in edit mode.
        LtMessageBox.MessageError(ex.Message);
      }
    }

    /// <summary>
    /// 撤销
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnUndo(object sender, ActionEventArgs e)
    {
      if (LtMessageBox.MessageQuestion(Global.GetLangAtClient ("Global_DocumentBase_UndoMessage")))
      {
        dsMaster.CancelChanges();
        CurrentFrame.CancelChanges();

        dsMaster.CancelChanges();
        EditMode = false;
        // A row that was never saved has no stored record to return to, so its node is removed;
        // focus is moved to PreviousNode first so the deleted node is not focused.
        if (CurrentRow.RowState == DataRowState.Detached || CurrentRow.RowState == DataRowState.Added)
        {
          TreeListNode tlNode = CurrentNode;
          treeList.FocusedNode = PreviousNode;
          treeList.DeleteNode(tlNode);
        }
        ReBuildActions();
      }
    }

    /// <summary>
    /// 添加编码规则
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnAppendRule(object sender, ActionEventArgs e)
    {
      // The new-row handler fills FNumber and FOwnerApp; the node starts with an empty caption
      // that OnSave later replaces with FName.
      DataRowView drvMaster = dsMaster.AddNew();
      TreeListNode tlNode = treeList.AppendNode(new object[] { NodeType.CodeRule, string.Empty, drvMaster.Row }, null);
      tlNode.ImageIndex = tlNode.SelectImageIndex = GetImageIndex("CodeRule");
      treeList.FocusedNode = tlNode;

      EditMode = true;
      ReBuildActions();
    }

    /// <summary>
    /// 删除编码规则
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnDeleteRule(object sender, ActionEventArgs e)
    {
      // The node is the focused rule; its caption fills the confirmation text.
      if (LtMessageBox.MessageQuestion(Global.GetLangAtClient ("Global_CodeRule_DeleteRuleMessage"), CurrentNode["FCaption"]))
      {
        bool old = isOperation;
        try
        {
          isOperation = true;
          TreeListNode tlNode = CurrentNode;
          DataRow drMaster = tlNode["FObject"] as DataRow;
          if (drMaster == null) throw new Exception(Global.GetLangAtClient ("Global_CodeRule_ErrorNodeData"));
          // The node is removed before the row is deleted, while isOperation keeps the resulting
          // focus change from repositioning on a row being deleted.
          treeList.DeleteNode(tlNode);
          drMaster.Delete();
          dsMaster.AcceptChanges();
        }
        finally
        {
          isOperation = old;
        }
        ReBuildActions();
      }
    }

    /// <summary>
    /// 添加编码项
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnAppendRuleItem(object sender, ActionEventArgs e)
    {
      SelectItemTypeForm selectForm = new SelectItemTypeForm();
      if (selectForm.ShowDialog() == DialogResult.Cancel) return;

      NodeType nodeType = NodeType.CodeRule;
      switch (selectForm.CurrentRuleType)
      {
        case Business.CodeRule.RuleType.Constant:
          nodeType = NodeType.Constant;
          break;
        case Business.CodeRule.RuleType.Sequence:
          nodeType = NodeType.Sequence;
          break;
        case Business.CodeRule.RuleType.Variable:
          nodeType = NodeType.Variable;
          break;
      }
      // Appending while an item is focused adds a sibling under the same rule rather than a nested
      // node.
      TreeListNode parentNode = object.Equals(CurrentNode["FType"], NodeType.CodeRule) ? CurrentNode : CurrentNode.ParentNode;
      parentNode.Expanded = true;

      // The new entry belongs to whichever rule dsMaster is positioned on, which
      // OnUpdateDataSourcePosition keeps in step with the focused node.
      DataRowView drvItem = dsRuleEntry.AddNew();
      drvItem["FItemType"] = (int)selectForm.CurrentRuleType;
      drvItem["FLength"] = 0;
      // Constant and Sequence items get a default extended type; Variable items get none here.
      if (nodeType == NodeType.Constant)
        drvItem["FExtendedType"] = (int)Business.CodeRule.ConstantType.StringConstant;
      else if (nodeType == NodeType.Sequence)
        drvItem["FExtendedType"] = (int)Business.CodeRule.SequenceType.Year;
      drvItem["FAlginType"] = (int)Business.CodeRule.AlignType.Left;
      // The next order is computed only among rows of the current parent rule, so each rule
      // numbers its items independently.
      drvItem["FOrder"] = Global.GetNextOrder(dsRuleEntry.CurrentTable, "FOrder", dsRuleEntry.CreateCurrentFilterByParentRow());

      TreeListNode tlNode = treeList.AppendNode(new object[] { nodeType, string.Empty, drvItem.Row }, parentNode);
      // The enum name doubles as the image key, e.g. NodeType.Sequence selects the image
      // registered as "Sequence".
      tlNode.ImageIndex = tlNode.SelectImageIndex = GetImageIndex(nodeType.ToString());
      treeList.FocusedNode = tlNode;

      EditMode = true;
      ReBuildActions();
    }

    /// <summary>
    /// 删除编码项
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnDeleteRuleItem(object sender, ActionEventArgs e)
    {
      if (LtMessageBox.MessageQuestion(Global.GetLangAtClient ("Global_CodeRule_DeleteRuleMessage"), CurrentNode["FCaption"]))
      {
        // Deletes the entry at dsRuleEntry's current position, which matches the focused node
        // because focus changes reposition the source.
        dsRuleEntry.CurrentRowView.Delete();
        dsRuleEntry.AcceptChanges();
        treeList.DeleteNode(CurrentNode);
        ReBuildActions();
      }
    }

    private void OnClose(object sender, ActionEventArgs e)
    {
      Dispose();
    }

    protected override void OnUpdateDataSourcePosition(TreeListNode curNode)
    {
      // Skipped during a rule delete, when the focused node may refer to a row that is being
      // removed.
      if (isOperation)
      {
        return;
      }
      base.OnUpdateDataSourcePosition(curNode);
      if (curNode != null)
      {
        if ((NodeType)curNode["FType"] == NodeType.CodeRule)
        {
          // Repositioning only when the row differs avoids needless moves when the same rule is
          // refocused.
          if (!object.Equals(dsMaster.CurrentRowView["FRowID"], ((DataRow)curNode["FObject"])["FRowID"]))
          {
            dsMaster.Position = dsMaster.Find("FRowID", ((DataRow)curNode["FObject"])["FRowID"]);
          }
        }
        else
        {
          // The master is moved to the item's parent rule first, because the entry view only holds
          // that rule's rows and the Find below would otherwise search the wrong set.
          if (!object.Equals(dsMaster.CurrentRowView["FRowID"], ((DataRow)curNode["FObject"])["FRuleID"]))
          {
            dsMaster.Position = dsMaster.Find("FRowID", ((DataRow)curNode["FObject"])["FRuleID"]);
          }
          if (!object.Equals(dsRuleEntry.CurrentRowView["FRowID"], ((DataRow)curNode["FObject"])["FRowID"]))
          {
            dsRuleEntry.Position = dsRuleEntry.Find("FRowID", ((DataRow)curNode["FObject"])["FRowID"]);
          }
        }
      }
    }
    #endregion

    #region Register ActionHandler
    protected override void OnInitializationActionHandlers()
    {
      base.OnInitializationActionHandlers();

      // These keys must match those given to AppendActionInfo so each button reaches its handler.
      RegisterActionHandler("MoveUp", OnMoveUp);
      RegisterActionHandler("MoveDown", OnMoveDown);
      RegisterActionHandler("Save", OnSave);
      RegisterActionHandler("Undo", OnUndo);
      RegisterActionHandler("AppendRule", OnAppendRule);
      RegisterActionHandler("DeleteRule", OnDeleteRule);
      RegisterActionHandler("AppendRuleItem", OnAppendRuleItem);
      RegisterActionHandler("DeleteRuleItem", OnDeleteRuleItem);
      RegisterActionHandler("Close", OnClose);
      RegisterActionHandler("Help", delegate(object sender, ActionEventArgs e)
      {
          LtMessageBox.OnlineHelp("PrintLableApp_Index#PrintLabelApp_CodeRule");
      });
    }
    #endregion


  }
}
