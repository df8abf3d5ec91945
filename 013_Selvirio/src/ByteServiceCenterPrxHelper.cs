/*
 * Client-side proxy for a remote object that takes opaque byte arrays: fire-and-forget sends
 * (Cast, CastFor, ForwardOneway, InvokeOneway), registration calls (Register, Unregister) and two
 * request/reply calls (Forward, Invoke) that return bytes. Each synchronous method delegates to
 * its begin_/end_ pair, so marshalling and reply handling live in one private begin_ method and
 * one end_ method per operation. A private begin_ method prepares the outgoing request, writes the
 * parameters in a fixed order, invokes it and hands back an AsyncResult. The matching end_ method
 * waits for completion and reads any result. Static cast helpers and read__/write__ convert
 * between plain Ice proxies and this type.
 */
namespace Selvirio
{
    namespace Communication
    {
        using System;
        using System.Collections.Generic;
        using System.Runtime.InteropServices;

        /// <summary>
        /// The class implements both ByteServiceCenterPrx and ByteServicePortalPrx, so one proxy
        /// object serves both interfaces. Invoke and InvokeOneway use the Portal callback types;
        /// the remaining operations use the Center callback types.
        /// </summary>
        [ComVisibleAttribute(false), global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.6.1")]
        public sealed class ByteServiceCenterPrxHelper : Ice.ObjectPrxHelperBase, ByteServiceCenterPrx, ByteServicePortalPrx
        {
            /// <summary>
            /// Operation names are sent on the wire and also passed to end__ or OutgoingAsync.check
            /// to match a result to its operation, so they must equal the names the server
            /// dispatches on.
            /// </summary>
            private const string __Cast_name = "Cast";

            /// <summary>
            /// Passing null with the flag false means the caller gave no context, so the request
            /// falls back to whatever context the proxy itself carries.
            /// </summary>
            public void Cast(byte[] request)
            {
                Cast(request, null, false);
            }

            /// <summary>
            /// The true flag marks the dictionary as caller-supplied, even when it is null, so
            /// prepare treats it as explicit rather than as absent.
            /// </summary>
            public void Cast(byte[] request, Dictionary<string, string> context__)
            {
                Cast(request, context__, true);
            }

            /// <summary>
            /// Synchronous form: begin_Cast runs with synchronous set to true and no callback or
            /// cookie, and end_Cast blocks until the call completes and rethrows any failure
            /// recorded by abort.
            /// </summary>
            private void Cast(byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
            {
                end_Cast(begin_Cast(request, context__, explicitCtx__, true, null, null));
            }

            private const string __CastFor_name = "CastFor";

            /// <summary>
            /// Sends the same byte payload with a list of client identifiers; no reply data comes
            /// back, so the method returns as soon as end_CastFor reports completion.
            /// </summary>
            public void CastFor(string[] clients, byte[] request)
            {
                CastFor(clients, request, null, false);
            }

            public void CastFor(string[] clients, byte[] request, Dictionary<string, string> context__)
            {
                CastFor(clients, request, context__, true);
            }

            /// <summary>
            /// Same pattern as Cast: begin then end on the same thread, turning the asynchronous
            /// request into a blocking call.
            /// </summary>
            private void CastFor(string[] clients, byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
            {
                end_CastFor(begin_CastFor(clients, request, context__, explicitCtx__, true, null, null));
            }

            private const string __Forward_name = "Forward";

            public byte[] Forward(string client, byte[] request)
            {
                return Forward(client, request, null, false);
            }

            public byte[] Forward(string client, byte[] request, Dictionary<string, string> context__)
            {
                return Forward(client, request, context__, true);
            }

            /// <summary>
            /// For example, Forward("a", data) reaches this overload with context null and flag
            /// false, then passes checkTwowayOnly__, then begin_Forward(..., synchronous true), and
            /// end_Forward blocks and returns the byte array read from the reply.
            /// </summary>
            private byte[] Forward(string client, byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
            {
                // A reply is needed to return bytes, so the check runs before anything is
                // marshalled; on a proxy not configured for two-way calls it throws here rather
                // than sending a request that can never answer.
                checkTwowayOnly__(__Forward_name);
                return end_Forward(begin_Forward(client, request, context__, explicitCtx__, true, null, null));
            }

            private const string __ForwardOneway_name = "ForwardOneway";

            public void ForwardOneway(string client, byte[] request)
            {
                ForwardOneway(client, request, null, false);
            }

            public void ForwardOneway(string client, byte[] request, Dictionary<string, string> context__)
            {
                ForwardOneway(client, request, context__, true);
            }

            /// <summary>
            /// Takes the same arguments as Forward but returns nothing, so no two-way check is made
            /// and the call goes through the no-reply outgoing path.
            /// </summary>
            private void ForwardOneway(string client, byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
            {
                end_ForwardOneway(begin_ForwardOneway(client, request, context__, explicitCtx__, true, null, null));
            }

            private const string __Register_name = "Register";

            /// <summary>
            /// Writes a client id together with an Ice.Identity; no result is returned.
            /// </summary>
            public void Register(string clientId, Ice.Identity ident)
            {
                Register(clientId, ident, null, false);
            }

            public void Register(string clientId, Ice.Identity ident, Dictionary<string, string> context__)
            {
                Register(clientId, ident, context__, true);
            }

            /// <summary>
            /// Blocks on end_Register, so any Ice exception raised while sending or reported in the
            /// reply surfaces to the caller here.
            /// </summary>
            private void Register(string clientId, Ice.Identity ident, Dictionary<string, string> context__, bool explicitCtx__)
            {
                end_Register(begin_Register(clientId, ident, context__, explicitCtx__, true, null, null));
            }

            private const string __Unregister_name = "Unregister";

            /// <summary>
            /// Mirror of Register with the same parameters and marshalling order, sent under the
            /// Unregister operation name.
            /// </summary>
            public void Unregister(string clientId, Ice.Identity ident)
            {
                Unregister(clientId, ident, null, false);
            }

            public void Unregister(string clientId, Ice.Identity ident, Dictionary<string, string> context__)
            {
                Unregister(clientId, ident, context__, true);
            }

            private void Unregister(string clientId, Ice.Identity ident, Dictionary<string, string> context__, bool explicitCtx__)
            {
                end_Unregister(begin_Unregister(clientId, ident, context__, explicitCtx__, true, null, null));
            }

            /// <summary>
            /// Invoke belongs to the ByteServicePortal interface, as its callback type shows, and
            /// returns the reply payload as bytes.
            /// </summary>
            private const string __Invoke_name = "Invoke";

            public byte[] Invoke(byte[] request)
            {
                return Invoke(request, null, false);
            }

            public byte[] Invoke(byte[] request, Dictionary<string, string> context__)
            {
                return Invoke(request, context__, true);
            }

            private byte[] Invoke(byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
            {
                // Same requirement as Forward: only a two-way proxy can deliver the returned byte
                // array.
                checkTwowayOnly__(__Invoke_name);
                return end_Invoke(begin_Invoke(request, context__, explicitCtx__, true, null, null));
            }

            private const string __InvokeOneway_name = "InvokeOneway";

            /// <summary>
            /// The no-reply counterpart of Invoke; it writes the same single byte array but skips
            /// the two-way check.
            /// </summary>
            public void InvokeOneway(byte[] request)
            {
                InvokeOneway(request, null, false);
            }

            public void InvokeOneway(byte[] request, Dictionary<string, string> context__)
            {
                InvokeOneway(request, context__, true);
            }

            private void InvokeOneway(byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
            {
                end_InvokeOneway(begin_InvokeOneway(request, context__, explicitCtx__, true, null, null));
            }

            
            /// <summary>
            /// Public asynchronous entry points: overloads without a dictionary pass null and
            /// false, overloads with one pass true, and only the overloads taking an AsyncCallback
            /// forward cb__ and cookie__.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServiceCenter_Cast> begin_Cast(byte[] request)
            {
                return begin_Cast(request, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServiceCenter_Cast> begin_Cast(byte[] request, Dictionary<string, string> ctx__)
            {
                return begin_Cast(request, ctx__, true, false, null, null);
            }


            /// <summary>
            /// This overload returns the non-generic AsyncResult because completion is reported
            /// through the untyped AsyncCallback rather than the typed
            /// Callback_ByteServiceCenter_Cast.
            /// </summary>
            public Ice.AsyncResult begin_Cast(byte[] request, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Cast(request, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_Cast(byte[] request, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Cast(request, ctx__, true, false, cb__, cookie__);
            }

            /// <summary>
            /// end__ checks that r__ was produced for the Cast operation, waits for it to finish
            /// and rethrows any stored exception; there is no data to read.
            /// </summary>
            public void end_Cast(Ice.AsyncResult r__)
            {
                end__(r__, __Cast_name);
            }

            
            /// <summary>
            /// Shared path for every Cast call, synchronous or not; the synchronous__ flag is
            /// forwarded to prepare and is the only thing the blocking form changes.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServiceCenter_Cast> begin_Cast(byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                // The result object carries the operation name, the typed completion adapter
                // Cast_completed__ and the caller's cookie, which comes back to the caller when
                // the call completes.
                IceInternal.OnewayOutgoingAsync<Callback_ByteServiceCenter_Cast> result__ = getOnewayOutgoingAsync<Callback_ByteServiceCenter_Cast>(__Cast_name, Cast_completed__, cookie__);
                // An untyped callback is attached only when one was given; the typed overloads
                // pass null and register callbacks later on the returned result.
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                // Any Ice.Exception during prepare, marshalling or invoke is recorded on the
                // result instead of being thrown, so callers observe it at end_Cast or through
                // their callbacks.
                try
                {
                    // Normal mode means the operation is not declared idempotent, so the request
                    // is not treated as safe to repeat.
                    result__.prepare(__Cast_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    // The request bytes are the only parameter and are written between
                    // startWriteParams and endWriteParams, which frame the encapsulation holding
                    // the parameters.
                    BytesHelper.write(result__.startWriteParams(Ice.FormatType.DefaultFormat), request);
                    result__.endWriteParams();
                    // invoke sends the prepared request; in synchronous mode the caller still
                    // waits in end_Cast, not here.
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    // abort marks the result as failed with ex__, so the returned AsyncResult is
                    // already complete when begin_Cast returns.
                    result__.abort(ex__);
                }
                // The result is returned in both the success and the abort case, so end_Cast is
                // always reached with something to inspect.
                return result__;
            }

            /// <summary>
            /// Adapter between the result object and the caller's typed success delegate; a Cast
            /// reply carries no data, so the delegate takes no arguments and is skipped when none
            /// was registered.
            /// </summary>
            private void Cast_completed__(Callback_ByteServiceCenter_Cast cb__)
            {
                if(cb__ != null)
                {
                    cb__();
                }
            }

            
            /// <summary>
            /// Async CastFor overloads follow the same null/false and ctx/true conventions as
            /// begin_Cast.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServiceCenter_CastFor> begin_CastFor(string[] clients, byte[] request)
            {
                return begin_CastFor(clients, request, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServiceCenter_CastFor> begin_CastFor(string[] clients, byte[] request, Dictionary<string, string> ctx__)
            {
                return begin_CastFor(clients, request, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_CastFor(string[] clients, byte[] request, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_CastFor(clients, request, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_CastFor(string[] clients, byte[] request, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_CastFor(clients, request, ctx__, true, false, cb__, cookie__);
            }

            public void end_CastFor(Ice.AsyncResult r__)
            {
                end__(r__, __CastFor_name);
            }

            
            /// <summary>
            /// Writes clients and then request; the server must read them in the same order, so
            /// swapping the two writes would change the message layout.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServiceCenter_CastFor> begin_CastFor(string[] clients, byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                IceInternal.OnewayOutgoingAsync<Callback_ByteServiceCenter_CastFor> result__ = getOnewayOutgoingAsync<Callback_ByteServiceCenter_CastFor>(__CastFor_name, CastFor_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    result__.prepare(__CastFor_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    // The stream returned by startWriteParams is kept in a local because two
                    // values are written into it.
                    IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
                    StringsHelper.write(os__, clients);
                    BytesHelper.write(os__, request);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            /// <summary>
            /// No reply data, so success only runs the caller's delegate if one is present.
            /// </summary>
            private void CastFor_completed__(Callback_ByteServiceCenter_CastFor cb__)
            {
                if(cb__ != null)
                {
                    cb__();
                }
            }

            
            /// <summary>
            /// Async Forward overloads; only these and the Invoke overloads return a typed result
            /// whose success callback receives the returned bytes.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServiceCenter_Forward> begin_Forward(string client, byte[] request)
            {
                return begin_Forward(client, request, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServiceCenter_Forward> begin_Forward(string client, byte[] request, Dictionary<string, string> ctx__)
            {
                return begin_Forward(client, request, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_Forward(string client, byte[] request, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Forward(client, request, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_Forward(string client, byte[] request, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Forward(client, request, ctx__, true, false, cb__, cookie__);
            }

            /// <summary>
            /// Completes a Forward call and returns the reply bytes; it is used both by the
            /// synchronous Forward and by Forward_completed__ for callback delivery.
            /// </summary>
            public byte[] end_Forward(Ice.AsyncResult r__)
            {
                // check confirms that r__ came from this proxy and from a Forward call, so a
                // result from another operation cannot be read with the wrong layout.
                IceInternal.OutgoingAsync outAsync__ = IceInternal.OutgoingAsync.check(r__, this, __Forward_name);
                try
                {
                    // wait blocks until the reply arrives and returns false when the reply carries
                    // a user exception instead of a result.
                    if(!outAsync__.wait())
                    {
                        try
                        {
                            // throwUserException rethrows the user exception decoded from the
                            // reply.
                            outAsync__.throwUserException();
                        }
                        catch(Ice.UserException ex__)
                        {
                            // Forward declares no user exceptions, so any that arrives is wrapped
                            // in UnknownUserException with the original type name and the original
                            // exception kept as the inner exception.
                            throw new Ice.UnknownUserException(ex__.ice_name(), ex__);
                        }
                    }
                    // The reply holds a single byte sequence, read between startReadParams and
                    // endReadParams.
                    IceInternal.BasicStream is__ = outAsync__.startReadParams();
                    byte[] ret__;
                    ret__ = BytesHelper.read(is__);
                    outAsync__.endReadParams();
                    return ret__;
                }
                finally
                {
                    // Runs on both success and failure so the message buffers are handed back for
                    // reuse even when reading the reply throws.
                    outAsync__.cacheMessageBuffers();
                }
            }

            
            /// <summary>
            /// The two-way check runs first, so a non-two-way proxy fails before a result object is
            /// created or anything is written.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServiceCenter_Forward> begin_Forward(string client, byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                checkAsyncTwowayOnly__(__Forward_name);
                // A two-way result object is used because the reply must be read;
                // Forward_completed__ is the adapter that decodes it for typed callbacks.
                IceInternal.TwowayOutgoingAsync<Callback_ByteServiceCenter_Forward> result__ = getTwowayOutgoingAsync<Callback_ByteServiceCenter_Forward>(__Forward_name, Forward_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    // explicitContext__ tells prepare whether ctx__ came from the caller;
                    // otherwise the proxy's own context applies.
                    result__.prepare(__Forward_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
                    // The client string is written before the request bytes; this order must match
                    // what the server reads and also what begin_ForwardOneway writes.
                    os__.writeString(client);
                    BytesHelper.write(os__, request);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            /// <summary>
            /// Delivers a finished Forward to the caller's typed delegates: end_Forward decodes the
            /// bytes or throws, and exactly one of the two delegates is called.
            /// </summary>
            private void Forward_completed__(Ice.AsyncResult r__, Callback_ByteServiceCenter_Forward cb__, Ice.ExceptionCallback excb__)
            {
                // Initialised so the variable is definitely assigned for the compiler even though
                // the catch block returns.
                byte[] ret__ = null;
                try
                {
                    ret__ = end_Forward(r__);
                }
                catch(Ice.Exception ex__)
                {
                    // Only Ice.Exception is routed to the exception delegate; any other exception
                    // type propagates out of this method.
                    if((object)excb__ != null)
                    {
                        excb__(ex__);
                    }
                    // The success delegate must not run after a failure, so the method returns
                    // here whether or not an exception delegate was registered.
                    return;
                }
                // With no success delegate registered, the decoded bytes are simply dropped.
                if(cb__ != null)
                {
                    cb__(ret__);
                }
            }

            
            /// <summary>
            /// Async ForwardOneway overloads; they carry the same arguments as Forward but yield no
            /// data.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServiceCenter_ForwardOneway> begin_ForwardOneway(string client, byte[] request)
            {
                return begin_ForwardOneway(client, request, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServiceCenter_ForwardOneway> begin_ForwardOneway(string client, byte[] request, Dictionary<string, string> ctx__)
            {
                return begin_ForwardOneway(client, request, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_ForwardOneway(string client, byte[] request, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_ForwardOneway(client, request, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_ForwardOneway(string client, byte[] request, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_ForwardOneway(client, request, ctx__, true, false, cb__, cookie__);
            }

            /// <summary>
            /// Finishes the call without reading anything; failures stored by abort are rethrown
            /// here.
            /// </summary>
            public void end_ForwardOneway(Ice.AsyncResult r__)
            {
                end__(r__, __ForwardOneway_name);
            }

            
            /// <summary>
            /// Marshals exactly as begin_Forward does, the client string then the request bytes,
            /// but uses the no-reply result type and has no two-way check.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServiceCenter_ForwardOneway> begin_ForwardOneway(string client, byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                IceInternal.OnewayOutgoingAsync<Callback_ByteServiceCenter_ForwardOneway> result__ = getOnewayOutgoingAsync<Callback_ByteServiceCenter_ForwardOneway>(__ForwardOneway_name, ForwardOneway_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    result__.prepare(__ForwardOneway_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
                    os__.writeString(client);
                    BytesHelper.write(os__, request);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            /// <summary>
            /// Runs the caller's parameterless success delegate when one is registered.
            /// </summary>
            private void ForwardOneway_completed__(Callback_ByteServiceCenter_ForwardOneway cb__)
            {
                if(cb__ != null)
                {
                    cb__();
                }
            }

            
            /// <summary>
            /// Async Register overloads taking a client id and an Ice.Identity.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServiceCenter_Register> begin_Register(string clientId, Ice.Identity ident)
            {
                return begin_Register(clientId, ident, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServiceCenter_Register> begin_Register(string clientId, Ice.Identity ident, Dictionary<string, string> ctx__)
            {
                return begin_Register(clientId, ident, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_Register(string clientId, Ice.Identity ident, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Register(clientId, ident, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_Register(string clientId, Ice.Identity ident, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Register(clientId, ident, ctx__, true, false, cb__, cookie__);
            }

            /// <summary>
            /// Completes Register; nothing is returned, so only errors matter here.
            /// </summary>
            public void end_Register(Ice.AsyncResult r__)
            {
                end__(r__, __Register_name);
            }

            
            /// <summary>
            /// The same path as the other no-reply operations, differing only in the parameters
            /// written.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServiceCenter_Register> begin_Register(string clientId, Ice.Identity ident, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                IceInternal.OnewayOutgoingAsync<Callback_ByteServiceCenter_Register> result__ = getOnewayOutgoingAsync<Callback_ByteServiceCenter_Register>(__Register_name, Register_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    result__.prepare(__Register_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
                    // The client id string goes first, then the identity; the server reads them in
                    // that order.
                    os__.writeString(clientId);
                    // Ice.Identity has its own write__ helper, which writes its fields into the
                    // same stream.
                    Ice.Identity.write__(os__, ident);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            /// <summary>
            /// Parameterless success delegate, skipped when null.
            /// </summary>
            private void Register_completed__(Callback_ByteServiceCenter_Register cb__)
            {
                if(cb__ != null)
                {
                    cb__();
                }
            }

            
            /// <summary>
            /// Async Unregister overloads, with the same shapes and conventions as Register.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServiceCenter_Unregister> begin_Unregister(string clientId, Ice.Identity ident)
            {
                return begin_Unregister(clientId, ident, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServiceCenter_Unregister> begin_Unregister(string clientId, Ice.Identity ident, Dictionary<string, string> ctx__)
            {
                return begin_Unregister(clientId, ident, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_Unregister(string clientId, Ice.Identity ident, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Unregister(clientId, ident, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_Unregister(string clientId, Ice.Identity ident, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Unregister(clientId, ident, ctx__, true, false, cb__, cookie__);
            }

            public void end_Unregister(Ice.AsyncResult r__)
            {
                end__(r__, __Unregister_name);
            }

            
            /// <summary>
            /// Identical in layout to begin_Register, the client id then the identity, but sent
            /// under the Unregister operation name.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServiceCenter_Unregister> begin_Unregister(string clientId, Ice.Identity ident, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                IceInternal.OnewayOutgoingAsync<Callback_ByteServiceCenter_Unregister> result__ = getOnewayOutgoingAsync<Callback_ByteServiceCenter_Unregister>(__Unregister_name, Unregister_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    result__.prepare(__Unregister_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
                    os__.writeString(clientId);
                    // The identity must be written after the client id to keep the wire layout the
                    // server expects.
                    Ice.Identity.write__(os__, ident);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            private void Unregister_completed__(Callback_ByteServiceCenter_Unregister cb__)
            {
                if(cb__ != null)
                {
                    cb__();
                }
            }

            
            /// <summary>
            /// Async Invoke overloads; the typed result uses the Portal callback type, whose
            /// success delegate receives the reply bytes.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServicePortal_Invoke> begin_Invoke(byte[] request)
            {
                return begin_Invoke(request, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServicePortal_Invoke> begin_Invoke(byte[] request, Dictionary<string, string> ctx__)
            {
                return begin_Invoke(request, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_Invoke(byte[] request, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Invoke(request, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_Invoke(byte[] request, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_Invoke(request, ctx__, true, false, cb__, cookie__);
            }

            /// <summary>
            /// Same steps as end_Forward: validate the result, wait, wrap any user exception and
            /// read one byte sequence.
            /// </summary>
            public byte[] end_Invoke(Ice.AsyncResult r__)
            {
                IceInternal.OutgoingAsync outAsync__ = IceInternal.OutgoingAsync.check(r__, this, __Invoke_name);
                try
                {
                    if(!outAsync__.wait())
                    {
                        try
                        {
                            // Any user exception in the reply is rethrown and then wrapped below,
                            // because Invoke declares none.
                            outAsync__.throwUserException();
                        }
                        catch(Ice.UserException ex__)
                        {
                            throw new Ice.UnknownUserException(ex__.ice_name(), ex__);
                        }
                    }
                    IceInternal.BasicStream is__ = outAsync__.startReadParams();
                    byte[] ret__;
                    ret__ = BytesHelper.read(is__);
                    outAsync__.endReadParams();
                    return ret__;
                }
                finally
                {
                    outAsync__.cacheMessageBuffers();
                }
            }

            
            /// <summary>
            /// Two-way path like begin_Forward, but the only parameter is the request byte array.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServicePortal_Invoke> begin_Invoke(byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                // Fails early for a proxy that cannot deliver a reply, before allocating the
                // result.
                checkAsyncTwowayOnly__(__Invoke_name);
                IceInternal.TwowayOutgoingAsync<Callback_ByteServicePortal_Invoke> result__ = getTwowayOutgoingAsync<Callback_ByteServicePortal_Invoke>(__Invoke_name, Invoke_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    result__.prepare(__Invoke_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    // A single value, so it is written straight into the stream returned by
                    // startWriteParams.
                    BytesHelper.write(result__.startWriteParams(Ice.FormatType.DefaultFormat), request);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            /// <summary>
            /// Decodes the Invoke result for callback delivery: success gets the bytes, and an Ice
            /// failure goes to the exception delegate if one exists.
            /// </summary>
            private void Invoke_completed__(Ice.AsyncResult r__, Callback_ByteServicePortal_Invoke cb__, Ice.ExceptionCallback excb__)
            {
                byte[] ret__ = null;
                try
                {
                    ret__ = end_Invoke(r__);
                }
                catch(Ice.Exception ex__)
                {
                    if((object)excb__ != null)
                    {
                        excb__(ex__);
                    }
                    return;
                }
                if(cb__ != null)
                {
                    cb__(ret__);
                }
            }

            
            /// <summary>
            /// Async InvokeOneway overloads, matching Invoke but with no result data.
            /// </summary>
            public Ice.AsyncResult<Callback_ByteServicePortal_InvokeOneway> begin_InvokeOneway(byte[] request)
            {
                return begin_InvokeOneway(request, null, false, false, null, null);
            }


            public Ice.AsyncResult<Callback_ByteServicePortal_InvokeOneway> begin_InvokeOneway(byte[] request, Dictionary<string, string> ctx__)
            {
                return begin_InvokeOneway(request, ctx__, true, false, null, null);
            }


            public Ice.AsyncResult begin_InvokeOneway(byte[] request, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_InvokeOneway(request, null, false, false, cb__, cookie__);
            }

            public Ice.AsyncResult begin_InvokeOneway(byte[] request, Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
            {
                return begin_InvokeOneway(request, ctx__, true, false, cb__, cookie__);
            }

            /// <summary>
            /// Waits for completion and rethrows any stored failure; nothing is read.
            /// </summary>
            public void end_InvokeOneway(Ice.AsyncResult r__)
            {
                end__(r__, __InvokeOneway_name);
            }

            
            /// <summary>
            /// Writes only the request bytes and sends through the no-reply result type, with no
            /// two-way check.
            /// </summary>
            private Ice.AsyncResult<Callback_ByteServicePortal_InvokeOneway> begin_InvokeOneway(byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
            {
                IceInternal.OnewayOutgoingAsync<Callback_ByteServicePortal_InvokeOneway> result__ = getOnewayOutgoingAsync<Callback_ByteServicePortal_InvokeOneway>(__InvokeOneway_name, InvokeOneway_completed__, cookie__);
                if((object)cb__ != null)
                {
                    result__.whenCompletedWithAsyncCallback(cb__);
                }
                try
                {
                    result__.prepare(__InvokeOneway_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__);
                    BytesHelper.write(result__.startWriteParams(Ice.FormatType.DefaultFormat), request);
                    result__.endWriteParams();
                    result__.invoke();
                }
                catch(Ice.Exception ex__)
                {
                    result__.abort(ex__);
                }
                return result__;
            }

            /// <summary>
            /// Runs the caller's parameterless delegate when present.
            /// </summary>
            private void InvokeOneway_completed__(Callback_ByteServicePortal_InvokeOneway cb__)
            {
                if(cb__ != null)
                {
                    cb__();
                }
            }
            
            /// <summary>
            /// Converts a general proxy to this type. Null gives null; an object that already
            /// implements the interface is returned without a remote call; otherwise the server is
            /// asked through ice_isA whether it supports the interface.
            /// </summary>
            public static ByteServiceCenterPrx checkedCast(Ice.ObjectPrx b)
            {
                if(b == null)
                {
                    return null;
                }
                // The `as` test is a local type check only; when it succeeds, no ice_isA request
                // is sent.
                ByteServiceCenterPrx d = b as ByteServiceCenterPrx;
                // ice_isA is a remote call, so this line can block and can throw communication
                // exceptions; a false answer leaves d null and null is returned.
                if(d == null && b.ice_isA(ice_staticId()))
                {
                    ByteServiceCenterPrxHelper h = new ByteServiceCenterPrxHelper();
                    // copyFrom__ copies the source proxy's settings into the new helper, so the
                    // result addresses the same target with the same configuration.
                    h.copyFrom__(b);
                    d = h;
                }
                return d;
            }

            /// <summary>
            /// Same as the previous overload, except that ctx is sent with the ice_isA request.
            /// </summary>
            public static ByteServiceCenterPrx checkedCast(Ice.ObjectPrx b, Dictionary<string, string> ctx)
            {
                if(b == null)
                {
                    return null;
                }
                ByteServiceCenterPrx d = b as ByteServiceCenterPrx;
                if(d == null && b.ice_isA(ice_staticId(), ctx))
                {
                    ByteServiceCenterPrxHelper h = new ByteServiceCenterPrxHelper();
                    h.copyFrom__(b);
                    d = h;
                }
                return d;
            }

            /// <summary>
            /// Switches to facet f before checking, and always checks remotely even when b already
            /// has this type, because the facet proxy is a different proxy.
            /// </summary>
            public static ByteServiceCenterPrx checkedCast(Ice.ObjectPrx b, string f)
            {
                if(b == null)
                {
                    return null;
                }
                // ice_facet returns a proxy for facet f of the same object; the type check and the
                // result both use bb, not b.
                Ice.ObjectPrx bb = b.ice_facet(f);
                try
                {
                    // A missing facet raises FacetNotExistException, which the empty catch below
                    // turns into a null result; other exceptions propagate.
                    if(bb.ice_isA(ice_staticId()))
                    {
                        ByteServiceCenterPrxHelper h = new ByteServiceCenterPrxHelper();
                        h.copyFrom__(bb);
                        return h;
                    }
                }
                catch(Ice.FacetNotExistException)
                {
                }
                // Reached when the facet exists but does not implement the interface, or does not
                // exist at all.
                return null;
            }

            /// <summary>
            /// Facet check that also sends ctx with the ice_isA request.
            /// </summary>
            public static ByteServiceCenterPrx checkedCast(Ice.ObjectPrx b, string f, Dictionary<string, string> ctx)
            {
                if(b == null)
                {
                    return null;
                }
                Ice.ObjectPrx bb = b.ice_facet(f);
                try
                {
                    if(bb.ice_isA(ice_staticId(), ctx))
                    {
                        ByteServiceCenterPrxHelper h = new ByteServiceCenterPrxHelper();
                        h.copyFrom__(bb);
                        return h;
                    }
                }
                catch(Ice.FacetNotExistException)
                {
                }
                return null;
            }

            /// <summary>
            /// No remote call: any non-null proxy is reused if it already has this type, or else
            /// wrapped without checking that the target supports the interface.
            /// </summary>
            public static ByteServiceCenterPrx uncheckedCast(Ice.ObjectPrx b)
            {
                if(b == null)
                {
                    return null;
                }
                ByteServiceCenterPrx d = b as ByteServiceCenterPrx;
                if(d == null)
                {
                    // The wrapper is built even when the target implements a different interface,
                    // so mismatches show up only when an operation is invoked.
                    ByteServiceCenterPrxHelper h = new ByteServiceCenterPrxHelper();
                    h.copyFrom__(b);
                    d = h;
                }
                return d;
            }

            /// <summary>
            /// Always builds a new helper for facet f, with no local or remote type check.
            /// </summary>
            public static ByteServiceCenterPrx uncheckedCast(Ice.ObjectPrx b, string f)
            {
                if(b == null)
                {
                    return null;
                }
                Ice.ObjectPrx bb = b.ice_facet(f);
                ByteServiceCenterPrxHelper h = new ByteServiceCenterPrxHelper();
                h.copyFrom__(bb);
                return h;
            }
            
            /// <summary>
            /// Type ids of every interface this proxy supports, kept in lexical order; index 1 is
            /// this interface's own id.
            /// </summary>
            public static readonly string[] ids__ = {
                "::Ice::Object",
                "::Selvirio::Communication::ByteServiceCenter",
                "::Selvirio::Communication::ByteServicePortal"
            };
            
            /// <summary>
            /// Returns ids__[1], the ByteServiceCenter id, which checkedCast passes to ice_isA.
            /// </summary>
            public static string ice_staticId()
            {
                return ids__[1];
            }
            
            /// <summary>
            /// writeProxy encodes the proxy into the stream; a null proxy is written as a null
            /// proxy.
            /// </summary>
            public static void write__(IceInternal.BasicStream os__, ByteServiceCenterPrx v__)
            {
                os__.writeProxy(v__);
            }
            
            /// <summary>
            /// Reads a proxy from the stream and wraps it as this type without any remote type
            /// check; a null proxy on the wire gives null.
            /// </summary>
            public static ByteServiceCenterPrx read__(IceInternal.BasicStream is__)
            {
                Ice.ObjectPrx proxy = is__.readProxy();
                if(proxy != null)
                {
                    // A fresh helper copies the decoded proxy's settings so the caller gets the
                    // typed operations.
                    ByteServiceCenterPrxHelper result = new ByteServiceCenterPrxHelper();
                    result.copyFrom__(proxy);
                    return result;
                }
                return null;
            }
        }
    }
}
