// Stand-in for ZeroC Ice's servant base (Ice.Object / Ice.ObjectImpl): the built-in operations
// ice_ping and ice_isA, and the dispatch entry the generated Disp_ classes extend.
namespace Ice
{
    public interface Object
    {
        void ice_ping(Current current);

        bool ice_isA(string s, Current current);

        /// <summary>Reads the in-parameters of current.operation from inS, runs it and writes the reply into inS.</summary>
        void dispatch__(IceInternal.Incoming inS, Current current);
    }

    public abstract class ObjectImpl : Object
    {
        public virtual void ice_ping(Current current)
        {
        }

        public virtual bool ice_isA(string s, Current current)
        {
            return s == "::Ice::Object";
        }

        public virtual void dispatch__(IceInternal.Incoming inS, Current current)
        {
            switch (current.operation)
            {
                case "ice_ping":
                {
                    inS.readEmptyParams();
                    ice_ping(current);
                    inS.writeEmptyParams();
                    return;
                }
                case "ice_isA":
                {
                    var is__ = inS.startReadParams();
                    var id = is__.readString();
                    inS.endReadParams();
                    var ret = ice_isA(id, current);
                    inS.startWriteParams(FormatType.DefaultFormat).writeBool(ret);
                    inS.endWriteParams();
                    return;
                }
            }
            throw new OperationNotExistException(current.id, current.facet, current.operation);
        }
    }
}
