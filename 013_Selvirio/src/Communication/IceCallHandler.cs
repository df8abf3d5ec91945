/*
 * Unity interception handler that turns a call on a proxied interface into a Request and sends it
 * through a ByteServiceCenter. The flags set by a proxy factory pick the route: IsCast broadcasts,
 * IsForward relays to ClientId or to the Clients list, and with neither set the handler calls the
 * center's own Invoke. Two-way routes decode the Response and either return its value or surface
 * its exception to the caller. Oneway and cast routes return a null result at once.
 */
using Microsoft.Practices.Unity.InterceptionExtension;
using Selvirio.Formatter;
using System.IO;

namespace Selvirio.Communication
{
    public class IceCallHandler : ICallHandler
    {
        private readonly ByteServiceCenter _center;

        private readonly IFormatter formatter = new Formatter.Formatter();

        public IceCallHandler(ByteServiceCenter center)
        {
            this._center = center;
        }

        /// <summary>
        /// IsCast takes precedence over IsForward. IsOneway matters only when IsCast is false.
        /// </summary>
        internal bool IsCast { get; set; }
        internal bool IsForward { get; set; }
        internal bool IsOneway { get; set; }
        internal string ClientId { get; set; }
        internal string[] Clients { get; set; }

        /// <summary>
        /// Copied into each Request as serviceKey; it stays null unless a factory sets it.
        /// </summary>
        public string ServiceKey { get; set; }

        /// <summary>
        /// Frames a request the way ByteServicePortalObject reads it: a 0 flag byte, meaning no
        /// GZip, then the plain-formatted Request bytes.
        /// </summary>
        private byte[] CreateRequestBytes(Request request)
        {
            using (var ms = new MemoryStream())
            {
                StreamReWriter writter = new StreamReWriter(ms);
                writter.WriteByte(0);
                writter.WriteBytes(formatter.ToBytes(request));
                return ms.ToArray();
            }
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            // Copies the intercepted arguments into a plain array so they can travel inside the
            // Request.
            object[] arguments = new object[input.Arguments.Count];
            for (var i = 0; i < arguments.Length; i++)
            {
                arguments[i] = input.Arguments[i];
            }

            // MethodDescriptor throws for generic methods, so such calls fail before anything is
            // sent.
            var descriptor = new MethodDescriptor(input.MethodBase);
            var request = new Request() { arguments = arguments, serviceKey = ServiceKey, methodDescriptor = descriptor };

            if (IsCast)
            {
                // Broadcast is fire-and-forget: the result is null even when the method is not
                // void.
                _center.Cast(CreateRequestBytes(request));
                return new VirtualMethodReturn(input, null);
            }
            else if (IsForward)
            {
                if (!IsOneway)
                {
                    byte[] result = _center.Forward(ClientId, CreateRequestBytes(request));
                    // The forwarded reply is decoded with the plain formatter directly, with no
                    // leading flag byte.
                    Response response = (Response)formatter.ToObject(result);
                    var exception = response.exception;
                    if (exception == null)
                    {
                        return new VirtualMethodReturn(input, response.ReturnValue, null);
                    }
                    else
                    {
                        return new VirtualMethodReturn(input, exception);
                    }
                }
                else
                {
                    // For oneway forwarding, a non-empty Clients list takes priority over
                    // ClientId.
                    if (Clients != null && Clients.Length > 0)
                    {
                        _center.CastFor(Clients, CreateRequestBytes(request));
                    }
                    else
                    {
                        _center.ForwardOneway(ClientId, CreateRequestBytes(request));
                    }
                    return new VirtualMethodReturn(input, null);
                }
            }
            else
            {
                // The center itself implements the portal operations, so the same framed bytes go
                // to its Invoke or InvokeOneway.
                var invoker = (ByteServicePortalOperationsNC_)_center;
                if (IsOneway)
                {
                    invoker.InvokeOneway(CreateRequestBytes(request));
                    return new VirtualMethodReturn(input, null);
                }
                else
                {
                    var bytes = invoker.Invoke(CreateRequestBytes(request));
                    var result = (Response)formatter.ToObject(bytes);
                    var exception = result.exception;
                    if (exception == null)
                    {
                        return new VirtualMethodReturn(input, result.ReturnValue, null);
                    }
                    else
                    {
                        return new VirtualMethodReturn(input, exception);
                    }
                }                
            }
        }

        public int Order { get; set; }
    }
}
