/*
 * Provides conversion and DataTable helpers as extension methods. Every ConvertTo and GetValue
 * method uses Convert.ChangeType and swallows any failure, returning default(T) or the given
 * fallback. Callers therefore can't tell a failed conversion from a genuine default value.
 */
using System;
using System.Data;

namespace Selvirio.Business
{
    public static class SelvirioExtensions
    {
        /// <summary>
        /// For int, "12" gives 12, while "abc" or DBNull gives 0. The conversion uses the current
        /// culture.
        /// </summary>
        public static T ConvertTo<T>(this object target)
        {
            try
            {
                return (T)Convert.ChangeType(target, typeof(T));
            }
            catch
            {
                return default(T);
            }
        }

        public static T ConvertTo<T>(this object target, T defaultValue)
        {
            try
            {
                return (T)Convert.ChangeType(target, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// string.Format with the string as the format.
        /// </summary>
        public static string FormatWith(this string format, params object[] arguments)
        {
            return string.Format(format, arguments);
        }

        /// <summary>
        /// The row's values by column name (Global.ConvertRecord).
        /// </summary>
        public static Selvirio.Common.IgnoreCaseHashtable ConvertRecord(this DataRow row, params string[] ignoreField)
        {
            return Selvirio.Common.Global.ConvertRecord(row, ignoreField);
        }

        /// <summary>
        /// ExportSheets relies on this for bool cells. A DBNull or unconvertible field gives
        /// default(T), and so does a misspelled column name, whose lookup error is caught too.
        /// </summary>
        public static T GetValue<T>(this DataRowView target, string fieldName)
        {
            try
            {
                return (T)System.Convert.ChangeType(target[fieldName], typeof(T));
            }
            catch
            {
                return default(T);
            }
        }
        public static T GetValue<T>(this DataRowView target, int fieldIndex)
        {
            try
            {
                return (T)System.Convert.ChangeType(target[fieldIndex], typeof(T));
            }
            catch
            {
                return default(T);
            }
        }

        public static T GetValue<T>(this DataRow target, string fieldName)
        {
            try
            {
                return (T)System.Convert.ChangeType(target[fieldName], typeof(T));
            }
            catch
            {
                return default(T);
            }
        }
        public static T GetValue<T>(this DataRow target, int fieldIndex)
        {
            try
            {
                return (T)System.Convert.ChangeType(target[fieldIndex], typeof(T));
            }
            catch
            {
                return default(T);
            }
        }

        public static DataColumn AddColumn(this DataTable target, string columnName, Type dataType, string caption = "")
        {
            // An existing column is returned as is, even if its type or caption differ, so
            // repeated calls don't throw.
            if (target.Columns.Contains(columnName))
            {
                return target.Columns[columnName];
            }
            DataColumn col = target.Columns.Add(columnName, dataType);
            // Without a caption, the column keeps DataColumn's default caption, which is its name.
            if (!string.IsNullOrEmpty(caption))
            {
                col.Caption = caption;
            }
            col.ReadOnly = false;
            return col;
        }

    }
}
