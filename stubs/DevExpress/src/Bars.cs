// Stands in for DevExpress WinForms (DevExpress.XtraBars, .Docking): written from the project's callers only.
// A BarManager shows its bars as ToolStrips inside the form's BarDockControls; clicking an item (or pressing its
// shortcut on the form) raises the item's and the manager's ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8 }

    public struct BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut shortcut) : this((Keys)shortcut) { }
        public Keys Key { get; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarManagerCategory
    {
        public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
        public string Name { get; }
        public Guid Guid { get; }
    }

    /// <summary>Owns the bars and items of a form and shows them in its dock controls.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { updating++; }
        void ISupportInitialize.EndInit() { EndUpdate(); }
        private Control form;
        private int updating;
        private int barNames;

        public BarManager() { Bars = new Bars(this); Items = new BarItems(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public Bars Bars { get; }
        public BarItems Items { get; }
        public BarDockControls DockControls { get; }
        public List<BarManagerCategory> Categories { get; } = new List<BarManagerCategory>();
        public object Images { get; set; }
        public int MaxItemId { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public Docking.DockManager DockManager { get; set; }
        /// <summary>
        /// This is stored only: right-clicking shows no toolbar list here. In DevExpress, this
        /// property enables that menu.
        /// </summary>
        public bool AllowShowToolbarsPopup { get; set; } = true;

        public event ItemClickEventHandler ItemClick;

        /// <summary>The form whose dock controls show the bars; its key presses run the items' shortcuts.</summary>
        public Control Form
        {
            get { return form; }
            set
            {
                if (form is Form old) old.KeyDown -= OnFormKeyDown;
                form = value;
                if (form is Form f) { f.KeyPreview = true; f.KeyDown += OnFormKeyDown; }
                Refresh();
            }
        }

        public int GetNewItemId() { return MaxItemId++; }
        public string GetNewBarName() { string name; do { name = "bar" + (++barNames); } while (Bars[name] != null || Items.Any(i => i.Name == name)); return name; }

        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0) updating--; Refresh(); }

        /// <summary>Shows the bars again in the dock controls.</summary>
        internal void Refresh()
        {
            if (updating > 0) return;
            foreach (var dock in DockControls) dock.Rebuild();
        }

        internal void RaiseItemClick(BarItem item, BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(item, link)); }

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.None) return;
            var item = Items.FirstOrDefault(i => i.ItemShortcut.Key == e.KeyData && i.Enabled && i.Visibility != BarItemVisibility.Never);
            if (item == null) return;
            e.Handled = true;
            item.PerformClick();
        }
    }

    public class Bars : List<Bar>
    {
        private readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[string barName] { get { return this.FirstOrDefault(b => b.BarName == barName); } }
        public new void Add(Bar bar) { bar.Manager = manager; base.Add(bar); manager.Refresh(); }
        public new void AddRange(IEnumerable<Bar> bars) { foreach (var b in bars.ToList()) { b.Manager = manager; base.Add(b); } manager.Refresh(); }
    }

    public class BarDockControls : List<BarDockControl>
    {
        private readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        public new void Add(BarDockControl dock) { dock.OwnerManager = manager; base.Add(dock); dock.Rebuild(); }
    }

    public class BarItems : List<BarItem>
    {
        private readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public new void Add(BarItem item) { item.Manager = manager; base.Add(item); }
        public new void AddRange(IEnumerable<BarItem> items) { foreach (var i in items.ToList()) Add(i); }
        public new bool Remove(BarItem item) { bool removed = base.Remove(item); if (removed) manager.Refresh(); return removed; }
    }

    /// <summary>The links (placements) of items in a bar or sub-menu.</summary>
    public class BarItemLinkCollection : List<BarItemLink>
    {
        internal Action Changed;
        public BarItemLink Add(BarItem item) { return Add(item, false); }
        internal BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = item is BarBaseButtonItem ? new BarButtonItemLink(item) : new BarItemLink(item);
            link.BeginGroup = beginGroup;
            base.Add(link);
            Changed?.Invoke();
            return link;
        }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        internal BarItemPaintStyle? PaintStyle;
        public BarItemPaintStyle UserPaintStyle { get { return PaintStyle ?? Item.PaintStyle; } set { PaintStyle = value; Item.Manager?.Refresh(); } }
        public string Caption { get { return Item.Caption; } }
        public Image Glyph { get { return Item.Glyph; } }
        public Image LargeGlyph { get { return Item.LargeGlyph; } }
    }

    /// <summary>How a designer stores a link of an item in a bar.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { UserDefine = userDefine; PaintStyle = paintStyle; }
        /// <summary>
        /// Only beginGroup reaches the link, plus the paint style when UserDefine has PaintStyle.
        /// Caption, visible, width and glyph are dropped, while DevExpress applies each override
        /// that its UserDefine flags name.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { UserDefine = userDefine; PaintStyle = paintStyle; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public BarLinkUserDefines UserDefine { get; }
        public BarItemPaintStyle PaintStyle { get; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public new void AddRange(IEnumerable<LinkPersistInfo> infos)
        {
            foreach (var info in infos.ToList())
            {
                base.Add(info);
                var link = links.Add(info.Item, info.BeginGroup);
                if ((info.UserDefine & BarLinkUserDefines.PaintStyle) != 0) link.PaintStyle = info.PaintStyle;
            }
        }
    }

    public class BarOptions
    {
        public bool UseWholeRow { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
    }

    /// <summary>A toolbar, menu bar or status bar of a BarManager.</summary>
    public class Bar : IDisposable
    {
        private BarDockStyle dockStyle = BarDockStyle.Top;

        public Bar() { ItemLinks = new BarItemLinkCollection { Changed = () => Manager?.Refresh() }; LinksPersistInfo = new LinksInfo(ItemLinks); }
        public Bar(BarManager manager) : this() { manager.Bars.Add(this); }
        public Bar(BarManager manager, string name) : this() { BarName = name; Text = name; manager.Bars.Add(this); }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get { return dockStyle; } set { dockStyle = value; Manager?.Refresh(); } }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        /// <summary>
        /// This is stored only: a bar docked None appears in no dock control here. DevExpress shows
        /// such a bar in a floating window at this location.
        /// </summary>
        public Point FloatLocation { get; set; }
        /// <summary>
        /// These options are stored only. Each bar shown here fills its own row whatever
        /// UseWholeRow says, and DevExpress's close, customization, border and multi-line behaviour
        /// is absent.
        /// </summary>
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public bool Visible { get; set; } = true;

        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }

        /// <summary>Places the bar by DockRow and DockCol among the bars of its side.</summary>
        public void ApplyDockRowCol() { Manager?.Refresh(); }

        public void Dispose() { Manager?.Bars.Remove(this); Manager?.Refresh(); }
    }

    /// <summary>A command of a BarManager, shown through its links.</summary>
    public class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility;
        private Image glyph;

        public BarManager Manager { get; internal set; }
        public string Name { get; set; } = string.Empty;
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Manager?.Refresh(); } }
        public string Description { get; set; }
        public string Hint { get; set; }
        public Image Glyph { get { return glyph; } set { glyph = value; Manager?.Refresh(); } }
        /// <summary>The index of the item's image in the manager's Images (used when there is no Glyph).</summary>
        public int ImageIndex { get; set; } = -1;
        internal Image ShownGlyph { get { return glyph ?? ImageCollection.GetImage(Manager?.Images, ImageIndex); } }
        public Image LargeGlyph { get; set; }
        /// <summary>
        /// This is never shown here: a disabled item keeps its normal glyph, greyed by the
        /// ToolStrip. DevExpress shows GlyphDisabled when it is set.
        /// </summary>
        public Image GlyphDisabled { get; set; }
        public Guid CategoryGuid { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; Manager?.Refresh(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Manager?.Refresh(); } }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() { OnClick(null); }

        internal void OnClick(BarItemLink link)
        {
            if (!Enabled) return;
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
            Manager?.RaiseItemClick(this, link);
        }

        /// <summary>The ToolStrip item that shows this item.</summary>
        internal virtual ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var style = link?.PaintStyle ?? PaintStyle;
            var glyph = ShownGlyph;
            var button = new ToolStripButton(Caption, glyph)
            {
                DisplayStyle = glyph == null || style == BarItemPaintStyle.CaptionGlyph || style == BarItemPaintStyle.Caption
                    ? (glyph == null || style == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText)
                    : ToolStripItemDisplayStyle.Image,
                ToolTipText = SuperTip?.ToText() ?? Hint ?? Caption,
            };
            button.Click += (s, e) => OnClick(link);
            return button;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Manager?.Items.Remove(this);
            base.Dispose(disposing);
        }
    }

    /// <summary>The link of a button item.</summary>
    public class BarButtonItemLink : BarItemLink
    {
        internal BarButtonItemLink(BarItem item) : base(item) { }
    }

    public class BarBaseButtonItem : BarItem { }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        internal override ToolStripItem CreateToolStripItem(BarItemLink link) { return new ToolStripLabel(Caption, ShownGlyph); }
    }

    /// <summary>A drop-down of item links.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { ItemLinks = new BarItemLinkCollection { Changed = () => Manager?.Refresh() }; LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarSubItem(BarManager manager, string caption, int imageIndex) : this() { Caption = caption; ImageIndex = imageIndex; manager?.Items.Add(this); }
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void ClearLinks() { ItemLinks.Clear(); LinksPersistInfo.Clear(); }

        internal override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var button = new ToolStripDropDownButton(Caption, ShownGlyph) { DisplayStyle = ShownGlyph == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText };
            foreach (var child in ItemLinks)
            {
                if (child.Item.Visibility == BarItemVisibility.Never) continue;
                if (child.BeginGroup && button.DropDownItems.Count > 0) button.DropDownItems.Add(new ToolStripSeparator());
                var sub = child.Item;
                // A child that is itself a BarSubItem becomes a plain menu item here, so its own
                // links never appear. DevExpress opens such a child as a nested sub-menu.
                var menuItem = new ToolStripMenuItem(sub.Caption, sub.ShownGlyph) { Enabled = sub.Enabled, ShortcutKeys = sub.ItemShortcut.Key, ToolTipText = sub.Hint };
                var childLink = child;
                menuItem.Click += (s, e) => sub.OnClick(childLink);
                button.DropDownItems.Add(menuItem);
            }
            return button;
        }
    }

    /// <summary>A side of the form where bars are shown.</summary>
    public class BarDockControl : Control
    {
        public BarDockControl() { CausesValidation = false; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }

        protected virtual BarDockStyle Side
        {
            get
            {
                switch (Dock)
                {
                    case DockStyle.Top: return BarDockStyle.Top;
                    case DockStyle.Bottom: return BarDockStyle.Bottom;
                    case DockStyle.Left: return BarDockStyle.Left;
                    case DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.Standalone;
                }
            }
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }
        protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); Rebuild(); }

        /// <summary>Shows the bars docked on this side as ToolStrips.</summary>
        internal void Rebuild()
        {
            var manager = OwnerManager;
            if (manager == null) return;
            SuspendLayout();
            foreach (Control c in Controls.Cast<Control>().ToList()) { Controls.Remove(c); c.Dispose(); }
            bool vertical = Side == BarDockStyle.Left || Side == BarDockStyle.Right;
            int extent = 0;
            // Each bar becomes its own full-width strip, so bars that share a DockRow are stacked
            // on separate rows. DevExpress places them side by side in that row by DockCol.
            foreach (var bar in manager.Bars.Where(b => b.Visible && b.DockStyle == Side).OrderByDescending(b => b.DockRow).ThenByDescending(b => b.DockCol))
            {
                var strip = new ToolStrip { Dock = vertical ? DockStyle.Left : DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text, ImageList = ImageCollection.AsImageList(manager.Images), Stretch = true };
                if (vertical) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                foreach (var link in bar.ItemLinks)
                {
                    if (link.Item.Visibility == BarItemVisibility.Never) continue;
                    if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    var item = link.Item.CreateToolStripItem(link);
                    item.Enabled = link.Item.Enabled;
                    strip.Items.Add(item);
                }
                Controls.Add(strip);
                extent += vertical ? strip.PreferredSize.Width : strip.PreferredSize.Height;
            }
            if (vertical) Width = extent; else Height = extent;
            ResumeLayout();
        }

        internal BarManager OwnerManager;
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        /// <summary>
        /// Every visible bar with DockStyle Standalone shows in every such control, because bars
        /// here name no particular standalone control. In DevExpress, a bar's
        /// StandaloneBarDockControl picks the one that hosts it.
        /// </summary>
        protected override BarDockStyle Side { get { return BarDockStyle.Standalone; } }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockManager : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        /// <summary>
        /// This manager does no docking: RootPanels and TopZIndexControls are only stored, and
        /// DockPanels lay out as plain WinForms panels.
        /// </summary>
        public ContainerControl Form { get; set; }
        public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
        public StringCollection TopZIndexControls { get; } = new StringCollection();
    }

    /// <summary>A panel docked to a side of the form; hiding it hides the panel.</summary>
    public class DockPanel : Panel
    {
        private DockingStyle dock;
        private DockVisibility visibility;
        public Guid ID { get; set; }
        public Size OriginalSize { get; set; }

        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                // Float maps to DockStyle.None, so the panel stays at its place inside its parent.
                // DevExpress moves a floating panel into a separate floating window.
                base.Dock = value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom : value == DockingStyle.Left ? DockStyle.Left
                    : value == DockingStyle.Right ? DockStyle.Right : value == DockingStyle.Fill ? DockStyle.Fill : DockStyle.None;
            }
        }

        public DockVisibility Visibility
        {
            get { return visibility; }
            // AutoHide leaves the panel shown and docked here, whereas DevExpress collapses it to
            // a tab on its side.
            set { visibility = value; Visible = value != DockVisibility.Hidden; }
        }
    }

    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
    }
}
