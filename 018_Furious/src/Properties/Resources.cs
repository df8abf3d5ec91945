namespace Furious.Properties
{
    /// <summary>
    /// The resources the code reads. The licence public key is not shipped: without it no licence
    /// file verifies and SessionManagerBase falls back to its own no-licence rules.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// RSA public key blob that signs License.licx; not part of this build.
        /// </summary>
        internal static byte[] PublicKey
        {
            get { return null; }
        }

        /// <summary>
        /// Run once when the Python engine is made; __Path__ is the program's folder.
        /// </summary>
        internal static string PythonInit
        {
            get { return "import sys\r\nsys.path.append(__Path__)\r\n"; }
        }

        /// <summary>
        /// Columns of one table on SQL Server: {0} is the database, {1} the table name.
        /// </summary>
        internal static string ReadSqlClientTableSchema
        {
            get
            {
                return "SELECT c.name AS FieldName,\r\n" +
                       " CASE WHEN EXISTS (SELECT 1 FROM [{0}].sys.index_columns ic JOIN [{0}].sys.indexes i ON i.object_id = ic.object_id AND i.index_id = ic.index_id" +
                       " WHERE i.is_primary_key = 1 AND ic.object_id = c.object_id AND ic.column_id = c.column_id) THEN 1 ELSE 0 END AS IsPrimary,\r\n" +
                       " CAST(c.is_identity AS int) AS IsIdentity,\r\n" +
                       " CAST(c.is_nullable AS int) AS AllowNull,\r\n" +
                       " t.name AS FieldType,\r\n" +
                       " CASE WHEN t.name IN ('nchar', 'nvarchar') AND c.max_length > 0 THEN c.max_length / 2 ELSE c.max_length END AS FieldLength,\r\n" +
                       " c.precision AS PrecLength,\r\n" +
                       " c.scale AS ScaleLength,\r\n" +
                       " CASE WHEN EXISTS (SELECT 1 FROM [{0}].sys.index_columns ic JOIN [{0}].sys.indexes i ON i.object_id = ic.object_id AND i.index_id = ic.index_id" +
                       " WHERE i.is_unique = 1 AND i.is_primary_key = 0 AND ic.object_id = c.object_id AND ic.column_id = c.column_id) THEN 1 ELSE 0 END AS IsUnique\r\n" +
                       "FROM [{0}].sys.columns c JOIN [{0}].sys.types t ON t.user_type_id = c.user_type_id\r\n" +
                       "WHERE c.object_id = OBJECT_ID(N'[{0}].dbo.{1}')\r\n" +
                       "ORDER BY c.column_id";
            }
        }

        /// <summary>{0} value, {1} column caption, {2} maximum length.</summary>
        internal static string SmartSource_ValidationLengthError
        {
            get { return "The value '{0}' of {1} is longer than {2} characters."; }
        }

        /// <summary>{0} the record limit.</summary>
        internal static string SmartSource_LimitRecordError
        {
            get { return "The query returns more than {0} records."; }
        }

        /// <summary>{0} the error message.</summary>
        internal static string SmartSource_CommitError
        {
            get { return "Saving the changes failed: {0}"; }
        }

        internal static string SmartSource_AcceptChangesHasError
        {
            get { return "The changes cannot be saved while rows have errors."; }
        }

        /// <summary>{0} column caption.</summary>
        internal static string SmartSource_ValidationNotEmpty
        {
            get { return "{0} must not be empty."; }
        }

        /// <summary>{0} column caption, {1} value.</summary>
        internal static string SmartSource_ValidationNotExists
        {
            get { return "{0} '{1}' already exists."; }
        }
    }
}
