// Stands in for DevExpress WinForms (DevExpress.XtraEditors forms, labels, buttons, panels, list boxes):
// written from the project's callers only, over System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public class XtraForm : Form
    {
        /// <summary>
        /// The appearance settings, and AllowHtmlTextInToolTip below, are only stored in this stub
        /// and never change how the form draws, unlike DevExpress, which paints the form with its
        /// appearance and shows HTML in tooltips when that is allowed.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            // Vertical turns AutoSize off here, so the label keeps a fixed size, unlike
            // DevExpress, where Vertical keeps the width, wraps the text and grows the label's
            // height to fit it.
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
    }

    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The tooltip is only stored in this stub and never shown, unlike DevExpress, which shows
        /// it when the pointer rests on the button.
        /// </summary>
        public string ToolTip { get; set; }
        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            // Only MiddleLeft moves the image in this stub, and every other location centres it,
            // unlike DevExpress, which places the image at the chosen side or corner relative to
            // the text.
            set { imageLocation = value; ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter; }
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        private string caption = string.Empty;
        private bool showCaption = true;
        /// <summary>
        /// The caption image and border style are only stored in this stub and never drawn, unlike
        /// DevExpress, which draws the image in the caption and the chosen border.
        /// </summary>
        public Image CaptionImage { get; set; }
        public BorderStyles BorderStyle { get; set; }

        public override string Text
        {
            get { return caption; }
            set { caption = value ?? string.Empty; base.Text = showCaption ? caption : string.Empty; }
        }

        public bool ShowCaption
        {
            get { return showCaption; }
            set { showCaption = value; base.Text = value ? caption : string.Empty; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// This hides Panel.BorderStyle and is only stored, so the panel draws no border from it,
        /// unlike DevExpress, which draws the chosen border style.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel of a SplitContainerControl.</summary>
    public class SplitGroupPanel : PanelControl
    {
        public int MinSize { get; set; }
    }

    /// <summary>Two panels with a splitter between them (a SplitContainer underneath).</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        private int splitterPosition = -1;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(Panel1);
            split.Panel2.Controls.Add(Panel2);
            Controls.Add(split);
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        /// <summary>True puts the panels side by side, false one above the other.</summary>
        public bool Horizontal
        {
            get { return split.Orientation == Orientation.Vertical; }
            set { split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplySplitterPosition(); }
        }

        public SplitFixedPanel FixedPanel
        {
            get { return split.FixedPanel == System.Windows.Forms.FixedPanel.Panel1 ? SplitFixedPanel.Panel1 : split.FixedPanel == System.Windows.Forms.FixedPanel.Panel2 ? SplitFixedPanel.Panel2 : SplitFixedPanel.None; }
            set { split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }

        /// <summary>The size of the fixed panel (Panel1 unless Panel2 is fixed).</summary>
        public int SplitterPosition
        {
            get { return splitterPosition >= 0 ? splitterPosition : split.SplitterDistance; }
            set { splitterPosition = value; ApplySplitterPosition(); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplySplitterPosition();
        }

        /// <summary>
        /// The panels fill the control once it shows: Mono leaves a control sized in the designer's suspended layout
        /// (ResumeLayout(false)) unlaid out until its size changes again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
            ApplySplitterPosition();
        }

        private void ApplySplitterPosition()
        {
            if (splitterPosition < 0) return;
            int total = split.Orientation == Orientation.Vertical ? split.Width : split.Height;
            int distance = FixedPanel == SplitFixedPanel.Panel2 ? total - splitterPosition - split.SplitterWidth : splitterPosition;
            if (distance > 0 && distance < total - split.SplitterWidth)
            {
                try { split.SplitterDistance = distance; } catch (InvalidOperationException) { } catch (ArgumentException) { }
            }
        }
    }

    public class SplitterControl : Splitter
    {
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
    }

    /// <summary>The panel a PopupContainerEdit shows as its drop-down.</summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl() { Visible = false; }
        public PopupContainerEdit OwnerEdit { get; set; }
    }

    /// <summary>The items of an image list box: ImageListBoxItems over the list box's own item list.</summary>
    public class ImageListBoxItemCollection : IEnumerable
    {
        private readonly ListBox.ObjectCollection items;
        internal ImageListBoxItemCollection(ListBox.ObjectCollection items) { this.items = items; }
        public int Count { get { return items.Count; } }
        internal SortOrder SortOrder;
        public ImageListBoxItem this[int index] { get { return (ImageListBoxItem)items[index]; } set { items[index] = value; } }
        public int Add(object value) { return Insert(value as ImageListBoxItem ?? new ImageListBoxItem(value)); }
        public int Add(object value, int imageIndex) { return Insert(new ImageListBoxItem(value, imageIndex)); }

        /// <summary>Adds an item, in order by its text when the list is sorted.</summary>
        private int Insert(ImageListBoxItem item)
        {
            if (SortOrder == SortOrder.None) return items.Add(item);
            int index = 0;
            while (index < items.Count && Compare(items[index], item) <= 0) index++;
            items.Insert(index, item);
            return index;
        }

        internal int Compare(object a, object b)
        {
            int c = string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
            return SortOrder == SortOrder.Descending ? -c : c;
        }

        internal void Sort()
        {
            if (SortOrder == SortOrder.None) return;
            var all = items.Cast<object>().ToList();
            all.Sort(Compare);
            items.Clear();
            items.AddRange(all.ToArray());
        }
        public void Remove(object item) { int i = IndexOf(item); if (i >= 0) items.RemoveAt(i); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
        public int IndexOf(object item)
        {
            for (int i = 0; i < items.Count; i++) if (ReferenceEquals(items[i], item) || Equals(((ImageListBoxItem)items[i]).Value, item)) return i;
            return -1;
        }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A list box of ImageListBoxItems; SelectedValue is the chosen item's Value.</summary>
    public class BaseImageListBoxControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public BaseImageListBoxControl() { Items = new ImageListBoxItemCollection(base.Items); IntegralHeight = false; }
        public new ImageListBoxItemCollection Items { get; }
        /// <summary>
        /// The image list is only stored in this stub, so items show their text with no image,
        /// unlike DevExpress, which draws each item's image from this list beside its text.
        /// </summary>
        public object ImageList { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public int ItemCount { get { return Items.Count; } }

        public SortOrder SortOrder
        {
            get { return Items.SortOrder; }
            set { Items.SortOrder = value; Items.Sort(); }
        }

        /// <summary>Selects every item (in a multiple selection mode).</summary>
        public void SelectAll()
        {
            if (SelectionMode != SelectionMode.MultiSimple && SelectionMode != SelectionMode.MultiExtended) return;
            for (int i = 0; i < Items.Count; i++) SetSelected(i, true);
        }

        public new object SelectedValue
        {
            get { return (SelectedItem as ImageListBoxItem)?.Value; }
            set { int i = Items.IndexOf(value); SelectedIndex = i; }
        }
    }

    public class ImageListBoxControl : BaseImageListBoxControl { }

    /// <summary>The items of a checked list box: CheckedListBoxItems over the list box's own item list.</summary>
    public class CheckedListBoxItemCollection : IEnumerable
    {
        private readonly CheckedListBox owner;
        internal CheckedListBoxItemCollection(CheckedListBox owner) { this.owner = owner; }
        public int Count { get { return owner.Items.Count; } }
        public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)owner.Items[index]; } }
        public int Add(object value) { return Add(value, false); }
        public int Add(object value, bool isChecked)
        {
            var item = value as CheckedListBoxItem ?? new CheckedListBoxItem(value, isChecked);
            return owner.Items.Add(item, item.CheckState);
        }
        /// <summary>Adds a value shown by its description (ReportIntelligentForm); a disabled item keeps its check.</summary>
        public int Add(object value, string description, CheckState checkState, bool enabled)
        {
            // In this stub Enabled is only stored on the item: the box draws it and lets the user
            // check it like any other, unlike DevExpress, which grays a disabled item and keeps
            // its check from changing.
            var item = new CheckedListBoxItem(value) { Description = description, CheckState = checkState, Enabled = enabled };
            return owner.Items.Add(item, checkState);
        }
        public void Clear() { owner.Items.Clear(); }
        public IEnumerator GetEnumerator() { return owner.Items.GetEnumerator(); }
    }

    /// <summary>A list box with check boxes; CheckedItems are the CheckedListBoxItems checked.</summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public CheckedListBoxControl() { Items = new CheckedListBoxItemCollection(this); CheckOnClick = true; IntegralHeight = false; }
        public new CheckedListBoxItemCollection Items { get; }
        public new IList<CheckedListBoxItem> CheckedItems
        {
            get
            {
                var list = new List<CheckedListBoxItem>();
                foreach (var item in base.CheckedItems) list.Add((CheckedListBoxItem)item);
                return list;
            }
        }
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            ((CheckedListBoxItem)base.Items[ice.Index]).CheckState = ice.NewValue;
            base.OnItemCheck(ice);
        }
    }
}
