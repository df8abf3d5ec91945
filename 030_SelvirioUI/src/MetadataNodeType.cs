/*
 * Internal set of eight metadata tree node kinds, from catalog to logical relation table.
 */
namespace Selvirio.UI
{
    enum MetadataNodeType
    {
        Catalog,
        SourceTable,
        SourceColumns,
        SourceColumn,
        LogicalTable,
        LogicalColumns,
        LogicalRelationTables,
        LogicalRelationTable
    }
}
