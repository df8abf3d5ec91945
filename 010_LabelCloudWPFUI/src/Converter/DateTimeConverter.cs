/*
 * Formats a DateTime as an expiry caption with a fixed Chinese pattern, and converts back with
 * DateTime.Parse on the value's string form.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LabelCloud.WPFUI.Converter
{
    [ValueConversion(typeof (DateTime), typeof (string))]
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unchecked cast throws if the bound value is null or is not a DateTime.
            return ((DateTime) value).ToString("有效期至 yyyy年MM月dd日");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DateTime.Parse(value.ToString());
        }
    }
}
