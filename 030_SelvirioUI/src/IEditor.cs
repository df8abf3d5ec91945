/*
 * Lets an editor expose one read-write parameter value, typed as object.
 */
namespace Selvirio.UI
{
    public interface IEditor
    {
        object ParamValue
        {
            get;
            set;
        }
    }
}
