/*
 * Decides, as a WPF binding converter, whether the divider after a channel tab is shown, using the
 * shared MainWindowState tab list and current page. Convert returns false for a null value, for
 * the current page, for the tab just before the current one and for the last tab, and true
 * otherwise. ConvertBack throws, so bindings must be one-way. The constructor is private, so the
 * shared Instance is the only object.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LabelCloud.WPFUI.Converter
{
    //决定渠道按钮之间的间隔条是否可见
    public class ChannelButtonSplitLineVisableConverter : IValueConverter
    {
        public static IValueConverter Instance { get; } = new ChannelButtonSplitLineVisableConverter();

        private ChannelButtonSplitLineVisableConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var channelPageState = value as ChannelPageState;
            if (value == null)
                return false;
            if (channelPageState == MainWindowState.Instance.CurrentChannelPage)
                return false;
            var currentIndex = MainWindowState.Instance.ChannelTabs.IndexOf(channelPageState as ChannelPageState);
            var tagIndex = MainWindowState.Instance.ChannelTabs.IndexOf(MainWindowState.Instance.CurrentChannelPage);
            // Example: with tabs A, B, C, D and C current, B has index 1 = 2-1 and gets false. D
            // fails the next check because 3+1 >= 4, so only A gets true.
            if (currentIndex == tagIndex - 1)
                return false;
            if (currentIndex + 1 >= MainWindowState.Instance.ChannelTabs.Count)
                return false;

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
