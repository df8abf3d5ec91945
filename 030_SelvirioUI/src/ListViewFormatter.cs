/*
 * Keeps a ListView in step with a master list of items, a bitmask mode filter and an optional
 * column sort. AllItems holds every item added, and Current holds the items that pass the filter
 * in display order; the control's Items mirror Current. InitializeHelper must run first to bind
 * the control and the mode delegate. OpenViewSort then hooks header clicks, which toggle an arrow
 * in the header text and rebuild the view. AddItem, RemoveItem and UpdateItem patch Current and
 * the control one item at a time, while RefreshSummary rebuilds both from AllItems and restores
 * the horizontal scroll offset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Selvirio.Common;
using Selvirio.Device;


namespace Selvirio.UI
{
    public class ListViewFormatter
    {
        /// <summary>
        /// The header that now carries the ↑ or ↓ suffix; null until the first click and again
        /// after CloseViewSort.
        /// </summary>
        private ColumnHeader _prevSortColumn = null;
        /// <summary>
        /// True when the clicked header ends in ↑. In that state the comparer's result is reversed,
        /// so with DefaultCompare "b" is shown before "a".
        /// </summary>
        private bool _isAsc = true;
        /// <summary>
        /// Index into both Columns and each item's SubItems; -1 until a header is clicked.
        /// </summary>
        private int _sortColumnIndex = -1;
        /// <summary>
        /// Set by a header click and cleared by CloseViewSort; it gates sorting in ResetCurrent and
        /// sorted insertion in _AddInCurrentItem.
        /// </summary>
        private bool _isUseSort = false;

        #region constants

        /// <summary>
        /// Four 32-bit fields at offsets 0, 4, 8 and 12, matching the 16-byte block that AllocRECT
        /// hands to LVM_GETSUBITEMRECT.
        /// </summary>
        internal struct RECT
        {
            [MarshalAs(UnmanagedType.I4)]
            public int left;
            [MarshalAs(UnmanagedType.I4)]
            public int top;
            [MarshalAs(UnmanagedType.I4)]
            public int right;
            [MarshalAs(UnmanagedType.I4)]
            public int bottom;

            public static RECT ReadFrom(IntPtr p)
            {
                return new RECT
                {
                    left = Marshal.ReadInt32(p, 0),
                    top = Marshal.ReadInt32(p, 4),
                    right = Marshal.ReadInt32(p, 8),
                    bottom = Marshal.ReadInt32(p, 12),
                };
            }

            /// <summary>
            /// The caller owns the block and must free it with Marshal.FreeHGlobal. Zeroing leaves
            /// top and left at 0, which asks LVM_GETSUBITEMRECT for the bounds of the whole item.
            /// </summary>
            public static IntPtr AllocRECT()
            {
                IntPtr ptr = Marshal.AllocHGlobal(4 * 4);
                for (int i = 0; i < 4 * 4; ++i)
                    Marshal.WriteByte(ptr, i, 0);
                return ptr;
            }
        }

        private const int LVM_FIRST = 0x1000; // 基于互联网上查阅资料所得出的结论
        private const int LVM_GETTOPINDEX = LVM_FIRST + 39;
        private const int LVM_GETSUBITEMRECT = LVM_FIRST + 56;
        private const int LVM_SCROLL = LVM_FIRST + 20;

        /// <summary>
        /// When CurrentMode equals this value, the bit test is skipped and every item in AllItems
        /// is shown.
        /// </summary>
        public const int Any = int.MaxValue;

      

        #endregion

        #region constructors

        public ListViewFormatter()
        {
            this.CurrentMode = Any;
        

            this.AllItems = new List<ListViewItem>();
            this.Current = new List<ListViewItem>();
         
        }

        #endregion

        #region 属性
        public List<ListViewItem> AllItems { get; private set; }

        public ListView BindListView { get; private set; }

        /// <summary>
        /// Setting this does not touch the view; RefreshSummary must be called to apply the new
        /// filter.
        /// </summary>
        public int CurrentMode { get; set; }

       

        /// <summary>
        /// Called on every add, update and rebuild while CurrentMode is not Any, so it must be set
        /// before then.
        /// </summary>
        public Func<ListViewItem, int> GetViewItemGroupValue { get; set; }

        #endregion

        #region helper

        /// <summary>
        /// Puts the low 16 bits of a in the low word and b in the high word. For a = 120 and b = 0
        /// the result is 120; for a = 70000 it wraps to 4464.
        /// </summary>
        private int MakeLong(int a, int b)
        {
            return (ushort)(a & 0xFFFF) | (short)(b & 0xFFFF) << 16;
        }

        /// <summary>
        /// Must run before OpenViewSort or any call that touches BindListView. It subscribes to no
        /// events.
        /// </summary>
        public void InitializeHelper(ListView lv, Func<ListViewItem, int> funcGetMode)
        {
            this.GetViewItemGroupValue = funcGetMode;
            this.BindListView = lv;         
        }

        #endregion

        #region view sort
        /// <summary>
        /// 开启视图排序支持
        /// </summary>
        /// <param name="cusColumnsCompare"></param>
        public void OpenViewSort(Dictionary<ColumnHeader, Func<string, string, int>> cusColumnsCompare)
        {
            if (this.BindListView == null) //这里之所以不直接进行订阅，而是单独封装个绑定方法的原因是为了保持代码平衡。因为listview的service代码也需要用到orderhelper，里面已经订阅了事件，如果这里也订阅事件就会导致在订阅时同时订阅两次，点击的时候被触发两次，从而导致排序不正确
            {
                throw new Exception("请先调用InitializeHelper");
            }

            // The dictionary is kept by reference, so CloseViewSort later empties the caller's own
            // instance.
            this.BindListView.ColumnClick += new ColumnClickEventHandler(ColumnSortedClick);
            _sortColumnsInfo = cusColumnsCompare;
        }

        public void OpenViewSort()
        {
            this.OpenViewSort(new Dictionary<ColumnHeader, Func<string, string, int>>());
        }


        public void CloseViewSort()
        {
            if (this.BindListView == null)
            {
                return;
            }

            // A new delegate for the same method and target compares equal, so this detaches the
            // handler that OpenViewSort added.
            this.BindListView.ColumnClick -= new ColumnClickEventHandler(ColumnSortedClick);
            this._isUseSort = false;
            this._sortColumnIndex = -1;
            if (this._sortColumnsInfo != null)
            {
                this._sortColumnsInfo.Clear();
            }
            if (this._prevSortColumn != null)
            {
                // Drops the arrow that ColumnSortedClick left as the last character. The rows are
                // not re-sorted here; the next RefreshSummary shows them in filtered AllItems
                // order.
                this._prevSortColumn.Text = this._prevSortColumn.Text.Substring(0, this._prevSortColumn.Text.Length - 1);
                this._prevSortColumn = null;
            }
        }


        //key  列  value  比较方法的委托
        private Dictionary<ColumnHeader, Func<string, string, int>> _sortColumnsInfo;


        private int DefaultCompare(string x1, string x2)
        {
            return x1.CompareTo(x2);
        }


        /// <summary>
        /// The comparer is looked up by ColumnHeader object, and DefaultCompare is the fallback.
        /// This needs a valid _sortColumnIndex and a dictionary set by OpenViewSort.
        /// </summary>
        private Func<string, string, int> GetCurrentCompare()
        {
            ColumnHeader curColumn = this.BindListView.Columns[this._sortColumnIndex];
            if (this._sortColumnsInfo.ContainsKey(curColumn))
            {
                return this._sortColumnsInfo[curColumn];
            }
            else
            {
                return this.DefaultCompare;
            }
        }



        private void ColumnSortedClick(object sender, ColumnClickEventArgs e)
        {
            ColumnHeader newSelectedHeader = this.BindListView.Columns[e.Column];

            // On the previous header the arrow is replaced with nothing when another column is
            // clicked, or with the opposite arrow on a repeat click. Replace swaps every
            // occurrence of that arrow in the text.
            if (this._prevSortColumn != null)
            {
                string replacementText = "";
                if (ReferenceEquals(newSelectedHeader, this._prevSortColumn))
                {
                    replacementText = this._isAsc ? "↓" : "↑";
                }

                bool isReplace = false;
                if (this._prevSortColumn.Text.EndsWith("↑"))
                {
                    this._prevSortColumn.Text = this._prevSortColumn.Text.Replace("↑", replacementText);
                    isReplace = true;
                }

                if (!isReplace && this._prevSortColumn.Text.EndsWith("↓"))
                {
                    this._prevSortColumn.Text = this._prevSortColumn.Text.Replace("↓", replacementText);
                }

            }

            // Direction is read back from the header's last character, so it flips on a repeat
            // click. A newly clicked column gives false unless its text already ends in ↑, so it
            // gets ↓. The header text must not be empty, or Substring throws.
            this._isAsc = newSelectedHeader.Text.Substring(newSelectedHeader.Text.Length - 1, 1).Equals("↑");

            // A repeat click already received its new arrow from the replacement above.
            if (!ReferenceEquals(this._prevSortColumn, newSelectedHeader))
            {
                newSelectedHeader.Text += this._isAsc ? "↑" : "↓";
            }

            this._prevSortColumn = this.BindListView.Columns[e.Column];

            this._sortColumnIndex = e.Column;

            this._isUseSort = true;

            this.RefreshSummary();

        }
        #endregion

        #region private method

        /// <summary>
        /// The ListView's Items sit at the same indexes as this list, which _AddInCurrentItem
        /// relies on when it inserts.
        /// </summary>
        List<ListViewItem> Current;

      
        // 重置，在重置的时候会不进行原先View的消除操作，因为这个操作基本上是在RefreshSummary函数方法的时候进行，而在该函数里面已经消除了全部的数据，以及视图
        private void ResetCurrent()
        {
            // The old list is emptied first; in the Any case it is then swapped for a fresh copy
            // of AllItems.
            Current.Clear();
            //思路一致，清除当前的ListView里面的数据，再进行添加的操作
                     
            if (this.CurrentMode == Any)
            {
                this.Current = new List<ListViewItem>(this.AllItems);
            }
            else
            {
                // An item passes when all of its mode bits lie inside CurrentMode. Mode 2 with
                // CurrentMode 3 gives 2 & 3 = 2 and is shown. Mode 3 with CurrentMode 1 gives 1
                // and is hidden. Mode 0 always passes.
                foreach (ListViewItem lvi in this.AllItems)
                {
                    var mode = this.GetViewItemGroupValue(lvi);  // 不合适的mode属性导致了不会显示,比如为null（0）的时候就完蛋了

                    //这里是按位运算符,一般在软件开发中，该方式一定要代入实例才能透彻了解其办法的含义，不然就只能仅仅了解其概念，不能真正将其应用到实际
                    // 参考：http://zhidao.baidu.com/question/142016353.html
                    if ((mode & this.CurrentMode) == mode)
                    {
                        Current.Add(lvi);
                    }
                }
            }

            if (this._isUseSort)
            {
                // The comparer's result is kept when _isAsc is false and negated when it is true,
                // so "a" against "b" gives -1 in the first case and 1 in the second. List.Sort is
                // not stable, so equal keys may lose their AllItems order. Every item needs a
                // subitem at _sortColumnIndex.
                this.Current.Sort((x1, x2) =>
                {
                    var func = this.GetCurrentCompare();
                    var campare = func(x1.SubItems[this._sortColumnIndex].Text, x2.SubItems[this._sortColumnIndex].Text);
                    if (campare == 0)
                    {
                        return campare;
                    }
                    if (!this._isAsc)
                    {
                        return campare;
                    }
                    if (campare > 0)
                    {
                        return -1;
                    }
                    return 1;
                });
            }
        }

        /// <summary>
        /// An index of -1 appends to the control; any other index inserts at the same position used
        /// in Current.
        /// </summary>
        private void NotifyAdd(ListViewItem viewItem, int index)
        {
            if (index == -1)
            {
                this.BindListView.Items.Add(viewItem);
            }
            else
            {
                this.BindListView.Items.Insert(index, viewItem);
            }
        }

        private void NotifyDelete(ListViewItem viewItem)
        {
            this.BindListView.Items.Remove(viewItem);
        }

        private void _AddInCurrentItem(ListViewItem viewItem)
        {
            if (this._isUseSort)
            {

                // Finds the first item that should follow the new one. When _isAsc is true the
                // list runs from high to low, so this is the first item not greater than the new
                // one; otherwise it is the first item not less than it. Equal items end up after
                // the new one, and a result of -1 means append.
                var index = this.Current.FindIndex(x => {
                    var func = this.GetCurrentCompare();

                    return this._isAsc ?
                        func(x.SubItems[this._sortColumnIndex].Text, viewItem.SubItems[this._sortColumnIndex].Text) <= 0
                        : func(x.SubItems[this._sortColumnIndex].Text, viewItem.SubItems[this._sortColumnIndex].Text) >= 0;
                });

                if (index == -1)
                {
                    this.Current.Add(viewItem);
                }
                else
                {
                    this.Current.Insert(index, viewItem);
                }

                this.NotifyAdd(viewItem, index);
            }
            else
            {     
                this.Current.Add(viewItem);
                this.NotifyAdd(viewItem, -1);
            }
        }

        private void _RemoveInCurrentItem(ListViewItem viewItem)
        {
            this.Current.Remove(viewItem);
            this.NotifyDelete(viewItem);
        }


        private void _UpdateCurrentItem(ListViewItem viewItem)
        {
            // Going through the public RemoveItem and AddItem re-filters the item and places it in
            // sorted position; it also moves to the end of AllItems.
            if (this._isUseSort)
            {
                this.RemoveItem(viewItem);
                this.AddItem(viewItem);
            }
            else
            {

                // Without sorting the item keeps its position. It is only taken out of Current and
                // the view when its mode fails the filter, and it stays in AllItems.
                if (this.CurrentMode != Any)
                {
                    var mode = this.GetViewItemGroupValue(viewItem);
                    if ((mode & this.CurrentMode) != mode)
                    {
                        this._RemoveInCurrentItem(viewItem);
                    }
                }
            }

        }
        #endregion


        #region 添加删除修改 操作


        /// <summary>
        /// 添加
        /// 编写代码注意：ListItem不是数据项目，只是借助数据项目行成的视图表达。在这个层次你只能处理视图表达，弄清这个层次后即可完全编写代码。
        // 互斥操作来自于常识
        /// </summary>
        /// <param name="viewItem"></param>
        public void AddItem(ListViewItem viewItem)
        {
            // The filter only decides whether the item is shown. The item enters AllItems either
            // way, just once, so a later RefreshSummary can show it after CurrentMode changes.
            if (this.CurrentMode != Any)
            {
                var mode = this.GetViewItemGroupValue(viewItem);
                if ((mode & this.CurrentMode) == mode)
                {
                    this._AddInCurrentItem(viewItem);
                }
            }
            else
            {
                this._AddInCurrentItem(viewItem);
            }

            if (!this.AllItems.Contains(viewItem))
            {
                this.AllItems.Add(viewItem);
            }
        }


        /// <summary>
        /// Each list is checked on its own, so an item hidden by the filter is still dropped from
        /// AllItems, and an unknown item is ignored.
        /// </summary>
        public void RemoveItem(ListViewItem viewItem)
        {
            if (this.Current.Contains(viewItem))
            {
                this._RemoveInCurrentItem(viewItem);
            }

            if (this.AllItems.Contains(viewItem))
            {
                this.AllItems.Remove(viewItem);
            }

        }


        public void UpdateItem(ListViewItem viewItem)
        {
            // Redraw is suspended during the remove-and-add of the sorted case, and EndUpdate runs
            // even if the mode delegate or the comparer throws.
            this.BindListView.BeginUpdate();
            try
            {
                this._UpdateCurrentItem(viewItem);
            }
            finally
            {
                this.BindListView.EndUpdate();
            }

        }

        #endregion


        /// <summary>
        /// 重置查询条件，并清空视图
        /// </summary>
        public void Clear()
        {
            // CurrentMode and the sort state are left as they are, so items added later are still
            // filtered and sorted.
            this.Current.Clear();
            this.AllItems.Clear();

            this.BindListView.Items.Clear();
        }

        public void RefreshSummary()
        {
            #region 获得滚动条的位置
            // The horizontal offset is captured before the rebuild: when the view is scrolled
            // right, the bounds of the top visible item have a negative left edge.
            var rectLocation = RECT.AllocRECT();

            int top = WindowsCeApi.SendMessage(BindListView.Handle, LVM_GETTOPINDEX, 0, 0);

            // Gets the subitem's bounding rectangle.
            WindowsCeApi.SendMessage(BindListView.Handle, LVM_GETSUBITEMRECT, (int)top, rectLocation.ToInt32());

            RECT rect = RECT.ReadFrom(rectLocation);
            Marshal.FreeHGlobal(rectLocation);
            
            // A left edge of -120 gives x = 120, the distance in pixels sent back with LVM_SCROLL
            // after the rebuild.
            int x = MakeLong(Math.Abs(rect.left), 0);
     
            #endregion

            // Current is rebuilt from AllItems with the present filter and sort before the control
            // is touched.
            this.ResetCurrent();

            try
            {
                // The focused item is taken before Items.Clear and is focused again only if it
                // passed the filter.
                ListViewItem focusItem = this.BindListView.FocusedItem;
                this.BindListView.Items.Clear();
                this.BindListView.BeginUpdate();
                foreach (var curItem in this.Current)
                {
                    this.BindListView.Items.Add(curItem);
                }

                // 如果焦点元素在视图中
                if (focusItem != null && this.BindListView.Items.Contains(focusItem))
                {
                    focusItem.Focused = true;
                }
               
            }
            finally
            {
                this.BindListView.EndUpdate();
            }
            // Scrolls by x horizontally and 0 vertically, so the columns return to where they
            // were.
            WindowsCeApi.SendMessage(BindListView.Handle, LVM_SCROLL, x, 0);

        }




    }
}
