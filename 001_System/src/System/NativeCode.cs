/*
 * Declares Win32 constants, structures and P/Invoke entry points for Winsock, for kernel32 thread,
 * event and handle calls, and for user32 window calls, with socket and handle values carried as
 * plain ints. The two AbortThread methods hold the only managed logic: each reads an exit code
 * with GetExitCodeThread and passes it to TerminateThread, and the int overload then closes the
 * handle. Several calls take raw byte or int arrays, so those arrays must match the sizes and
 * struct layouts declared here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
namespace System
{
    [ComVisible(false)]
    public class NativeCode
    {
        public const short NETEVENT_ERROR = 100;
        public const short READ_ERROR = 101;
        public const short CONNECT_ERROR = 102;
        public const short CLOSE_ERROR = 103;
        public const short WRITE_ERROR = 104;
        public const short CONNON_ERROR = 105;
        public const short CONNECT_EVENT = 0;
        public const short ACCEPT_EVENT = 1;
        public const short CLOSE_EVENT = 2;
        /// <summary>
        /// Each FD_*_BIT is the bit position of the matching FD_* mask below: FD_ACCEPT_BIT 3 gives
        /// 1 &lt;&lt; 3 = 8 = FD_ACCEPT. The same number indexes iErrorCode in _WSANETWORKEVENTS.
        /// </summary>
        public const short FD_READ_BIT = 0;
        public const short FD_WRITE_BIT = 1;
        public const short FD_OOB_BIT = 2;
        public const short FD_ACCEPT_BIT = 3;
        public const short FD_CONNECT_BIT = 4;
        public const short FD_CLOSE_BIT = 5;
        public const short FD_QOS_BIT = 6;
        public const short FD_GROUP_QOS_BIT = 7;
        public const short AF_INET = 2;
        /// <summary>
        /// The masks combine with OR for WSAEventSelect or WSAAsyncSelect, so FD_READ | FD_CLOSE is
        /// 1 + 32 = 33.
        /// </summary>
        public const int FD_CLOSE = 32;
        public const int FD_CONNECT = 16;
        public const int FD_READ = 1;
        public const int FD_WRITE = 2;
        public const int FD_ACCEPT = 8;
        /// <summary>
        /// Index given to SetWindowLong to replace a window's procedure; the previous procedure it
        /// returns is what CallWindowProc takes as lpPrevWndFunc.
        /// </summary>
        public const short GWL_WNDPROC = (-4);
        /// <summary>
        /// Equals the marshalled HostEnt size: 4 + 4 + 2 + 2 + 4 = 16 bytes.
        /// </summary>
        public const short hostent_size = 16;
        public const int INADDR_NONE = unchecked((int)0xffffffff);
        /// <summary>
        /// Same -1 value as SOCKET_ERROR: socket and accept report failure this way, while most
        /// other Winsock calls return SOCKET_ERROR.
        /// </summary>
        public const short INVALID_SOCKET = (-1);
        public const short IPPROTO_TCP = 6;
        public const short IPPROTO_UDP = 17;
        public const short PF_INET = 2;
        public const int SO_LINGER = 0x0080;
        public const short SOCK_STREAM = 1;
        public const short SOCK_DGRAM = 2;
        /// <summary>
        /// Equals the marshalled sockaddr size, 2 + 2 + 4 + 8 = 16 bytes. This is the length for
        /// bind and Connect and the starting namelen for getsockname or accept.
        /// </summary>
        public const short sockaddr_size = 16;
        public const short SOCKET_ERROR = (-1);
        public const int SOL_SOCKET = 0xffff;
        /// <summary>
        /// Message number 1025 for WSAAsyncSelect's wMsg, one above 1024, where Windows
        /// application-defined message numbers (WM_USER) start.
        /// </summary>
        public const short WINSOCKMSG = 1024 + 1;
        /// <summary>
        /// WSAGetLastError returns this when a nonblocking call cannot finish yet; it means try
        /// again later, not a broken connection.
        /// </summary>
        public const int WSAEWOULDBLOCK = 10035;
        public const short WSA_DESCRIPTIONLEN = 256;
        /// <summary>
        /// One extra character for the terminator: 256 + 1 = 257, and 128 + 1 = 129 below.
        /// WSADataType uses these as its array lengths.
        /// </summary>
        public const int WSA_DescriptionSize = WSA_DESCRIPTIONLEN + 1;
        public const short WSA_SYS_STATUS_LEN = 128;
        public const int WSA_SysStatusSize = WSA_SYS_STATUS_LEN + 1;
        /// <summary>
        /// 258 is also the value WaitForSingleObject returns on timeout.
        /// </summary>
        public const short WSA_WAIT_TIMEOUT = 258;
        public const int FIONREAD = 1074030207;
        [DllImport("User32.dll")]
        public static extern IntPtr SetParent(IntPtr child, IntPtr parent);

        [DllImport("user32.dll")]
        public static extern int SetActiveWindow(IntPtr hwnd);

        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct timeval
        {
            int tv_sec;
            int tv_usec;
        }

        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct _WSANETWORKEVENTS
        {
            public int lNetworkEvents;
            /// <summary>
            /// Ten error slots, one per FD_*_BIT index. The struct spans 4 + 10 × 4 = 44 bytes, the
            /// size the byte array given to WSAEnumNetworkEvents needs.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I4)]
            public int[] iErrorCode;
        }

        [DllImport("KERNEL32")]
        public static extern int GetLastError();
        /// <summary>
        /// Returns the mutex handle as an int, or zero on failure. If the named mutex already
        /// exists, the handle is still returned and the Win32 last error is ERROR_ALREADY_EXISTS.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "CreateMutexW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int CreateMutex(
             IntPtr IpMutexAttribute,
             [MarshalAs(UnmanagedType.Bool)] bool InitialOwner,
             string MutexName
            );



        

        /// <summary>
        /// namelen is in and out: pass the buffer size, such as sockaddr_size, and it is set to the
        /// bytes written.
        /// </summary>
        [DllImport("Ws2_32.dll")]
        public static extern int getsockname(int s, byte[] name, ref int namelen);
        [DllImport("Kernel32", SetLastError = true)]
        public static extern bool GetExitCodeThread(int threadId, out int lpExitCode);
        [DllImport("Kernel32", SetLastError = true)]
        public static extern int TerminateThread(int threadId, int lpExitCode);
        [DllImport("Kernel32", SetLastError = true)]
        public static extern int GetCurrentThreadId();
        /// <summary>
        /// StartFunction is marshalled as the native thread routine and callbackFunction as its
        /// parameter, so the new thread receives the start delegate as its argument. Both delegates
        /// must stay reachable while the thread runs.
        /// </summary>
        [DllImport("Kernel32")]
        internal static extern int CreateThread(byte[] SecurityAttributes, UInt32 StackSize, Win32Threadcallback StartFunction, Win32ThreadStart callbackFunction, UInt32 CreationFlags, out int ThreadId);
        [DllImport("Kernel32")]
        public static extern void ExitThread(int dwExitCode);

        [DllImport("Ws2_32.dll")]
        public static extern int select(int nfds, int[] readfds, int[] writefds, int[] exceptfds, int[] timeval);
        /// <summary>
        /// An exception from Abort is swallowed. ManagedThreadId is the value both native calls
        /// receive, and true comes back only when GetExitCodeThread succeeds and TerminateThread
        /// returns nonzero.
        /// </summary>
        public static bool AbortThread(Thread _thread)
        {
            int exitCode = 0;
            try { _thread.Abort(); } catch { }

            // The exit code just read becomes the code TerminateThread ends the thread with.
            if (GetExitCodeThread(_thread.ManagedThreadId, out exitCode))
            {
                if (TerminateThread(_thread.ManagedThreadId, exitCode) != 0)
                    return true;
            }
            else
                return false;
            return false;
        }
        /// <summary>
        /// Unlike the Thread overload, this one closes the handle after terminating, so true means
        /// all three native calls succeeded; after that the handle is no longer usable.
        /// </summary>
        public static bool AbortThread(int handle)
        {
            int exitCode = 0;

            if (GetExitCodeThread(handle, out exitCode))
            {
                if (TerminateThread(handle, exitCode) != 0)
                    return NativeCode.CloseHandle(handle) != 0;
            }
            else
                return false;
            return false;
        }
        /// <summary>
        /// Native code keeps only a function pointer to a delegate installed with SetWindowLong, so
        /// the caller must keep the delegate referenced for as long as the window uses it.
        /// </summary>
        [ComVisible(false)]
        public delegate int WindowProcHandler(int hwnd,
                                                int uMsg,
                                                int wParam ,
                                                int lParam);

        /// <summary>
        /// ExactSpelling stops the runtime from adding an A or W suffix, so the ANSI entry point is
        /// named outright.
        /// </summary>
        [DllImport("user32", EntryPoint = "CallWindowProcA", CharSet = CharSet.Ansi, ExactSpelling=true, SetLastError=true)]
        public static extern int CallWindowProc(int lpPrevWndFunc,
                                                int hwnd,
                                                int Msg,
                                                int wParam ,
                                                int lParam);


        /// <summary>
        /// name must hold a sockaddr of namelen bytes, with port and address in network byte order.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int bind(int s, byte[] name, int namelen);
        [DllImport("Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern bool CancelIo(int file);

        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices. CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int listen(int s, int backlog);

        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int closesocket(int s);
        /// <summary>
        /// addr and addrlen work as in getsockname. The result is the new client socket, or
        /// INVALID_SOCKET on failure.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int accept(int s, byte[] addr, ref int addrlen);

        [DllImport("Ws2_32.dll", EntryPoint = "connect", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int Connect(int s, byte[] addr, int namelen);
        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct HostEnt
        {
            public int h_name;
            public int h_aliases;
            public short h_addrtype;
            public short h_length;
            public int h_addr_list;
        }

        /// <summary>
        /// Returns a pointer to a HostEnt owned by Winsock, whose h_addr_list points to a
        /// null-ended list of address pointers, each h_length bytes long. The VBByRefStr string
        /// goes in as ANSI and is copied back after the call.
        /// </summary>
        [DllImport("Ws2_32.dll",  CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr gethostbyname([MarshalAs(UnmanagedType.VBByRefStr)] ref String host_name);

        /// <summary>
        /// These three overloads share one entry point and differ only in how optval is passed.
        /// optlen is in and out: the buffer size going in, the bytes written coming out.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int getsockopt(int s, int Level, int optname, byte[] optval, ref int optlen);
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int getsockopt(int s, int Level, int optname, ref int optval, ref int optlen);
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int getsockopt(int s, int Level, int optname, ref Linger linger, ref Int32 optlen);

        /// <summary>
        /// The result is a short, so ports above 32767 come back negative: htons(8080) turns 0x1F90
        /// into 0x901F, which is -28641 as a short.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern short htons(int hostshort);
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int inet_addr([MarshalAs(UnmanagedType.VBByRefStr)] ref String cp);
        /// <summary>
        /// Returns a pointer to an ANSI string in a buffer owned by Winsock, which lstrlen can
        /// measure before it is copied out.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int inet_ntoa(int inn);
        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct Linger
        {
            public short OnOff;
            public short Time;
        }

        [DllImport("kernel32", EntryPoint = "lstrlenA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int lstrlen(IntPtr lpString);

        [DllImport("kernel32" , EntryPoint = "RtlMoveMemory", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern void MemCopy(ref IntPtr Dest, ref IntPtr Src, int cb);
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi,  ExactSpelling = true, SetLastError = true)]
        public static extern int recv(int s, byte[] buf, int buflen, int flags);


        /// <summary>
        /// The buffer is an unmanaged pointer, so the caller keeps it pinned, for example with
        /// fixed, for the whole call. from and fromlen receive the sender's address and its length.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static unsafe extern int recvfrom(int s, byte* buf, int len, int flags, byte[] from, ref int fromlen);


        /// <summary>
        /// Returns the bytes read, zero when the peer closed the connection gracefully, or
        /// SOCKET_ERROR.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static unsafe extern int recv(int s, byte* buf, int buflen, int flags);

        /// <summary>
        /// May send fewer than buflen bytes, so a complete send loops on the returned count.
        /// </summary>
        [DllImport("Ws2_32.dll" , EntryPoint = "send", CharSet = System.Runtime.InteropServices.CharSet.Ansi ,ExactSpelling = true, SetLastError = true)]
        public static unsafe extern int Send(int s, byte* buf, int buflen, int flags);


        [DllImport("User32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int SendMessageA(IntPtr hWnd, int Msg, int wParam , int lParam);


        [DllImport("Ws2_32.dll" , EntryPoint = "send", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int Send(int s, byte[] buf, int buflen, int flags);
        /// <summary>
        /// The three setsockopt overloads share one entry point. optlen must match what optvalue
        /// holds: 4 for an int, or Marshal.SizeOf of Linger, which is also 4.
        /// </summary>
        [DllImport("Ws2_32.dll" ,CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int setsockopt(int s, int Level, int optname, byte[] optvalue, int optlen);
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int setsockopt(int s, int Level, int optname, ref int optvalue, int optlen);
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int setsockopt(int s, int Level, int optname, ref NativeCode.Linger optvalue, int optlen);

        [DllImport("user32" , EntryPoint = "SetWindowLongA", CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int SetWindowLong(int hwnd, int nIndex, WindowProcHandler dwNewLong);


        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int socket(int af, int s_type, int protocol);

        /// <summary>
        /// With FIONREAD, the count of bytes waiting to be read is written to *argp.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public unsafe static extern int ioctlsocket(int s, int cmd, int *argp);



        /// <summary>
        /// The returned event handle is used with WSAEventSelect and WSAWaitForMultipleEvents and
        /// is released with WSACloseEvent.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int WSACreateEvent();
        [DllImport("kernel32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);

        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int WSACloseEvent(int hEvent);
        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int CloseHandle(int hObject);
        [DllImport("kernel32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi  ,ExactSpelling = true, SetLastError = true)]
        public static extern int SetEvent(int handle);

        /// <summary>
        /// lpName is a char array marshalled as ANSI. With bManualReset true, the event stays
        /// signalled until it is reset.
        /// </summary>
        [DllImport("kernel32.dll" , EntryPoint = "CreateEventA", CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int CreateEvent(byte[] lpEventAttributes, bool bManualReset, bool bInitialState, char[] lpName);



        
        private enum EventFlags
        {
            PULSE = 1,
            RESET = 2,
            SET = 3,
        };

        /// <summary>
        /// Carries the FD_* values as flags, so Read | Close is 33 and, cast to int, can go
        /// straight to WSAEventSelect as lNetworkEvents.
        /// </summary>
        [Flags]
        public enum NetEvent
        {
            Read = FD_READ,
            Connect = FD_CONNECT,
            Close = FD_CLOSE,
        };



        /// <summary>
        /// Returns the zero-based index of the signalled event, or WSA_WAIT_TIMEOUT (258) once
        /// dwTimeout elapses.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int WSAWaitForMultipleEvents(int cEvents, int[] lphEvents, bool fWaitAll, int dwTimeout, bool fAlertable);

        /// <summary>
        /// Writes a _WSANETWORKEVENTS layout into lpNetworkEvents and resets hEventObject as part
        /// of the same call.
        /// </summary>
        [DllImport("Ws2_32.dll",  CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int WSAEnumNetworkEvents(int s, int hEventObject, byte[] lpNetworkEvents);

        /// <summary>
        /// With wait true, the call blocks until the operation completes; BytesTransferred and
        /// lpdwFlags then receive its outcome.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern bool WSAGetOverlappedResult(int s, ref NativeOverlapped AcceptOverlapped, ref int BytesTransferred, bool wait, out int lpdwFlags);

        /// <summary>
        /// Field order follows the native OVERLAPPED structure: the internal fields, the offsets,
        /// then the event handle. It is passed by reference to WSAGetOverlappedResult.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct NativeOverlapped
        {
            public IntPtr InternalLow;
            public IntPtr InternalHigh;
            public int OffsetLow;
            public int OffsetHigh;
            public IntPtr EventHandle;
        };

        /// <summary>
        /// Registering events puts the socket in nonblocking mode, so later calls on it can fail
        /// with WSAEWOULDBLOCK. A mask of 0 cancels the registration.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int WSAEventSelect(int s, int hEventObject, int lNetworkEvents);

        /// <summary>
        /// Also makes the socket nonblocking. hwnd receives wMsg with the socket in wParam and the
        /// event and error code in lParam.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi ,ExactSpelling = true, SetLastError = true)]
        public static extern int WSAAsyncSelect(int s, int hwnd, int wMsg, int lEvent);
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int WSACancelBlockingCall();

        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int WSACleanup();
        [DllImport("Ws2_32.dll" ,CharSet = System.Runtime.InteropServices.CharSet.Ansi , ExactSpelling = true, SetLastError = true)]
        public static extern int WSAGetLastError();

        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi ,ExactSpelling = true, SetLastError = true)]
        public static extern int WSASetLastError(int error);
        [DllImport("Ws2_32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern int WSAIsBlocking();

        /// <summary>
        /// Has no StructLayout attribute, but C# structs are sequential by default, so the fields
        /// marshal in the order declared, and the char arrays marshal one byte per char under the
        /// default ANSI setting.
        /// </summary>
        [ComVisible(false)]
        public struct WSADataType
        {
            public short wVersion;
            public short wHighVersion;
            [MarshalAs(UnmanagedType.ByValArray,
            SizeConst = WSA_DescriptionSize)]
            public char[] szDescription;
            [MarshalAs(UnmanagedType.ByValArray,
            SizeConst = WSA_SysStatusSize)]
            public char[] szSystemStatus;
            public short iMaxSockets;
            public short iMaxUdpDg;
            public int lpVendorInfo;
        }

        /// <summary>
        /// wVR packs the requested version with the major number in the low byte, so 0x0202 asks
        /// for 2.2. Each successful WSAStartup is paired with one WSACleanup.
        /// </summary>
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi,ExactSpelling = true, SetLastError = true)]
        public static extern int WSAStartup(int wVR, ref WSADataType lpWSAD);
        [DllImport("Ws2_32.dll" , CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        public static extern short ntohs(int netshort);
        /// <summary>
        /// sin_port and sin_addr are in network byte order, as produced by htons and inet_addr.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct sockaddr
        {
            public short sin_family;
            public short sin_port;
            public int sin_addr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public char[] sin_zero;
        }



        /// <summary>
        /// nLength must hold the structure's size before the structure is passed to Win32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        [ComVisible(false)]
        public struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public Int32 bInheritHandle;
        }

        [DllImport("winmm",  SetLastError = true)]
        public static extern int PlaySound(string FileName, IntPtr MustBeNullHandle, int FlagValues);
    }
}
