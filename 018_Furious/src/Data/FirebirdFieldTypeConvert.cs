/*
 * Translates between FieldType values and Firebird column type names in both directions. The
 * FieldType overload emits bare names, the FieldInfo overload adds MaxLength or precision and
 * scale, and ToFieldType reads bare names back. Binary has no case here and throws
 * ArgumentOutOfRangeException in both ToSqlType overloads.
 */
using System;

namespace Furious.Data
{
    [Serializable]
    public class FirebirdFieldTypeConvert : IFieldTypeConvert
    {
        public string ToSqlType(FieldType filedType)
        {
            switch (filedType)
            {
                case FieldType.String:
                    return "VARCHAR";
                // Guid is written as VARCHAR(38), but ToFieldType reads VARCHAR back as String, so
                // a Guid column does not round-trip.
                case FieldType.Guid:
                    return "VARCHAR(38)";
                case FieldType.Int:
                    return "INTEGER";
                case FieldType.Long:
                    return "BIGINT";
                case FieldType.Float:
                    return "NUMERIC";
                case FieldType.Boolean:
                    return "BLOB";
                case FieldType.DateTime:
                    return "DATE";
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
                    fildeTypeString = "BLOB";
                    break;
                case FieldType.Int:
                    fildeTypeString = "INTEGER";
                    break;
                case FieldType.Long:
                    fildeTypeString = "BIGINT";
                    break;
                case FieldType.Float:
                    // Precision 10 and scale 2 give "NUMERIC(10, 2)"; a String field with
                    // MaxLength 50 gives "VARCHAR(50)".
                    fildeTypeString = string.Format("NUMERIC({0}, {1})", fileInfo.PrecisionLength, fileInfo.ScaleLength);
                    break;
                case FieldType.Guid:
                    fildeTypeString = "VARCHAR(38)";
                    break;
                case FieldType.DateTime:
                    fildeTypeString = "DATE";
                    break;
                case FieldType.String:
                    fildeTypeString = string.Format("VARCHAR({0})", fileInfo.MaxLength);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return fildeTypeString;
        }

        public FieldType ToFieldType(string sqlType)
        {
            // Compared after trimming and uppercasing, so "varchar" matches but "VARCHAR(50)"
            // falls to the default and throws. A null name throws NullReferenceException.
            switch (sqlType.Trim().ToUpper())
            {
                case "VARCHAR":
                case "CHAR":
                    return FieldType.String;
                case "INTEGER":
                case "SMALLINT":
                    return FieldType.Int;
                case "BIGINT":
                    return FieldType.Long;
                case "FLOAT":
                case "NUMERIC":
                case "DECIMAL":
                    return FieldType.Float;
                // BLOB is read as Boolean, matching how both ToSqlType overloads write Boolean.
                case "BLOB":
                    return FieldType.Boolean;
                case "DATE":
                case "TIME":
                case "TIMESTAMP":
                    return FieldType.DateTime;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
