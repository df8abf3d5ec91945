/*
 * Base main window for a tabbed MDI application. Derived forms must supply the bar manager and the
 * tabbed MDI manager, because the base getters throw. At runtime, loading registers the form in
 * the global object table, sets the title and listens for tab changes. A tab change makes the
 * tab's child the current functional and calls BuildCurrentUI. BuildCurrentUI selects that child's
 * tab, sets its image and rebuilds the operation toolbar from the functional's action groups. Each
 * toolbar button runs the functional's handler for its action key, with BeforeAction and
 * AfterAction hooks on the helper. A flag stops BuildCurrentUI from re-entering through the
 * tab-change handler when it selects a tab itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTabbedMdi;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Common;
using Constants = Selvirio.Common.Constants;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionEventArgs = Selvirio.Business.ActionEventArgs;
using IFunctional = Selvirio.Business.IFunctional;
using FunctionalInfo = Selvirio.Business.FunctionalInfo;

namespace Selvirio.UI
{
    public class XtraMainForm : ContainerForm
    {
        protected XtraMainForm()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (IsDesignMode == false)
            {
                // Skipped in the designer, where the global object and MDI manager are not used.
                GlobalObject["MainForm"] = this;
                Text = Constants.ApplicationFullTitle;
                CurrentMdiManager.SelectedPageChanged += MdiSelectedPageChanged;
            }
        }

        /// <summary>
        /// Mdi模式下点击页面alt+TAB
        /// </summary>
        protected virtual void MdiSelectedPageChanged(object sender, EventArgs e)
        {
            // False only while BuildCurrentUI runs, so a tab it selects itself does not rebuild
            // the UI a second time.
            if (raiseMdiSelectedPageChangedEvent == false)
            {
                return;
            }

            if (CurrentMdiManager.SelectedPage == null)
            {
                CurrentFunctional = null;
            }
            else
            {
                // Every MDI child must implement IFunctional, or this cast throws.
                CurrentFunctional = (IFunctional)CurrentMdiManager.SelectedPage.MdiChild;
            }
            BuildCurrentUI();
        }

        /// <summary>
        /// 当前的工具条
        /// </summary>
        protected virtual BarManager CurrentBarManager
        {
            get
            {
                // Derived forms override this; every toolbar path reads it, so leaving it as is
                // makes them throw.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 当前的页容器
        /// </summary>
        protected virtual XtraTabbedMdiManager CurrentMdiManager
        {
            get
            {
                // Derived forms override this; loading, page changes, Active and BuildCurrentUI
                // all read it.
                throw new NotImplementedException();
            }
        }

        private BarButtonItem CreateBarButtonItem(ActionInfo actionInfo)
        {
            var barButtonItem = new BarButtonItem();
            barButtonItem.Tag = actionInfo;
            // The manager supplies a fresh Id and name for each new item.
            barButtonItem.Id = CurrentBarManager.GetNewItemId();
            barButtonItem.Name = CurrentBarManager.GetNewBarName();
            barButtonItem.Caption = actionInfo.Caption;
            barButtonItem.Hint = actionInfo.Description;
            barButtonItem.Glyph = actionInfo.Glyph;
            barButtonItem.ItemShortcut = new BarShortcut(actionInfo.Shortcut);
            // CaptionGlyph shows text and image on the bar; otherwise the caption appears only in
            // menus.
            barButtonItem.PaintStyle = actionInfo.DisplayCaptionInBar
                                                ? BarItemPaintStyle.CaptionGlyph
                                                : BarItemPaintStyle.CaptionInMenu;
            return barButtonItem;
        }

        private void BuildCurrentFunctionalBar(IFunctional functional)
        {
            try
            {
                // Batches the changes below; EndUpdate in finally ends the batch even when
                // building fails.
                CurrentBarManager.BeginUpdate();
                #region 初始化工具条
                // The toolbar is found by its title. A new one is created, docked at the top in
                // row 1 and column 1, only when there is a functional to fill it.
                Bar bar = CurrentBarManager.Bars[Constants.FunctionalOperationToolTitle];
                if (bar == null && functional != null)
                {
                    bar = new Bar(CurrentBarManager);
                    bar.Text = Constants.FunctionalOperationToolTitle;
                    bar.BarName = Constants.FunctionalOperationToolTitle;
                    bar.DockRow = 1;
                    bar.DockCol = 1;
                    bar.DockStyle = BarDockStyle.Top;
                    bar.ApplyDockRowCol();
                }

                #endregion

                #region 清空工具条

                // Items are collected from the links before the links are cleared. They are then
                // removed from the manager and disposed, so old buttons and their click handlers
                // do not pile up across rebuilds.
                IList<BarItem> itemsList = new List<BarItem>();
                if (bar != null)
                {
                    foreach (BarItemLink itemLink in bar.ItemLinks)
                    {
                        //清空bar和items，执行Dispose方法
                        if (itemsList.IndexOf(itemLink.Item) <= 0)
                            itemsList.Add(itemLink.Item);
                    }
                    bar.ItemLinks.Clear();
                }
                for (int i = itemsList.Count - 1; i >= 0; i--)
                {
                    CurrentBarManager.Items.Remove(itemsList[i]);
                    itemsList[i].Dispose();
                }

                #endregion

                #region 生成工具条

                if (functional != null)
                {
                    FunctionalInfo functionalInfo = functional.CurrentFunctionalInfo;
                    // Each group starts a new section: the first allowed action in a group gets
                    // BeginGroup, which draws a separator. For groups [New, Edit] and [Delete]
                    // with Edit refused by OnCanUseAction, the toolbar shows New with a separator
                    // and Delete with a separator. A group with no allowed action adds nothing.
                    foreach (var item in functionalInfo.ActionGroups)
                    {
                        var flag = false;
                        //一组
                        foreach (var operationBasicInfo in item)
                        {
                            //一个菜单
                            if (functional.OnCanUseAction(operationBasicInfo.Value))
                            {
                                var barButtonItem = CreateBarButtonItem(operationBasicInfo.Value);
                                barButtonItem.Tag = operationBasicInfo.Value;
                                barButtonItem.ItemClick += OnBarButtonClick;
                                BarItemLink barItemLink = bar.AddItem(barButtonItem);
                                if (flag == false)
                                {
                                    barItemLink.BeginGroup = true;
                                    flag = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no current functional the toolbar is disposed, so the next functional
                    // creates it again.
                    if (bar != null) bar.Dispose();
                }
                #endregion
            }
            finally
            {
                CurrentBarManager.EndUpdate();
            }
        }

        private void OnBarButtonClick(object sender, ItemClickEventArgs e)
        {
            // The wait cursor is restored in finally whether the action succeeds, is cancelled or
            // throws.
            Cursor old_cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ActionInfo actionInfo = (ActionInfo)e.Item.Tag;
                var cancel = false;
                //用户接口预处理
                if (CurrentFunctional.CurrentHelper != null)
                {
                    // The helper can set cancel to skip both the handler and AfterAction.
                    CurrentFunctional.CurrentHelper.BeforeAction(actionInfo, ref cancel);
                }
                if (cancel == false)
                {
                    IFunctional functional = CurrentFunctional;
                    // An action without a registered handler does nothing, but AfterAction still
                    // runs.
                    if (functional.ActionHandlers.ContainsKey(actionInfo.Key))
                    {
                        functional.ActionHandlers[actionInfo.Key].Invoke(functional, new ActionEventArgs(actionInfo));
                    }
                    //释放判断
                    if (functional != null && functional.IsReleased == false)
                    {
                        //用户接口处理后处理
                        if (CurrentFunctional.CurrentHelper != null)
                        {
                            // Runs only while the functional is not released, so an action that
                            // closed it gets no after-processing.
                            CurrentFunctional.CurrentHelper.AfterAction(actionInfo);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                // Errors from the hooks or the handler are logged and shown with message and stack
                // trace instead of leaving the click handler.
                LtMessageBox.MessageError("{0}\r\n{1}", exception.Message, exception.StackTrace);
            }
            finally
            {
                Cursor.Current = old_cursor;
            }
        }

        public override void Active(Guid functionalId)
        {
            base.Active(functionalId);
            // After the base activation, an MDI child form has its tab selected only when a
            // different tab is current; the tab-change handler then runs for that tab.
            var functional = Functionals[functionalId];
            if (functional is MdiChildForm)
            {
                XtraMdiTabPage page = CurrentMdiManager.Pages[((MdiChildForm)functional).CurrentForm];
                if (page != null && !object.Equals(CurrentMdiManager.SelectedPage, page))
                {
                    CurrentMdiManager.SelectedPage = page;
                }
            }
        }

        public override void BuildCurrentUI()
        {
            Cursor old_cursor = this.Cursor;
            // The previous flag value is saved and restored in finally, so a nested call leaves
            // the outer call's state intact.
            bool bak_raiseMdiSelectedPageChangedEvent = raiseMdiSelectedPageChangedEvent;
            raiseMdiSelectedPageChangedEvent = false;
            try
            {
                // Only MDI children have a tab. For them the tab is selected if another tab or
                // none is current, and then it takes the functional's glyph.
                if (CurrentFunctional != null && CurrentFunctional is IMdiChild)
                {
                    var form = ((IMdiChild)CurrentFunctional).CurrentForm;
                    if ((CurrentMdiManager.SelectedPage == null) || (CurrentMdiManager.SelectedPage.MdiChild != form))
                    {
                        CurrentMdiManager.SelectedPage = CurrentMdiManager.Pages[form];
                    }
                    CurrentMdiManager.SelectedPage.Image = CurrentFunctional.CurrentFunctionalInfo.Glyph;
                }
                // Runs with a null functional too, which removes the operation toolbar.
                BuildCurrentFunctionalBar(CurrentFunctional);
            }
            finally
            {
                Cursor = old_cursor;
                raiseMdiSelectedPageChangedEvent = bak_raiseMdiSelectedPageChangedEvent;
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // XtraMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.IsMdiContainer = true;
            this.Name = "XtraMainForm";
            this.Text = "XtraMainForm";
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;

        #endregion

        /// <summary>
        /// Starts true so tab changes made by the user rebuild the UI; BuildCurrentUI turns it off
        /// while it runs.
        /// </summary>
        private bool raiseMdiSelectedPageChangedEvent = true;
    }
}
