/*
 * Runs one Winsock client connection through direct native calls. Connect creates a socket,
 * connects in blocking mode, reads the local address and starts a thread on OnConnectedProc, which
 * waits on a WSA event for connect, read and close notifications and can send a one-byte probe
 * after 30 idle seconds. Received bytes go to the owner either directly or framed by the owner's
 * DataProtocol, by start marker and length or by CheckData over a list. State changes and errors
 * go to the owning Win32Socket. Instances marked IsRemote raise Accept and then Connected, dispose
 * themselves when the loop ends and leave the owner's Clients table.
 */
namespace System.Net.Sockets
{
	using System;
	using System.IO;
	using System.Net;
	using System.Threading;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net.NetworkInformation;
	using System.Runtime.InteropServices;

    [ComVisible(false)]
	internal class Win32ClientSocket: IWin32Socket
	{
		/// <summary>
		/// Holds one framed payload while it is copied out; created per frame and disposed once
		/// handed to the owner.
		/// </summary>
		private MemoryStream mmemStream = null;
		private bool IsFindStartData = false;
		/// <summary>
		/// Payload length read from the current frame's 4-byte length field; 0 means it is not
		/// known yet.
		/// </summary>
		private int m_TotalDataLength = 0;
		/// <summary>
		/// Count of bytes currently held in tmpBuffer.
		/// </summary>
		private int m_TotalReceiveDataLength = 0;
		/// <summary>
		/// Index in tmpBuffer of the current start marker, or -1 when none was found.
		/// </summary>
		private int m_startIndex = 0;
		/// <summary>
		/// Collects received bytes across reads until a whole frame can be cut out.
		/// </summary>
		private byte[] tmpBuffer = new byte[0];
		/// <summary>
		/// Byte list for protocols without a length field; DataProtocol.CheckData takes frames from
		/// it.
		/// </summary>
		private ArrayList m_buffer = new ArrayList();
		/// <summary>
		/// Raw sockaddr of the remote end; getsockname later overwrites it with the local address.
		/// </summary>
		private byte[] mSocketAddress = null;
        /// <summary>
        /// WSA event handle that network events signal; -1 until OnConnectedProc creates one.
        /// </summary>
        private int m_hConnectionEvent = -1;
		private bool WaitingAccept = false;
        internal bool IsRemote = false;

		public Win32ClientSocket(Win32Socket owner)
		{
			m_owner = owner;
		}
		
		public override bool AutoConnection
		{
			get { throw new NotImplementedException(); }
			set{ throw new NotImplementedException();}
		}
		
		public override EndPoint RemoteIp
		{
			get { return m_remoteIp; }
		}
		
		public override Win32SocketState State
		{
			get { return m_State; }
		}
		
		/// <summary>
		/// Returns false after reporting to the owner if already connected, if a handle is still
		/// held, or if socket, connect or getsockname fails. On success it sets m_localIp, raises
		/// Connected unless IsRemote, and starts the event thread.
		/// </summary>
		public override bool Connect(string IpAddress, int Port)
		{
			if (m_State == Win32SocketState.Connected)
			{
				m_owner.WIN32_Error(this, SocketError.IsConnected);
				return false;
			}

			bool Cancel = false;
			int mErrorCode = NativeCode.WSAGetLastError();
			m_remoteIp = new IPEndPoint(IPAddress.Parse(IpAddress), Port);

			NativeCode.WSASetLastError(0);

			// A positive handle means a socket from an earlier call is still open and must be
			// closed with Disconnect first.
			if (m_socketHandle > 0)
			{
				m_owner.WIN32_Error(this, SocketError.AddressAlreadyInUse);
				return false;
			}

            if ((m_socketHandle = NativeCode.socket((int)AddressFamily.InterNetwork, Convert.ToInt32(m_owner.m_socketType), Convert.ToInt32(m_owner.m_option))) == NativeCode.INVALID_SOCKET)
			{
				mErrorCode = NativeCode.WSAGetLastError();
				m_owner.WIN32_Error(this, (SocketError)mErrorCode);
				return false;
			}

			// Native connect takes raw sockaddr bytes, so the serialized endpoint is copied into a
			// plain array.
			SocketAddress socketAddress = m_remoteIp.Serialize();
			mSocketAddress = new byte[socketAddress.Size];

			for (int i = 0; i < socketAddress.Size; i++)
				mSocketAddress[i] = socketAddress[i];

			NativeCode.WSASetLastError(0);
			m_owner.WIN32_StateChanged(this, Win32SocketState.Connecting, ref Cancel);

			// The socket is not event-selected yet, so this connect blocks until it succeeds or
			// fails.
			int CheckResult = NativeCode.Connect(m_socketHandle,
															mSocketAddress,
															mSocketAddress.Length);
			mErrorCode = NativeCode.WSAGetLastError();
			
			if (CheckResult == -1)
			{
				m_owner.WIN32_Error(this, (SocketError)mErrorCode);
				Disconnect();
				// Disconnect clears the handle only when closesocket succeeds; this clears it in
				// every failure case, so a later Connect is not refused.
				m_socketHandle = -1;
				return false;
			}

			int addressLength = mSocketAddress.Length;
			
			NativeCode.WSASetLastError(0);
			CheckResult = NativeCode.getsockname(m_socketHandle, mSocketAddress, ref addressLength);
		
			// getsockname wrote the local address into mSocketAddress; copying it back into
			// socketAddress lets Create build the local endpoint.
			for (int i = 0; i < mSocketAddress.Length; i++)
				socketAddress[i] = mSocketAddress[i];

			if (CheckResult != 0)
			{
				mErrorCode = NativeCode.WSAGetLastError();
				m_owner.WIN32_Error(this, (SocketError)mErrorCode);
				Disconnect();
				m_socketHandle = -1;
				return false;
			}

			m_localIp = m_remoteIp.Create(socketAddress);

			if(!IsRemote)
				m_owner.WIN32_StateChanged(this, Win32SocketState.Connected, ref Cancel);
			
			// The receive loop runs on its own thread, so Connect returns as soon as the
			// connection exists.
			Thread tConnected = new Thread(new ThreadStart(OnConnectedProc));
			tConnected.Start();
			
			return true;
		}
		
