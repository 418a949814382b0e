using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Net.Sockets
{
    /// <summary>
    /// Base for both server and client sockets. It holds the native handle, which is -1 until
    /// created, along with state and accepted clients.
    /// </summary>
    [ComVisible(false)]
    public abstract class IWin32Socket:IDisposable
    {
        private bool m_IsDisposed = false;
        /// <summary>
        /// This variable updated after sending proccess , to know when was the communication have
        /// </summary>
        internal DateTime m_LastComminicationTime = new DateTime();
        #region Properites ( Abilites of sockets )
        
        /// <summary>
        /// Client Handle,  Usually used in server 
        /// </summary>
        public int Handle { get { return m_socketHandle; } }


        /// <summary>
        /// Clients of server  , Getter only
        /// </summary>
        public virtual Dictionary<int, IWin32Socket> Clients { get { return m_Clients; } }

        /// <summary>
        /// Client Id , Can be used to sign a socket
        /// </summary>
        public Guid Id { get { return m_Id; } }
        /// <summary>
        /// State of Socket , Can be use to get state from  server or client
        /// </summary>
        public abstract Win32SocketState State { get; }
        /// <summary>
        /// Socket okay or not
        /// </summary>
        public bool IsDisposed { get { return m_IsDisposed; } }

        /// <summary>
        ///  When connection established, it can be assinged to remote ip, It is Equal  the Connect Argumnet
        /// </summary>
        public virtual EndPoint RemoteIp { get { return m_remoteIp; } }

        /// <summary>
        /// It returns local Ip
        /// </summary>
        public virtual EndPoint LocalIp { get { return m_localIp; } }

        /// <summary>
        /// ReciveBufferSize
        /// </summary>
        public int ReceiveBufferLenght
        {
            get
            {
                // Stays -1 if getsockopt fails, so callers get -1 when the option can't be read.
                int optionVal = -1;
                this.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, ref optionVal);

                return optionVal;
            }
            set
            {
                this.SetSocketOptions(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, value);

            }
        }

        /// <summary>
        /// Send Buffer Size
        /// </summary>
        public int SendBufferLenght
        {
            get
            {
                int optionVal = -1;
                this.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, ref optionVal);

                return optionVal;
            }
            set
            {
                this.SetSocketOptions(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, value);

            }
        }

        /// <summary>
        /// Send Time Out for synchronizing Request 
        /// </summary>
        public int SendTimeOut
        {
            get
            {
                int optionVal = -1;
                this.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, ref optionVal);

                return optionVal;
            }
            set
            {
                this.SetSocketOptions(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, value);

            }
        }

        /// <summary>
        /// Receive Time Out for synchronizing Request 
        /// </summary>
        public int ReceiveTimeOut
        {
            get
            {
                int optionVal = -1;
                this.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, ref optionVal);

                return optionVal;
            }
            set
            {
                this.SetSocketOptions(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, value);

            }
        }
        #endregion


        /// <summary>
        /// Setter fro state and inherited classes
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        internal virtual bool SetState(Win32SocketState state)
        {
            m_State = state;
            return true;
        }

        /// <summary>
        /// Server socket , use Clients property if accepted by socket
        /// </summary>
        internal Win32Socket m_owner;

        #region Variables
        internal EndPoint m_remoteIp = new IPEndPoint(0, 0);
        internal EndPoint m_localIp = new IPEndPoint(0, 0);
        internal Win32SocketState m_State = Win32SocketState.NotCreated;
        internal int m_socketHandle = -1;
        /// <summary>
        /// Accepted client sockets, keyed by their native handle.
        /// </summary>
        private Dictionary<int, IWin32Socket> m_Clients = new Dictionary<int, IWin32Socket>();
        internal Guid m_Id = Guid.NewGuid();
        #endregion Variables

        #region Abstracts
        /// <summary>
        /// It can be used to make auto connection to clients , crash case etc.d
        /// </summary>
        public abstract bool AutoConnection { get; set; }

        /// <summary>
        /// This function will try to listen port number, at the end of the procces client can call connect function
        /// </summary>
        /// <param name="port">Listen port for server</param>
        /// <returns></returns>
        public abstract bool Listen(int port);
        /// <summary>
        /// This function will try to listen port number, at the end of the procces client can call connect function
        /// maximum connection allowed.
        /// </summary>
        /// <param name="port">Listen port for server</param>
        /// <param name="maxConnection">Maximum connection allowed</param>
        /// <returns></returns>
        public abstract bool Listen(int port, int maxConnection);

    
        /// <summary>
        /// Connect to network
        /// </summary>
        /// <param name="host">Host to be connected</param>
        /// <returns>Result of proccess</returns>
        public abstract bool Connect(string IpAddress, int Port);
        /// <summary>
        /// Connect to network
        /// </summary>
        /// <param name="host">Host to be connected</param>
        /// <returns>Result of proccess</returns>
        public abstract bool Connect(IPEndPoint host);


        public abstract void ConnectAsync(IPEndPoint host);
        public abstract void ConnectAsync(IPEndPoint host, Win32SocketStateHandler StateHandler);



        /// <summary>
        /// Disconnect from network
        /// </summary>
        /// <returns></returns>
        public abstract bool Disconnect();

        /// <summary>
        /// it can be used to disconnect, When you use nobloking socket it means ansync disconect.
        /// StateHandler will be return result
        /// When you call Dispose or Sokcet Crash, State handler will be set. Callback will be be against
        /// ANY problem
        /// </summary>
        /// <returns></returns>
        public abstract bool DisconnectAsync(Win32SocketStateHandler StateHandler);



        /// <summary>
        /// It is used to read data package
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="lenght"></param>
        /// <returns></returns>
        public abstract int Receive(byte[] buffer, int offset, int lenght);


        public abstract int ReceiveFrom(byte[] buffer, int offset, int lenght);

        #endregion Abstracts

        /// <summary>
        /// Send request to reciver
        /// </summary>
        /// <param name="m_data">data from to be sended</param>
        /// <returns></returns>
        public virtual unsafe bool Send(byte[] m_data, int offset, int lenght)
        {
            // Rejects a null or empty buffer, or a range that runs past the end of the buffer.
            // Offset and length themselves are not checked for being negative.
            if (m_data == null || m_data.Length == 0 || m_data.Length < offset + lenght)
                return false;
            if (m_socketHandle == -1)
                return false;
            int totalSent = lenght;

            // m_owner must be set before Send is called, or this line throws. When a data protocol
            // serializes the payload, the whole framed result is sent from index 0.
            if (m_owner.DataProtocol != null && m_owner.DataProtocol.UseSendData)
            {
                m_data = m_owner.DataProtocol.Serialize(m_data, offset, lenght);
                totalSent = m_data.Length;
                offset = 0;
            }
            int cursor = 0;
            if (totalSent == 0)
                return true;
            // The buffer is pinned for the whole loop so the native send sees a stable address.
            fixed (byte* buf = &m_data[offset])
            {
                int ret;
                // A single send call may accept fewer bytes than asked for, so the loop keeps
                // sending the rest until all bytes are out.
                while (cursor < totalSent)
                {
                    // The time is stamped before each send attempt, so it updates even when the
                    // attempt fails.
                    m_LastComminicationTime = DateTime.Now;
                    ret = NativeCode.Send(m_socketHandle, buf + cursor, totalSent - cursor, 0);
                    if (ret == NativeCode.SOCKET_ERROR)
                    {
                        int err = NativeCode.WSAGetLastError();
                        // On a non-blocking socket the send buffer can be full. The method pauses
                        // 50 ms and then reports failure instead of retrying, so bytes already
                        // sent are not resent.
                        if (err == NativeCode.WSAEWOULDBLOCK) // Wait Available Buffer
                        {
                            System.Threading.Thread.Sleep(50); // Dont' wait too long case in async progress this may cause a long time
                            // hold , do not forget  this is called in async call
                            // when socket ok (will be called in recv in close state)
                            // it will be crashed 
                            // function will be return false , you can check errors
                            return false;
                        }
                        else
                        {
                            // sending error
                            cursor = 0;
                            return false;
                        }
                    }
                    else
                        cursor += ret;
                }
            }
            return true;
            

        }

        public bool Send(byte[] m_data)
        {
            return this.Send(m_data, 0, m_data.Length);
        }
        public bool Send(string text)
        {
            // Text is encoded with the iso-8859-9 single-byte code page, so characters outside it
            // are replaced.
            byte[] d = Encoding.GetEncoding("iso-8859-9").GetBytes(text);
            return Send(d, 0, d.Length);
        }
        public bool Send(System.IO.Stream stream)
        {
            // Reads the stream in blocks of up to 20000 bytes. Every block is still sent even
            // after one fails, and the result is false if any block failed.
            byte[] buffer = new byte[20000];
            int lenght;
            bool hasSended = true;
            while ((lenght = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                hasSended &= this.Send(buffer, 0, lenght);
            }
            return hasSended;
        }
        public void SendAsync(string text, Win32SocketSendHandler callback)
        {
            SendAsync(Encoding.GetEncoding("iso-8859-9").GetBytes(text), callback);
        }


        public void SendAsync(byte[] data, Win32SocketSendHandler callback)
        {
            Win32AsyncSendHandler asynSendProcess = new Win32AsyncSendHandler(AsyncSend);
            // Runs on a thread-pool thread through the delegate's BeginInvoke. No EndInvoke is
            // ever called, so AsyncSend reports a failed or throwing send to the callback itself.
            asynSendProcess.BeginInvoke(this, callback, data, null, null);

        }
        void AsyncSend(IWin32Socket sender, Win32SocketSendHandler callback, byte[] m_data)
        {
            // The callback gets what Send returned, or false when it threw.
            bool sent;
            try { sent = this.Send(m_data); } catch (Exception) { sent = false; }
            if(callback != null)
                callback(this, sent);
        }
        #region GetterSetters
        /// <summary>
        /// Sets a socket option.
        /// </summary>
        /// <param name="level">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="name">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">A null byte array to set.</param>
        public bool SetSocketOptions(SocketOptionLevel optionLevel, SocketOptionName optionName, byte[] optionValue)
        {
            // The length is 0 for a null array. Native code sees the array bytes.
            return NativeCode.setsockopt(Handle, (int)optionLevel, (int)optionName, optionValue, optionValue != null ? optionValue.Length : 0) == 0;

        }



        /// <summary>
        /// Sets a socket option.
        /// </summary>
        /// <param name="level">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="name">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">An integer value to set.</param>
        public bool SetSocketOptions(SocketOptionLevel optionLevel, SocketOptionName optionName, int optionValue)
        {
            return NativeCode.setsockopt(Handle, (int)optionLevel, (int)optionName, ref optionValue, sizeof(int)) == 0;
        }

        /// <summary>
        /// Sets a socket option.
        /// </summary>
        /// <param name="optionLevel">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="optionValue">A null byte array to set.</param>
        public bool SetSocketOptions(SocketOptionLevel optionLevel, NativeCode.Linger optionValue)
        {
            int size = Marshal.SizeOf(optionValue);
            int  result = NativeCode.setsockopt(Handle, (int)optionLevel, (int)SocketOptionName.Linger, ref optionValue, size);
            return result == 0;
        }

        /// <summary>
        /// Gets a socket option.
        /// </summary>
        /// <param name="level">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="name">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">An integer that will receive the value of the option.</param>
        public bool GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, ref int optionValue)
        {
            int optionLength = sizeof(int);
            return NativeCode.getsockopt(Handle, (int)optionLevel, (int)optionName, ref optionValue, ref optionLength) == 0;
        }

        /// <summary>
        /// Gets a socket option.
        /// </summary>
        /// <param name="level">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="name">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">A <see cref="Linger"/> instance that will receive the value of the option.</param>
        public bool GetSocketOption(SocketOptionLevel optionLevel, ref NativeCode.Linger optionValue)
        {
            // The length is sizeof(int), which is 4, the same as the size of the two-short Linger
            // struct.
            int optionLength = sizeof(int);
            return NativeCode.getsockopt(Handle, (int)optionLevel, (int)SocketOptionName.Linger, ref optionValue, ref optionLength) == 0;
        }

        /// <summary>
        /// Gets a socket option.
        /// </summary>
        /// <param name="level">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="name">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">A null byte array that will receive the value of the option, and which also indicates the buffer length required.</param>
        public bool GetSocketOption(SocketOptionLevel optionLevel, SocketOptionName optionName, byte[] optionValue)
        {
            // The buffer length tells Winsock how much room it has. A null array throws here
            // before the native call.
            int optionLength = optionValue.Length;
            return NativeCode.getsockopt(Handle, (int)optionLevel, (int)optionName, optionValue, ref optionLength) == 0;
        }
        #endregion

        #region IDisposable Members
        public virtual void Dispose()
        {

            m_IsDisposed = true;

        }
        #endregion

    }
}
