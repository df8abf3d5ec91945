// Stands in for DevExpress WinForms (DevExpress.XtraLayout, .Utils, DevExpress.XtraDataLayout,
// DevExpress.XtraGrid.Views.Layout): written from the project's callers only. A LayoutControl stacks the items of its
// Root group one row each (caption beside its control); a layout saves and restores the items' order, captions and
// visibility as XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }
}

namespace DevExpress.XtraLayout
{
    /// <summary>An element of a layout: a control item, an empty space or a group.</summary>
    public class BaseLayoutItem : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private string text = string.Empty;
        private bool textVisible = true;

        public string Name { get; set; } = string.Empty;
        public string CustomizationFormText { get; set; } = string.Empty;
        public object Tag { get; set; }
        /// <summary>
        /// Location and Size are only stored here: this stub ignores them and stacks each control
        /// item in its own row, unlike DevExpress, which places items by these bounds in a
        /// two-dimensional layout.
        /// </summary>
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool AllowHotTrack { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutControlGroup Parent { get; internal set; }
        public bool Visible { get; set; } = true;

        public string Text { get { return text; } set { text = value ?? string.Empty; Owner?.PerformLayout(); } }
        public bool TextVisible { get { return textVisible; } set { textVisible = value; Owner?.PerformLayout(); } }

        /// <summary>The layout control the item is shown in.</summary>
        internal LayoutControl Owner
        {
            get
            {
                var item = this;
                while (item.Parent != null) item = item.Parent;
                return (item as LayoutControlGroup)?.RootOf;
            }
        }
    }

    public class EmptySpaceItem : BaseLayoutItem { }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;
        internal Label Caption;

