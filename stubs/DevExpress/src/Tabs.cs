// Stands in for DevExpress WinForms (DevExpress.XtraTab, DevExpress.XtraTabbedMdi, DevExpress.XtraWizard): written
// from the project's callers only. Tab pages switch in a TabControl; the MDI manager follows the MDI children of its
// parent form; the wizard shows one page at a time with Back/Next/Finish/Cancel buttons and raises its page events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public class PageAppearance
    {
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;
        private bool pageEnabled = true;
        internal XtraTabControl Owner;

        public XtraTabControl TabControl { get { return Owner; } }

        public PageAppearance Appearance { get; } = new PageAppearance();
        /// <summary>
        /// Image and Appearance.PageClient are only stored: the tab shows no image and the page
        /// takes no colors from them, unlike DevExpress.
        /// </summary>
        public Image Image { get; set; }

        public bool PageEnabled { get { return pageEnabled; } set { pageEnabled = value; Enabled = value; } }

        /// <summary>A hidden page leaves the tab strip until it is shown again.</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                if (pageVisible == value) return;
                pageVisible = value;
                Owner?.ShowPages();
            }
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public int Count { get { return pages.Count; } }
        public XtraTabPage this[int index] { get { return pages[index]; } }
        public XtraTabPage Add(string text) { var page = new XtraTabPage { Text = text }; Add(page); return page; }
        public void Add(XtraTabPage page) { page.Owner = owner; pages.Add(page); owner.ShowPages(); }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) { p.Owner = owner; this.pages.Add(p); } owner.ShowPages(); }
        public void Remove(XtraTabPage page) { if (pages.Remove(page)) { page.Owner = null; owner.ShowPages(); } }
        public void Clear() { foreach (var p in pages) p.Owner = null; pages.Clear(); owner.ShowPages(); }
        internal bool Contains(XtraTabPage page) { return pages.Contains(page); }
        public int IndexOf(XtraTabPage page) { return pages.IndexOf(page); }
        public IEnumerator<XtraTabPage> GetEnumerator() { return pages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>Tab pages over a TabControl; SelectedPageChanging may cancel a switch.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        public void BeginInit() { }
        public void EndInit() { }

        private XtraTabPage selected;
        private bool syncing;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; }
        /// <summary>
        /// Appearance, BorderStyle and PaintStyleName are only stored and change nothing that is
        /// drawn, unlike DevExpress, where they style the tab control.
        /// </summary>
        public new AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public string PaintStyleName { get; set; }

        /// <summary>False hides the tab strip (the pages still switch in code).</summary>
        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set
            {
                showTabHeader = value;
                if (value == DefaultBoolean.False) { Appearance2 = TabAppearance.FlatButtons; ItemSize = new Size(0, 1); SizeMode = TabSizeMode.Fixed; }
                else { Appearance2 = TabAppearance.Normal; SizeMode = TabSizeMode.Normal; }
            }
        }

        private TabAppearance Appearance2 { get { return base.Appearance; } set { base.Appearance = value; } }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;

        public XtraTabPage SelectedTabPage
        {
            get { return selected; }
            set { Select(value); }
        }

        public int SelectedTabPageIndex
        {
            get { return selected == null ? -1 : TabPages.IndexOf(selected); }
            set { Select(value >= 0 && value < TabPages.Count ? TabPages[value] : null); }
        }

        private bool Select(XtraTabPage page)
        {
            if (page == selected) return true;
            var changing = new TabPageChangingEventArgs(selected, page);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel) { ShowSelected(); return false; }
            var previous = selected;
            selected = page;
            ShowSelected();
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, page));
            return true;
        }

        private void ShowSelected()
        {
            syncing = true;
            try { if (selected != null && base.TabPages.Contains(selected)) SelectedTab = selected; }
            finally { syncing = false; }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing || e.Cancel) return;
            if (e.TabPage is XtraTabPage page && !page.PageEnabled) { e.Cancel = true; return; }
            e.Cancel = !Select(e.TabPage as XtraTabPage);
        }

        /// <summary>Shows the visible pages in the tab strip.</summary>
        internal void ShowPages()
        {
            syncing = true;
            try
            {
                var wanted = TabPages.Where(p => p.PageVisible).ToList();
                if (!wanted.SequenceEqual(base.TabPages.Cast<TabPage>()))
                {
                    base.TabPages.Clear();
                    foreach (var p in wanted) base.TabPages.Add(p);
                }
            }
            finally { syncing = false; }
            if (selected == null || !TabPages.Contains(selected) || !selected.PageVisible)
            {
                var first = TabPages.FirstOrDefault(p => p.PageVisible);
                if (first != selected) { var previous = selected; selected = first; SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, first)); }
            }
            ShowSelected();
        }
    }
}

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>The tab of an MDI child form.</summary>
    public class XtraMdiTabPage
    {
        internal XtraMdiTabPage(Form mdiChild) { MdiChild = mdiChild; }
        public Form MdiChild { get; }
        public string Text { get { return MdiChild.Text; } set { MdiChild.Text = value; } }
        public Image Image { get; set; }
    }

    public class XtraMdiTabPageCollection : IEnumerable<XtraMdiTabPage>
    {
        private readonly XtraTabbedMdiManager owner;
        internal XtraMdiTabPageCollection(XtraTabbedMdiManager owner) { this.owner = owner; }
        public int Count { get { return owner.PageList.Count; } }
        public XtraMdiTabPage this[int index] { get { return owner.PageList[index]; } }
        public XtraMdiTabPage this[Form form] { get { return owner.PageList.FirstOrDefault(p => p.MdiChild == form); } }
        public IEnumerator<XtraMdiTabPage> GetEnumerator() { return owner.PageList.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Keeps a page for each MDI child of its parent form; the selected page is the active child.</summary>
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        internal readonly List<XtraMdiTabPage> PageList = new List<XtraMdiTabPage>();
        private Form mdiParent;
        private XtraMdiTabPage selected;

        public XtraTabbedMdiManager() { Pages = new XtraMdiTabPageCollection(this); }
        public XtraTabbedMdiManager(IContainer container) : this() { container?.Add(this); }

        public XtraMdiTabPageCollection Pages { get; }
        /// <summary>
        /// BorderStyle, ToolTipController and each page's Image are only stored. This manager draws
        /// no tab headers at all and only keeps track of pages and the selection. DevExpress shows
        /// a tab header for each MDI child.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public ToolTipController ToolTipController { get; set; }

        public event EventHandler SelectedPageChanged;

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent != null) { mdiParent.MdiChildActivate -= OnMdiChildActivate; mdiParent.ControlAdded -= OnControlAdded; }
                mdiParent = value;
                if (value == null) return;
                value.MdiChildActivate += OnMdiChildActivate;
                value.ControlAdded += OnControlAdded;
                // A child gets its page when it is added to the parent's MDI client, before it loads.
                foreach (var client in value.Controls.OfType<MdiClient>()) client.ControlAdded += OnControlAdded;
                foreach (var child in value.MdiChildren) AddPage(child);
            }
        }

        public XtraMdiTabPage SelectedPage
        {
            get { return selected; }
            set
            {
                if (value == null || value.MdiChild.IsDisposed) return;
                value.MdiChild.Activate();
                SetSelected(value);
            }
        }

        private void OnControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is MdiClient) e.Control.ControlAdded += OnControlAdded;
            foreach (var child in mdiParent.MdiChildren) AddPage(child);
        }

        private XtraMdiTabPage AddPage(Form child)
        {
            var page = Pages[child];
            if (page != null) return page;
            page = new XtraMdiTabPage(child);
            PageList.Add(page);
            child.FormClosed += (s, e) =>
            {
                PageList.Remove(page);
                if (selected == page) SetSelected(mdiParent?.ActiveMdiChild == null || mdiParent.ActiveMdiChild == child ? PageList.LastOrDefault() : Pages[mdiParent.ActiveMdiChild]);
            };
            return page;
        }

        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            var child = mdiParent.ActiveMdiChild;
            // Here each activated child is maximized as an ordinary MDI window with its own frame
            // behavior, while DevExpress shows children inside its tabbed view without their
            // window frames.
            if (child != null) { child.WindowState = FormWindowState.Maximized; SetSelected(AddPage(child)); }
        }

        private void SetSelected(XtraMdiTabPage page)
        {
            if (selected == page) return;
            selected = page;
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraWizard
{
    public enum WizardStyle { Wizard97, WizardAero }
    public enum Direction { Forward, Backward }

    /// <summary>A page of a WizardControl.</summary>
    public class BaseWizardPage : Panel
    {
        public BaseWizardPage() { Dock = DockStyle.Fill; Visible = false; }
    }

    public class WizardPage : BaseWizardPage { }

    public class WelcomeWizardPage : BaseWizardPage
    {
        /// <summary>
        /// IntroductionText and ProceedText are only stored and do not appear on the page, whereas
        /// DevExpress prints them on the welcome page. The same holds for FinishText and
        /// ProceedText of CompletionWizardPage.
        /// </summary>
        public string IntroductionText { get; set; } = string.Empty;
        public string ProceedText { get; set; } = string.Empty;
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; } = string.Empty;
        public string ProceedText { get; set; } = string.Empty;
    }

    public class WizardButtonClickEventArgs : EventArgs
    {
        public WizardButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; }
        public bool Handled { get; set; }
    }
    public delegate void WizardButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);

    public class WizardCommandButtonClickEventArgs : WizardButtonClickEventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) : base(page) { }
    }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    public class WizardPageChangingEventArgs : EventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
        public bool Cancel { get; set; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public class WizardPageCollection : IEnumerable<BaseWizardPage>
    {
        private readonly WizardControl owner;
        private readonly List<BaseWizardPage> pages = new List<BaseWizardPage>();
        internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public int Count { get { return pages.Count; } }
        public BaseWizardPage this[int index] { get { return pages[index]; } }
        public void Add(BaseWizardPage page) { Insert(pages.Count, page); }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
        internal void Insert(int index, BaseWizardPage page)
        {
            if (pages.Contains(page)) pages.Remove(page);
            pages.Insert(Math.Min(index, pages.Count), page);
            if (page.Parent != owner.PageArea) owner.PageArea.Controls.Add(page);
            owner.OnPagesChanged();
        }
        public void Remove(BaseWizardPage page)
        {
            if (!pages.Remove(page)) return;
            owner.PageArea.Controls.Remove(page);
            owner.OnPagesChanged();
        }
        public int IndexOf(BaseWizardPage page) { return pages.IndexOf(page); }
        internal bool Contains(BaseWizardPage page) { return pages.Contains(page); }
        public IEnumerator<BaseWizardPage> GetEnumerator() { return pages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Shows one page at a time; Back/Next move between pages, Finish and Cancel end the wizard.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        internal readonly Panel PageArea = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
        private readonly Button btnCancel = new Button(), btnFinish = new Button(), btnNext = new Button(), btnBack = new Button(), btnHelp = new Button();
        private BaseWizardPage selected;
        private int updating;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            base.Controls.Add(PageArea);
            base.Controls.Add(buttons);
            buttons.Controls.AddRange(new Control[] { btnCancel, btnFinish, btnNext, btnBack, btnHelp });
            btnHelp.Visible = false;
            CancelText = "Cancel"; FinishText = "&Finish"; NextText = "&Next >"; PreviousText = "< &Back"; btnHelp.Text = "&Help";
            btnNext.Click += (s, e) => MoveNext();
            btnBack.Click += (s, e) => MovePrev();
            btnFinish.Click += (s, e) => Finish();
            btnCancel.Click += (s, e) => Cancel();
            btnHelp.Click += (s, e) => HelpClick?.Invoke(this, new WizardButtonClickEventArgs(selected));
        }

        public WizardPageCollection Pages { get; }
        /// <summary>
        /// WizardStyle is only stored. Every style shows the same plain page area and button row,
        /// with no Wizard97 or Aero look and no header with the page's title, unlike DevExpress.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }
        public string CancelText { get { return btnCancel.Text; } set { btnCancel.Text = value; } }
        public string FinishText { get { return btnFinish.Text; } set { btnFinish.Text = value; } }
        public string NextText { get { return btnNext.Text; } set { btnNext.Text = value; } }
        public string PreviousText { get { return btnBack.Text; } set { btnBack.Text = value; } }
        public bool HelpVisible { get { return btnHelp.Visible; } set { btnHelp.Visible = value; } }

        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;
        public event WizardButtonClickEventHandler HelpClick;
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event EventHandler SelectedPageChanged;

        /// <summary>Pages added as child controls (as a designer does) join the pages.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage page) { base.Controls.Remove(page); if (!Pages.Contains(page)) Pages.Add(page); }
        }

        public BaseWizardPage SelectedPage
        {
            get { return selected; }
            set { ChangePage(value, Pages.IndexOf(value) >= Pages.IndexOf(selected) ? Direction.Forward : Direction.Backward); }
        }

        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0) updating--; ShowPage(); }

        /// <summary>
        /// The page area and the button row fill the control once it shows, as SplitContainerControl's panels: Mono
        /// leaves a control sized in the designer's suspended layout unlaid out until its size changes again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
        }

        internal void OnPagesChanged()
        {
            if (selected == null || !Pages.Contains(selected)) selected = Pages.Count > 0 ? Pages[0] : null;
            ShowPage();
        }

        private void ChangePage(BaseWizardPage page, Direction direction)
        {
            if (page == null || page == selected || !Pages.Contains(page)) return;
            var changing = new WizardPageChangingEventArgs(selected, page, direction);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel || changing.Page == null) return;
            selected = changing.Page;
            ShowPage();
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }

        private void MoveNext()
        {
            var e = new WizardCommandButtonClickEventArgs(selected);
            NextClick?.Invoke(this, e);
            int index = Pages.IndexOf(selected);
            if (!e.Handled && index + 1 < Pages.Count) ChangePage(Pages[index + 1], Direction.Forward);
        }

        private void MovePrev()
        {
            var e = new WizardCommandButtonClickEventArgs(selected);
            PrevClick?.Invoke(this, e);
            int index = Pages.IndexOf(selected);
            if (!e.Handled && index > 0) ChangePage(Pages[index - 1], Direction.Backward);
        }

        private void Finish()
        {
            var e = new CancelEventArgs();
            FinishClick?.Invoke(this, e);
            if (!e.Cancel) FindForm()?.Close();
        }

        private void Cancel()
        {
            var e = new CancelEventArgs();
            CancelClick?.Invoke(this, e);
            if (!e.Cancel && FindForm() is Form form) { form.DialogResult = DialogResult.Cancel; form.Close(); }
        }

        private void ShowPage()
        {
            if (updating > 0) return;
            foreach (var page in Pages) page.Visible = page == selected;
            int index = Pages.IndexOf(selected);
            bool last = index == Pages.Count - 1;
            btnBack.Enabled = index > 0;
            btnNext.Visible = !last;
            btnFinish.Visible = last;
        }
    }
}
