// Stand-in for ZeroC Ice's Communicator, ObjectAdapter and Connection interfaces (implemented in
// IceInternal by CommunicatorI, ObjectAdapterI and ConnectionI).
namespace Ice
{
    public interface Communicator
    {
        /// <summary>endpoints: "tcp -h host -p port" (several separated by ':').</summary>
        ObjectAdapter createObjectAdapterWithEndpoints(string name, string endpoints);

        /// <summary>An adapter on the endpoints of property name.Endpoints; "" gives one with no
        /// endpoints, to be set on outgoing connections (bidirectional callbacks).</summary>
        ObjectAdapter createObjectAdapter(string name);

        /// <summary>"identity:tcp -h host -p port".</summary>
        ObjectPrx stringToProxy(string str);

        Identity stringToIdentity(string str);

        void destroy();
    }

    public interface ObjectAdapter
    {
        void add(Object servant, Identity id);

        void activate();

        void destroy();
    }

    public interface Connection
    {
        /// <summary>A proxy whose calls go over this connection to the object id of the adapter
        /// the peer has set on it.</summary>
        ObjectPrx createProxy(Identity id);

        ObjectAdapter getAdapter();

        /// <summary>Requests arriving over this connection are dispatched to adapter.</summary>
        void setAdapter(ObjectAdapter adapter);
    }
}
