/*
 * Declares the IDispatch event sink a COM client implements to hear connection, disconnection and
 * received data or text; each call names the IP address or COM port involved.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace PRILEREN
{
    [Guid("39E9E928-9181-4ba3-9EB3-9DFDA0E30965")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface IReaderEvent
    {
        [DispId(1)]
        void OnConnected(string IpAddress);

        [DispId(2)]
        void OnDisconnected(string IpAddressOrComPort);

        [DispId(3)]
        void OnReceviceData(string IpAddressOrComport, byte ReaderId, byte[] Data);

        [DispId(4)]
        void OnReceviceText(string IpAddressOrComport, byte ReaderId, byte[] Data);
    }
}
