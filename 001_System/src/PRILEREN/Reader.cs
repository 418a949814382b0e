/*
 * Runs one link at a time to a reader, over a serial port or a TCP socket, sending framed commands
 * and receiving framed replies. Connect, Listen, OpenPort or ListenPort pick the transport and
 * mode and set mIsReady, and Close must run before any of them can succeed again. SendData works
 * only in client mode: it clears the shared mLastData, writes a frame built by CreateProtocol and
 * blocks on mChecktimeout. The socket and serial receive handlers run on other threads. They check
 * each frame with IsCompleteFrame, store it in mLastData, raise the data and text events, and
 * signal mChecktimeout so SendData can read the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;


namespace PRILEREN
{
    /// <summary>
    /// IReaderEvent is the COM event source interface, and ClassInterfaceType.None gives COM
    /// clients no generated class interface, so they work through the implemented interfaces.
    /// </summary>
    [ComSourceInterfaces(typeof(IReaderEvent))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("ZalsaLin")]
    public class Reader : IReader
    {

        private string mComPortName;
        /// <summary>
        /// Holds the last reply frame that passed the check. The receive handlers write it and
        /// SendData reads it after the wait; null means no such frame has arrived since the last
        /// send.
        /// </summary>
        private byte[] mLastData;
        private bool mIsReady;
        /// <summary>
        /// Collects serial bytes across DataReceived calls for the data protocol. SendData clears
        /// it before each command.
        /// </summary>
        private ArrayList mBuffer;
        /// <summary>
        /// A receive handler signals it in client mode when a valid frame arrives. SendData resets
        /// it before writing and then waits on it.
        /// </summary>
        private AutoResetEvent mChecktimeout;
        private ConnectionType mConnectionType;
        private CommunicationType mCommunicationType;

        private SerialPort mSerialPort;
        private Win32Socket mSocket;
        private Win32DataProtocol mDataProtocol;

        private ConnectedHandler OnconnectedEvent;
        private DisconnectHandler OndisconnectEvent;
        private ReceiveDataHandler OnreceiveDataEvent;
        private ReceiveTextHandler OnreceiveTextEvent;

        public event ConnectedHandler OnConnected
        {
            // MethodImplOptions.Synchronized locks the instance for each add and remove, so
            // subscribers on different threads do not overwrite each other's delegate chains.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnconnectedEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnconnectedEvent -= value; }
        }

        public event DisconnectHandler OnDisconnected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OndisconnectEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OndisconnectEvent -= value; }
        }

        public event ReceiveDataHandler OnReceviceData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnreceiveDataEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnreceiveDataEvent -= value; }
        }

        public event ReceiveTextHandler OnReceviceText
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnreceiveTextEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnreceiveTextEvent -= value; }
        }
        public Reader()
        {
            mComPortName = "";
            mLastData = null;
            mIsReady = false;
            mBuffer = new ArrayList();
            mChecktimeout = new AutoResetEvent(false);
            mConnectionType = ConnectionType.Client;
            mCommunicationType = CommunicationType.SerialPort;

            // These are serial defaults. OpenPort and ListenPort overwrite the port name and baud
            // rate before opening.
            mSerialPort = new SerialPort("COM1", 115200);

            mSocket = new Win32Socket(SocketType.Stream, SocketOptionLevel.Tcp);
            byte[] mStartFlag = new byte[1] { 0x02 };
            // The socket protocol uses the same 0x02 start and 0x03 end bytes that CreateProtocol
            // writes.
            mDataProtocol = new Win32DataProtocol(mStartFlag, new byte[1] { 0x03 });
            mSocket.DataProtocol = mDataProtocol;

            // The handlers are attached once here and stay attached across Close and later
            // reconnects.
            mSocket.Connected += new Win32SocketHandler(mSocket_Connected);
            mSocket.Disconnected += new Win32SocketHandler(mSocket_Disconnected);
            mSocket.Receive += new Win32SocketReceiveHandler(mSocket_Receive);

            mSerialPort.DataReceived += new SerialDataReceivedEventHandler(mSerialPort_DataReceived);

  
        }

        private void mSocket_Receive(IWin32Socket sender, byte[] m_data)
        {
            // Frames are rejected unless byte 2 holds a length between 3 and the frame size. That
            // check keeps the payload slice below inside the array. The frame is kept in a local,
            // because SendData on the caller's thread may reset mLastData meanwhile.
            byte[] lastData = mLastData = IsCompleteFrame(m_data) ? m_data : null;

            if (lastData != null && OnreceiveDataEvent != null)
            {
                // The payload starts at index 3 and is lastData[2] - 3 bytes long. For example, a
                // length byte of 8 gives 5 payload bytes.
                OnreceiveDataEvent(mComPortName, lastData[0],  GetRange(lastData, 3, lastData[2] - 3));
            }

            if (lastData != null && OnreceiveTextEvent != null)
            {
                // The text event decodes the same payload range with the ISO-8859-9 code page,
                // which is the encoding SendData uses for commands.
                String text = Encoding.GetEncoding("iso-8859-9").GetString(lastData, 3, lastData[2] - 3);
                OnreceiveTextEvent(mComPortName, lastData[0], text);
            }

            // Only client mode signals, because SendData refuses to send in server mode, so
            // nothing is waiting there.
            if (mConnectionType == ConnectionType.Client)
            {
                if (lastData != null)
                    mChecktimeout.Set();
            }
        }

        /// <summary>
        /// Both socket notifications pass the peer's address as text, where the serial path passes
        /// the port name.
        /// </summary>
        private void mSocket_Disconnected(IWin32Socket socket)
        {

            if (OndisconnectEvent != null)
                OndisconnectEvent(socket.RemoteIp.ToString());
        }

        private void mSocket_Connected(IWin32Socket socket)
        {
  
            if (OnconnectedEvent != null)
                OnconnectedEvent(socket.RemoteIp.ToString());
        }

        private void mSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads every byte the port reports as available. A read of 0 bytes adds nothing to
            // the buffer.
            byte[] receiveData = new byte[mSerialPort.BytesToRead];
            mSerialPort.Read(receiveData, 0, receiveData.Length);
            mBuffer.AddRange(receiveData);


            // CheckData gets the whole collected buffer. A result that fails IsCompleteFrame
            // counts as no frame, and mLastData is overwritten with null in that case too.
            byte[] lastData = mDataProtocol.CheckData(mBuffer);
            if (!IsCompleteFrame(lastData))
                lastData = null;
            this.mLastData = lastData;

            if (lastData != null && OnreceiveDataEvent != null)
            {
                OnreceiveDataEvent(mComPortName, lastData[0], GetRange(lastData, 3, lastData[2] - 3));
            }

            if (lastData != null && OnreceiveTextEvent != null)
            {
                String text = Encoding.GetEncoding("iso-8859-9").GetString(lastData, 3, lastData[2] - 3);
                OnreceiveTextEvent(mComPortName, lastData[0], text);
            }

            if (mConnectionType == ConnectionType.Client)
            {
                if (lastData != null)
                    mChecktimeout.Set();
            }
        }

        public bool Connect(String IpAddress, Int32 Port)
        {

            // Only one open link is allowed at a time, so Close must run first.
            if (this.mIsReady)
                return false;
            // The mode fields change before the connect attempt. A failed call leaves them set to
            // TCP client while mIsReady stays false.
            mCommunicationType = CommunicationType.Tcp_Ip;
            mConnectionType = ConnectionType.Client;

            // Like Listen, a client connect sets mIsReady only when the socket call succeeds.
            mIsReady = mSocket.Connect(IpAddress, Port);
            return mIsReady;

        }

        public bool Listen(Int32 Port)
        {
            if (this.mIsReady)
                return false;

            mCommunicationType = CommunicationType.Tcp_Ip;
            mConnectionType = ConnectionType.Server;
            // In server mode SendData refuses to send, and received frames only raise events.
            mIsReady = mSocket.Listen(Port);
            return mIsReady;

        }

        public bool OpenPort(String ComPortName, Int32 Baudrate)
        {
            if (this.mIsReady)
                return false;

            mCommunicationType = CommunicationType.SerialPort;
            mConnectionType = ConnectionType.Client;

            try
            {
                mSerialPort.PortName = ComPortName;
                mSerialPort.BaudRate = Baudrate;
                // DTR and RTS are both raised before the port opens.
                mSerialPort.DtrEnable = mSerialPort.RtsEnable = true;
                mSerialPort.Open();
                mIsReady = true;
                mComPortName = ComPortName;
                // Runs inside the try block. If a handler throws, OpenPort returns false, mIsReady is
                // reset to false and the port is closed again.
                if (OnconnectedEvent != null)
                    OnconnectedEvent(ComPortName);
            }
            catch (Exception)
            {
                // IsOpen is checked because the exception may have come before Open succeeded.
                if (mSerialPort.IsOpen)
                    mSerialPort.Close();
                mIsReady = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the serial port in server mode. Unlike OpenPort, it raises no OnConnected and does
        /// not check the port state on failure, and SendData refuses to send in this mode.
        /// </summary>
        public bool ListenPort(String ComPortName, int Baudrate)
        {
            if (this.mIsReady)
                return false;

            mCommunicationType = CommunicationType.SerialPort;
            mConnectionType = ConnectionType.Server;

            try
            {
                mSerialPort.PortName = ComPortName;
                mSerialPort.BaudRate = Baudrate;
                mSerialPort.DtrEnable = mSerialPort.RtsEnable = true;
                mSerialPort.Open();
                mIsReady = true;
                mComPortName = ComPortName;
            }
            catch (Exception)
            {
                mIsReady = false;
                return false;
            }

            return true;

        }

        public bool SendData(Byte ReaderId, Byte CommandId, String Parameter, out String ReturnValue, Int32 TimeOut)
        {
            // ReturnValue is empty on every false result.
            ReturnValue = "";

            // Stale state is cleared before anything is sent, even when the method then returns
            // false, so a reply to an earlier command cannot end this wait.
            this.mBuffer.Clear();
            this.mLastData = null;
            mChecktimeout.Reset();

            Byte[] sendData = null;
            if (!this.mIsReady)
                return false;

            if (mConnectionType == ConnectionType.Server)
                return false;



            if (mCommunicationType == CommunicationType.Tcp_Ip)
            {
                // The payload is the command id as one character followed by Parameter. For
                // example, command 0x41 with parameter "12" gives the payload bytes 0x41 0x31
                // 0x32.
                sendData = CreateProtocol(ReaderId, Encoding.GetEncoding("iso-8859-9").GetBytes(((Char)CommandId).ToString() + Parameter));
                mSocket.Send(sendData);
            }
            else if (mCommunicationType == CommunicationType.SerialPort)
            {
                // Pending serial input and output are discarded so that leftover bytes do not mix
                // with the reply.
                mSerialPort.DiscardInBuffer();
                mSerialPort.DiscardOutBuffer();
                sendData = CreateProtocol(ReaderId, Encoding.GetEncoding("iso-8859-9").GetBytes(((Char)CommandId).ToString() + Parameter));
                mSerialPort.Write(sendData, 0, sendData.Length);
            }

            // TimeOut is in milliseconds. A false wait means no valid frame arrived in time.
            if (mChecktimeout.WaitOne(TimeOut, false))
            {
                byte[] lastData = this.mLastData;
                // The frame is checked again because it comes from a shared field that another
                // thread may change after signalling.
                if (!IsCompleteFrame(lastData))
                    return false;
                ReturnValue = Encoding.GetEncoding("iso-8859-9").GetString(lastData, 3, lastData[2] - 3);
                return true;
            }

            return false;
        }

        public bool Close()
        {

            if (!this.mIsReady)
                return false;

            // For serial, the port is closed and OnDisconnected is raised here with the port name.
            // For TCP only mSocket.Disconnect is called, so any disconnect notification would come
            // through mSocket_Disconnected.
            if (mCommunicationType == CommunicationType.SerialPort)
            {
                if (mSerialPort.IsOpen)
                    mSerialPort.Close();

                mIsReady = false;

                if (OndisconnectEvent != null)
                    OndisconnectEvent(mComPortName);
            }
            else if (mCommunicationType == CommunicationType.Tcp_Ip)
            {

                mIsReady = false;
                mSocket.Disconnect();
            }

            return true;
        }

        public Boolean IsReady { get { return mIsReady; } }

        public ConnectionType ConnectionType { get { return mConnectionType; } }

        public CommunicationType CommunicationType { get { return mCommunicationType; } }


        /// <summary>
        /// Builds an outgoing frame of 7 + data.Length bytes: 0x02, 0xFF, ReaderId, the length
        /// data.Length + 3, the data, two ASCII hex checksum characters, then 0x03.
        /// </summary>
        private Byte[] CreateProtocol(Byte ReaderId, Byte[] data)
        {

            // The checksum XORs the header with the data, and 0xFD equals 0x02 ^ 0xFF, folding in
            // the start flag and broadcast byte. For ReaderId 1 and data {0x41}: 0xFD ^ 0x01 ^
            // 0x04 ^ 0x41 = 0xB9, sent as 'B' and '9'.
            byte XOR = (byte)(0xFD ^ ReaderId ^ (data.Length + 3) ^ XORByte(data));
            String Hex = string.Format("{0:X}", XOR);

            Byte[] HexCode = ASCIIEncoding.ASCII.GetBytes(Hex);
            Byte a, b;

            // "{0:X}" prints values below 0x10 with one digit, so a leading '0' is added. For
            // example, 0x0A becomes '0' and 'A'.
            if (HexCode.Length == 1)
            {
                a = ASCIIEncoding.ASCII.GetBytes("0")[0];
                b = HexCode[0];
            }
            else
            {
                a = HexCode[0];
                b = HexCode[1];
            }

            byte[] _bytes = new byte[7 + data.Length];
            _bytes[0] = 0x02; //Start Flag
            _bytes[1] = 0xFF; //Broadcast Reader Id

            _bytes[2] = ReaderId; //Reader ID
            // Convert.ToByte throws OverflowException when data.Length is over 252, which caps a
            // command at 252 data bytes.
            _bytes[3] = System.Convert.ToByte(data.Length + 3);   //Data Length
            System.Array.Copy(data, 0, _bytes, 4, data.Length);    //Data Array
            _bytes[7 + data.Length - 3] = a;
            _bytes[7 + data.Length - 2] = b;
            _bytes[7 + data.Length - 1] = 0x03; //End Flag

            return _bytes;
        }

        /// <summary>
        /// A frame passes when it has at least 3 bytes and its length byte at index 2 lies between
        /// 3 and the array length. A 10-byte array passes with 8 there and fails with 12.
        /// </summary>
        private bool IsCompleteFrame(byte[] data)
        {
            return data != null && data.Length >= 3 && data[2] >= 3 && data[2] <= data.Length;
        }

        /// <summary>
        /// Returns the XOR of all bytes, or 0 for an empty array.
        /// </summary>
        private byte XORByte(byte[] _bytes)
        {
            byte value = 0;

            foreach (byte byt in _bytes)
            {
                value ^= byt;
            }
            return value;
        }


        /// <summary>
        /// Copies lenght bytes from index. A length of 0, as from a length byte of exactly 3, gives
        /// an empty array.
        /// </summary>
        private byte[] GetRange(byte[] data, int index, int lenght)
        {

            byte[] ret = new byte[lenght];

            Array.Copy(data, index, ret, 0, lenght);

            return ret;

        }
    }
}