		public override bool Connect(IPEndPoint host)
		{
			return Connect(host.Address.ToString(), host.Port);
		}
		
		public override void ConnectAsync(IPEndPoint host)
		{
			throw new NotImplementedException();
		}
		
		public override void ConnectAsync(IPEndPoint host,
			Win32SocketStateHandler StateHandler)
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Calls CancelIo, then closesocket. On success it clears the handle and signals the
		/// connection event so a blocked wait wakes. A socket in Accept state silently falls back
		/// to NotCreated, and other live states raise Disconnected. Returns false when no handle is
		/// held or closing fails.
		/// </summary>
		public override bool Disconnect()
		{
			bool Cancel = false;

			if (m_socketHandle > 0)
			{
                NativeCode.CancelIo(m_socketHandle);
              
				int closeResult = NativeCode.closesocket(m_socketHandle);
				
				if (closeResult == 0)
				{
					m_socketHandle = -1;
                    NativeCode.SetEvent(m_hConnectionEvent);

					if (m_State != Win32SocketState.Disconnected)
					{
						if (m_State != Win32SocketState.Accept)
						{
							WaitingAccept = false;
							m_owner.WIN32_StateChanged(this, Win32SocketState.Disconnected, ref Cancel);
						}
						else
						{
							m_State = Win32SocketState.NotCreated;
						}
					}
					return true;
				}
				else
				{
					m_owner.WIN32_Error(this, (SocketError)NativeCode.WSAGetLastError());
					Console.WriteLine("Disconnect Error");
				}
			}
			Console.WriteLine("Socket Dispose  Zaten Kapatılmış (Handle:"+m_socketHandle.ToString()+") Disconnect Error");
			return false;
		}
		
		public override bool DisconnectAsync(Win32SocketStateHandler StateHandler)
		{
			throw new NotImplementedException();;
		}
		
		/// <summary>
		/// A client socket cannot listen, so both overloads throw SocketNotSupported.
		/// </summary>
		public override bool Listen(int port)
		{
			throw new SocketException((int)SocketError.SocketNotSupported);
		}
		
		public override bool Listen(int port, int maxConnection)
		{
			throw new SocketException((int)SocketError.SocketNotSupported);
		}
		
		/// <summary>
		/// Pins buffer at offset and reads up to lenght bytes with recv, returning its count: 0 on
		/// graceful close, -1 on error. An empty buffer throws on buffer[offset] before recv runs.
		/// </summary>
		public override int Receive(byte[] buffer, int offset, int lenght)
		{
			unsafe
			{
				fixed(byte *pBuffer = &buffer[offset])
				{
					return NativeCode.recv(m_socketHandle, pBuffer, lenght, 0);
				}
			}
		}
		
