/*
 * A ComboBox fixed to drop-down-list style whose items are ComboBoxItem entries, each carrying
 * display text, a string value and a source object. Items can be added one at a time, or in
 * batches wrapped in BeginUpdate/EndUpdate. Batches can also be built from IgnoreCaseHashtable
 * records through a converter or a pair of field names. Selection can be read and set either by
 * item or by the item's string value, and value matching can optionally ignore case. One blank
 * item, shared by every instance, can be placed at the top of the list.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.UI
{
    public class ComboBoxEx : ComboBox
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One blank item shared by every instance. InsertEmpty finds it with Items.IndexOf, which
        /// compares by reference because ComboBoxItem does not override Equals, so a separately
        /// created blank item is not detected.
        /// </summary>
        private static ComboBoxItem _emptyBoxItem = new ComboBoxItem() { Text = string.Empty, Value = string.Empty };

        public ComboBoxEx()
            : base()
        {
            this.InitializeComponent();
            // Matching starts out case-sensitive, so setting SelectedValue to "abc" does not pick
            // an item whose Value is "ABC" until this is set to true.
            this.IsIgnoreCase = false;
            this.Text = "";
        }
        private bool _isIgnoreCase;
        public void Add(ComboBoxItem item)
        {
            this.Items.Add(item);
        }

        public void AddRange(IList<ComboBoxItem> items)
        {
            // Redraw is suspended until EndUpdate, so a long list is drawn once instead of once
            // per added item.
            this.BeginUpdate();
            foreach (ComboBoxItem item in items)
            {
                this.Add(item);
            }
            this.EndUpdate();
        }

        public void AddRange(IList<IgnoreCaseHashtable> sourceList, Func<IgnoreCaseHashtable, ComboBoxItem> createBoxItem)
        {
            List<ComboBoxItem> items = new List<ComboBoxItem>();
            foreach (IgnoreCaseHashtable record in sourceList)
            {
                // The converter runs once per record in list order, so the items keep the order of
                // sourceList.
                items.Add(createBoxItem(record));
            }
            this.AddRange(items);
        }

        public void AddRange(IList<IgnoreCaseHashtable> sourceList, string textField, string valueField)
        {
            // Concatenating with "" turns a null field into an empty string, so Text and Value are
            // never null. The whole record is kept in Tag for later use.
            Func<IgnoreCaseHashtable, ComboBoxItem> createBoxItem = (x) =>
            {
                ComboBoxItem item = new ComboBoxItem()
                {
                    Text = "" + x[textField],
                    Value = "" + x[valueField],
                    Tag = x
                };
                return item;
            };
            this.AddRange(sourceList, createBoxItem);
        }

        public void Remove(ComboBoxItem item)
        {
            this.Items.Remove(item);
        }

        /// <summary>
        /// 清除
        /// </summary>
        public new void Clear()
        {
            this.Items.Clear();
        }

        /// <summary>
        /// 值匹配是否忽略大小写
        /// </summary>
        public bool IsIgnoreCase
        {
            get
            {
                return this._isIgnoreCase;
            }
            set
            {
                this._isIgnoreCase = value;
            }
        }
        /// <summary>
        /// 插入空行
        /// </summary>
        public void InsertEmpty()
        {
            // This guard lets repeated calls add the blank only once. Inserting at 0 always puts
            // it first, even after other items were added.
            if (this.Items.IndexOf(_emptyBoxItem) != -1)
            {
                return;
            }
            this.Items.Insert(0, EmptyBoxItem);
        }

        /// <summary>
        /// 选择ComboboxItem的值
        /// </summary>
        public new ComboBoxItem SelectedItem
        {
            get
            {
                // This hides the base property. -1 means nothing is selected, so the getter
                // returns null. The cast assumes every entry in Items is a ComboBoxItem.
                if (this.SelectedIndex != -1)
                {
                    return (ComboBoxItem)base.SelectedItem;
                }
                return null;
            }
            set
            {
                // A null value, or an item not in the list, clears the selection instead of
                // leaving the previous one selected.
                int selectedIndex = -1;
                if (value != null)
                {
                    selectedIndex = this.Items.IndexOf(value);
                }
                if (selectedIndex != -1)
                {
                    this.SelectedIndex = selectedIndex;
                }
                else
                {
                    this.SelectedIndex = -1;
                }
            }
        }



        /// <summary>
        /// 设置或返回组合框的绑定值。并提供用于实现Data Binding的处理属性。
        /// </summary>
        public new string SelectedValue
        {
            get
            {
                // Returns "" when nothing is selected. The blank item's Value is also "", so ""
                // can mean either no selection or the blank row.
                if (this.SelectedIndex != -1)
                {
                    return this.SelectedItem.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Assignments made while the control is hosted in a designer are ignored and leave
                // the selection unchanged.
                if (this.Site != null && this.Site.DesignMode)
                {
                    return;
                }

                int selectedIndex = -1;
                // This is a linear scan and the first match wins. With values "A" then "a" and
                // IsIgnoreCase true, setting "a" selects index 0.
                for (int index = 0; index < this.Items.Count; index++)
                {
                    ComboBoxItem item = (ComboBoxItem)this.Items[index];
                    bool eqauls = this.IsIgnoreCase ?
                        item.Value.Equals(value, StringComparison.InvariantCultureIgnoreCase) :
                        item.Value.Equals(value);
                    if (eqauls)
                    {  //在items中找到需要显示的值
                        selectedIndex = index;
                        break;
                    }
                }
                if (selectedIndex != -1)
                {
                    this.SelectedIndex = selectedIndex;
                }
                else
                {
                    //空白的一行
                    this.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// 空白的ComboBoxItem
        /// </summary>
        private static ComboBoxItem EmptyBoxItem
        {
            get { return _emptyBoxItem; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(100, 23);
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ResumeLayout(false);
        }
    }
}
