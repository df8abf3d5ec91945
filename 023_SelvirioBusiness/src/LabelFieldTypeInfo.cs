/*
 * Maps the LabelFieldType enum to localized display captions and to .NET types, and maps .NET
 * types back to the enum. A LabelFieldTypeInfo instance wraps one value in CurrentType so that
 * ToString shows its caption through the static GetCaption. The Convert overloads chain from
 * object to int to enum to Type. Type-to-enum conversion is not a round trip: Memo becomes string,
 * which maps back to Text.
 */
namespace Selvirio.Business
{
    using System;
    using Selvirio.Data;
    using Selvirio.Common;
    using ICSharpCode.SharpZipLib.Zip;
    using Newtonsoft.Json;
    using System.Linq;

    #region LabelFieldType 类型转换函数
    public class LabelFieldTypeInfo
    {
        /// <summary>
        /// Looks up a server-side language string keyed by the field type, and throws
        /// ArgumentOutOfRangeException for values outside the listed members.
        /// </summary>
        public static String GetCaption(LabelFieldType fieldType)
        {
            switch (fieldType)
            {
                case LabelFieldType.Boolean:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Boolean");
                case LabelFieldType.Text:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Text");
                case LabelFieldType.Int:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Int");
                case LabelFieldType.Double:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Double");
                case LabelFieldType.Date:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Date");
                case LabelFieldType.Time:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Time");
                case LabelFieldType.DateTime:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_DateTime");
                case LabelFieldType.Memo:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Memo");
                case LabelFieldType.Attachment:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Attachment");
                case LabelFieldType.Guid:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Guid");
                case LabelFieldType.Lookup:
                    return Global.GetLangAtServer("Global_BaseData_FieldType_Lookup");
                case LabelFieldType.Float:
                case LabelFieldType.Image:
                case LabelFieldType.ImageLink:
                case LabelFieldType.VectorDiagram:
                case LabelFieldType.Bignumber:
                    // The key is built from the enum member name, so Float looks up
                    // "Global_BaseData_FieldType_Float".
                    return Global.GetLangAtServer("Global_BaseData_FieldType_" + fieldType);
                default:
                    throw new ArgumentOutOfRangeException("fieldType");
            }
        }

        public LabelFieldType CurrentType { get; set; }

        /// <summary>
        /// 展示需要的文字
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return LabelFieldTypeInfo.GetCaption(CurrentType);
        }

        public LabelFieldTypeInfo() { }
        public LabelFieldTypeInfo(LabelFieldType fieldType)
        {
            CurrentType = fieldType;
        }
        /// <summary>
        /// Accepts an untyped value such as a boxed enum or int; any failing cast, null included,
        /// leaves CurrentType as Text.
        /// </summary>
        public LabelFieldTypeInfo(Object fieldType)
        {
            try
            {
                CurrentType = (LabelFieldType)fieldType;
            }
            catch
            {
                CurrentType = LabelFieldType.Text;
            }
        }

        /// <summary>
        /// Coerces the value to int with Convert.ChangeType, so "3" becomes 3 before the enum cast;
        /// exceptions from ChangeType reach the caller.
        /// </summary>
        public static Type Convert(Object objValue)
        {
            return Convert((int)System.Convert.ChangeType(objValue, typeof(int)));
        }

        public static Type Convert(int fieldType)
        {
            // The cast does not check the number, so an undefined value reaches the default branch
            // of the enum overload and throws there.
            return Convert((LabelFieldType)fieldType);
        }
        /// <summary>
        /// Several field types share one .NET type: Text, Memo, Attachment, Lookup and all image
        /// kinds give string, and Date, Time and DateTime give DateTime.
        /// </summary>
        public static Type Convert(LabelFieldType fieldType)
        {
            switch (fieldType)
            {
                case LabelFieldType.Boolean:
                    return typeof(bool);
                case LabelFieldType.Text:
                case LabelFieldType.Memo:
                    return typeof(string);
                case LabelFieldType.Int:
                    return typeof(int);
                case LabelFieldType.Double:
                    return typeof(Double);
                case LabelFieldType.Date:
                case LabelFieldType.Time:
                case LabelFieldType.DateTime:
                    return typeof(DateTime);
                case LabelFieldType.Attachment:
                    return typeof(String);
                case LabelFieldType.Lookup:
                    return typeof(String);
                case LabelFieldType.Guid:
                    return typeof(Guid);
                case LabelFieldType.Float:
                    return typeof(Double);
                case LabelFieldType.Bignumber:
                    return typeof(Decimal);
                case LabelFieldType.Image:
                case LabelFieldType.ImageLink:
                case LabelFieldType.VectorDiagram:
                    return typeof(String);
                default:
                    throw new ArgumentOutOfRangeException("fieldType");
            }
        }

        /// <summary>
        /// Reverse mapping that always picks one representative type: every listed integer width
        /// becomes Int, and Double, Decimal and float all become Double, although Bignumber maps
        /// forward to Decimal; any other type throws.
        /// </summary>
        public static LabelFieldType Convert(Type baseType)
        {
            if (baseType == typeof(String))
                return LabelFieldType.Text;
            else if (baseType == typeof(Boolean))
                return LabelFieldType.Boolean;
            else if (baseType == typeof(DateTime))
                return LabelFieldType.DateTime;
            else if (baseType == typeof(int) || baseType == typeof(Int16) || baseType == typeof(Int32) || baseType == typeof(Int64))
                return LabelFieldType.Int;
            else if (baseType == typeof(Double) || baseType == typeof(Decimal) || baseType == typeof(float))
                return LabelFieldType.Double;
            else if (baseType == typeof(Guid))
                return LabelFieldType.Guid;
            else
                throw new ArgumentOutOfRangeException();
        }
    }
    #endregion
}