        /// <summary>The control shown by this item (it joins the layout control's controls).</summary>
        public Control Control
        {
            get { return control; }
            set { control = value; Owner?.Attach(this); }
        }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem>
    {
        private readonly LayoutControlGroup group;
        internal LayoutGroupItemCollection(LayoutControlGroup group) { this.group = group; }
        public new void Add(BaseLayoutItem item) { item.Parent = group; base.Add(item); group.Owner?.Attach(item); }
        public new void AddRange(IEnumerable<BaseLayoutItem> items) { foreach (var i in items.ToList()) Add(i); }
        public new void RemoveAt(int index) { var item = this[index]; base.RemoveAt(index); group.Owner?.Detach(item); }
        public new bool Remove(BaseLayoutItem item) { bool removed = base.Remove(item); if (removed) group.Owner?.Detach(item); return removed; }
        public BaseLayoutItem FindByName(string name) { return LayoutControl.AllItems(group).FirstOrDefault(i => i.Name == name); }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        private int updating;
        internal LayoutControl RootOf;

        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); }

        public LayoutGroupItemCollection Items { get; }
        /// <summary>
        /// GroupBordersVisible, EnableIndentsWithoutBorders and Spacing are only stored: this stub
        /// draws no group frame or caption and adds no indent, whereas DevExpress draws a group's
        /// frame and caption unless its borders are hidden.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public XtraLayout.Utils.Padding Spacing { get; set; }

        public void Add(BaseLayoutItem item) { Items.Add(item); }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { Items.Add(item); return item; }
        public LayoutControlItem AddItem() { return AddItem(string.Empty); }
        public LayoutControlItem AddItem(string text)
        {
            var item = new LayoutControlItem { Text = text, Name = text };
            Items.Add(item);
            return item;
        }

        public void Clear()
        {
            while (Items.Count > 0) Items.RemoveAt(Items.Count - 1);
        }

        public void BeginUpdate() { updating++; }
        /// <summary>
        /// The counter only delays this last relayout: adding, removing or retitling items between
        /// BeginUpdate and EndUpdate still lays the control out each time, unlike DevExpress, which
        /// holds layout updates until EndUpdate.
        /// </summary>
        public void EndUpdate() { if (updating > 0) updating--; if (updating == 0) Owner?.PerformLayout(); }
    }

    public class OptionsCustomizationForm
    {
        /// <summary>
        /// These options are only stored. ShowCustomizationForm opens a check list of control items
        /// with no load, save, undo or redo buttons and no property grid. DevExpress's
        /// customization form shows those buttons as set here and lets items be dragged.
        /// </summary>
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowLoadButton { get; set; } = true;
        public bool ShowSaveButton { get; set; } = true;
        public bool ShowUndoButton { get; set; } = true;
        public bool ShowRedoButton { get; set; } = true;
        public bool ShowPropertyGrid { get; set; }
    }

    /// <summary>Lays the items of its Root group out one row each; saves and restores that layout.</summary>
    public class LayoutControl : ScrollableControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private LayoutControlGroup root;
        private string defaultLayout;
        private Form customizationForm;

        public LayoutControl() { Root = new LayoutControlGroup(); AutoScroll = true; }

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public event EventHandler HideCustomization;

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                if (root != null) root.RootOf = null;
                root = value ?? new LayoutControlGroup();
                root.RootOf = this;
                foreach (var item in AllItems(root)) Attach(item);
                PerformLayout();
            }
        }

        /// <summary>All items of the layout (groups included).</summary>
        public LayoutGroupItemCollection Items { get { return root.Items; } }

        internal static IEnumerable<BaseLayoutItem> AllItems(LayoutControlGroup group)
        {
            foreach (var item in group.Items)
            {
                yield return item;
                if (item is LayoutControlGroup g) foreach (var child in AllItems(g)) yield return child;
            }
        }

        public LayoutControlItem AddItem(string text) { return root.AddItem(text); }

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = root.AddItem(text);
            item.Control = control;
            return item;
        }

        public void Clear() { root.Clear(); }

        internal void Attach(BaseLayoutItem item)
        {
            if (item is LayoutControlGroup g) { foreach (var child in AllItems(g)) Attach(child); return; }
            if (item is LayoutControlItem ci)
            {
                if (ci.Caption == null) { ci.Caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft }; Controls.Add(ci.Caption); }
                if (ci.Control != null && ci.Control.Parent != this) Controls.Add(ci.Control);
            }
            PerformLayout();
        }

        internal void Detach(BaseLayoutItem item)
        {
            var items = item is LayoutControlGroup g ? AllItems(g).ToList() : new List<BaseLayoutItem>();
            items.Add(item);
            foreach (var ci in items.OfType<LayoutControlItem>())
            {
                if (ci.Caption != null) { Controls.Remove(ci.Caption); ci.Caption.Dispose(); ci.Caption = null; }
                if (ci.Control != null) Controls.Remove(ci.Control);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (root == null) return;
            var items = AllItems(root).OfType<LayoutControlItem>().ToList();
            int captionWidth = 0;
            using (var g = CreateGraphics())
                foreach (var item in items) if (item.TextVisible && item.Text.Length > 0) captionWidth = Math.Max(captionWidth, (int)g.MeasureString(item.Text, Font).Width + 6);
            int y = 4;
            foreach (var item in AllItems(root))
            {
                if (!(item is LayoutControlItem ci)) { if (item is EmptySpaceItem && item.Visible) y += 8; continue; }
                bool visible = ci.Visible && IsShown(ci);
                int height = Math.Max(ci.Control?.Height ?? 20, 20);
                if (ci.Caption != null)
                {
                    ci.Caption.Visible = visible && ci.TextVisible && ci.Text.Length > 0;
                    ci.Caption.Text = ci.Text;
                    ci.Caption.ForeColor = ci.AppearanceItemCaption.ForeColor.IsEmpty ? ForeColor : ci.AppearanceItemCaption.ForeColor;
                    ci.Caption.SetBounds(4, y, captionWidth, height);
                }
                if (ci.Control != null)
                {
                    ci.Control.Visible = visible;
                    int left = 4 + (ci.TextVisible && ci.Text.Length > 0 ? captionWidth : 0);
                    ci.Control.SetBounds(left, y, Math.Max(20, ClientSize.Width - left - 4), ci.Control.Height);
                }
                if (visible) y += height + 4;
            }
        }

        private static bool IsShown(BaseLayoutItem item)
        {
            for (var p = item.Parent; p != null; p = p.Parent) if (!p.Visible) return false;
            return true;
        }

        #region saving and restoring
        private XDocument LayoutDocument()
        {
            return new XDocument(new XElement("Layout", Save(root)));
        }

        private static XElement Save(LayoutControlGroup group)
        {
            var element = new XElement("Group", new XAttribute("Name", group.Name ?? string.Empty), new XAttribute("Text", group.Text), new XAttribute("Visible", group.Visible));
            foreach (var item in group.Items)
            {
                if (item is LayoutControlGroup g) element.Add(Save(g));
                else element.Add(new XElement("Item", new XAttribute("Name", item.Name ?? string.Empty), new XAttribute("Text", item.Text),
                    new XAttribute("TextVisible", item.TextVisible), new XAttribute("Visible", item.Visible)));
            }
            return element;
        }

        private void Restore(XDocument document)
        {
            var byName = AllItems(root).Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            var group = document.Root?.Element("Group");
            if (group != null) Restore(root, group, byName);
            PerformLayout();
        }

        private static void Restore(LayoutControlGroup group, XElement element, Dictionary<string, BaseLayoutItem> byName)
        {
            int index = 0;
            foreach (var child in element.Elements())
            {
                string name = (string)child.Attribute("Name");
                if (string.IsNullOrEmpty(name) || !byName.TryGetValue(name, out var item)) continue;
                item.Text = (string)child.Attribute("Text") ?? item.Text;
                item.Visible = (bool?)child.Attribute("Visible") ?? true;
                if (child.Attribute("TextVisible") != null) item.TextVisible = (bool)child.Attribute("TextVisible");
                if (item.Parent != null && (item.Parent != group || group.Items.IndexOf(item) != index))
                {
                    ((List<BaseLayoutItem>)item.Parent.Items).Remove(item);
                    ((List<BaseLayoutItem>)group.Items).Insert(Math.Min(index, group.Items.Count), item);
                    item.Parent = group;
                }
                index++;
                if (item is LayoutControlGroup g && child.Name == "Group") Restore(g, child, byName);
            }
        }

        /// <summary>
        /// The XML holds only names, captions and visibility under Layout, Group and Item elements,
        /// so it is not the format DevExpress writes. A DevExpress layout file restores nothing
        /// here, because Restore finds no Group element under its root.
        /// </summary>
        public void SaveLayoutToStream(Stream stream) { LayoutDocument().Save(stream); }
        public void RestoreLayoutFromStream(Stream stream) { Restore(XDocument.Load(stream)); }
        public void SaveLayoutToXml(string xmlFile) { LayoutDocument().Save(xmlFile); }
        public void RestoreLayoutFromXml(string xmlFile) { Restore(XDocument.Load(xmlFile)); }

        /// <summary>Remembers the current layout as the default one (a restored layout that fails leaves it).</summary>
        public void SetDefaultLayout() { defaultLayout = LayoutDocument().ToString(); }
        #endregion

        #region customization
        /// <summary>Shows a window where the items can be shown or hidden.</summary>
        public void ShowCustomizationForm()
        {
            if (customizationForm != null && !customizationForm.IsDisposed) { customizationForm.Activate(); return; }
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            var items = AllItems(root).Where(i => i is LayoutControlItem).ToList();
            foreach (var item in items) list.Items.Add(string.IsNullOrEmpty(item.Text) ? item.Name : item.Text, item.Visible);
            list.ItemCheck += (s, e) => { items[e.Index].Visible = e.NewValue == CheckState.Checked; PerformLayout(); };
            customizationForm = new Form { Text = "Customization", FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Size = new Size(250, 350), Owner = FindForm() };
            customizationForm.Controls.Add(list);
            customizationForm.FormClosed += (s, e) => { customizationForm = null; HideCustomization?.Invoke(this, EventArgs.Empty); };
            customizationForm.Show();
        }

        public void HideCustomizationForm() { customizationForm?.Close(); }
        #endregion
    }
}

namespace DevExpress.XtraDataLayout
{
    /// <summary>A layout control with a data source its editors are bound to.</summary>
    public class DataLayoutControl : XtraLayout.LayoutControl
    {
        public object DataSource { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>The card template of a layout view.</summary>
    public class LayoutViewCard : XtraLayout.LayoutControlGroup
    {
        public GroupElementLocation ExpandButtonLocation { get; set; }
    }
}
