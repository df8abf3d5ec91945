/*
 * Client-side proxy for a remote interface with a two-way operation, Invoke, that sends a byte
 * array and returns one, and a one-way operation, InvokeOneway, that sends a byte array and
 * returns nothing. Each synchronous and begin_ overload for an operation funnels into that
 * operation's private begin_ method. That method prepares the request, marshals the array with
 * BytesHelper and sends it. Synchronous calls then block in the matching end_ method, which for
 * Invoke also unmarshals the reply. The static cast and read__ methods wrap an existing
 * Ice.ObjectPrx in a new helper through copyFrom__; the checked casts first ask the remote object
 * through ice_isA whether it supports this interface's type id.
 */
namespace Selvirio.Communication {

using System;
using System.Collections.Generic;

/// <summary>
/// ByteServicePortalPrxHelper for the smart proxy.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(false)]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.6.1")]
public sealed class ByteServicePortalPrxHelper : Ice.ObjectPrxHelperBase, ByteServicePortalPrx
{
    /// <summary>
    /// Operation name sent on the wire and also passed to OutgoingAsync.check in end_Invoke, so the
    /// request and the result check always use the same string.
    /// </summary>
    private const string __Invoke_name = "Invoke";

    public byte[] Invoke(byte[] request)
    {
        // Passing null with explicitCtx__ false marks the context as not supplied by the caller,
        // unlike the overload below, which passes true even if the caller's dictionary is null.
        return Invoke(request, null, false);
    }

    public byte[] Invoke(byte[] request, Dictionary<string, string> context__)
    {
        return Invoke(request, context__, true);
    }

    private byte[] Invoke(byte[] request, Dictionary<string, string> context__, bool explicitCtx__)
    {
        // Checked before anything is sent, because this operation waits for a reply.
        checkTwowayOnly__(__Invoke_name);

        // synchronous__ is true and no callback is attached, so end_Invoke blocks this thread
        // until the reply or an error arrives.
        return end_Invoke(begin_Invoke(request, context__, explicitCtx__, true, null, null));
    }

    private const string __InvokeOneway_name = "InvokeOneway";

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
        // No two-way check is made here, so this path accepts proxies in any invocation mode.
        end_InvokeOneway(begin_InvokeOneway(request, context__, explicitCtx__, true, null, null));
    }

    public Ice.AsyncResult<Selvirio.Communication.Callback_ByteServicePortal_Invoke> begin_Invoke(byte[] request)
    {
        return begin_Invoke(request, null, false, false, null, null);
    }

    public Ice.AsyncResult<Selvirio.Communication.Callback_ByteServicePortal_Invoke> begin_Invoke(byte[] request, Dictionary<string, string> ctx__)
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

    public byte[] end_Invoke(Ice.AsyncResult r__)
    {
        // check ties r__ to this proxy and to the Invoke operation name before any waiting or
        // reading happens.
        IceInternal.OutgoingAsync outAsync__ = IceInternal.OutgoingAsync.check(r__, this, __Invoke_name);
        try
        {
            // A false result from wait means the server answered with an exception rather than a
            // return value.
            if(!outAsync__.wait())
            {
                try
                {
                    outAsync__.throwUserException();
                }
                catch(Ice.UserException ex__)
                {
                    // Invoke declares no user exceptions, so any user exception from the server is
                    // rethrown as UnknownUserException carrying the original type name.
                    throw new Ice.UnknownUserException(ex__.ice_name(), ex__);
                }
            }
            byte[] ret__;
            // The reply payload is a single byte array, read between startReadParams and
            // endReadParams.
            IceInternal.BasicStream inS__ = outAsync__.startReadParams();
            ret__ = BytesHelper.read(inS__);
            outAsync__.endReadParams();
            return ret__;
        }
        finally
        {
            // Runs whether reading succeeds or throws, so the message buffers are handed back in
            // every case.
            outAsync__.cacheMessageBuffers();
        }
    }

