/*
 * Declares mapping a FieldType or FieldInfo to a SQL type name, and a SQL type name back to a
 * FieldType only.
 */
namespace Furious.Data
{
    public interface IFieldTypeConvert
    {
        string ToSqlType(FieldType filedType);

        string ToSqlType(FieldInfo fileInfo);

        FieldType ToFieldType(string sqlType);
    }
}
