/*
 * IServicePortal maps one Request to a Response; IServiceCenter inherits it and adds
 * client-addressed invoke, one-way invoke returning nothing, and casts with or without a client
 * list.
 */
namespace Selvirio.Communication
{
    public interface IServiceCenter : IServicePortal
    {
        Response Invoke(string clientId, Request request);
        void InvokeOneway(string clientId, Request request);
        void Cast(Request request);
        void CastFor(string[] clients, Request request);
    }

    public interface IServicePortal
    {
        Response Invoke(Request request);
    }
}
