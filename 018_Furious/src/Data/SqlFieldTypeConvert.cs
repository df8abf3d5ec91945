/*
 * Translates between FieldType values and the type names nvarchar, uniqueidentifier, int, bigint,
 * numeric, image, bit and datetime. ToSqlType has a bare-name overload and a FieldInfo overload
 * that adds length or precision. ToFieldType accepts a wider set of names and folds several into
 * one FieldType, so reading a type and writing it back can change it.
 */
using System;

namespace Furious.Data
{
    [Serializable]
    public class SqlFieldTypeConvert : IFieldTypeConvert
    {
        /// <summary>
        /// A value without a case, such as an unchecked int cast, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string ToSqlType(FieldType filedType)
        {
            switch (filedType)
            {
                case FieldType.String:
                    return "nvarchar";
                case FieldType.Guid:
                    return "uniqueidentifier";
                case FieldType.Int:
                    return "int";
                case FieldType.Long:
                    return "bigint";
                case FieldType.Float:
                    return "numeric";
                case FieldType.Binary:
                    return "image";
                case FieldType.Boolean:
                    return "bit";
                case FieldType.DateTime:
                    return "datetime";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public string ToSqlType(FieldInfo fileInfo)
        {
            string fildeTypeString = "";
            switch (fileInfo.FieldType)
            {
                case FieldType.Boolean:
                    fildeTypeString = "bit";
                    break;
                case FieldType.Int:
                    fildeTypeString = "int";
                    break;
                case FieldType.Long:
                    fildeTypeString = "bigint";
                    break;
                case FieldType.Float:
                    // Precision 18 and scale 4 give "numeric(18, 4)"; a String field with
                    // MaxLength 100 gives "nvarchar(100)".
                    fildeTypeString = string.Format("numeric({0}, {1})", fileInfo.PrecisionLength, fileInfo.ScaleLength);
                    break;
                case FieldType.Binary:
                    fildeTypeString = "image";
                    break;
                case FieldType.Guid:
                    fildeTypeString = "uniqueidentifier";
                    break;
                case FieldType.DateTime:
                    fildeTypeString = "datetime";
                    break;
                case FieldType.String:
                    fildeTypeString = string.Format("nvarchar({0})", fileInfo.MaxLength);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return fildeTypeString;
        }

        public FieldType ToFieldType(string sqlType)
        {
            // Compared after trimming and lowercasing, with no length stripped, so "nvarchar(50)"
            // throws ArgumentOutOfRangeException.
            switch (sqlType.Trim().ToLower())
            {
                // varchar, char, xml, text and ntext all read as String, which ToSqlType writes
                // back as nvarchar.
                case "varchar":
                case "char":
                case "xml":
                    return FieldType.String;
                case "nvarchar":
                case "nchar":
                    return FieldType.String;
                case "text":
                    return FieldType.String;
                case "ntext":
                    return FieldType.String;
                case "uniqueidentifier":
                    return FieldType.Guid;
                // smallint and tinyint read as Int and are written back as int.
                case "int":
                case "smallint":
                case "tinyint":
                    return FieldType.Int;
                case "bigint":
                    return FieldType.Long;
                // float, real and the money types read as Float and are written back as numeric
                // with the field's precision and scale.
                case "float":
                case "real":
                case "numeric":
                case "decimal":
                case "money":
                case "smallmoney":
                    return FieldType.Float;
                // All three binary names read as Binary, which is written back as image.
                case "image":
                case "binary":
                case "varbinary":
                    return FieldType.Binary;
                case "bit":
                    return FieldType.Boolean;
                case "datetime":
                case "smalldatetime":
                    return FieldType.DateTime;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
