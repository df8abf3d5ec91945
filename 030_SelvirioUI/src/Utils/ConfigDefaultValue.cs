/*
 * Turns a type name and a default-value expression into a typed value. An empty expression gives
 * string.Empty for strings, "{GetTime}" gives the current time, a leading "$" reads a path from
 * the passport's properties, and other text goes through Convert. Only string, int, long, float,
 * decimal, double and DateTime are converted; other types throw NotSupportedException.
 */
using Selvirio.Authentication;
using System;
using Selvirio.Common;

namespace Selvirio.UI.Utils
{
    public class ConfigDefaultValue : IDefaultValue
    {

        #region Implementation of IDefaultValue

        public object GetDefaultValue(string dataTypeStr, string dftValueExpression)
        {
            // Passing false makes an unknown name yield null instead of throwing, so such a name
            // matches none of the type checks below.
            Type dataType = Type.GetType(dataTypeStr, false);
            if (string.IsNullOrEmpty(dftValueExpression)) {
                if (dataType == typeof(string)) {
                   return string.Empty;
                }
                throw new ArgumentNullException("dftValueExpression");
            }
            // Checked before any type dispatch, so DateTime.Now is returned whatever dataType
            // names.
            if (string.Equals(dftValueExpression, "{GetTime}", StringComparison.InvariantCultureIgnoreCase))
            {
                return  DateTime.Now;
            }
          
            // Text starting with "$" is read from the passport properties and converted to the data type.
            // A null or empty expression has already been handled above.
            if (dftValueExpression.StartsWith("$")) {
                // Substring(1) drops the marker, so "$A.B" looks up the path "A.B".
                return ReadContentVars(dataType, dftValueExpression.Substring(1));
            }
            if (dataType == typeof(string))
                return dftValueExpression;

            // Parsing uses the current culture; "abc" for int throws FormatException.
            if (dataType == typeof(int))
                return Convert.ToInt32(dftValueExpression);
            if (dataType == typeof(long))
                return Convert.ToInt64(dftValueExpression);
            // Float and decimal also come back boxed as double, so "1.5" for decimal yields the
            // double 1.5.
            if (dataType == typeof(float) || dataType == typeof(decimal) ||
                 dataType == typeof(double))
                return Convert.ToDouble(dftValueExpression);

            if (dataType == typeof(DateTime))
                return Convert.ToDateTime(dftValueExpression);
            throw new NotSupportedException(string.Format("{0} not support defaultValue", dataTypeStr));
        }
        
        private object ReadContentVars(Type dataType, string expression)
        {
            Passport passport = Global.Instance["Passport"] as Passport;
            // Without a Passport under "Passport" in Global, the result is null for every data
            // type.
            if (passport == null)
                return null;
            object theValue = passport.Properties.GetValueByPath(expression);
            if (dataType == typeof(string))
                return theValue.ToString();

            if (dataType == typeof(int))
                return Convert.ToInt32(theValue);
            if (dataType == typeof(long))
                return Convert.ToInt64(theValue);
            if (dataType == typeof(float) || dataType == typeof(decimal) ||
                 dataType == typeof(double))
                return Convert.ToDouble(theValue);

            if (dataType == typeof(DateTime))
                return Convert.ToDateTime(theValue);

            throw new NotSupportedException(string.Format("{1}[${0}] not support $", expression, dataType.Name));

        }

        #endregion
    }
}
