// Stands in for DevExpress WinForms (DevExpress.XtraEditors.Repository): written from the project's callers only.
// A repository item holds an editor's settings; an editor owns one (its Properties) and grids use them as column editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        internal BaseEdit OwnerEdit;

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public string NullText { get; set; } = string.Empty;
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnPropertiesChanged(); }
        }

        public event EventHandler EditValueChanged;
        /// <summary>Raised when the user changes the value in an editor of these settings.</summary>
        public event EventHandler Modified;
        public event KeyEventHandler KeyDown;
        public event EventHandler DoubleClick;
        public event CancelEventHandler Validating;

        internal void RaiseEditValueChanged(object sender, EventArgs e) { EditValueChanged?.Invoke(sender, e); }
        internal void RaiseModified(object sender, EventArgs e) { Modified?.Invoke(sender, e); }
        internal void RaiseKeyDown(object sender, KeyEventArgs e) { KeyDown?.Invoke(sender, e); }
        internal void RaiseDoubleClick(object sender, EventArgs e) { DoubleClick?.Invoke(sender, e); }
        internal void RaiseValidating(object sender, CancelEventArgs e) { Validating?.Invoke(sender, e); }

        /// <summary>Tells the owning editor to show changed settings.</summary>
        protected void OnPropertiesChanged() { OwnerEdit?.OnPropertiesChanged(); }

        /// <summary>
        /// BeginInit holds nothing back in this stub: every setter that calls OnPropertiesChanged
        /// still updates the owning editor during initialization, and EndInit only sends one more
        /// update. DevExpress defers such change notifications until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }

        /// <summary>Copies the settings and handlers of another item of the same kind.</summary>
        public virtual void CopyFrom(RepositoryItem item)
        {
            if (item == null) return;
            readOnly = item.readOnly;
            AutoHeight = item.AutoHeight;
            AllowFocused = item.AllowFocused;
            NullText = item.NullText;
            BorderStyle = item.BorderStyle;
            Tag = item.Tag;
            DisplayFormat.FormatType = item.DisplayFormat.FormatType;
            DisplayFormat.FormatString = item.DisplayFormat.FormatString;
            EditFormat.FormatType = item.EditFormat.FormatType;
            EditFormat.FormatString = item.EditFormat.FormatString;
            EditValueChanged += item.EditValueChanged;
            Modified += item.Modified;
            KeyDown += item.KeyDown;
            DoubleClick += item.DoubleClick;
            Validating += item.Validating;
            OnPropertiesChanged();
        }

        /// <summary>The editor these settings belong to (used by grids to edit a cell).</summary>
        internal virtual BaseEdit CreateEditor() { return new TextEdit(); }

        /// <summary>The text shown for a value.</summary>
        internal virtual string GetDisplayText(object value) { return DisplayFormat.GetDisplayText(value); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private char passwordChar;
        public MaskProperties Mask { get; } = new MaskProperties();
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        internal override BaseEdit CreateEditor() { var e = new TextEdit(); e.Properties.CopyFrom(this); return e; }
        public override void CopyFrom(RepositoryItem item)
        {
            if (item is RepositoryItemTextEdit t) { maxLength = t.maxLength; passwordChar = t.passwordChar; Mask.EditMask = t.Mask.EditMask; Mask.MaskType = t.Mask.MaskType; }
            base.CopyFrom(item);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() { var e = new MemoEdit(); e.Properties.CopyFrom(this); return e; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnPropertiesChanged(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ButtonClick?.Invoke(sender, e); }
        internal override BaseEdit CreateEditor() { var e = new ButtonEdit(); e.Properties.CopyFrom(this); return e; }
        public override void CopyFrom(RepositoryItem item)
        {
            if (item is RepositoryItemButtonEdit b)
            {
                textEditStyle = b.textEditStyle;
                if (!ReferenceEquals(b, this)) { Buttons.Clear(); foreach (var button in b.Buttons) Buttons.Add(new EditorButton(button.Kind) { Caption = button.Caption, Image = button.Image, Tag = button.Tag }); }
                ButtonClick += b.ButtonClick;
            }
            base.CopyFrom(item);
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items.Changed += (s, e) => OnPropertiesChanged(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        internal override BaseEdit CreateEditor() { var e = new ComboBoxEdit(); e.Properties.CopyFrom(this); return e; }
        public override void CopyFrom(RepositoryItem item)
        {
            if (item is RepositoryItemComboBox c && !ReferenceEquals(c, this)) { Items.Clear(); foreach (var i in c.Items) Items.Add(i); }
            base.CopyFrom(item);
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { Items.Changed += (s, e) => OnPropertiesChanged(); }
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        internal override BaseEdit CreateEditor() { var e = new ImageComboBoxEdit(); e.Properties.CopyFrom(this); return e; }
        internal override string GetDisplayText(object value)
        {
            var item = Items.GetItem(value);
            return item != null ? item.Description : base.GetDisplayText(value);
        }
        public override void CopyFrom(RepositoryItem item)
        {
            if (item is RepositoryItemImageComboBox c && !ReferenceEquals(c, this))
            {
                Items.Clear(); foreach (var i in c.Items) Items.Add(i);
                SmallImages = c.SmallImages; LargeImages = c.LargeImages;
            }
            base.CopyFrom(item);
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue;
        private bool isFloatValue = true;
        public decimal MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; OnPropertiesChanged(); } }
        internal override BaseEdit CreateEditor() { var e = new SpinEdit(); e.Properties.CopyFrom(this); return e; }
        public override void CopyFrom(RepositoryItem item)
        {
            if (item is RepositoryItemSpinEdit s) { minValue = s.minValue; maxValue = s.maxValue; isFloatValue = s.isFloatValue; }
            base.CopyFrom(item);
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemDateEdit() { DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d"; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; DisplayFormat.FormatString = value; OnPropertiesChanged(); } }
        internal override BaseEdit CreateEditor() { var e = new DateEdit(); e.Properties.CopyFrom(this); return e; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;
        public string Caption { get { return caption; } set { caption = value; OnPropertiesChanged(); } }
        public StyleIndeterminate NullStyle { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public bool AllowGrayed { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }
        public event EventHandler CheckedChanged;
        internal void RaiseCheckedChanged(object sender, EventArgs e) { CheckedChanged?.Invoke(sender, e); }
        internal override BaseEdit CreateEditor() { var e = new CheckEdit(); e.Properties.CopyFrom(this); return e; }
        public override void CopyFrom(RepositoryItem item)
        {
            if (item is RepositoryItemCheckEdit c)
            {
                caption = c.caption; NullStyle = c.NullStyle; AllowGrayed = c.AllowGrayed;
                ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed;
                if (!ReferenceEquals(c, this)) CheckedChanged += c.CheckedChanged;
            }
            base.CopyFrom(item);
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureStoreMode PictureStoreMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        internal override BaseEdit CreateEditor() { var e = new PictureEdit(); e.Properties.CopyFrom(this); return e; }
    }

    public class RepositoryItemImageEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.Changed += (s, e) => OnPropertiesChanged(); }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public PopupContainerControl PopupControl { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;
        public bool ShowPopupShadow { get; set; } = true;
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public KeyShortcut CloseUpKey { get; set; } = KeyShortcut.Empty;
        public event ClosedEventHandler Closed;
        public event CancelEventHandler QueryPopUp;
        internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { QueryPopUp?.Invoke(sender, e); }
        internal void RaiseClosed(object sender, ClosedEventArgs e) { Closed?.Invoke(sender, e); }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemButtonEdit
    {
        private object dataSource;
        public object DataSource { get { return dataSource; } set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get; set; } = string.Empty;
        public string ValueMember { get; set; } = string.Empty;
        public XtraGrid.Views.Grid.GridView View { get; set; } = new XtraGrid.Views.Grid.GridView();
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum, maximum = 100;
        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem { }

    /// <summary>The repository items a grid holds.</summary>
    public class RepositoryItemCollection : DevExpress.Internal.NotifyingCollection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
    }
}

namespace DevExpress.Utils
{
    /// <summary>A key combination (used by popups that close on a key).</summary>
    public struct KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut(Keys key) { Key = key; }
        public KeyShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; }
    }
}