		public override int ReceiveFrom(byte[] buffer, int offset, int lenght)
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Event loop for one connection. It creates a WSA event, selects close, connect and read
		/// on it, copies buffer sizes and timeouts from the owner, and loops until disposed. It
		/// exits on an enumeration failure, a connect or read error code, a close notification or a
		/// failed probe send.
		/// </summary>
		internal unsafe void OnConnectedProc()
		{
			bool Cancel = false;
			// Receives the raw WSANETWORKEVENTS block: a 32-bit mask plus ten 32-bit error codes,
			// 44 bytes, within the 50 allocated.
			byte[] hNetworkEvents = new byte[50];
		
			// The event of this connection is closed when the loop ends, even if a reconnect has
			// already put a new one in the field.
			int hConnectionEvent = m_hConnectionEvent = NativeCode.WSACreateEvent();
		
			// WSACreateEvent returns 0 on failure, and the thread then ends without a receive
			// loop.
			if (m_hConnectionEvent == 0)
				return;

			if (NativeCode.WSAEventSelect(m_socketHandle, m_hConnectionEvent, (int)
				(NativeCode.NetEvent.Close|NativeCode.NetEvent.Connect | NativeCode.NetEvent.Read)) == -1)
				return;

			NativeCode.Linger lingerOption = new NativeCode.Linger();
			lingerOption.OnOff = 1;
			lingerOption.Time = 5;

			Win32SocketHandler acceptHandler = new Win32SocketHandler(WIN32_ACCEPT);

			SendBufferLenght = m_owner.SendBufferLenght;
			ReceiveBufferLenght = m_owner.ReceiveBufferLenght;
			SendTimeOut = m_owner.SendTimeOut;
			ReceiveTimeOut = m_owner.ReceiveTimeOut;

			// Starts the idle timer; each connect, close or read event resets it.
			m_LastComminicationTime = DateTime.Now;
			// IsRemote connections raise Accept and Connected through an asynchronous delegate
			// call, after WIN32_ACCEPT's 200 ms delay.
			if (IsRemote)
				acceptHandler.BeginInvoke(this, null, null);

			while (!IsDisposed)
			{
				// With connection checks on, the wait gives up after 10 s so the idle check runs
				// at least that often; otherwise it waits without limit.
				int iWaitResult = NativeCode.WSAWaitForMultipleEvents(1, new int[] {m_hConnectionEvent}, false, m_owner.CheckConneciton ? 10000: -1, false);

				if (m_owner.CheckConneciton)
				{
					if (DateTime.Now > m_LastComminicationTime.AddSeconds(30))
					{
						// Sends one zero byte after more than 30 s of silence. Traffic at t=0 s
						// and a check at t=31 s sends the probe and restarts the timer; because of
						// the 10 s wait, the probe can come up to about 40 s after the last
						// traffic.
						if (NativeCode.Send(m_socketHandle, new byte[1], 1, 0) == -1) break;

                        m_LastComminicationTime = DateTime.Now;
					}

					// On the wait's timeout nothing is signalled, so there are no network events
					// to read.
					if (iWaitResult == NativeCode.WSA_WAIT_TIMEOUT)
					{
						Thread.Sleep(100);
						continue;
					}
				}

				int AsyncSelectResult = NativeCode.WSAEnumNetworkEvents(m_socketHandle, m_hConnectionEvent, hNetworkEvents);

				if (AsyncSelectResult == -1)break;

				NativeCode._WSANETWORKEVENTS stNetworkEvents = new NativeCode._WSANETWORKEVENTS();

				unsafe
				{
					fixed (byte *pDataPtr = &hNetworkEvents[0])
					{
						// The mask sits at byte 0 and error code i at byte 4 + 4*i, so iErrorCode
						// indexes by event bit number.
						stNetworkEvents.lNetworkEvents = Marshal.ReadInt32((IntPtr)pDataPtr);
						stNetworkEvents.iErrorCode = new int[10];

						for (int i = 0; i < 10; i++)
						{
							stNetworkEvents.iErrorCode[i] = Marshal.ReadInt32((IntPtr) (pDataPtr + 4 + (i * 4)));
						}
					}
				}
			
				if ((stNetworkEvents.lNetworkEvents & (int)NativeCode.NetEvent.Connect ) > 0)
				{
					m_LastComminicationTime = DateTime.Now;
					// The FD_CONNECT_BIT slot holds the connect error code and the FD_READ_BIT
					// slot the read error code; a non-zero code ends the loop.
					if(stNetworkEvents.iErrorCode[NativeCode.FD_CONNECT_BIT] == 0)
					{
						if (!IsRemote && m_State != Win32SocketState.Connected)
						{
							Cancel = false;
							m_owner.WIN32_StateChanged(this, Win32SocketState.Connected,ref Cancel);
						}
					}
					else break;
				}
			
				// A non-remote socket disconnects here; the loop exits either way.
				if ((stNetworkEvents.lNetworkEvents & (int)NativeCode.NetEvent.Close) > 0)
				{
					m_LastComminicationTime = DateTime.Now;
					if(!IsRemote)
						Disconnect();
					break;
				}

				if ((stNetworkEvents.lNetworkEvents & (int)NativeCode.NetEvent.Read) > 0)
				{
					m_LastComminicationTime = DateTime.Now;

					if (stNetworkEvents.iErrorCode[NativeCode.FD_READ_BIT] == 0)
					{
						int mBufferSize=0;

						// Drains the socket: FIONREAD gives the pending count, each chunk is read
						// and passed on, until nothing is pending or a call fails.
						while((AsyncSelectResult = NativeCode.ioctlsocket(m_socketHandle,NativeCode.FIONREAD, &mBufferSize))!=-1)
						{
							if(mBufferSize==0)break;
							byte[] Buffer = new byte[mBufferSize];
							mBufferSize = Receive(Buffer,0,mBufferSize);
							if(mBufferSize==-1)break;

							// recv may return fewer bytes than FIONREAD reported, so the array is
							// trimmed before it is passed on.
							if(Buffer.Length!=mBufferSize)
								Array.Resize<byte>(ref Buffer, mBufferSize);

							WIN32_RECEIVE(this, Buffer);
						}
					}
					else break;
				}
			}

			// Dispose also disconnects and removes the socket from the owner's table; non-remote
			// sockets only disconnect.
			if (IsRemote)
				Dispose();
			else
				Disconnect();
			NativeCode.WSACloseEvent(hConnectionEvent);
		}

