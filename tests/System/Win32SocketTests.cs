/*
 * Exercises Win32Socket over loopback TCP in both roles. As a server, it accepts clients, can veto
 * them, broadcasts and disconnects them all. As a client, it connects, reports errors, frames data
 * through a length-prefixed protocol, reconnects on its own and applies socket options. Events are
 * collected into concurrent queues or Interlocked counters because they fire on the socket's
 * threads. Results are awaited with the shared Until poll instead of fixed sleeps.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using static Tests.System.ReaderTests;

namespace Tests.System
{
    public class Win32SocketTests
    {
        static Win32Socket NewSocket() { return new Win32Socket(SocketType.Stream, SocketOptionLevel.Tcp); }
        static byte[] Ascii(string s) { return Encoding.ASCII.GetBytes(s); }

        // Runs test with a new socket and a loopback listener (and its port) for it to connect to; stops the listener afterwards.
        static void WithListener(Action<Win32Socket, TcpListener, int> test)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var s = NewSocket())
                    test(s, listener, ((IPEndPoint)listener.LocalEndpoint).Port);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ServerAcceptsUnlessCancelledSendsToAllAndDisconnectsAll()
        {
            using (var server = NewSocket())
            using (var a = NewSocket())
            using (var b = NewSocket())
            using (var c = NewSocket())
            {
                int accepts = 0;
                // Only the first accepted connection sets cancel, since the Interlocked count is
                // exactly 1 only once. So the first client is rejected and every later one is
                // kept.
                server.Accept += (IWin32Socket s, ref bool cancel) => cancel = Interlocked.Increment(ref accepts) == 1;
                var atServer = new ConcurrentQueue<string>();
                server.Receive += (s, d) => atServer.Enqueue(Encoding.ASCII.GetString(d));
                Assert.True(server.Listen(0));
                Assert.True(server.IsServer);
                Assert.Equal(Win32SocketState.Listening, server.State);
                int port = ((IPEndPoint)server.LocalIp).Port;
                bool? sentToNone = null;
                // With no client connected, an asynchronous send completes with ok = false.
                server.SendAsync("nobody", (s, ok) => sentToNone = ok);
                Assert.True(Until(() => sentToNone == false), "no client to send to");

                var aStates = new ConcurrentQueue<Win32SocketState>();
                a.StateChanged += (s, st) => aStates.Enqueue(st);
                Assert.True(a.Connect("127.0.0.1", port));
                // The rejected client sees a full Connecting, Connected, Disconnected sequence,
                // because the server closes it only after the connection is made.
                Assert.True(Until(() => aStates.Count == 3), "the cancelled client is closed by the server");
                Assert.Equal(new[] { Win32SocketState.Connecting, Win32SocketState.Connected, Win32SocketState.Disconnected }, aStates.ToArray());
                Assert.True(Until(() => server.Clients.Count == 0));

                var atB = new ConcurrentQueue<string>();
                var atC = new ConcurrentQueue<string>();
                b.Receive += (s, d) => atB.Enqueue(Encoding.ASCII.GetString(d));
                c.Receive += (s, d) => atC.Enqueue(Encoding.ASCII.GetString(d));
                int bEvents = 0, disconnected = 0;
                b.Connecting += s => Interlocked.Increment(ref bEvents);
                b.Connected += s => Interlocked.Increment(ref bEvents);
                b.Disconnected += s => Interlocked.Increment(ref disconnected);
                c.Disconnected += s => Interlocked.Increment(ref disconnected);
                Assert.True(b.Connect(new IPEndPoint(IPAddress.Loopback, port)));
                Win32SocketState? cState = null;
                // One client connects synchronously and one asynchronously. The async callback
                // reports the final state instead of a bool.
                c.ConnectAsync(new IPEndPoint(IPAddress.Loopback, port), (s, st) => cState = st);
                Assert.True(Until(() => cState == Win32SocketState.Connected));
                Assert.Equal(2, bEvents);
                Assert.True(Until(() => server.Clients.Count == 2 && server.Clients.Values.All(x => x.State == Win32SocketState.Connected)));

                // On the server, Send goes to every connected client, so b and c each receive the
                // same bytes.
                Assert.True(server.Send(Ascii("all")));
                Assert.True(Until(() => atB.Contains("all") && atC.Contains("all")));

                Assert.True(b.Send("from b"));
                Assert.True(Until(() => atServer.Contains("from b")));
                bool? sent = null;
                c.SendAsync("from c", (s, ok) => sent = ok);
                Assert.True(Until(() => sent == true && atServer.Contains("from c")));
                // Sending a Stream delivers its contents, just as sending a byte array or a string
                // does.
                Assert.True(c.Send(new MemoryStream(Ascii("stream"))));
                Assert.True(Until(() => atServer.Contains("stream")));

                // Disconnect on the server closes both clients, which each raise Disconnected, and
                // returns the server to NotCreated. A client send after that fails.
                Assert.True(server.Disconnect());
                Assert.True(Until(() => disconnected == 2));
                Assert.Equal(Win32SocketState.NotCreated, server.State);
                Assert.False(b.Send("late"));
            }
        }

        [Fact]
        public void ConnectToAClosedPortReportsConnectionRefused()
        {
            using (var s = NewSocket())
            {
                var errors = new ConcurrentQueue<SocketError>();
                s.Error += (x, e) => errors.Enqueue(e);
                Assert.False(s.Connect("127.0.0.1", FreePort()));
                Assert.Equal(new[] { SocketError.ConnectionRefused }, errors.ToArray());
                // After the refused connect, the native handle is released and reads -1.
                Assert.Equal(-1, s.Handle);
                // This failed socket cannot switch to listening; the last error raised is
                // OperationNotSupported.
                Assert.False(s.Listen(0));
                Assert.Equal(SocketError.OperationNotSupported, errors.Last());
            }
        }

        [Fact]
        public void LengthFramedReceiveJoinsASplitFrameAndSendFramesWithTheLength()
        {
            WithListener((s, listener, port) =>
            {
                // Two start bytes, one stop byte and a 4-byte length, so the serialized "hello" is
                // AA BB 05 00 00 00 h e l l o CC, which is 12 bytes.
                s.DataProtocol = new Win32DataProtocol(new byte[] { 0xAA, 0xBB }, new byte[] { 0xCC }, true);
                var got = new ConcurrentQueue<string>();
                s.Receive += (x, d) => got.Enqueue(Encoding.ASCII.GetString(d));
                Assert.True(s.Connect("127.0.0.1", port));
                using (var peer = listener.AcceptTcpClient())
                {
                    var st = peer.GetStream();
                    byte[] one = s.DataProtocol.Serialize(Ascii("hello")), two = s.DataProtocol.Serialize(Ascii("world!"));
                    // Only the two markers and half of the length arrive first. After the pause,
                    // the rest comes together with the whole second frame in one write.
                    st.Write(one, 0, 4);
                    Thread.Sleep(200);
                    var rest = one.Skip(4).Concat(two).ToArray();
                    st.Write(rest, 0, rest.Length);
                    Assert.True(Until(() => got.Count == 2));
                    Assert.Equal(new[] { "hello", "world!" }, got);
                    // A whole frame with a wrong stop marker is dropped, and the next frame is read with its own length.
                    var broken = s.DataProtocol.Serialize(Ascii("lost"));
                    // Replacing the final CC corrupts only the stop marker. The frame's length
                    // still tells the receiver where the next frame begins.
                    broken[broken.Length - 1] = 0;
                    st.Write(broken, 0, broken.Length);
                    Thread.Sleep(200);
                    st.Write(two, 0, two.Length);
                    Assert.True(Until(() => got.Count == 3));
                    Assert.Equal("world!", got.Last());

                    Assert.True(s.Send(Ascii("ok")));
                    var wire = new byte[9];
                    st.ReadTimeout = 5000;
                    for (int n = 0; n < wire.Length;) n += st.Read(wire, n, wire.Length - n);
                    // The outgoing frame for "ok" is 2 marker bytes, 4 length bytes (2), 2 payload
                    // bytes and the stop byte: 9 bytes.
                    Assert.Equal(new byte[] { 0xAA, 0xBB, 2, 0, 0, 0, (byte)'o', (byte)'k', 0xCC }, wire);
                }
            });
        }

        [Fact]
        public void TryAgainConnectionReconnectsAfterThePeerDropsTheLink()
        {
            WithListener((s, listener, port) =>
            {
                int connected = 0, disconnected = 0;
                s.Connected += x => Interlocked.Increment(ref connected);
                s.Disconnected += x => Interlocked.Increment(ref disconnected);
                // With this set, losing the link makes the socket dial again by itself. The test
                // waits up to 10 s for the new connection attempt to show up as pending.
                s.TryAgainConnection = true;
                Assert.True(s.Connect("127.0.0.1", port));
                listener.AcceptTcpClient().Close();
                Assert.True(Until(() => disconnected == 1));
                Assert.True(Until(() => listener.Pending(), 10000), "reconnects after 3 s");
                listener.AcceptTcpClient().Close();
                Assert.True(Until(() => connected == 2));
            });
        }

        [Fact]
        public void OwnerOptionsReachTheSocketAndLingerRoundTrips()
        {
            WithListener((s, listener, port) =>
            {
                // These values are set before Connect. They are read back through the interface
                // once connected, polling until the active socket reports them.
                s.ReceiveBufferLenght = 65536;
                s.SendTimeOut = 1500;
                Assert.True(s.Connect("127.0.0.1", port));
                IWin32Socket active = s;
                Assert.True(Until(() => active.ReceiveBufferLenght == 65536 && active.SendTimeOut == 1500));
                // The raw-bytes overload takes the option value as a 4-byte integer.
                Assert.True(s.SetSocketOptions(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, BitConverter.GetBytes(32768)));
                Assert.Equal(32768, active.SendBufferLenght);
                // Linger is set as a native structure and read back through the ref overload, with
                // both fields intact.
                Assert.True(s.SetSocketOptions(SocketOptionLevel.Socket, new NativeCode.Linger { OnOff = 1, Time = 7 }));
                var linger = new NativeCode.Linger();
                Assert.True(s.GetSocketOption(SocketOptionLevel.Socket, ref linger));
                Assert.Equal(1, linger.OnOff);
                Assert.Equal(7, linger.Time);
                // An option name the call does not accept makes it return false rather than throw.
                Assert.False(s.SetSocketOptions(SocketOptionLevel.Socket, (SocketOptionName)0x7777, 1));
                listener.AcceptTcpClient().Close();
            });
        }
    }
}
