// Part of the ZeroC Ice stand-in: one TCP connection. A reader thread takes frames off the socket:
// replies complete the waiting invocation, requests go to the thread pool and are dispatched to
// the servant of the adapter the connection belongs to (the accepting adapter, or the one set by
// setAdapter on an outgoing connection, which is how a server calls back into its clients).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Ice;

namespace IceInternal
{
    internal sealed class ConnectionI : Connection
    {
        private readonly CommunicatorI communicator;
        private readonly System.Net.Sockets.Socket socket;
        private readonly NetworkStream stream;
        private readonly ThreadPool threadPool;
        private readonly Action<ConnectionI> closedCallback;
        private readonly string description;
        private readonly object writeLock = new object();
        private readonly object sync = new object();
        private readonly Dictionary<int, OutgoingAsync> pending = new Dictionary<int, OutgoingAsync>();
        private volatile ObjectAdapterI adapter;
        private int nextRequestId;
        private LocalException closedBy;

        public ConnectionI(CommunicatorI communicator, System.Net.Sockets.Socket socket, ObjectAdapterI adapter,
                           ThreadPool threadPool, Action<ConnectionI> closedCallback)
        {
            this.communicator = communicator;
            this.socket = socket;
            this.adapter = adapter;
            this.threadPool = threadPool;
            this.closedCallback = closedCallback;
            socket.NoDelay = true;
            stream = new NetworkStream(socket, false);
            description = "local address = " + socket.LocalEndPoint + "\nremote address = " + socket.RemoteEndPoint;
        }

        public void start()
        {
            new Thread(readLoop) { IsBackground = true, Name = "Ice.Connection " + socket.RemoteEndPoint }.Start();
        }

        public ObjectPrx createProxy(Identity id)
        {
            var proxy = new ObjectPrxHelperBase();
            proxy.setup__(new Reference(communicator, id, "", true, null, null, this));
            return proxy;
        }

        public ObjectAdapter getAdapter()
        {
            return adapter;
        }

        public void setAdapter(ObjectAdapter adapter)
        {
            this.adapter = (ObjectAdapterI)adapter;
        }

        public override string ToString()
        {
            return description;
        }

        internal bool isOpen()
        {
            lock (sync)
                return closedBy == null;
        }

        internal void checkOpen()
        {
            lock (sync)
            {
                if (closedBy != null)
                    throw closedBy;
            }
        }

        internal void sendRequest(OutgoingAsync outAsync, Reference reference, string operation,
                                  Dictionary<string, string> context, byte[] inParams, bool twoway)
        {
            var requestId = 0;
            lock (sync)
            {
                if (closedBy != null)
                    throw closedBy;
                if (twoway)
                {
                    do
                    {
                        requestId = ++nextRequestId;
                    }
                    while (requestId <= 0 || pending.ContainsKey(requestId));
                    if (nextRequestId < 0)
                        nextRequestId = 0;
                    pending.Add(requestId, outAsync);
                }
            }
            var os = new BasicStream(communicator);
            os.writeInt(requestId);
            Identity.write__(os, reference.identity);
            os.writeString(reference.facet);
            os.writeString(operation);
            os.writeInt(context.Count);
            foreach (var entry in context)
            {
                os.writeString(entry.Key);
                os.writeString(entry.Value);
            }
            os.writeByteSeq(inParams);
            try
            {
                send(Protocol.requestMsg, os.finished());
            }
            catch (LocalException)
            {
                lock (sync)
                    pending.Remove(requestId);
                throw;
            }
        }

        private void send(byte type, byte[] body)
        {
            // Frames here have a 5-byte header (the body size, then the message type) and no
            // compression. Ice's own protocol uses a 14-byte header that starts with a magic
            // number and the protocol and encoding versions, carries a compression flag, and
            // counts the header in the size, so real Ice peers cannot exchange messages with this
            // stub.
            var frame = new byte[Protocol.headerSize + body.Length];
            var size = body.Length;
            frame[0] = (byte)size;
            frame[1] = (byte)(size >> 8);
            frame[2] = (byte)(size >> 16);
            frame[3] = (byte)(size >> 24);
            frame[4] = type;
            Buffer.BlockCopy(body, 0, frame, Protocol.headerSize, body.Length);
            lock (writeLock)
            {
                checkOpen();
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (System.Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is System.Net.Sockets.SocketException)
                {
                    var lost = new ConnectionLostException("connection lost: " + ex.Message, ex);
                    close(lost);
                    throw lost;
                }
            }
        }

        /// <summary>Closes the socket and fails every call still waiting for a reply with reason.</summary>
        internal void close(LocalException reason)
        {
            List<OutgoingAsync> waiting;
            lock (sync)
            {
                if (closedBy != null)
                    return;
                closedBy = reason;
                waiting = new List<OutgoingAsync>(pending.Values);
                pending.Clear();
            }
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (System.Exception)
            {
            }
            socket.Close();
            foreach (var outAsync in waiting)
                outAsync.completeException(reason);
            closedCallback?.Invoke(this);
        }

        private bool readFully(byte[] buffer, bool atFrameStart)
        {
            var offset = 0;
            while (offset < buffer.Length)
            {
                var read = stream.Read(buffer, offset, buffer.Length - offset);
                if (read == 0)
                {
                    if (offset == 0 && atFrameStart)
                        return false;
                    throw new ConnectionLostException("connection closed in the middle of a message");
                }
                offset += read;
            }
            return true;
        }

