// Stand-in for ZeroC Ice's exception hierarchy: the local (run-time) exceptions the stand-in raises
// and the user/unknown exceptions that carry a servant's failure back to the caller.
namespace Ice
{
    public abstract class Exception : System.Exception
    {
        protected Exception()
        {
        }

        protected Exception(string message) : base(message)
        {
        }

        protected Exception(string message, System.Exception inner) : base(message, inner)
        {
        }

        public virtual string ice_name()
        {
            return GetType().FullName.Replace(".", "::");
        }
    }

    public abstract class LocalException : Exception
    {
        protected LocalException()
        {
        }

        protected LocalException(string message) : base(message)
        {
        }

        protected LocalException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    public abstract class UserException : Exception
    {
        protected UserException()
        {
        }

        protected UserException(string message) : base(message)
        {
        }
    }

    /// <summary>The servant failed with an exception that is no Ice exception; unknown holds its text.</summary>
    public class UnknownException : LocalException
    {
        public string unknown;

        public UnknownException(string unknown) : base(unknown)
        {
            this.unknown = unknown;
        }

        public UnknownException(string unknown, System.Exception inner) : base(unknown, inner)
        {
            this.unknown = unknown;
        }
    }

    public class UnknownLocalException : UnknownException
    {
        public UnknownLocalException(string unknown) : base(unknown)
        {
        }
    }

    public class UnknownUserException : UnknownException
    {
        public UnknownUserException(string unknown) : base(unknown)
        {
        }

        public UnknownUserException(string unknown, System.Exception inner) : base(unknown, inner)
        {
        }
    }

    public abstract class RequestFailedException : LocalException
    {
        public Identity id;
        public string facet;
        public string operation;

        protected RequestFailedException(Identity id, string facet, string operation)
            : base(string.Format("{0}: identity `{1}' facet `{2}' operation `{3}'",
                                 "request failed", Util.identityToString(id), facet, operation))
        {
            this.id = id;
            this.facet = facet;
            this.operation = operation;
        }
    }

    public class ObjectNotExistException : RequestFailedException
    {
        public ObjectNotExistException(Identity id, string facet, string operation) : base(id, facet, operation)
        {
        }
    }

    public class FacetNotExistException : RequestFailedException
    {
        public FacetNotExistException(Identity id, string facet, string operation) : base(id, facet, operation)
        {
        }
    }

    public class OperationNotExistException : RequestFailedException
    {
        public OperationNotExistException(Identity id, string facet, string operation) : base(id, facet, operation)
        {
        }
    }

    public class SocketException : LocalException
    {
        public SocketException(string message, System.Exception inner = null) : base(message, inner)
        {
        }
    }

    public class ConnectFailedException : SocketException
    {
        public ConnectFailedException(string message, System.Exception inner = null) : base(message, inner)
        {
        }
    }

    public class ConnectionRefusedException : ConnectFailedException
    {
        public ConnectionRefusedException(string message, System.Exception inner = null) : base(message, inner)
        {
        }
    }

    public class ConnectionLostException : SocketException
    {
        public ConnectionLostException(string message, System.Exception inner = null) : base(message, inner)
        {
        }
    }

    public class CommunicatorDestroyedException : LocalException
    {
        public CommunicatorDestroyedException() : base("communicator destroyed")
        {
        }
    }

    public class TwowayOnlyException : LocalException
    {
        public string operation;

        public TwowayOnlyException(string operation) : base("operation `" + operation + "' needs a twoway proxy")
        {
            this.operation = operation;
        }
    }

    public class MarshalException : LocalException
    {
        public MarshalException(string message) : base(message)
        {
        }
    }

    public class MemoryLimitException : MarshalException
    {
        public MemoryLimitException(string message) : base(message)
        {
        }
    }

    public class AlreadyRegisteredException : LocalException
    {
        public string kindOfObject;
        public string id;

        public AlreadyRegisteredException(string kindOfObject, string id)
            : base(kindOfObject + " `" + id + "' is already registered")
        {
            this.kindOfObject = kindOfObject;
            this.id = id;
        }
    }

    public class EndpointParseException : LocalException
    {
        public EndpointParseException(string str) : base("cannot parse endpoint `" + str + "'")
        {
        }
    }

    public class ProxyParseException : LocalException
    {
        public ProxyParseException(string str) : base("cannot parse proxy `" + str + "'")
        {
        }
    }
}