		#region private prosedures
		/// <summary>
		/// Raises Accept, disposes the connection if a handler set Cancel, and otherwise raises
		/// Connected. It does nothing if the socket was disposed during the 200 ms delay.
		/// </summary>
		private void WIN32_ACCEPT(IWin32Socket socket)
		{
			Thread.Sleep(200);
			bool Cancel;
			
			if (IsDisposed) return;

			Cancel = false;
			m_owner.WIN32_StateChanged(this, Win32SocketState.Accept, ref Cancel);

			if(Cancel)
				Dispose();
			else
			{
				Cancel= false;
				m_owner.WIN32_StateChanged(this,Win32SocketState.Connected, ref Cancel);
			}
		}

		/// <summary>
		/// Without a DataProtocol each chunk goes straight to the owner. With one, SetDataLength
		/// picks length-prefixed frames, and its absence picks the CheckData list path.
		/// </summary>
		private void WIN32_RECEIVE(IWin32Socket socket, byte[] data)
		{
			if (m_owner.DataProtocol == null)
				m_owner.WIN32_Receive(this, data);
			else
			{
				if (!m_owner.DataProtocol.SetDataLength)
					ReadDataOnArraylist(data);
				else
					ReadWithDataProtocol(data);
			}
		}
		
		#region ReadDataMethod
		
