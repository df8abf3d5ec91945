// Stand-in for ZeroC Ice's proxies (Ice.ObjectPrx / Ice.ObjectPrxHelperBase): an identity, facet,
// mode and context plus either endpoints (connections are opened and shared per communicator) or
// one fixed connection (Connection.createProxy). The protected members are what the generated
// PrxHelper classes build their operations with.
using System;
using System.Collections.Generic;
using IceInternal;

namespace Ice
{
    public interface ObjectPrx
    {
        ObjectPrx ice_twoway();

        ObjectPrx ice_oneway();

        ObjectPrx ice_facet(string newFacet);

        /// <summary>
        /// Ice also offers ice_ping() with no context; only the form taking a context exists in
        /// this stub.
        /// </summary>
        void ice_ping(Dictionary<string, string> context__);

        bool ice_isA(string id__);

        bool ice_isA(string id__, Dictionary<string, string> context__);

        Dictionary<string, string> ice_getContext();

        Connection ice_getConnection();
    }

    public class ObjectPrxHelperBase : ObjectPrx
    {
        private Reference reference_;

        internal Reference reference__()
        {
            return reference_;
        }

        internal void setup__(Reference reference)
        {
            reference_ = reference;
        }

        /// <summary>A proxy of the same class as this one, over another reference.</summary>
        private ObjectPrx newInstance__(Reference reference)
        {
            var proxy = (ObjectPrxHelperBase)Activator.CreateInstance(GetType());
            proxy.setup__(reference);
            return proxy;
        }

        public ObjectPrx ice_twoway()
        {
            return reference_.twoway ? this : newInstance__(reference_.changeMode(true));
        }

        public ObjectPrx ice_oneway()
        {
            return reference_.twoway ? newInstance__(reference_.changeMode(false)) : this;
        }

        public ObjectPrx ice_facet(string newFacet)
        {
            newFacet = newFacet ?? "";
            return newFacet == reference_.facet ? this : newInstance__(reference_.changeFacet(newFacet));
        }

        public void ice_ping(Dictionary<string, string> context__)
        {
            var result = new OnewayOutgoingAsync<object>(this, "ice_ping", null, null);
            try
            {
                result.prepare("ice_ping", OperationMode.Nonmutating, context__, true, true);
                result.writeEmptyParams();
                result.invoke();
            }
            catch (Exception ex)
            {
                result.abort(ex);
            }
            end__(result, "ice_ping");
        }

        public bool ice_isA(string id__)
        {
            return ice_isA(id__, null, false);
        }

        public bool ice_isA(string id__, Dictionary<string, string> context__)
        {
            return ice_isA(id__, context__, true);
        }

        private bool ice_isA(string id__, Dictionary<string, string> context__, bool explicitCtx__)
        {
            checkTwowayOnly__("ice_isA");
            var result = new TwowayOutgoingAsync<object>(this, "ice_isA", null, null);
            try
            {
                result.prepare("ice_isA", OperationMode.Nonmutating, context__, explicitCtx__, true);
                result.startWriteParams(FormatType.DefaultFormat).writeString(id__);
                result.endWriteParams();
                result.invoke();
            }
            catch (Exception ex)
            {
                result.abort(ex);
            }
            var outAsync = OutgoingAsync.check(result, this, "ice_isA");
            try
            {
                if (!outAsync.wait())
                {
                    try
                    {
                        outAsync.throwUserException();
                    }
                    catch (UserException ex)
                    {
                        throw new UnknownUserException(ex.ice_name(), ex);
                    }
                }
                var ret = outAsync.startReadParams().readBool();
                outAsync.endReadParams();
                return ret;
            }
            finally
            {
                outAsync.cacheMessageBuffers();
            }
        }

        /// <summary>A copy of the proxy's own context (never null).</summary>
        public Dictionary<string, string> ice_getContext()
        {
            return new Dictionary<string, string>(reference_.context);
        }

        /// <summary>The connection the proxy's calls go over, opened now if there is none yet.</summary>
        public Connection ice_getConnection()
        {
            return reference_.getConnection();
        }

        protected void copyFrom__(ObjectPrx from)
        {
            reference_ = ((ObjectPrxHelperBase)from).reference_;
        }

        protected void checkTwowayOnly__(string name)
        {
            if (!reference_.twoway)
                throw new TwowayOnlyException(name);
        }

        /// <summary>
        /// Unlike Ice, where this check for asynchronous calls throws System.ArgumentException,
        /// this stub throws TwowayOnlyException, the same as checkTwowayOnly__.
        /// </summary>
        protected void checkAsyncTwowayOnly__(string name)
        {
            if (!reference_.twoway)
                throw new TwowayOnlyException(name);
        }

        /// <summary>Result of an operation that returns nothing: the call waits for a reply only
        /// when the proxy is twoway.</summary>
        protected OnewayOutgoingAsync<T> getOnewayOutgoingAsync<T>(string operation, ProxyOnewayCallback<T> completed, object cookie)
        {
            return new OnewayOutgoingAsync<T>(this, operation, completed, cookie);
        }

        protected TwowayOutgoingAsync<T> getTwowayOutgoingAsync<T>(string operation, ProxyTwowayCallback<T> completed, object cookie)
        {
            return new TwowayOutgoingAsync<T>(this, operation, completed, cookie);
        }

        /// <summary>Ends a call that returns nothing: waits for it and throws what it failed with.</summary>
        protected void end__(AsyncResult r, string operation)
        {
            var outAsync = OutgoingAsync.check(r, this, operation);
            try
            {
                if (!outAsync.wait())
                {
                    try
                    {
                        outAsync.throwUserException();
                    }
                    catch (UserException ex)
                    {
                        throw new UnknownUserException(ex.ice_name(), ex);
                    }
                }
                outAsync.readEmptyParams();
            }
            finally
            {
                outAsync.cacheMessageBuffers();
            }
        }
    }
}
