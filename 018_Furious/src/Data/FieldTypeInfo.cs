/*
 * Maps a FieldType to and from its other forms: an int, a type name, or a CLR Type, and back to a
 * CLR Type or to a value converted to that type. Each constructor only sets FieldType, and
 * GetDataType and FormatValueType switch on it. The Type constructor and GetDataType are not
 * inverses: short and byte come back as int, and float and decimal come back as double.
 */
using System;

namespace Furious.Data
{
    [Serializable]
    public class FieldTypeInfo
    {
        public FieldType FieldType { get; set; }

        /// <summary>
        /// The cast is not checked, so an int that names no FieldType member is stored as is and
        /// later falls to the default branches.
        /// </summary>
        public FieldTypeInfo(int enumValue)
        {
            FieldType = (FieldType)enumValue;
        }

        public FieldTypeInfo(FieldType fieldType)
        {
            FieldType = fieldType;
        }

        /// <summary>
        /// Matched after lowercasing and trimming, so " Int " gives Int. An unmatched name leaves
        /// FieldType at the enum's default value, and a null name throws NullReferenceException.
        /// </summary>
        public FieldTypeInfo(string fieldType)
        {
            switch (fieldType.ToLower().Trim())
            {
                case "boolean":
                    FieldType = FieldType.Boolean;
                    break;
                case "int":
                    FieldType = FieldType.Int;
                    break;
                case "float":
                    FieldType = FieldType.Float;
                    break;
                case "guid":
                    FieldType = FieldType.Guid;
                    break;
                case "datetime":
                    FieldType = FieldType.DateTime;
                    break;
                case "string":
                    FieldType = FieldType.String;
                    break;
                case "long":
                    FieldType = FieldType.Long;
                    break;
                case "binary":
                    FieldType = FieldType.Binary;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Several CLR types share one FieldType: int, short and byte become Int, and double, float
        /// and decimal become Float. Any type not listed, including null, becomes String.
        /// </summary>
        public FieldTypeInfo(Type dataType)
        {
            if (dataType==typeof(bool))
            {
                FieldType = FieldType.Boolean;
            }
            else if (dataType == typeof(long))
            {
                FieldType = FieldType.Long;
            }
            else if (dataType == typeof(int) || dataType == typeof(short) || dataType == typeof(byte))
            {
                FieldType = FieldType.Int;
            }
            else if (dataType == typeof(double) || dataType == typeof(float) || dataType == typeof(decimal))
            {
                FieldType = FieldType.Float;
            }
            else if (dataType == typeof(Guid))
            {
                FieldType = FieldType.Guid;
            }
            else if (dataType == typeof(DateTime))
            {
                FieldType = FieldType.DateTime;
            }
            else if (dataType == typeof(string))
            {
                FieldType = FieldType.String;
            }
            else if (dataType == typeof(byte[]))
            {
                FieldType = FieldType.Binary;
            }
            else
            {
                FieldType = FieldType.String;
            }
        }

        /// <summary>
        /// A FieldType without a case, such as an unchecked int from the int constructor, maps to
        /// string.
        /// </summary>
        public Type GetDataType()
        {
            switch (FieldType)
            {
                case FieldType.Boolean:
                    return typeof (bool);
                case FieldType.Int:
                    return typeof (int);
                case FieldType.Long:
                    return typeof(long);
                case FieldType.Float:
                    return typeof (double);
                case FieldType.Guid:
                    return typeof (Guid);
                case FieldType.DateTime:
                    return typeof(DateTime);
                case FieldType.String:
                    return typeof(string);
                case FieldType.Binary:
                    return typeof(byte[]);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Converts through System.Convert, so "12" with Int gives 12, and a non-numeric string
        /// throws FormatException. Guid parses value.ToString(), which fails on null. Binary is a
        /// plain cast that throws InvalidCastException for anything but byte[] or null.
        /// </summary>
        public object FormatValueType(object value)
        {
            switch (FieldType)
            {
                case FieldType.Boolean:
                    return Convert.ToBoolean(value);
                case FieldType.Int:
                    return Convert.ToInt32(value);
                case FieldType.Long:
                    return Convert.ToInt64(value);
                case FieldType.Float:
                    return Convert.ToDouble(value);
                case FieldType.Guid:
                    return new Guid(value.ToString());
                case FieldType.DateTime:
                    return Convert.ToDateTime(value);
                case FieldType.String:
                    return Convert.ToString(value);
                case FieldType.Binary:
                    return (byte[])value;
                default:
                    return value;
            }
        }

        public override string ToString()
        {
            return FieldType.ToString();
        }
    }
}
