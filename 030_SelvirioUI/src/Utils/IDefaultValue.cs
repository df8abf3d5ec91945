// Written for the build from its one implementer (ConfigDefaultValue): a default value of a data type
// from a default-value expression.
namespace Selvirio.UI.Utils
{
    public interface IDefaultValue
    {
        object GetDefaultValue(string dataTypeStr, string dftValueExpression);
    }
}
