/*
 * Declares the COM-facing reader contract. Callers open a link over TCP, as a client with Connect
 * or a server with Listen, or over a serial port with OpenPort or ListenPort, then exchange
 * commands through SendData and end with Close. The delegates carry connect, disconnect and
 * incoming bytes or text, each tagged with the endpoint string and a reader id.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;

namespace PRILEREN
{
    [ComVisible(false)]
    public delegate void DisconnectHandler(string IpAddressOrComPort);

    [ComVisible(false)]
    public delegate void ConnectedHandler(string IpAddressOrComPort);

    public enum ConnectionType { Client, Server };

    public enum CommunicationType { SerialPort, Tcp_Ip };

    [ComVisible(false)]
    public delegate void ReceiveDataHandler(string IpAddressOrComPort, byte ReaderId, byte[] Data);

    [ComVisible(false)]
    public delegate void ReceiveTextHandler(string IpAddressOrComPort, byte ReaderId, string Data);

    /// <summary>
    /// Dispatch ids 5 to 13 continue after the event interface's ids 1 to 4, so the two IDispatch
    /// interfaces never share a number.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReader
    {
        [DispId(5)]
        bool Connect(string IpAddress, int Port);

        [DispId(6)]
        bool Listen(int Port);

        [DispId(7)]
        bool OpenPort(string ComPortName, int Baudrate);

        [DispId(8)]
        bool ListenPort(string ComPortName, int Baudrate);

        [DispId(9)]
        bool SendData(byte ReaderId, byte CommandId, string Parameter, out string ReturnValue,int TimeOut);
        [DispId(10)]
        bool Close();

        [DispId(11)]
        bool IsReady { get; }

        [DispId(12)]
        ConnectionType ConnectionType { get; }

        [DispId(13)]
        CommunicationType CommunicationType { get; }
    }
}