        private void readLoop()
        {
            try
            {
                var header = new byte[Protocol.headerSize];
                while (true)
                {
                    if (!readFully(header, true))
                        throw new ConnectionLostException("connection closed by the peer");
                    var size = header[0] | header[1] << 8 | header[2] << 16 | header[3] << 24;
                    if (size < 0 || size > communicator.messageSizeMax)
                        throw new MemoryLimitException("message of " + size + " bytes exceeds Ice.MessageSizeMax");
                    var body = new byte[size];
                    readFully(body, false);
                    var is_ = new BasicStream(communicator, body);
                    switch (header[4])
                    {
                        case Protocol.requestMsg:
                            readRequest(is_);
                            break;
                        case Protocol.replyMsg:
                            readReply(is_);
                            break;
                        default:
                            throw new MarshalException("unknown message type " + header[4]);
                    }
                }
            }
            catch (LocalException ex)
            {
                close(ex);
            }
            catch (System.Exception ex)
            {
                close(new ConnectionLostException("connection lost: " + ex.Message, ex));
            }
        }

        private void readRequest(BasicStream is_)
        {
            var current = new Current
            {
                con = this,
                requestId = is_.readInt(),
                id = Identity.read__(is_),
                facet = is_.readString(),
                operation = is_.readString(),
                ctx = new Dictionary<string, string>()
            };
            var count = is_.readInt();
            for (var i = 0; i < count; i++)
            {
                var key = is_.readString();
                current.ctx[key] = is_.readString();
            }
            var inParams = is_.readByteSeq();
            threadPool.execute(() => dispatch(current, inParams));
        }

        private void dispatch(Current current, byte[] inParams)
        {
            var os = new BasicStream(communicator);
            os.writeInt(current.requestId);
            try
            {
                var currentAdapter = adapter;
                current.adapter = currentAdapter;
                var servant = currentAdapter?.find(current.id);
                if (servant == null)
                    throw new ObjectNotExistException(current.id, current.facet, current.operation);
                // Facets are not supported here. Servants are keyed by identity alone, so every
                // request that names a facet fails with FacetNotExistException, whereas Ice
                // dispatches it to the servant registered for that facet.
                if (current.facet.Length > 0)
                    throw new FacetNotExistException(current.id, current.facet, current.operation);
                var incoming = new Incoming(communicator, inParams);
                servant.dispatch__(incoming, current);
                os.writeByte(Protocol.replyOK);
                os.writeByteSeq(incoming.outParams());
            }
            catch (RequestFailedException ex)
            {
                os.writeByte(ex is ObjectNotExistException ? Protocol.replyObjectNotExist
                             : ex is FacetNotExistException ? Protocol.replyFacetNotExist
                             : Protocol.replyOperationNotExist);
                Identity.write__(os, ex.id ?? current.id);
                os.writeString(ex.facet ?? current.facet);
                os.writeString(ex.operation ?? current.operation);
            }
            catch (UserException ex)
            {
                // Only the exception's type name and message are sent. Ice marshals the
                // exception's data members, so its client can raise the typed exception rather
                // than a name-only one.
                var data = new BasicStream(communicator);
                data.writeString(ex.ice_name());
                data.writeString(ex.Message);
                os.writeByte(Protocol.replyUserException);
                os.writeByteSeq(data.finished());
            }
            catch (UnknownLocalException ex)
            {
                os.writeByte(Protocol.replyUnknownLocalException);
                os.writeString(ex.unknown);
            }
            catch (UnknownUserException ex)
            {
                os.writeByte(Protocol.replyUnknownUserException);
                os.writeString(ex.unknown);
            }
            catch (UnknownException ex)
            {
                os.writeByte(Protocol.replyUnknownException);
                os.writeString(ex.unknown);
            }
            catch (LocalException ex)
            {
                os.writeByte(Protocol.replyUnknownLocalException);
                os.writeString(ex.ToString());
            }
            catch (System.Exception ex)
            {
                os.writeByte(Protocol.replyUnknownException);
                os.writeString(ex.ToString());
            }
            if (current.requestId == 0)
                return;
            try
            {
                send(Protocol.replyMsg, os.finished());
            }
            catch (LocalException)
            {
                // The caller is gone; its side fails the call with the connection.
            }
        }

        private void readReply(BasicStream is_)
        {
            var requestId = is_.readInt();
            var status = is_.readByte();
            OutgoingAsync outAsync;
            lock (sync)
            {
                if (!pending.TryGetValue(requestId, out outAsync))
                    return;
                pending.Remove(requestId);
            }
            switch (status)
            {
                case Protocol.replyOK:
                case Protocol.replyUserException:
                    outAsync.completeReply(status, new BasicStream(communicator, is_.readByteSeq()));
                    break;
                case Protocol.replyObjectNotExist:
                case Protocol.replyFacetNotExist:
                case Protocol.replyOperationNotExist:
                {
                    var id = Identity.read__(is_);
                    var facet = is_.readString();
                    var operation = is_.readString();
                    outAsync.completeException(
                        status == Protocol.replyObjectNotExist ? new ObjectNotExistException(id, facet, operation)
                        : status == Protocol.replyFacetNotExist ? (Ice.Exception)new FacetNotExistException(id, facet, operation)
                        : new OperationNotExistException(id, facet, operation));
                    break;
                }
                case Protocol.replyUnknownLocalException:
                    outAsync.completeException(new UnknownLocalException(is_.readString()));
                    break;
                case Protocol.replyUnknownUserException:
                    outAsync.completeException(new UnknownUserException(is_.readString()));
                    break;
                case Protocol.replyUnknownException:
                    outAsync.completeException(new UnknownException(is_.readString()));
                    break;
                default:
                    outAsync.completeException(new MarshalException("unknown reply status " + status));
                    break;
            }
        }
    }
}