    private Ice.AsyncResult<Selvirio.Communication.Callback_ByteServicePortal_Invoke> begin_Invoke(byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
    {
        checkAsyncTwowayOnly__(__Invoke_name);
        // Invoke_completed__ is registered as the completion handler that dispatches the typed
        // success and exception callbacks.
        IceInternal.TwowayOutgoingAsync<Selvirio.Communication.Callback_ByteServicePortal_Invoke> result__ = 
            getTwowayOutgoingAsync<Selvirio.Communication.Callback_ByteServicePortal_Invoke>(
                __Invoke_name, Invoke_completed__, cookie__);
        // Only the overloads taking an Ice.AsyncCallback supply cb__; the others pass null and
        // skip this step.
        if(cb__ != null)
        {
            result__.whenCompletedWithAsyncCallback(cb__);
        }
        try
        {
            // prepare records the operation name, mode, context, explicit-context flag and
            // synchronous flag before the parameters are written.
            result__.prepare(__Invoke_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__
                            );
            IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
            BytesHelper.write(os__, request);
            result__.endWriteParams();
            result__.invoke();
            
        }
        catch(Ice.Exception ex__)
        {
            // An Ice.Exception raised while preparing, marshalling or sending is not thrown here;
            // abort stores it in the result so it surfaces later from end_Invoke or the exception
            // callback.
            result__.abort(ex__);
        }
        return result__;
    }

    /// <summary>
    /// Calls end_Invoke to obtain the reply. If that throws an Ice.Exception, only the exception
    /// callback runs, and only if one was given. Otherwise only the success callback runs, with the
    /// returned bytes.
    /// </summary>
    private void Invoke_completed__(Ice.AsyncResult r__, Selvirio.Communication.Callback_ByteServicePortal_Invoke cb__, Ice.ExceptionCallback excb__)
    {
        byte[] ret__;
        try
        {
            ret__ = end_Invoke(r__);
        }
        catch(Ice.Exception ex__)
        {
            if(excb__ != null)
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

    public Ice.AsyncResult<Selvirio.Communication.Callback_ByteServicePortal_InvokeOneway> begin_InvokeOneway(byte[] request)
    {
        return begin_InvokeOneway(request, null, false, false, null, null);
    }

    public Ice.AsyncResult<Selvirio.Communication.Callback_ByteServicePortal_InvokeOneway> begin_InvokeOneway(byte[] request, Dictionary<string, string> ctx__)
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
    /// end__ waits for completion and rethrows any stored error; nothing is read back, since a
    /// one-way call has no reply payload.
    /// </summary>
    public void end_InvokeOneway(Ice.AsyncResult r__)
    {
        end__(r__, __InvokeOneway_name);
    }

    private Ice.AsyncResult<Selvirio.Communication.Callback_ByteServicePortal_InvokeOneway> begin_InvokeOneway(byte[] request, Dictionary<string, string> ctx__, bool explicitContext__, bool synchronous__, Ice.AsyncCallback cb__, object cookie__)
    {
        // Uses a one-way outgoing result, so the request is sent and the result completes without
        // a server reply.
        IceInternal.OnewayOutgoingAsync<Selvirio.Communication.Callback_ByteServicePortal_InvokeOneway> result__ = 
            getOnewayOutgoingAsync<Selvirio.Communication.Callback_ByteServicePortal_InvokeOneway>(
                __InvokeOneway_name, InvokeOneway_completed__, cookie__);
        if(cb__ != null)
        {
            result__.whenCompletedWithAsyncCallback(cb__);
        }
        try
        {
            result__.prepare(__InvokeOneway_name, Ice.OperationMode.Normal, ctx__, explicitContext__, synchronous__
                            );
            IceInternal.BasicStream os__ = result__.startWriteParams(Ice.FormatType.DefaultFormat);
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
    /// The success callback takes no arguments because no reply data exists.
    /// </summary>
    private void InvokeOneway_completed__(Selvirio.Communication.Callback_ByteServicePortal_InvokeOneway cb__)
    {
        if(cb__ != null)
        {
            cb__();
        }
    }

    /// <summary>
    /// If b already implements the proxy interface, it is returned unchanged with no remote call.
    /// Otherwise ice_isA contacts the remote object, which can throw, and null is returned when the
    /// object does not support the type id.
    /// </summary>
    public static new Selvirio.Communication.ByteServicePortalPrx checkedCast(Ice.ObjectPrx b)
    {
        if(b == null)
        {
            return null;
        }
        // Example: passing a ByteServicePortalPrxHelper returns that same instance; passing a
        // plain ObjectPrx leads to the remote check.
        Selvirio.Communication.ByteServicePortalPrx d = b as Selvirio.Communication.ByteServicePortalPrx;
        if((d == null) && b.ice_isA(ice_staticId()))
        {
            Selvirio.Communication.ByteServicePortalPrxHelper h__ = new Selvirio.Communication.ByteServicePortalPrxHelper();
            h__.copyFrom__(b);
            d = h__;
        }
        return d;
    }

    public static new Selvirio.Communication.ByteServicePortalPrx checkedCast(Ice.ObjectPrx b, Dictionary<string, string> ctx)
    {
        if(b == null)
        {
            return null;
        }
        Selvirio.Communication.ByteServicePortalPrx d = b as Selvirio.Communication.ByteServicePortalPrx;
        if((d == null) && b.ice_isA(ice_staticId(), ctx))
        {
            Selvirio.Communication.ByteServicePortalPrxHelper h__ = new Selvirio.Communication.ByteServicePortalPrxHelper();
            h__.copyFrom__(b);
            d = h__;
        }
        return d;
    }

    /// <summary>
    /// Always builds a new proxy for facet f, even when b already implements the interface, because
    /// ice_facet yields a different proxy.
    /// </summary>
    public static new Selvirio.Communication.ByteServicePortalPrx checkedCast(Ice.ObjectPrx b, string f)
    {
        if(b == null)
        {
            return null;
        }
        Ice.ObjectPrx bb = b.ice_facet(f);
        try
        {
            if(bb.ice_isA(ice_staticId()))
            {
                Selvirio.Communication.ByteServicePortalPrxHelper h__ = new Selvirio.Communication.ByteServicePortalPrxHelper();
                h__.copyFrom__(bb);
                return h__;
            }
        }
        catch(Ice.FacetNotExistException)
        {
        }
        return null;
    }

    public static new Selvirio.Communication.ByteServicePortalPrx checkedCast(Ice.ObjectPrx b, string f, 
                                                                             Dictionary<string, string> ctx)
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
                Selvirio.Communication.ByteServicePortalPrxHelper h__ = new Selvirio.Communication.ByteServicePortalPrxHelper();
                h__.copyFrom__(bb);
                return h__;
            }
        }
        catch(Ice.FacetNotExistException)
        {
        }
        return null;
    }

    /// <summary>
    /// Performs no remote check, so a wrongly typed target only shows up as errors on later calls.
    /// </summary>
    public static new Selvirio.Communication.ByteServicePortalPrx uncheckedCast(Ice.ObjectPrx b)
    {
        if(b == null)
        {
            return null;
        }
        Selvirio.Communication.ByteServicePortalPrx d = b as Selvirio.Communication.ByteServicePortalPrx;
        if(d == null)
        {
            Selvirio.Communication.ByteServicePortalPrxHelper h__ = new Selvirio.Communication.ByteServicePortalPrxHelper();
            h__.copyFrom__(b);
            d = h__;
        }
        return d;
    }

    public static new Selvirio.Communication.ByteServicePortalPrx uncheckedCast(Ice.ObjectPrx b, string f)
    {
        if(b == null)
        {
            return null;
        }
        Ice.ObjectPrx bb = b.ice_facet(f);
        // Always wraps the facet proxy in a new helper, regardless of b's own type.
        Selvirio.Communication.ByteServicePortalPrxHelper h__ = new Selvirio.Communication.ByteServicePortalPrxHelper();
        h__.copyFrom__(bb);
        return h__;
    }

    /// <summary>
    /// Type ids for this interface; index 0 is the base object id and index 1 is this interface's
    /// own id.
    /// </summary>
    public static readonly new string[] ids__ = 
    {
        "::Ice::Object",
        "::Selvirio::Communication::ByteServicePortal"
    };

    public static new string ice_staticId()
    {
        // Returns the second entry, "::Selvirio::Communication::ByteServicePortal", which the
        // checked casts send to ice_isA.
        return ids__[1];
    }
    
    public static void write__(IceInternal.BasicStream os__, Selvirio.Communication.ByteServicePortalPrx v__)
    {
        os__.writeProxy(v__);
    }

    /// <summary>
    /// Reads a proxy from the stream and rewraps it as this type without a remote check.
    /// </summary>
    public static Selvirio.Communication.ByteServicePortalPrx read__(IceInternal.BasicStream is__)
    {
        Ice.ObjectPrx proxy = is__.readProxy();
        if(proxy != null)
        {
            Selvirio.Communication.ByteServicePortalPrxHelper result = new Selvirio.Communication.ByteServicePortalPrxHelper();
            result.copyFrom__(proxy);
            return result;
        }
        // A null proxy in the stream gives null rather than an empty helper.
        return null;
    }
}
}