		/// <summary>
		/// Frame layout is StartData, a 4-byte length in machine byte order, the payload, then
		/// StopData. With a 2-byte start marker at 0, length 5 and a 1-byte stop marker, the
		/// payload starts at 6, the frame needs 12 bytes, and StopData is searched from index 11.
		/// </summary>
		private void ReadWithDataProtocol(byte[] pData)
		{
			int LenghtBuffer = pData.Length;

			// Appends the new chunk to the partial data left from earlier reads.
			Array.Resize<Byte>(ref tmpBuffer, m_TotalReceiveDataLength + LenghtBuffer);
			Array.Copy(pData, 0, tmpBuffer, m_TotalReceiveDataLength, LenghtBuffer);

			m_TotalReceiveDataLength += LenghtBuffer;

			if(!IsFindStartData)
				m_startIndex= Win32DataProtocol.IndexOf(tmpBuffer, 0, m_owner.DataProtocol.StartData);
			
			while (true)
			{
				if (m_startIndex != -1)
				{
					if (m_TotalDataLength == 0)
					{
						int payloadIndex =m_startIndex+ m_owner.DataProtocol.StartData.Length + 4;
						
						// The length is read only once the first payload byte has arrived; until
						// then the method keeps the bytes and returns.
						if (tmpBuffer.Length > payloadIndex)
						{
							Byte[] lengthBytes =new byte[4];
							Array.Copy(tmpBuffer, m_startIndex + m_owner.DataProtocol.StartData.Length, lengthBytes, 0, 4);
							unsafe
							{
								fixed(Byte *pLength = lengthBytes)
								{
									m_TotalDataLength = *((int *)pLength);
								}
							}

							// A negative length, or one above ReceiveBufferLenght + 1000, drops
							// the marker, and the buffer is cleared below.
							if (m_TotalDataLength < 0 || m_TotalDataLength > m_owner.ReceiveBufferLenght + 1000)
							{
								m_TotalDataLength = 0;
								m_startIndex = -1;
								break;
							}
						}
					}

					if (m_TotalDataLength > 0)
					{
						long iMinBuffer = (long)m_startIndex + ((long)m_TotalDataLength + m_owner.DataProtocol.StartData.Length + m_owner.DataProtocol.StopData.Length + 4);

						// Until the frame and its stop marker can all be present, the partial
						// bytes are kept for the next read.
						if (tmpBuffer.Length >= iMinBuffer)
						{
							// When StopData appears anywhere from the end of the payload onward,
							// the payload is emitted and the bytes after the stop marker are kept.
							int mIndex = Win32DataProtocol.IndexOf(tmpBuffer, m_startIndex + m_owner.DataProtocol.StartData.Length + m_TotalDataLength + 4, m_owner.DataProtocol.StopData);

							if(mIndex!=-1)
							{
								if(mmemStream==null)
									mmemStream=new MemoryStream(m_TotalDataLength);
								
								mmemStream.Write(tmpBuffer,
									m_owner.DataProtocol.StartData.Length+m_startIndex + 4, m_TotalDataLength);
								int mDataLength = tmpBuffer.Length - (mIndex+m_owner.DataProtocol.StopData.Length);

							if (mDataLength > 0)
								Array.Copy(tmpBuffer, mIndex + m_owner.DataProtocol.StopData.Length, tmpBuffer, 0, mDataLength);

							Array.Resize<byte>(ref tmpBuffer, mDataLength);
							m_TotalReceiveDataLength = mDataLength;
							
							// The stream was created with capacity m_TotalDataLength and written
							// once with that many bytes, so GetBuffer yields just the payload.
							m_owner.WIN32_Receive(this, mmemStream.GetBuffer());
							m_TotalDataLength = 0;
							mmemStream.Close();
							mmemStream.Dispose();
							mmemStream = null;
							// Searches the leftover bytes for the next start marker, so several
							// frames in one chunk are all delivered.
							m_startIndex = Win32DataProtocol.IndexOf(tmpBuffer, 0, m_owner.DataProtocol.StartData);
							continue;
							}
							else
							{
								// With no stop marker after a full-length frame, all buffered
								// bytes are dropped.
								Array.Resize<byte>(ref tmpBuffer, 0);
								m_TotalReceiveDataLength = 0;
								m_TotalDataLength = 0;
							}
						}
					}
				}
			break;
			}

			// With no start marker, nothing buffered can begin a frame, so it is discarded.
			if (m_startIndex == -1)
			{
				m_TotalDataLength = 0;
				m_TotalReceiveDataLength = 0;
				Array.Resize<byte>(ref tmpBuffer, 0);
			}
			
			// Caps buffered data at ReceiveBufferLenght + 1000 bytes.
			if (tmpBuffer.Length > m_owner.ReceiveBufferLenght + 1000)
			{
				Array.Resize<byte>(ref tmpBuffer, 0);
				m_TotalReceiveDataLength = 0;
				m_TotalDataLength = 0;
			}
		}

		/// <summary>
		/// Once the list grows past ReceiveBufferLenght it is cleared before the new bytes are
		/// added; CheckData is called until it returns null and is expected to remove what it
		/// consumes.
		/// </summary>
		private void ReadDataOnArraylist(byte[] pData)
		{
			if (m_buffer.Count > m_owner.ReceiveBufferLenght)
				m_buffer.Clear();

			m_buffer.AddRange(pData);
			
			while((pData = m_owner.DataProtocol.CheckData(m_buffer))!=null)
			{
				m_owner.WIN32_Receive(this, pData);
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Handle, the key into the owner's Clients table, is captured before the socket is closed.
		/// An IsRemote instance then removes itself from that table and ignores any exception.
		/// </summary>
		public override void Dispose()
		{
			int xHandle = Handle;

			base.Dispose();
			Disconnect();
			
			try
			{
				if (IsRemote)
				{
					if(m_owner.Clients.ContainsKey(xHandle))
						m_owner.Clients.Remove(xHandle);
				}
			}
			catch
			{
			}
		}
		}
}
