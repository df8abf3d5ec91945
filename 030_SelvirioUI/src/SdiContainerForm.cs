/*
 * Serves as a base form that builds a functional toolbar from grouped actions, routes button
 * clicks to registered handlers, and offers helpers for moving and swapping nodes in a tree list.
 * On load it runs a fixed sequence of overridable hooks, in which a derived form fills the action
 * groups and registers handlers, and then it builds the toolbar. Each toolbar button carries its
 * ActionInfo in Tag, and a click looks up the handler by that action's key. The action groups and
 * the handler map are the state shared by setup, toolbar building and click dispatch.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using Selvirio.Business;
using Selvirio.Common;
using System.ComponentModel;
using Furious.Common;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionInfoGroup = Selvirio.Business.ActionInfoGroup;
using ActionHandler = Selvirio.Business.ActionHandler;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;

namespace Selvirio.UI
{
    public class SdiContainerForm : SelvirioForm, IFrameContainer
    {
        private IContainer components = null;
        /// <summary>
        /// Maps an action key to the handler run when a button for that action is clicked;
        /// RegisterActionHandler fills it and OnBarButtonClick reads it.
        /// </summary>
        private readonly Furious.Common.IgnoreCaseDictionary<ActionHandler> actionHandlers = new Furious.Common.IgnoreCaseDictionary<ActionHandler>();
        /// <summary>
        /// Ordered action groups; the list index is the group's position on the toolbar.
        /// </summary>
        private readonly List<ActionInfoGroup> curActionGroups = new List<ActionInfoGroup>();

        public SdiContainerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns null here, so a derived form must override it before the toolbar is built;
        /// CreateBarButtonItem and BuildCurrentFunctionalBar use it without a null check.
        /// </summary>
        protected virtual BarManager CurrentBarManager
        {
            get { return null; }
        }

        [Browsable(false)]
        protected Furious.Common.IgnoreCaseDictionary<ActionHandler> ActionHandlers
        {
            get { return actionHandlers; }
        }

        /// <summary>
        /// Registering a key again replaces the earlier handler, so the latest registration wins.
        /// </summary>
        protected void RegisterActionHandler(string actionKey, ActionHandler handler)
        {
            if (ActionHandlers.ContainsKey(actionKey))
            {
                ActionHandlers[actionKey] = handler;
            }
            else
            {
                ActionHandlers.Add(actionKey, handler);
            }
        }


        /// <summary>
        /// Re-creates moveNode under parentNode by copying its FType, FCaption and FObject cells
        /// and its image, then repeats this for each child beneath the copy. It finally removes the
        /// original from its parent and expands the new branch, so any reference to moveNode no
        /// longer points into the tree.
        /// </summary>
        protected void MoveTreeNodeToChilds(TreeListNode parentNode, TreeListNode moveNode)
        {
            TreeListNode curInsertedNode = parentNode.TreeList.AppendNode(
                new[]
                    {
                        moveNode["FType"], moveNode["FCaption"],
                        moveNode["FObject"]
                    }, parentNode);
            curInsertedNode.SelectImageIndex = curInsertedNode.ImageIndex = moveNode.ImageIndex;
            // Recursion moves children out of moveNode.Nodes, so the loop walks a copy of it.
            List<TreeListNode> subNodes = new List<TreeListNode>();
            foreach (TreeListNode subNode in moveNode.Nodes)
            {
                subNodes.Add(subNode);
            }
            foreach (TreeListNode subNode in subNodes)
            {
                MoveTreeNodeToChilds(curInsertedNode, subNode);
            }
            // Removal goes through the parent's collection, so moveNode is expected to have a
            // parent node.
            moveNode.ParentNode.Nodes.Remove(moveNode);
            parentNode.ExpandAll();
        }

        /// <summary>
        /// Swaps what two nodes show rather than the nodes themselves: data rows, types, captions
        /// and images change places, and each row takes the other's order value. Example: row A
        /// with order 3 on node1 and row B with order 5 on node2 end up as B with order 3 on node1
        /// and A with order 5 on node2, so each position keeps its order value.
        /// </summary>
        protected virtual void SwapNodeSort(TreeListNode node1, TreeListNode node2, string orderField)
        {
            // Batching the changes repaints the tree once, and the finally block re-enables
            // drawing even if a cast or a cell lookup throws.
            node1.TreeList.BeginUpdate();
            try
            {
                // Children are captured before any cell changes so that each set can follow its
                // own row to the other node afterward.
                List<TreeListNode> node1Children = new List<TreeListNode>();
                List<TreeListNode> node2Children = new List<TreeListNode>();
                foreach (TreeListNode nodeChild in node1.Nodes)
                {
                    node1Children.Add(nodeChild);
                }
                foreach (TreeListNode nodeChild in node2.Nodes)
                {
                    node2Children.Add(nodeChild);
                }
                int node1ImageIndex = node1.ImageIndex;
                object node1Type = node1["FType"];
                DataRow ode1Row = (DataRow)node1["FObject"];
                string node1Caption = node1["FCaption"].ToString();
                // Holds node1's original order value before that row is overwritten, so the next
                // assignment but one can hand it to node2's row.
                object node2Order = ode1Row[orderField];
                ((DataRow)node1["FObject"])[orderField] = ((DataRow)node2["FObject"])[orderField];
                ((DataRow)node2["FObject"])[orderField] = node2Order;
                node1["FObject"] = node2["FObject"];
                node1["FType"] = node2["FType"];
                node1["FCaption"] = node2["FCaption"];
                node1.ImageIndex = node1.SelectImageIndex = node2.ImageIndex;
                node2["FObject"] = ode1Row;
                node2["FCaption"] = node1Caption;
                node2["FType"] = node1Type;
                node2.ImageIndex = node2.SelectImageIndex = node1ImageIndex;
                // node2 now shows node1's former row, so node1's old children move under it, and
                // the loop below does the reverse.
                foreach (TreeListNode nodeChild in node1Children)
                {
                    MoveTreeNodeToChilds(node2, nodeChild);
                }
                foreach (TreeListNode nodeChild in node2Children)
                {
                    MoveTreeNodeToChilds(node1, nodeChild);
                }
            }
            finally
            {
                node1.TreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Builds a button from the action's caption, description (as the hint), glyph and
        /// shortcut; with DisplayCaptionInBar off, the caption appears only in menus. The Id and
        /// Name are requested from the bar manager.
        /// </summary>
        private BarButtonItem CreateBarButtonItem(ActionInfo actionInfo)
        {
            BarButtonItem barButtonItem = new BarButtonItem();
            barButtonItem.Tag = actionInfo;
            barButtonItem.Id = CurrentBarManager.GetNewItemId();
            barButtonItem.Name = CurrentBarManager.GetNewBarName();
            barButtonItem.Caption = actionInfo.Caption;
            barButtonItem.Hint = actionInfo.Description;
            barButtonItem.Glyph = actionInfo.Glyph;
            barButtonItem.ItemShortcut = new BarShortcut(actionInfo.Shortcut);
            barButtonItem.PaintStyle = actionInfo.DisplayCaptionInBar
                                           ? BarItemPaintStyle.CaptionGlyph
                                           : BarItemPaintStyle.CaptionInMenu;
            return barButtonItem;
        }

        /// <summary>
        /// Runs the handler registered for the clicked item's action key under a wait cursor; a key
        /// with no handler does nothing. An exception from the handler is logged and shown with its
        /// message and stack trace instead of propagating, and the previous cursor is restored in
        /// every case.
        /// </summary>
        private void OnBarButtonClick(object sender, ItemClickEventArgs e)
        {
            var originCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ActionInfo actionInfo = (ActionInfo) e.Item.Tag;
                if (ActionHandlers.ContainsKey(actionInfo.Key))
                {
                    ActionHandlers[actionInfo.Key].Invoke(sender, new ActionEventArgs(actionInfo));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageError("{0}\r\n{1}", new object[] { ex.Message, ex.StackTrace });
            }
            finally
            {
                Cursor.Current = originCursor;
            }
        }

        /// <summary>
        /// Rebuilds the functional toolbar from scratch: existing buttons are unlinked, removed
        /// from the bar manager and disposed, and then one button is added for each usable action,
        /// in group order.
        /// </summary>
        private void BuildCurrentFunctionalBar()
        {
            try
            {
                CurrentBarManager.BeginUpdate();
                DevExpress.XtraBars.Bar toolbar = CurrentBarManager.Bars[Selvirio.Common.Constants.FunctionalOperationToolTitle];
                // 不存在，则创建。
                if (toolbar == null)
                {
                    toolbar = new DevExpress.XtraBars.Bar(CurrentBarManager)
                                  {
                                      Text = Selvirio.Common.Constants.FunctionalOperationToolTitle,
                                      BarName = Selvirio.Common.Constants.FunctionalOperationToolTitle,
                                      DockRow = 0,
                                      DockCol = 0,
                                      DockStyle = BarDockStyle.Top
                                  };
                    toolbar.ApplyDockRowCol();
                }
                // Items are collected before the links are cleared, because the links are the only
                // path to them here.
                IList<BarItem> remBarItems = new List<BarItem>();
                foreach (BarItemLink linkItem in toolbar.ItemLinks)
                {
                    if (remBarItems.IndexOf(linkItem.Item) <= 0)
                    {
                        remBarItems.Add(linkItem.Item);
                    }
                }
                toolbar.ItemLinks.Clear();
                for (int i = remBarItems.Count - 1; i >= 0; i--)
                {
                    CurrentBarManager.Items.Remove(remBarItems[i]);
                    remBarItems[i].Dispose();
                }
                // Only the first usable action of a group gets BeginGroup, giving one separator
                // per group. A group whose actions all fail OnCanUseAction adds nothing, not even
                // a separator.
                foreach (ActionInfoGroup actionGroup in curActionGroups)
                {
                    bool addGroupBeginBar = false;
                    foreach (KeyValuePair<string, ActionInfo> actionKeyInfo in actionGroup)
                    {
                        if (OnCanUseAction(actionKeyInfo.Value))
                        {
                            BarButtonItem barButtonItem = CreateBarButtonItem(actionKeyInfo.Value);
                            barButtonItem.Tag = actionKeyInfo.Value;
                            barButtonItem.ItemClick += OnBarButtonClick;
                            var itemLink = toolbar.AddItem(barButtonItem);
                            if (addGroupBeginBar == false)
                            {
                                itemLink.BeginGroup = true;
                                addGroupBeginBar = true;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Calling EndUpdate in finally keeps the manager from staying locked if building a
                // button throws.
                CurrentBarManager.EndUpdate();
            }
        }

        /// <summary>
        /// Designer hosting is skipped, so the hooks run only at run time. The order matters: the
        /// action groups are filled before BuildCurrentUI reads them, and the handlers are
        /// registered before any button exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode || Site != null) return;
            OnInitializationImages();
            OnInitializationDataSources();
            OnInitializationActionGroups(curActionGroups);
            OnInitializationActionHandlers();
            OnInitializationControls();
            OnInitializationEvents();
            BuildCurrentUI();
        }

        /// <summary>
        /// Pads the group list with empty groups up to index, so index 2 on an empty list creates
        /// groups 0, 1 and 2 and puts the action in group 2; the empty groups add nothing to the
        /// toolbar. A negative index skips the padding and fails on the list indexer.
        /// </summary>
        public ActionInfo AppendActionInfo(int index, string key, string caption, string description, bool displayCaptionInBar,
                                           Image image, Shortcut shortcut)
        {
            while (curActionGroups.Count <= index)
            {
                curActionGroups.Add(new ActionInfoGroup());
            }
            ActionInfo actionInfo = new ActionInfo();
            actionInfo.Key = key;
            actionInfo.Caption = caption;
            actionInfo.DisplayCaptionInBar = displayCaptionInBar;
            actionInfo.Description = description;
            actionInfo.Glyph = image;
            actionInfo.Shortcut = shortcut;
            curActionGroups[index].Add(actionInfo);
            return actionInfo;
        }

        /// <summary>
        /// Uses the caption as the description too and always shows the caption in the bar.
        /// </summary>
        public ActionInfo AppendActionInfo(int index, string key, string caption, Image image, Shortcut shortcut)
        {
            return AppendActionInfo(index, key, caption, caption, true, image, shortcut);
        }

        public ActionInfo AppendActionInfo(int index, string key, string caption, Image image)
        {
            // Same as the overload above, but with no shortcut.
            return AppendActionInfo(index, key, caption, caption, true, image, Shortcut.None);
        }

        protected virtual void OnInitializationEvents()
        {
        }

        protected virtual void OnInitializationImages()
        {
        }

        protected virtual void OnInitializationDataSources()
        {
        }

        protected virtual void OnInitializationControls()
        {
        }

        protected virtual void OnInitializationActionHandlers()
        {
        }

        /// <summary>
        /// Receives the form's own group list; entries added here, directly or through
        /// AppendActionInfo, become the toolbar.
        /// </summary>
        protected virtual void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
        }

        /// <summary>
        /// Filter applied to each action while the toolbar is built; returning false leaves that
        /// action without a button.
        /// </summary>
        protected virtual bool OnCanUseAction(ActionInfo actionInfo)
        {
            return true;
        }

        /// <summary>
        /// An override that calls the base keeps the functional toolbar and can build more UI
        /// around it.
        /// </summary>
        protected virtual void OnBuildCurrentUI()
        {
            BuildCurrentFunctionalBar();
        }

        /// <summary>
        /// The form's cursor is restored after building, even if building throws.
        /// </summary>
        protected void BuildCurrentUI()
        {
            Cursor originCursor = Cursor;
            try
            {
                OnBuildCurrentUI();
            }
            finally
            {
                Cursor = originCursor;
            }
        }

        /// <summary>
        /// Public way to rebuild the toolbar, so that changes to the action groups or to
        /// OnCanUseAction's answers take effect.
        /// </summary>
        public void ReBuildActions()
        {
            BuildCurrentUI();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SdiContainerForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 400);
            this.Name = "SdiContainerForm";
            this.Text = "SdiContainerForm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Explicit implementation that passes the form's own Parent through to IFrameContainer
        /// callers.
        /// </summary>
        Control IFrameContainer.Parent
        {
            get { return base.Parent; }
        }
    }
}
