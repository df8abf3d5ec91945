/*
 * Extension methods that add behaviour to a DevExpress GridView. They report how many rows are
 * selected, and they switch alternating row colours and a numbered row indicator from the local
 * user settings "GridColor" and "GridOrder". SetStyleByGlobal applies both setting-driven styles.
 * The numbering works by attaching or detaching one shared static draw handler and widening the
 * indicator column.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Selvirio.UI
{   
    /// <summary>
    /// GridView帮助类
    /// </summary>
    public static class GridViewHelper
    {
        /// <summary>
        /// 设置选择行为发生改变后的回调
        /// </summary>
        /// <param name="callBack">回调</param>
        public static void SetSelectionUpdateCallback(this GridView gridView, UpdateGridViewSelectionTextCallback callBack)
        {
            // The callback is captured once and checked for null each time the selection changes,
            // so passing null gives a handler that does nothing.
            gridView.SelectionChanged += (sender, e) =>
            {
                if (callBack == null)
                {
                    return;
                }

                int[] rows = gridView.GetSelectedRows();
                // Both a null and an empty selection are reported as a count of 0.
                if (rows == null || rows.Length == 0)
                {
                    callBack(0);
                    return;
                }
                callBack(rows.Length);

            };
        }

        /// <summary>
        /// 设置相关样式 - 全局设置
        /// </summary>
        public static void SetStyleByGlobal(this GridView gridView)
        {
            gridView.SetOrderColumnVisibleByGlobal();
            gridView.SetOddEvenRowStyleByGlobal();
        }

        /// <summary>
        /// 设置表格行交替显示样式 - 全局设置
        /// </summary>
        public static void SetOddEvenRowStyleByGlobal(this GridView gridView)
        {
            // Only odd-row appearance is switched; even rows keep their default look.
            bool isDisplayOddEvenRow = ConstantsClient.GetLocalUserSetting().GetValue<bool>("GridColor");
            gridView.OptionsView.EnableAppearanceOddRow = isDisplayOddEvenRow;
        }

        /// <summary>
        /// 设置是否显示序号列 - 全局设置
        /// </summary>
        public static void SetOrderColumnVisibleByGlobal(this GridView gridView)
        {
            var setting = ConstantsClient.GetLocalUserSetting();
            gridView.SetOrderColumnVisible(setting.GetValue<bool>("GridOrder"));
        }

        /// <summary>
        /// 设置是否显示序号列
        /// </summary>
        /// <param name="gridView">GridView</param>
        /// <param name="isDisplay">是否显示</param>
        public static void SetOrderColumnVisible(this GridView gridView, bool isDisplay)
        {
            if (isDisplay)
            {
                // Each call with true adds the handler again, and each call with false removes one
                // copy.
                gridView.CustomDrawRowIndicator+=gridView_CustomDrawRowIndicator;
                // The width is set to 45 only while it is -1, and reset to -1 only while it is 45,
                // so a width chosen elsewhere is kept either way.
                if(gridView.IndicatorWidth==-1)
                gridView.IndicatorWidth = 45;
            }
            else
            {
                gridView.CustomDrawRowIndicator -= gridView_CustomDrawRowIndicator;
                if (gridView.IndicatorWidth == 45)
                    gridView.IndicatorWidth = -1;
            }
        }

        /// <summary>
        /// 绘制标题事件
        /// </summary>
        private static void gridView_CustomDrawRowIndicator(object sender, 
            DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            if (e == null) { return; }
            // Alignment is set before the row-indicator test, so it also applies to indicator
            // cells that are not rows.
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            if (!e.Info.IsRowIndicator) { return; }
            //当是单据行
            if (e.RowHandle >= 0)
            {
                //设置行号
                e.Info.DisplayText = (e.RowHandle + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (e.RowHandle < 0 && e.RowHandle > -1000)
            {
                //当为分组行时
                e.Info.Appearance.BackColor = System.Drawing.Color.AntiqueWhite;
                // Group rows have negative handles from -1 to -999 and are labelled with the raw
                // handle, so handle -1 shows "G-1".
                e.Info.DisplayText = "G" + e.RowHandle;
            }

        }
    }
}
