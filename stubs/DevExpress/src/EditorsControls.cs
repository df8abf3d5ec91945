// Stands in for DevExpress WinForms (DevExpress.XtraEditors.Controls, .Mask): written from the project's callers only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Ellipsis, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Delete, Separator, Glyph, DropDown, Search, Clear }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum StyleIndeterminate { Unchecked, Grayed, Inactive }
    public enum CheckStyles { Standard, UserDefined }
    public enum PictureStoreMode { Default, Image, ByteArray }
    public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Style3D }

    /// <summary>A button of a ButtonEdit-like editor; clicking it raises the editor's ButtonClick.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = string.Empty;
        public Image Image { get; set; }
        public object Tag { get; set; }
        /// <summary>A key that clicks the button while its editor has the focus.</summary>
        public DevExpress.Utils.KeyShortcut Shortcut { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
        internal EditorButtonCollection Collection;

        internal string Label
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "v";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.Delete: case ButtonPredefines.Close: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Glyph: return string.Empty;
                    default: return "...";
                }
            }
        }
    }

    public class EditorButtonCollection : DevExpress.Internal.NotifyingCollection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        protected override void OnChanged() { foreach (var b in this) b.Collection = this; base.OnChanged(); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; }
    }
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    /// <summary>An entry of an ImageComboBoxEdit: what it shows, the value it stands for and its image.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() : this(string.Empty, null, -1) { }
        public ImageComboBoxItem(object value) : this(value?.ToString(), value, -1) { }
        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description ?? string.Empty; }
    }

    public class ImageComboBoxItemCollection : DevExpress.Internal.NotifyingCollection<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items) { foreach (var i in items) Add(i); }
        public void Add(object value) { base.Add(value as ImageComboBoxItem ?? new ImageComboBoxItem(value)); }
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (var item in this) if (Equals(item.Value, value) || (item.Value != null && value != null && item.Value.ToString() == value.ToString() && item.Value.GetType() != value.GetType())) return item;
            return null;
        }
    }

    public class ComboBoxItemCollection : DevExpress.Internal.NotifyingCollection<object>
    {
        public void AddRange(object[] items) { foreach (var i in items) Add(i); }
        public void AddRange(ICollection items) { foreach (var i in items) Add(i); }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class RadioGroupItemCollection : DevExpress.Internal.NotifyingCollection<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) Add(i); }
    }

    /// <summary>An entry of a list box control: the value it stands for.</summary>
    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public string Description { get; set; }
        public override string ToString() { return Description ?? Value?.ToString() ?? string.Empty; }
    }

    public class ImageListBoxItem : ListBoxItem
    {
        public ImageListBoxItem() { }
        public ImageListBoxItem(object value) : base(value) { }
        public ImageListBoxItem(object value, int imageIndex) : base(value) { ImageIndex = imageIndex; }
        public int ImageIndex { get; set; } = -1;
    }

    public class CheckedListBoxItem : ListBoxItem
    {
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) : base(value) { }
        public CheckedListBoxItem(object value, bool isChecked) : base(value) { CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, DateTimeAdvancingCaret, RegEx, Regular, Simple, Custom }

    /// <summary>An editor's input mask; kept as values (input is not restricted).</summary>
    public class MaskProperties
    {
        public string EditMask { get; set; } = string.Empty;
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.Internal
{
    /// <summary>A list that reports its changes (base of the item lists of the stand-in).</summary>
    public class NotifyingCollection<T> : System.Collections.ObjectModel.Collection<T>
    {
        internal event EventHandler Changed;
        private int updating;
        protected virtual void OnChanged() { if (updating == 0) Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0) updating--; OnChanged(); }
    }
}
