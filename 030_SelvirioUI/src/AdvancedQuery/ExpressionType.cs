/*
 * Names four kinds of expression parts used by advanced queries.
 */
namespace Selvirio.UI.AdvancedQuery
{
    public enum ExpressionType
    {
        Alias,
        Field,
        QualifiedName,
        Arguments
    }
}
