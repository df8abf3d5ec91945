/*
 * Exposes a read-only service key that identifies a proxied method's service.
 */
namespace Furious.Proxys
{
    public interface IProxyMethod
    {
        string ServiceKey { get;}
    }
}
