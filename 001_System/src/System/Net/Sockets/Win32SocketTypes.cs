/*
 * Defines the shared vocabulary of the Win32 socket layer: the states sockets report through
 * state-change callbacks, delegate shapes for state, error, accept, send, receive, connect and
 * disconnect notifications, and an error enumeration with Winsock code values. A pair of
 * thread-start delegates sits alongside in System.Threading.
 */
namespace System.Net.Sockets
{
	using System;
	using System.Net.NetworkInformation;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;

	#region user event procedures
	/// <summary>
	/// Connecting is raised before the native connect call; IsRemote connections raise Accept
	/// before Connected, and a cancelled Accept drops back to NotCreated on disconnect.
	/// </summary>
	[ComVisible(false)]
	public enum Win32SocketState
	{
		NotCreated,
		Connected,
		Disconnected,
		Listening,
		Accept,
		Connecting,
		NotListening,
		BindingSocket
	}

	[ComVisible(false)]
	public delegate void Win32SocketStateHandler(IWin32Socket sender, Win32SocketState state);

	[ComVisible(false)]
	public delegate void Win32SocketErrorHandler(IWin32Socket socket, SocketError code);

	[ComVisible(false)]
	public delegate void Win32SocketHandler(IWin32Socket socket);

	[ComVisible(false)]
	public delegate void Win32SocketSendHandler(IWin32Socket sender, bool successfull);

	[ComVisible(false)]
	public delegate void Win32SocketReceiveHandler(IWin32Socket sender, byte[] m_data);

	[ComVisible(false)]
	public delegate void Win32AsyncSendHandler(IWin32Socket sender, Win32SocketSendHandler callback, byte[] m_data);

	[ComVisible(false)]
	public delegate bool Win32SocketConnectHandler(string IpAddress, int Port);

	/// <summary>
	/// The ref flag lets a handler refuse the connection, like the Cancel flag WIN32_ACCEPT checks
	/// after raising Accept.
	/// </summary>
	[ComVisible(false)]
	public delegate void Win32SocketAcceptHandler(IWin32Socket sender, ref bool cancel);

	[ComVisible(false)]
	public delegate bool Win32SocketDisconnectHandler();
	#endregion

	/// <summary>
	/// The values match the Winsock error numbers, the same numbers Win32ClientSocket casts from
	/// WSAGetLastError into SocketError.
	/// </summary>
	[ComVisible(false)]
	public enum Win32SocketError
	{
		Success = 0,
		AddressAlreadyInUse = 10048,
		AddressFamilyNotSupported = 10047,
		AddressNotAvailable = 10049,
		AlreadyInProgress = 10037,
		/// <summary>
		/// -1 is the generic socket failure result, not a Winsock error number.
		/// </summary>
		SocketError = -1,
		ConnectionAborted = 10053,
		ConnectionRefused = 10061,
		ConnectionReset = 10054,
		DestinationAddressRequired = 10039,
		Fault = 10014,
		HostDown = 10064,
		HostNotFound = 11001,
		HostUnreachable = 10065,
		InProgress = 10036,
		Interrupted = 10004,
		InvalidArgument = 10022,
		/// <summary>
		/// 997 and 995 are overlapped I/O codes, outside the 10000 range of the other entries.
		/// </summary>
		IOPending = 997,
		IsConnected = 10056,
		MessageSize = 10040,
		NetworkDown = 10050,
		NoBufferSpaceAvailable = 10055,
		NoData = 11004,
		NoRecovery = 11003,
		NetworkReset = 10052,
		NetworkUnreachable = 10051,
		NotConnected = 10057,
		NotInitialized = 10093,
		NotSocket = 10038,
		OperationAborted = 995,
		OperationNotSupported = 10045,
		ProcessLimit = 10067,
		ProtocolFamilyNotSupported = 10046,
		ProtocolNotSupported = 10043,
		ProtocolOption = 10042,
		ProtocolType = 10041,
		Shutdown = 10058,
		SocketNotSupported = 10044,
		TimedOut = 10060,
		TooManyOpenSockets = 10024,
		TryAgain = 11002,
		Disconnecting = 10101,
		TypeNotFound = 10109,
		VersionNotSupported = 10092,
		WouldBlock = 10035,
		SystemNotReady = 10091,
		AccessDenied = 10013
	}
}

namespace System.Threading
{
	using System;
	using System.Runtime.InteropServices;

    [ComVisible(false)]
	public delegate void Win32ThreadStart(Object o);
    [ComVisible(false)]
	internal delegate void Win32Threadcallback(Win32ThreadStart o);
}
