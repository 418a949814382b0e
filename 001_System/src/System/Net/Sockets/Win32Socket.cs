/*
 * Presents one socket object that can act either as a client or as a server. Both role objects are
 * created up front, and the first Connect or Listen picks one of them as m_activeSocket, which
 * most public members then forward to after a disposal check. The role objects report back through
 * the internal WIN32_ methods, which update state and raise this class's events through the
 * overridable On methods. When TryAgainConnection is set, a drop of the active socket schedules a
 * reconnect or re-listen on a background delegate call after three seconds. Winsock is started
 * once per process, guarded by a static flag.
 */
using System.Collections.Generic;

namespace System.Net.Sockets
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class Win32Socket : IDisposable
    {
        /// <summary>
        /// Shared by every instance; it is set only when WSAStartup returns 0, and nothing here
        /// resets it.
        /// </summary>
        private static bool WSAStartedUp = false;
        /// <summary>
        /// Backing delegates for the public events below; each is raised only through its matching
        /// On method or through WIN32_Error.
        /// </summary>
        private Win32SocketAcceptHandler OnAcceptEvent;
        private Win32SocketHandler OnConnectedEvent;
        private Win32SocketHandler OnConnectingEvent;
        private Win32SocketHandler OnDisconnectedEvent;
        private Win32SocketHandler OnListeningEvent;
        private Win32SocketReceiveHandler OnReceiveEvent;
        private Win32SocketErrorHandler OnErrorEvent;
        private Win32SocketStateHandler OnStateChangedEvent;

        /// <summary>
        /// Yields the active role object, which is null before the first Connect or Listen and
        /// after a successful Disconnect.
        /// </summary>
        public static implicit operator IWin32Socket(Win32Socket socket)
        {
            return socket.m_activeSocket;
        }

        public event Win32SocketAcceptHandler Accept
        {
            add { OnAcceptEvent += value; }
            remove { OnAcceptEvent -= value; }
        }

        public event Win32SocketHandler Connected
        {
            add { OnConnectedEvent += value; }
            remove { OnConnectedEvent -= value; }
        }

        public event Win32SocketHandler Connecting
        {
            add { OnConnectingEvent += value; }
            remove { OnConnectingEvent -= value; }
        }

        public event Win32SocketHandler Disconnected
        {
            add { OnDisconnectedEvent += value; }
            remove { OnDisconnectedEvent -= value; }
        }

        public event Win32SocketHandler Listening
        {
            add { OnListeningEvent += value; }
            remove { OnListeningEvent -= value; }
        }

        public event Win32SocketReceiveHandler Receive
        {
            add { OnReceiveEvent += value; }
            remove { OnReceiveEvent -= value; }
        }

        public event Win32SocketErrorHandler Error
        {
            add { OnErrorEvent += value; }
            remove { OnErrorEvent -= value; }
        }

        public event Win32SocketStateHandler StateChanged
        {
            add { OnStateChangedEvent += value; }
            remove { OnStateChangedEvent -= value; }
        }

        internal Win32ClientSocket m_clientSocket = null;
        internal Win32ServerSocket m_serverSocket = null;
        /// <summary>
        /// Points at m_clientSocket or m_serverSocket, or is null while no role is chosen.
        /// </summary>
        internal IWin32Socket m_activeSocket = null;

        internal SocketType m_socketType = SocketType.Stream;
        internal SocketOptionLevel m_option = SocketOptionLevel.Tcp;
        private bool mCheckConneciton = false;

        public bool CheckConneciton { get => mCheckConneciton; set => mCheckConneciton = value; }

        private Win32SocketState m_State = Win32SocketState.NotCreated;
        private bool m_TryAgainConnection = false;

        /// <summary>
        /// Read only by WIN32_StateChanged to decide on retries; Dispose clears it so that the
        /// disconnect it triggers starts no retry.
        /// </summary>
        public bool TryAgainConnection
        {
            get { return m_TryAgainConnection; }
            set { m_TryAgainConnection = value; }
        }

        private bool m_IsDisposed = false;

        public bool IsDisposed
        {
            get { return m_IsDisposed; }
        }

        /// <summary>
        /// These defaults are kept here even when no role is active; the two buffer sizes are also
        /// pushed to the active socket when set.
        /// </summary>
        private int m_receiveBufferLenght = 400000;
        private int m_sendBufferLenght = 400000;
        private int m_receiveTimeOut = 5000;
        private int m_sendTimeOut = 5000;

        public int ReceiveBufferLenght
        {
            get { return m_receiveBufferLenght; }
            set
            {
                m_receiveBufferLenght = value;
                if (m_activeSocket != null)
                    m_activeSocket.ReceiveBufferLenght = value;
            }
        }

        public int SendBufferLenght
        {
            get { return m_sendBufferLenght; }
            set
            {
                m_sendBufferLenght = value;
                if (m_activeSocket != null)
                    m_activeSocket.SendBufferLenght = value;
            }
        }

        /// <summary>
        /// Unlike the buffer-size setters, the timeout setters only store the value.
        /// </summary>
        public int ReceiveTimeOut
        {
            get { return m_receiveTimeOut; }
            set { m_receiveTimeOut = value; }
        }

        public int SendTimeOut
        {
            get { return m_sendTimeOut; }
            set { m_sendTimeOut = value; }
        }

        private Win32DataProtocol m_DataProtocol = null;

        public Win32DataProtocol DataProtocol
        {
            get { return m_DataProtocol; }
            set { m_DataProtocol = value; }
        }

        /// <summary>
        /// Becomes true only after Dispose has finished its own Disconnect call; from then on
        /// Disconnect returns false at once.
        /// </summary>
        private bool m_IsDisposing = false;

        /// <summary>
        /// Both role objects receive this instance so they can call back through the WIN32_
        /// methods; the result of StartWinsock is ignored here.
        /// </summary>
        public Win32Socket(SocketType socketType, SocketOptionLevel option)
        {
            m_socketType = socketType;
            m_option = option;
            m_serverSocket = new Win32ServerSocket(this);
            m_clientSocket = new Win32ClientSocket(this);
            StartWinsock();
        }

        /// <summary>
        /// Runs Dispose with all exceptions swallowed, so none escapes on the finalizer thread.
        /// </summary>
        ~Win32Socket()
        {
            try { Dispose(); }
            catch { }
        }

        /// <summary>
        /// Each property from here on falls back to -1, null, Guid.Empty or NotCreated while no
        /// role is chosen.
        /// </summary>
        public int Handle
        {
            get
            {
                if (m_activeSocket == null)
                    return -1;

                else
                    return m_activeSocket.Handle;
            }
        }

        public Dictionary<int, IWin32Socket> Clients
        {
            get
            {
                if (m_activeSocket == null)
                    return null;

                else
                    return m_activeSocket.Clients;
            }
        }

        public Guid Id
        {
            get
            {
                if (m_activeSocket == null)
                    return Guid.Empty;

                else
                    return m_activeSocket.Id;
            }
        }

        public EndPoint RemoteIp
        {
            get
            {
                if (m_activeSocket == null)
                    return null;

                else
                    return m_activeSocket.RemoteIp;
            }
        }

        public EndPoint LocalIp
        {
            get
            {
                if (m_activeSocket == null)
                    return null;

                else
                    return m_activeSocket.LocalIp;
            }
        }

        public Win32SocketState State
        {
            get
            {
                if (m_activeSocket == null)
                    return Win32SocketState.NotCreated;

                else
                    return m_activeSocket.State;
            }
        }

        /// <summary>
        /// False while no role is chosen, since null does not equal m_serverSocket.
        /// </summary>
        public bool IsServer
        { get { return m_activeSocket == m_serverSocket; } }

        /// <summary>
        /// Assumes a role is chosen, otherwise it throws NullReferenceException; it always reports
        /// true.
        /// </summary>
        internal bool SetState(Win32SocketState state)
        {
            m_activeSocket.SetState(state);
            return true;
        }

        /// <summary>
        /// Allowed when no role is chosen or the client role is already active. With the server
        /// active, it raises Error with OperationNotSupported and returns false. After Dispose it
        /// returns false without raising anything.
        /// </summary>
        public bool Connect(string IpAddress, int Port)
        {
            if (m_IsDisposed)
                return false;

            if (m_activeSocket == null || m_activeSocket == m_clientSocket)
            {
                m_activeSocket = m_clientSocket;
                return m_clientSocket.Connect(IpAddress, Port);
            }

            else
            {
                WIN32_Error(m_clientSocket, SocketError.OperationNotSupported);
                return false;
            }
        }

        /// <summary>
        /// host must not be null; only its address text and port are passed on.
        /// </summary>
        public bool Connect(IPEndPoint host)
        {
            return Connect(host.Address.ToString(), host.Port);
        }

        public void ConnectAsync(string IpAddress, int Port)
        {
            // IPAddress.Parse runs on the calling thread, so malformed text throws here rather
            // than on the background call.
            ConnectAsync(new IPEndPoint(IPAddress.Parse(IpAddress), Port), null);
        }

        public void ConnectAsync(IPEndPoint host)
        {
            ConnectAsync(host, null);
        }

        /// <summary>
        /// BeginInvoke runs Connect on a thread-pool thread and its bool result is never collected.
        /// The caller learns the outcome only through stateHandler, which StateCallback calls with
        /// the current state once Connect returns.
        /// </summary>
        public void ConnectAsync(IPEndPoint host, Win32SocketStateHandler stateHandler)
        {
            if (m_IsDisposed)
                return;

            Win32SocketConnectHandler connectHandler = new Win32SocketConnectHandler(Connect);

            if (stateHandler != null)
                connectHandler.BeginInvoke(host.Address.ToString(), host.Port, new AsyncCallback(StateCallback), stateHandler);

            else
                connectHandler.BeginInvoke(host.Address.ToString(), host.Port, null, stateHandler);
        }

        /// <summary>
        /// The role is cleared only when the active socket reports a successful disconnect, so
        /// afterwards either Connect or Listen may be used. A failed disconnect keeps the role.
        /// </summary>
        public bool Disconnect()
        {
            if (m_IsDisposing)
                return false;

            if (m_activeSocket == null)
                return false;

            else if (m_activeSocket.Disconnect())
            {
                m_activeSocket = null;
                return true;
            }

            else
                return false;
        }

        /// <summary>
        /// Follows the same pattern as ConnectAsync: the result is reported only through
        /// StateHandler.
        /// </summary>
        public void DisconnectAsync(Win32SocketStateHandler StateHandler)
        {
            if (m_IsDisposed)
                return;

            Win32SocketDisconnectHandler disconnectHandler = new Win32SocketDisconnectHandler(Disconnect);

            if (StateHandler != null)
                disconnectHandler.BeginInvoke(new AsyncCallback(StateCallback), StateHandler);

            else
                disconnectHandler.BeginInvoke(null, StateHandler);
        }

        public bool Listen(int port)
        {
            // The -1 is passed unchanged to the server socket's Listen.
            return Listen(port, -1);
        }

        /// <summary>
        /// Same rule as Connect, with the roles swapped. The error is raised with the server socket
        /// as sender, the role that was requested.
        /// </summary>
        private bool Listen(int port, int maxConnection)
        {
            if (m_IsDisposed)
                return false;

            if (m_activeSocket == null || m_activeSocket == m_serverSocket)
            {
                m_activeSocket = m_serverSocket;
                return m_serverSocket.Listen(port, maxConnection);
            }

            else
            {
                WIN32_Error(m_serverSocket, SocketError.OperationNotSupported);
                return false;
            }
        }

        /// <summary>
        /// Only disposal is checked, so with no role chosen the forward throws
        /// NullReferenceException. The other Send, SendAsync and socket option members below follow
        /// the same pattern.
        /// </summary>
        public bool Send(byte[] m_data, int offset, int lenght)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.Send(m_data, offset, lenght);
        }

        public bool Send(byte[] m_data)
        {
            return Send(m_data, 0, m_data.Length);
        }

        public bool Send(string text)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.Send(text);
        }

        public bool Send(IO.Stream stream)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.Send(stream);
        }

        public void SendAsync(string data, Win32SocketSendHandler callback)
        {
            if (m_IsDisposed)
                return;

            m_activeSocket.SendAsync(data, callback);
        }

        public void SendAsync(byte[] data, Win32SocketSendHandler callback)
        {
            if (m_IsDisposed)
                return;

            m_activeSocket.SendAsync(data, callback);
        }

        public bool SetSocketOptions(SocketOptionLevel optionLevel, SocketOptionName optionName, byte[] optionValue)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.SetSocketOptions(optionLevel, optionName, optionValue);
        }

        public bool SetSocketOptions(SocketOptionLevel optionLevel, SocketOptionName optionName, int optionValue)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.SetSocketOptions(optionLevel, optionName, optionValue);
        }

        public bool SetSocketOptions(SocketOptionLevel optionLevel, NativeCode.Linger optionValue)
        {
            if (m_IsDisposed)
                return false;
            return m_activeSocket.SetSocketOptions(optionLevel, optionValue);
        }

        public bool GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, byte[] optionValue)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.GetSocketOption(optionLevel, optionName, optionValue);
        }

        public bool GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, ref int optionValue)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.GetSocketOption(optionLevel, optionName, ref optionValue);
        }

        public bool GetSocketOption(SocketOptionLevel optionLevel, ref NativeCode.Linger optionValue)
        {
            if (m_IsDisposed)
                return false;

            return m_activeSocket.GetSocketOption(optionLevel, ref optionValue);
        }

        /// <summary>
        /// socket is the role object the error concerns; nothing happens when there are no
        /// subscribers.
        /// </summary>
        internal void WIN32_Error(IWin32Socket socket, SocketError code)
        {
            if (OnErrorEvent != null)
                OnErrorEvent(socket, code);
        }

        /// <summary>
        /// Does nothing when the socket already has this state, so a repeated notification raises
        /// no events and starts no retry. Otherwise the new state is stored first, so handlers read
        /// it, then StateChanged is raised, then the event for that state.
        /// </summary>
        internal void WIN32_StateChanged(IWin32Socket socket, Win32SocketState state, ref bool cancel)
        {
            if (socket.State != state)
            {
                socket.SetState(state);
                OnStateChanged(socket, state);

                switch (state)
                {
                    case Win32SocketState.NotCreated:
                        break;
                    case Win32SocketState.Connected:
                        OnConnected(socket);
                        break;
                    case Win32SocketState.Disconnected:
                        OnDisconnected(socket);
                        // Retries only for the current role, while not disposed and with
                        // TryAgainConnection set. BeginInvoke runs the retry off the calling
                        // thread, so the 3-second wait does not block it.
                        if (m_activeSocket == socket && !socket.IsDisposed && m_TryAgainConnection)
                        {
                            TryAgainConnectionHandler tryAgain = new TryAgainConnectionHandler(OnTryAgainConnection);
                            tryAgain.BeginInvoke(socket, null, null);
                        }
                        break;
                    case Win32SocketState.Listening:
                        OnListening(socket);
                        break;
                    // NotListening raises no event of its own beyond StateChanged.
                    case Win32SocketState.NotListening:
                        if (m_activeSocket == socket && !socket.IsDisposed && m_TryAgainConnection)
                        {
                            TryAgainConnectionHandler tryAgain = new TryAgainConnectionHandler(OnTryAgainListening);
                            tryAgain.BeginInvoke(socket, null, null);
                        }
                        break;
                    case Win32SocketState.Accept:
                        // cancel is passed by reference, so whatever the Accept handlers set
                        // reaches the caller of WIN32_StateChanged.
                        OnAccept(socket, ref cancel);
                        break;
                    case Win32SocketState.Connecting:
                        OnConnecting(socket);
                        break;
                }
            }
        }

        internal void WIN32_Receive(IWin32Socket socket, byte[] data)
        {
            OnReceive(socket, data);
        }

        /// <summary>
        /// The On methods are virtual, so a subclass can act on a notification with or without
        /// raising the public event.
        /// </summary>
        protected virtual void OnStateChanged(IWin32Socket socket, Win32SocketState state)
        {
            if (OnStateChangedEvent != null)
                OnStateChangedEvent(socket, state);
        }

        protected virtual void OnReceive(IWin32Socket socket, byte[] data)
        {
            if (OnReceiveEvent != null)
                OnReceiveEvent(socket, data);
        }

        protected virtual void OnAccept(IWin32Socket socket, ref bool cancel)
        {
            if (OnAcceptEvent != null)
                OnAcceptEvent(socket, ref cancel);
        }

        protected virtual void OnConnected(IWin32Socket socket)
        {
            if (OnConnectedEvent != null)
                OnConnectedEvent(socket);
        }

        protected virtual void OnConnecting(IWin32Socket socket)
        {
            if (OnConnectingEvent != null)
                OnConnectingEvent(socket);
        }

        protected virtual void OnListening(IWin32Socket socket)
        {
            if (OnListeningEvent != null)
                OnListeningEvent(socket);
        }

        protected virtual void OnDisconnected(IWin32Socket socket)
        {
            if (OnDisconnectedEvent != null)
            {
                OnDisconnectedEvent(socket);
            }
        }

        private delegate void TryAgainConnectionHandler(IWin32Socket socket);

        /// <summary>
        /// Sleeps 3000 ms first and checks disposal afterwards, so a Dispose during the wait
        /// cancels the reconnect. It reconnects to the dropped socket's remote endpoint, which must
        /// be an IPEndPoint, and Connect still applies its role rule.
        /// </summary>
        private void OnTryAgainConnection(IWin32Socket socket)
        {
            System.Threading.Thread.Sleep(3000);

            if (m_IsDisposed)
                return;

            Connect((IPEndPoint)socket.RemoteIp);
        }

        /// <summary>
        /// Checks disposal before the wait; Listen checks it again afterwards and returns false if
        /// Dispose happened in the meantime. It re-listens on the port of the old local endpoint.
        /// </summary>
        private void OnTryAgainListening(IWin32Socket socket)
        {
            if (m_IsDisposed)
                return;

            System.Threading.Thread.Sleep(3000);
            Listen(((IPEndPoint)socket.LocalIp).Port);
        }

        /// <summary>
        /// Runs when the delegate call completes and reports the active socket and State as they
        /// are at that moment; after a successful Disconnect these are null and NotCreated.
        /// </summary>
        private void StateCallback(IAsyncResult e)
        {
            if (e.AsyncState == null)
                return;

            Win32SocketStateHandler stateCallback = e.AsyncState as Win32SocketStateHandler;
            stateCallback(m_activeSocket, State);
        }

        /// <summary>
        /// WSAStartup returns 0 on success; on failure the flag stays false, so the next instance
        /// constructed tries again.
        /// </summary>
        private static bool StartWinsock()
        {
            if (!WSAStartedUp)
            {
                NativeCode.WSADataType wsaData = default(NativeCode.WSADataType);
                if (NativeCode.WSAStartup(257, ref wsaData) == 0)
                {
                    WSAStartedUp = true;
                }
                else
                {
                    WSAStartedUp = false;
                }
            }
            return WSAStartedUp;
        }

        /// <summary>
        /// Order matters here. m_IsDisposed makes repeat calls return at once, and clearing
        /// TryAgainConnection keeps the coming disconnect from scheduling a retry. m_IsDisposing is
        /// kept false so Disconnect runs, and is set true only afterwards so that later Disconnect
        /// calls return false.
        /// </summary>
        public void Dispose()
        {
            if (m_IsDisposed)
                return;

            m_IsDisposed = true;
            m_IsDisposing = false;
            m_TryAgainConnection = false;

            Disconnect();

            m_IsDisposing = true;
        }
    }
}
