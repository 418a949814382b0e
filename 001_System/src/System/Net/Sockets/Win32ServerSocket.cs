/*
 * Runs the listening side of a TCP socket on raw Winsock calls and passes traffic on to the
 * connections it accepts. Listen creates an IPv4 socket, ties it to an event object for FD_ACCEPT,
 * binds, reads back the bound endpoint, listens and queues ListenProc on the thread pool.
 * ListenProc waits on the event and calls WIN32_ACCEPT, which wraps each new handle in a
 * Win32ClientSocket, keeps it in Clients by handle and starts its OnConnectedProc. Send writes to
 * every client. Disconnect closes the socket, wakes the loop and disposes the clients.
 */
namespace System.Net.Sockets
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Threading;

    [ComVisible(false)]
    internal class Win32ServerSocket : IWin32Socket
    {
        private Int32 m_receiveBufferLenght;
        private Int32 m_sendBufferLenght;
        private Int32 m_port;
        private Int32 m_maxConnection;
        /// <summary>
        /// Holds the Winsock event handle for accept notifications, where 0 means creation failed.
        /// Listen's failure paths close it, and so does ListenProc when it exits.
        /// </summary>
        private Int32 m_hListenEvent;


        internal Win32ServerSocket(Win32Socket owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// Both accessors throw SocketNotSupported for a listening socket.
        /// </summary>
        public override Boolean AutoConnection
        {
            get
            {
                throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
            }
            set
            {
                throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
            }
        }

        public override Win32SocketState State
        {
            get { return this.m_State; }
        }

        public override Boolean Listen(Int32 port)
        {
            return Listen(port, -1);
        }

        public override Boolean Listen(Int32 port, Int32 maxConnection)
        {
            // A second Listen while already listening is reported to the owner as
            // AddressAlreadyInUse.
            if (m_State == Win32SocketState.Listening)
            {
                this.m_owner.WIN32_Error(this, SocketError.AddressAlreadyInUse);
                return false;
            }

            Boolean cancel = false;

            this.m_maxConnection = maxConnection;
            this.m_port = port;
            // IPAddress.Any binds on all local IPv4 addresses.
            this.m_localIp = new IPEndPoint(IPAddress.Any, port);

            NativeCode.WSASetLastError(0);

            #region CREATE SOCKET

            // A positive handle means a socket is already open, so no second one is created.
            if (m_socketHandle > 0)
            {
                return false;
            }

            // An IPv4 TCP socket.
            if ((m_socketHandle = NativeCode.socket(NativeCode.AF_INET, NativeCode.SOCK_STREAM, NativeCode.IPPROTO_TCP)) <= 0)
            {
                this.m_owner.WIN32_StateChanged(this, Win32SocketState.NotCreated, ref cancel);
                return false;
            }

            this.m_owner.WIN32_StateChanged(this, Win32SocketState.BindingSocket, ref cancel);

            #endregion CREATE SOCKET

            if ((this.m_hListenEvent = NativeCode.WSACreateEvent()) == 0)
            {
                // Failure paths call Disconnect, which closes the new socket and resets the handle
                // to -1, so a later Listen can pass the handle check above.
                this.Disconnect();
                return false;
            }

            // With FD_ACCEPT the event is signalled only for incoming connections.
            // WSAEventSelect also puts the socket in non-blocking mode.
            Int32 retval = NativeCode.WSAEventSelect(this.m_socketHandle, this.m_hListenEvent, NativeCode.FD_ACCEPT);

            if (retval == -1)
            {
                this.Disconnect();
                NativeCode.WSACloseEvent(this.m_hListenEvent);
                return false;
            }

            #region BINDING SOCKET

            // The serialized endpoint is a sockaddr image. Its bytes are copied into a plain array
            // for bind and getsockname.
            SocketAddress localIp = this.m_localIp.Serialize();
            Byte[] ibuffer = new Byte[localIp.Size];

            for (int i = 0; i < localIp.Size; i++)
            {
                ibuffer[i] = localIp[i];
            }

            retval = NativeCode.bind(m_socketHandle, ibuffer, ibuffer.Length);

            if (retval == -1)
            {
                this.Disconnect();
                NativeCode.WSACloseEvent(this.m_hListenEvent);
                return false;
            }

            retval = ibuffer.Length;
            // getsockname rewrites the buffer with the address actually bound. If port was 0, this
            // is where the system-chosen port reaches m_localIp.
            Int32 errorCode = NativeCode.getsockname(m_socketHandle, ibuffer, ref retval);

            if (errorCode != 0)
            {
                this.Disconnect();
                NativeCode.WSACloseEvent(this.m_hListenEvent);
                return false;
            }

            for (int i = 0; i < localIp.Size; i++)
            {
                localIp[i] = ibuffer[i];
            }

            this.m_localIp = this.m_localIp.Create(localIp);

            #endregion BINDING SOCKET

            #region LISTENING SOCKET

            // The requested backlog is passed to listen; Listen(port) asks for -1.
            retval = NativeCode.listen(m_socketHandle, this.m_maxConnection);

            if (retval == -1)
            {
                this.Disconnect();
                NativeCode.WSACloseEvent(this.m_hListenEvent);
                return false;
            }

            #endregion LISTENING SOCKET

            cancel = false;
            this.m_owner.WIN32_StateChanged(this, Win32SocketState.Listening, ref cancel);

            // The accept loop runs on a pool thread. Listen returns after a fixed 100 ms pause and
            // does not wait for the loop to report anything.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ListenProc));
            Thread.Sleep(100);

            return true;
        }

        public override Boolean Send(Byte[] m_data, Int32 offset, Int32 lenght)
        {
            // With no clients nothing is sent and the result is false.
            if (this.Clients.Count == 0)
                return false;

            Boolean value = true;

            try
            {
                lock (this.Clients)
                {
                    foreach (IWin32Socket socket in this.Clients.Values)
                    {
                        // The result is true only if every client send returned true, and one
                        // failure does not stop sends to the others. Any exception makes the whole
                        // call return false.
                        value &= socket.Send(m_data, offset, lenght);
                    }
                }
            }
            catch
            {
                return false;
            }
            return value;
        }

        /// <summary>
        /// The connect methods and direct receives all throw SocketNotSupported here. Data arrives
        /// through each accepted Win32ClientSocket instead.
        /// </summary>
        public override Boolean Connect(String IpAddress, Int32 Port)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override Boolean Connect(IPEndPoint host)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override void ConnectAsync(IPEndPoint host)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override void ConnectAsync(IPEndPoint host, Win32SocketStateHandler StateHandler)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override Boolean DisconnectAsync(Win32SocketStateHandler StateHandler)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override Boolean Disconnect()
        {
            Boolean cancel = false;

            if (this.m_socketHandle > 0)
            {
                Int32 m_funcErrorCode = NativeCode.closesocket(this.m_socketHandle);

                //0: The socket was closed successfully.  
                //-1: An error occurred, and a specific error code can be retrieved by calling WSAGetLastError.
                if (m_funcErrorCode == 0)
                {
                    // The handle becomes -1 before the event is set. ListenProc then wakes,
                    // WSAEnumNetworkEvents fails on the closed handle, and the loop ends.
                    this.m_socketHandle = -1;
                    NativeCode.SetEvent(this.m_hListenEvent);

                    this.m_owner.WIN32_StateChanged(this, Win32SocketState.NotListening, ref cancel);

                    // Handles are copied under the lock. The clients are disposed afterwards,
                    // outside it, each looked up again by handle.
                    ArrayList handles = new ArrayList();

                    lock (this.Clients)
                    {
                        foreach (IWin32Socket socket in this.Clients.Values)
                        {
                            handles.Add(socket.Handle);
                        }
                    }

                    while (handles.Count > 0)
                    {
                        this.Clients[(Int32)handles[0]].Dispose();
                        handles.RemoveAt(0);
                    }

                    return true;
                }
            }

            // Returns false when no socket was open or closesocket failed. If closesocket failed,
            // the handle and the clients are left as they were.
            return false;



        }

        public override Int32 Receive(Byte[] buffer, Int32 offset, Int32 lenght)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override Int32 ReceiveFrom(Byte[] buffer, Int32 offset, Int32 lenght)
        {
            throw new SocketException(Convert.ToInt32(SocketError.SocketNotSupported));
        }

        public override void Dispose()
        {
            base.Dispose();
            // base.Dispose runs first, then Disconnect closes the socket and the clients.
            this.Disconnect();
        }

        /// <summary>
        /// Stores the state with no check on the transition.
        /// </summary>
        internal override Boolean SetState(Win32SocketState state)
        {
            this.m_State = state;
            return true;
        }

        private unsafe void ListenProc(Object o)
        {
            Byte[] m_socketEvent = new Byte[500];

            // IsDisposed is checked once per cycle. With the 5000 ms wait and the two 100 ms
            // sleeps, a disposal alone can take about 5.2 seconds to be seen.
            while (this.IsDisposed == false)
            {
                Thread.Sleep(100);
                Int32 retval = NativeCode.WSAWaitForMultipleEvents(1, new Int32[1] { this.m_hListenEvent }, false, 5000, false);

                if (retval == NativeCode.WSA_WAIT_TIMEOUT)
                {
                    Thread.Sleep(100);
                    continue;
                }

                // ERROR
                if ((retval = NativeCode.WSAEnumNetworkEvents(m_socketHandle, m_hListenEvent, m_socketEvent)) == -1)
                {
                    break;
                }

                // WSAEnumNetworkEvents resets the event and fills the buffer with a
                // WSANETWORKEVENTS layout. It is read by hand: a 32-bit event mask at offset 0,
                // then ten 32-bit error codes at offsets 4 to 40, 44 of the 500 bytes.
                NativeCode._WSANETWORKEVENTS socketEvents = new NativeCode._WSANETWORKEVENTS();
                fixed (Byte* buffer = &m_socketEvent[0])
                {
                    socketEvents.lNetworkEvents = Marshal.ReadInt32(new IntPtr(buffer));
                    socketEvents.iErrorCode = new Int32[10];
                    for (int i = 0; i < 10; i++)
                    {
                        socketEvents.iErrorCode[i] = Marshal.ReadInt32(new IntPtr(buffer + 4 + (i * 4)));
                    }
                }

                // FD_CLOSE ends the accept loop.
                if ((socketEvents.lNetworkEvents & NativeCode.FD_CLOSE) != 0)
                {
                    break;
                }

                if ((socketEvents.lNetworkEvents & NativeCode.FD_ACCEPT) != 0)
                {
                    // The FD_ACCEPT_BIT slot holds the accept error. A nonzero value stops
                    // listening.
                    if (socketEvents.iErrorCode[NativeCode.FD_ACCEPT_BIT] == 0)
                    {
                        this.WIN32_ACCEPT();
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Every exit closes the event and calls Disconnect. After a wakeup caused by
            // Disconnect the handle is already -1, so this second call returns false.
            NativeCode.WSACloseEvent(this.m_hListenEvent);
            this.Disconnect();
        }

        private void WIN32_ACCEPT()
        {
            // The buffer is sized from the local endpoint's serialization, so accept can write the
            // peer's address in the same sockaddr format.
            SocketAddress localIp = this.m_localIp.Serialize();
            Byte[] ibuffer = new Byte[localIp.Size];

            for (int i = 0; i < localIp.Size; i++)
            {
                ibuffer[i] = localIp[i];
            }

            Int32 size = ibuffer.Length;
            Int32 handle = NativeCode.accept(m_socketHandle, ibuffer, ref size);

            // A failed accept is dropped without notice and the loop goes on waiting.
            if (handle == NativeCode.INVALID_SOCKET)
                return;

            size = ibuffer.Length;
            for (int i = 0; i < localIp.Size; i++)
            {
                localIp[i] = ibuffer[i];
            }

            // Create turns the peer address written by accept into the client's remote endpoint.
            Win32ClientSocket client = CreateClientSocket(handle, this.m_localIp.Create(localIp));

            lock (this.Clients)
            {
                // If the handle is already a key, the new wrapper is neither stored nor started.
                if (!this.Clients.ContainsKey(handle))
                {
                    this.Clients.Add(client.Handle, client);

                    // Each accepted client runs OnConnectedProc on a thread of its own, not on a
                    // pool thread.
                    Thread thread = new Thread(new ThreadStart(client.OnConnectedProc));
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// Accepted clients are built with the server's owner and marked as remote. Their local
        /// address is the listening endpoint.
        /// </summary>
        private Win32ClientSocket CreateClientSocket(Int32 Handle, EndPoint remoteIp)
        {
            Win32ClientSocket client = new Win32ClientSocket(this.m_owner);
            client.m_socketHandle = Handle;
            client.IsRemote = true;
            client.m_remoteIp = remoteIp;
            client.m_localIp = this.m_localIp;
            return client;
        }


    }
}
