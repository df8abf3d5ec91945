// Stands in for DevExpress WinForms (DevExpress.XtraEditors editors): written from the project's callers only.
// Each editor is a System.Windows.Forms control hosting a plain WinForms control; EditValue is the value it edits.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>The skinned message box: the WinForms one.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    /// <summary>Base of the editors: an EditValue, its change event and the settings (Properties).</summary>
    public class BaseEdit : Control
    {
        private readonly RepositoryItem properties;
        private object editValue;
        private bool loaded;
        internal bool Syncing;
        internal Control Inner;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            SetStyle(ControlStyles.Selectable, true);
            Size = new Size(100, 20);
        }

        internal virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return properties; } }

        /// <summary>
        /// The border style, style controller and tooltip are only stored in this stub, unlike
        /// DevExpress, which draws the border, applies the controller's appearance to the editor
        /// and shows the tooltip on hover.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public object StyleController { get; set; }
        public string ToolTip { get; set; }
        internal bool IsModified { get; set; }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                Syncing = true;
                try { ShowEditValue(); } finally { Syncing = false; }
                OnEditValueChanged(EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(EventArgs e)
        {
            properties.RaiseEditValueChanged(this, e);
            EditValueChanged?.Invoke(this, e);
        }

        /// <summary>Puts EditValue into the hosted control.</summary>
        internal virtual void ShowEditValue() { }

        /// <summary>A value entered in the hosted control.</summary>
        internal void SetEditValueFromControl(object value)
        {
            if (Syncing || Equals(editValue, value)) return;
            editValue = value;
            IsModified = true;
            properties.RaiseModified(this, EventArgs.Empty);
            OnEditValueChanged(EventArgs.Empty);
        }

        /// <summary>Shows changed Properties in the hosted control.</summary>
        internal virtual void OnPropertiesChanged() { }

        protected virtual void OnLoaded() { }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!loaded) { loaded = true; OnLoaded(); }
        }

        internal void Host(Control inner)
        {
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.KeyDown += (s, e) => { properties.RaiseKeyDown(this, e); OnKeyDown(e); };
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => { properties.RaiseDoubleClick(this, e); OnDoubleClick(e); };
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
            inner.Validating += (s, e) => properties.RaiseValidating(this, e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Inner != null && !Inner.Focused && Inner.CanFocus) Inner.Focus();
        }
    }

    /// <summary>A one-line text editor (a TextBox); EditValue is the text typed, or the value set.</summary>
    public class TextEdit : BaseEdit
    {
        public TextEdit() { Host(CreateTextControl()); Inner.TextChanged += (s, e) => OnTextControlChanged(); }

        internal virtual Control CreateTextControl() { return new TextBox(); }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        internal TextBox TextBox { get { return Inner as TextBox; } }

        internal virtual void OnTextControlChanged() { SetEditValueFromControl(Inner.Text); OnTextChanged(EventArgs.Empty); }

        internal override void ShowEditValue()
        {
            string text = Properties.GetDisplayText(EditValue);
            if (CustomDisplayText != null)
            {
                var e = new CustomDisplayTextEventArgs(EditValue, text);
                CustomDisplayText(this, e);
                text = e.DisplayText;
            }
            Inner.Text = text;
        }

        /// <summary>Lets a handler choose the text shown for the value.</summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;

        public override string Text
        {
            get { return Inner == null ? base.Text : Inner.Text; }
            set { if (Inner == null) base.Text = value; else EditValue = value; }
        }

        internal override void OnPropertiesChanged()
        {
            var box = TextBox;
            if (box == null) return;
            box.ReadOnly = Properties.ReadOnly;
            box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            box.PasswordChar = Properties.PasswordChar;
        }

        public string SelectedText { get { return TextBox?.SelectedText ?? string.Empty; } set { if (TextBox != null) TextBox.SelectedText = value; } }
        public void SelectAll() { TextBox?.SelectAll(); }
    }

    public class MemoEdit : TextEdit
    {
        internal override Control CreateTextControl() { return new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true }; }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        public bool UseOptimizedRendering { get; set; }
    }

    /// <summary>A text editor with buttons beside it; a button click raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

        public ButtonEdit()
        {
            Inner.KeyDown += (s, e) =>
            {
                var button = Properties.Buttons.FirstOrDefault(b => b.Shortcut.Key != Keys.None && b.Shortcut.Key == e.KeyData && b.Visible && b.Enabled);
                if (button == null) return;
                e.Handled = true;
                PerformClick(button);
            };
            Controls.Add(buttonPanel);
            buttonPanel.SendToBack();
            Inner.BringToFront();
            ShowButtons();
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raises ButtonClick as a click on the given button does.</summary>
        public void PerformClick(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonClick(this, e);
            ButtonClick?.Invoke(this, e);
            OnButtonClick(button);
        }

        internal virtual void OnButtonClick(EditorButton button) { }

        internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (TextBox != null && Properties.TextEditStyle != TextEditStyles.Standard) TextBox.ReadOnly = true;
            ShowButtons();
        }

        /// <summary>Editors whose hosted control has its own drop-down or spin button show no extra buttons.</summary>
        internal virtual bool HasOwnButton { get { return false; } }

        private void ShowButtons()
        {
            if (buttonPanel == null || HasOwnButton) return;
            buttonPanel.Controls.Clear();
            foreach (var editorButton in Properties.Buttons)
            {
                if (!editorButton.Visible) continue;
                var b = editorButton;
                var button = new Button { Text = b.Label, Image = b.Image, Width = 22, Height = 20, Margin = Padding.Empty, Enabled = b.Enabled, TabStop = false };
                button.Click += (s, e) => PerformClick(b);
                buttonPanel.Controls.Add(button);
            }
        }
    }

    /// <summary>A combo box editor; EditValue is the chosen item or the typed text.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        internal override bool HasOwnButton { get { return true; } }
        public ComboBoxEdit()
        {
            var combo = ComboBox;
            combo.SelectedIndexChanged += (s, e) => { if (!Syncing) OnComboSelected(); OnSelectedIndexChanged(EventArgs.Empty); };
            Properties.Buttons.Clear();
        }

        /// <summary>
        /// The drop-down is a plain ComboBox in this stub, so the items of an ImageComboBoxEdit
        /// show without their images, unlike DevExpress, which draws each item's image beside its
        /// description.
        /// </summary>
        internal override Control CreateTextControl() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }; }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        internal ComboBox ComboBox { get { return (ComboBox)Inner; } }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
            SelectedValueChanged?.Invoke(this, e);
        }

        internal virtual void OnComboSelected() { SetEditValueFromControl(ComboBox.SelectedItem); }

        internal override void OnTextControlChanged()
        {
            if (ComboBox.DropDownStyle == ComboBoxStyle.DropDown && ComboBox.SelectedIndex < 0) SetEditValueFromControl(Inner.Text);
            OnTextChanged(EventArgs.Empty);
        }

        public int SelectedIndex
        {
            get { return ComboBox.SelectedIndex; }
            set { ComboBox.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return ComboBox.SelectedItem; }
            set { ComboBox.SelectedItem = value; }
        }

        internal virtual IList ShownItems { get { return Properties.Items; } }

        internal override void ShowEditValue()
        {
            int index = IndexOfValue(EditValue);
            if (index >= 0) ComboBox.SelectedIndex = index;
            else { ComboBox.SelectedIndex = -1; ComboBox.Text = ComboBox.DropDownStyle == ComboBoxStyle.DropDownList ? string.Empty : Properties.GetDisplayText(EditValue); }
        }

        internal virtual int IndexOfValue(object value)
        {
            var items = ShownItems;
            for (int i = 0; i < items.Count; i++) if (Equals(items[i], value)) return i;
            return -1;
        }

        internal override void OnPropertiesChanged()
        {
            var combo = ComboBox;
            if (combo == null) return;
            Syncing = true;
            try
            {
                combo.BeginUpdate();
                combo.Items.Clear();
                foreach (var item in ShownItems) combo.Items.Add(item);
                combo.EndUpdate();
                combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                combo.Enabled = !Properties.ReadOnly;
                ShowEditValue();
            }
            finally { Syncing = false; }
        }
    }

    /// <summary>A combo box of ImageComboBoxItems; EditValue is the chosen item's Value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() { Properties.TextEditStyle = TextEditStyles.DisableTextEditor; }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
        internal override IList ShownItems { get { return Properties.Items; } }
        internal override void OnComboSelected() { SetEditValueFromControl((ComboBox.SelectedItem as ImageComboBoxItem)?.Value); }
        internal override int IndexOfValue(object value) { var item = Properties.Items.GetItem(value); return item == null ? -1 : Properties.Items.IndexOf(item); }
        public new ImageComboBoxItem SelectedItem
        {
            get { return ComboBox.SelectedItem as ImageComboBoxItem; }
            set { ComboBox.SelectedItem = value; }
        }
    }

    /// <summary>A drop-down list over a data source; EditValue is the ValueMember of the chosen row.</summary>
    public class GridLookUpEdit : ButtonEdit
    {
        internal override bool HasOwnButton { get { return true; } }
        public GridLookUpEdit()
        {
            Properties.Buttons.Clear();
            ((ComboBox)Inner).SelectedIndexChanged += (s, e) => { if (!Syncing) SetEditValueFromControl(((ComboBox)Inner).SelectedValue); };
        }
        /// <summary>
        /// The drop-down is a plain ComboBox listing the DisplayMember text of each row, unlike
        /// DevExpress, which shows the data source's rows in a grid view with columns.
        /// </summary>
        internal override Control CreateTextControl() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }; }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemGridLookUpEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }
        internal override void OnTextControlChanged() { OnTextChanged(EventArgs.Empty); }

        internal override void OnPropertiesChanged()
        {
            var combo = (ComboBox)Inner;
            if (combo == null || Properties == null) return;
            Syncing = true;
            try
            {
                combo.DisplayMember = Properties.DisplayMember;
                combo.ValueMember = Properties.ValueMember;
                combo.DataSource = Properties.DataSource;
                combo.Enabled = !Properties.ReadOnly;
                ShowEditValue();
            }
            finally { Syncing = false; }
        }

        internal override void ShowEditValue()
        {
            var combo = (ComboBox)Inner;
            if (combo.DataSource == null || string.IsNullOrEmpty(combo.ValueMember)) return;
            if (EditValue == null || EditValue == DBNull.Value) combo.SelectedIndex = -1;
            else combo.SelectedValue = EditValue;
        }
    }

    /// <summary>A spin editor (a NumericUpDown); EditValue and Value are decimals.</summary>
    public class SpinEdit : ButtonEdit
    {
        internal override bool HasOwnButton { get { return true; } }
        public SpinEdit()
        {
            Properties.Buttons.Clear();
            EditValue = 0m;
        }
        internal override Control CreateTextControl()
        {
            var n = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2 };
            n.ValueChanged += (s, e) => SetEditValueFromControl(n.Value);
            return n;
        }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        internal override void OnTextControlChanged() { OnTextChanged(EventArgs.Empty); }

        public decimal Value
        {
            get { return EditValue == null || EditValue == DBNull.Value ? 0m : Convert.ToDecimal(EditValue); }
            set { EditValue = value; }
        }

        internal override void ShowEditValue()
        {
            var n = (NumericUpDown)Inner;
            n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, Value));
        }

        internal override void OnPropertiesChanged()
        {
            var n = Inner as NumericUpDown;
            if (n == null) return;
            bool limited = Properties.MinValue != 0 || Properties.MaxValue != 0;
            n.Minimum = limited ? Properties.MinValue : decimal.MinValue;
            n.Maximum = limited ? Properties.MaxValue : decimal.MaxValue;
            n.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            n.ReadOnly = Properties.ReadOnly;
        }
    }

    /// <summary>A date editor (a DateTimePicker that can be empty); EditValue is a DateTime or null.</summary>
    public class DateEdit : ButtonEdit
    {
        internal override bool HasOwnButton { get { return true; } }
        public DateEdit() { Properties.Buttons.Clear(); }
        internal override Control CreateTextControl()
        {
            // An empty date is shown by clearing the picker's check box in this stub, unlike
            // DevExpress, which shows an empty text box with a calendar drop-down.
            var p = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Short };
            p.ValueChanged += (s, e) => SetEditValueFromControl(p.Checked ? (object)p.Value : null);
            return p;
        }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        internal override void OnTextControlChanged() { OnTextChanged(EventArgs.Empty); }

        public DateTime DateTime
        {
            get { return EditValue is DateTime d ? d : DateTime.MinValue; }
            set { EditValue = value; }
        }

        internal override void ShowEditValue()
        {
            var p = (DateTimePicker)Inner;
            object value = EditValue;
            if (value is string s && DateTime.TryParse(s, out var parsed)) value = parsed;
            if (value is DateTime d && d >= p.MinDate && d <= p.MaxDate) { p.Value = d; p.Checked = true; }
            else p.Checked = false;
        }

        internal override void OnPropertiesChanged()
        {
            var p = Inner as DateTimePicker;
            if (p == null) return;
            string format = !string.IsNullOrEmpty(Properties.Mask.EditMask) ? Properties.Mask.EditMask : Properties.DisplayFormat.FormatString;
            if (!string.IsNullOrEmpty(format) && format.Length > 1) { p.Format = DateTimePickerFormat.Custom; p.CustomFormat = format; }
            p.Enabled = !Properties.ReadOnly;
        }
    }

    /// <summary>A time editor (a DateTimePicker showing the time); EditValue is a DateTime or null.</summary>
    public class TimeEdit : DateEdit
    {
        public TimeEdit() { Properties.Mask.EditMask = "HH:mm:ss"; ((DateTimePicker)Inner).ShowUpDown = true; }
    }

    /// <summary>A check box editor; EditValue is ValueChecked or ValueUnchecked.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            var box = new CheckBox();
            Host(box);
            box.CheckedChanged += (s, e) =>
            {
                if (Syncing) return;
                SetEditValueFromControl(box.Checked ? Properties.ValueChecked : Properties.ValueUnchecked);
                OnCheckedChanged(EventArgs.Empty);
            };
            EditValue = false;
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        internal CheckBox CheckBox { get { return (CheckBox)Inner; } }

        public event EventHandler CheckedChanged;
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            Properties.RaiseCheckedChanged(this, e);
            CheckedChanged?.Invoke(this, e);
        }

        public bool Checked
        {
            get { return CheckBox.Checked; }
            set { EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        }

        public CheckState CheckState
        {
            get { return CheckBox.CheckState; }
            set { EditValue = value == CheckState.Checked ? Properties.ValueChecked : value == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed; }
        }

        internal override void ShowEditValue()
        {
            bool was = CheckBox.Checked;
            object v = EditValue;
            // Only checked or unchecked is shown: a value equal to ValueGrayed clears the box, so
            // setting CheckState to Indeterminate reads back as Unchecked, unlike DevExpress,
            // which shows the grayed state when grayed values are allowed.
            CheckBox.Checked = Equals(v, Properties.ValueChecked) || (v is bool b && b && Properties.ValueChecked is bool)
                || (v != null && Properties.ValueChecked != null && v.ToString() == Properties.ValueChecked.ToString() && v.GetType() != Properties.ValueChecked.GetType());
            if (was != CheckBox.Checked) OnCheckedChanged(EventArgs.Empty);
        }

        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; }
        }

        internal override void OnPropertiesChanged()
        {
            if (Inner == null) return;
            CheckBox.Text = Properties.Caption;
            CheckBox.AutoCheck = !Properties.ReadOnly;
        }
    }

    /// <summary>A picture editor; EditValue is the Image, or its bytes.</summary>
    public class PictureEdit : BaseEdit
    {
        public PictureEdit() { Host(new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }); }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        public Image Image
        {
            get { return ((PictureBox)Inner).Image; }
            set
            {
                if (Properties.PictureStoreMode == PictureStoreMode.ByteArray && value != null)
                {
                    using (var ms = new MemoryStream()) { value.Save(ms, System.Drawing.Imaging.ImageFormat.Png); EditValue = ms.ToArray(); }
                }
                else EditValue = value;
            }
        }

        internal override void ShowEditValue()
        {
            Image image = EditValue as Image;
            if (image == null && EditValue is byte[] bytes && bytes.Length > 0)
            {
                try { image = Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { image = null; }
            }
            ((PictureBox)Inner).Image = image;
        }
    }

    /// <summary>A group of radio buttons; EditValue is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        private int selectedIndex = -1;
        public RadioGroup() { Host(new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight }); }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        internal override void ShowEditValue()
        {
            int index = -1;
            for (int i = 0; i < Properties.Items.Count; i++) if (Equals(Properties.Items[i].Value, EditValue)) { index = i; break; }
            for (int i = 0; i < Inner.Controls.Count; i++) ((RadioButton)Inner.Controls[i]).Checked = i == index;
            SetSelectedIndex(index);
        }

        private void SetSelectedIndex(int index)
        {
            if (index == selectedIndex) return;
            selectedIndex = index;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        internal override void OnPropertiesChanged()
        {
            if (Inner == null) return;
            Inner.Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                var item = Properties.Items[i];
                int index = i;
                var radio = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled && !Properties.ReadOnly, Checked = Equals(item.Value, EditValue) };
                radio.CheckedChanged += (s, e) =>
                {
                    if (Syncing || !radio.Checked) return;
                    SetEditValueFromControl(item.Value);
                    SetSelectedIndex(index);
                };
                Inner.Controls.Add(radio);
            }
        }
    }

    /// <summary>A progress bar; EditValue is the position.</summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() { Host(new ProgressBar()); }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        internal override void ShowEditValue()
        {
            var bar = (ProgressBar)Inner;
            int value = EditValue == null || EditValue == DBNull.Value ? 0 : Convert.ToInt32(EditValue);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
        }

        internal override void OnPropertiesChanged()
        {
            if (!(Inner is ProgressBar bar)) return;
            bar.Minimum = Properties.Minimum;
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
        }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        public MarqueeProgressBarControl() { Host(new ProgressBar { Style = ProgressBarStyle.Marquee }); }
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMarqueeProgressBar(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
    }

    /// <summary>A text editor whose drop-down button shows a PopupContainerControl below it.</summary>
    public class PopupContainerEdit : ButtonEdit
    {
        private ToolStripDropDown dropDown;

        public PopupContainerEdit()
        {
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

        public event ClosedEventHandler Closed;

        internal override void OnButtonClick(EditorButton button) { ShowPopup(); }

        public bool IsPopupOpen { get { return dropDown != null && dropDown.Visible; } }

        public void ShowPopup()
        {
            var popup = Properties.PopupControl;
            if (popup == null || IsPopupOpen) return;
            var query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, query);
            if (query.Cancel) return;
            popup.OwnerEdit = this;
            if (!Properties.PopupFormSize.IsEmpty) popup.Size = Properties.PopupFormSize;
            var host = new ToolStripControlHost(popup) { AutoSize = false, Size = popup.Size, Margin = Padding.Empty, Padding = Padding.Empty };
            dropDown = new ToolStripDropDown { AutoClose = Properties.CloseOnOuterMouseClick, Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                dropDown.Items.Clear();
                // The close mode is always Normal in this stub, unlike DevExpress, which reports
                // how the popup closed, such as Cancel or CloseUpKey.
                var args = new ClosedEventArgs(PopupCloseMode.Normal);
                Properties.RaiseClosed(this, args);
                Closed?.Invoke(this, args);
            };
            popup.Visible = true;
            dropDown.Show(this, new Point(0, Height));
        }

        public void ClosePopup()
        {
            if (dropDown != null && dropDown.Visible) dropDown.Close();
        }
    }
}
