/*
 * Drives Reader over real loopback TCP, both as a client that sends a framed request and waits for
 * the reply, and as a listening server that receives device frames. Watch records every Reader
 * event in arrival order, so the tests can check both the events and their sequence. Until and
 * FreePort are shared helpers that other test classes reuse through a static import.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PRILEREN;
using Xunit;

namespace Tests.System
{
    public class ReaderTests
    {
        /// <summary>
        /// Polls the condition every 20 ms. It returns false once more than ms milliseconds have
        /// passed, so a caller can Assert on the result instead of hanging.
        /// </summary>
        internal static bool Until(Func<bool> condition, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port. The listener is stopped at once, so
        /// the returned port is closed until a test binds or dials it.
        /// </summary>
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // A device frame: 0x02, reader id, status, length (payload + 3), payload, two checksum characters, 0x03.
        static byte[] DeviceFrame(byte id, string payload)
        {
            var f = new byte[] { 2, id, 6, (byte)(payload.Length + 3) }.Concat(Encoding.ASCII.GetBytes(payload)).ToList();
            // The checksum is the XOR of every byte before it, including the 0x02 start, the id,
            // the status and the length. It is written as two uppercase hex characters.
            byte x = 0;
            f.ForEach(b => x ^= b);
            f.AddRange(Encoding.ASCII.GetBytes(x.ToString("X2")));
            f.Add(3);
            return f.ToArray();
        }

        static ConcurrentQueue<string> Watch(Reader r)
        {
            // A concurrent queue is used because the handlers fire on the Reader's own threads,
            // while the test reads the queue from its thread.
            var events = new ConcurrentQueue<string>();
            r.OnConnected += ip => events.Enqueue("connected");
            r.OnDisconnected += ip => events.Enqueue("disconnected");
            r.OnReceviceData += (port, id, data) => events.Enqueue("data " + id + " " + Encoding.ASCII.GetString(data));
            r.OnReceviceText += (port, id, text) => events.Enqueue("text " + id + " " + text);
            return events;
        }

        [Fact]
        public async Task ClientSendsAFrameAndReturnsTheDevicesReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var reader = new Reader();
            var events = Watch(reader);
            try
            {
                Assert.True(reader.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
                using (var device = listener.AcceptTcpClient())
                {
                    var s = device.GetStream();
                    s.ReadTimeout = 5000;
                    // Plays the device: it reads the whole 13-byte request, then sends the reply
                    // in two writes 100 ms apart, so that Reader must join a frame that arrives
                    // split.
                    var request = Task.Run(() =>
                    {
                        var got = new byte[13];
                        for (int n = 0; n < got.Length;) n += s.Read(got, n, got.Length - n);
                        var reply = DeviceFrame(5, "R123-OK");
                        s.Write(reply, 0, 6);
                        Thread.Sleep(100);
                        s.Write(reply, 6, reply.Length - 6);
                        return got;
                    });
                    Assert.True(reader.SendData(5, (byte)'R', "123", out string answer, 5000));
                    Assert.Equal("R123-OK", answer);
                    // The socket's data protocol wraps the frame CreateProtocol made in one more 0x02 ... 0x03.
                    byte ck = (byte)(0xFD ^ 5 ^ 7 ^ 'R' ^ '1' ^ '2' ^ '3');
                    // 0xFD is 0x02 ^ 0xFF, so the checksum covers the start byte and 0xFF as well
                    // as the id, the length 7 (four payload bytes + 3) and "R123". The frame is 11
                    // bytes, and the outer 0x02/0x03 bring it to the 13 read above.
                    var frame = new byte[] { 2, 0xFF, 5, 7, (byte)'R', (byte)'1', (byte)'2', (byte)'3' }.Concat(Encoding.ASCII.GetBytes(ck.ToString("X2"))).Concat(new byte[] { 3 });
                    Assert.Equal(new byte[] { 2 }.Concat(frame).Concat(new byte[] { 3 }), await request);
                    Assert.True(reader.Close());
                    Assert.False(reader.IsReady);
                    // A zero-byte read is end of stream: Close really shut the TCP connection.
                    Assert.Equal(0, s.Read(new byte[1], 0, 1));
                }
                Assert.True(Until(() => events.Count == 4));
                // Each reply frame raises both a data event and a text event for the same id,
                // between the connect and disconnect events.
                Assert.Equal(new[] { "connected", "data 5 R123-OK", "text 5 R123-OK", "disconnected" }, events);
            }
            finally
            {
                reader.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void SendDataTimesOutAndIsRefusedWhenNotReadyOrListening()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new Reader();
            var server = new Reader();
            try
            {
                // Before any Connect or Listen, SendData fails at once.
                Assert.False(client.SendData(1, (byte)'V', "", out _, 100));
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Assert.True(client.Connect("127.0.0.1", port));
                var sw = Stopwatch.StartNew();
                // The listener accepts but never answers, so SendData waits out its 300 ms
                // timeout, returns false and leaves the reply empty.
                Assert.False(client.SendData(1, (byte)'V', "", out string reply, 300));
                Assert.InRange(sw.ElapsedMilliseconds, 250, 3000);
                Assert.Equal("", reply);
                // A second Connect on an already connected client is refused.
                Assert.False(client.Connect("127.0.0.1", port));
                Assert.True(client.Close());

                int listenPort = FreePort();
                Assert.True(server.Listen(listenPort));
                Assert.True(server.IsReady);
                Assert.Equal(ConnectionType.Server, server.ConnectionType);
                // In server mode, SendData and Connect both return false. The second Close returns
                // false because nothing is open any more.
                Assert.False(server.SendData(1, (byte)'V', "", out _, 100));
                Assert.False(server.Connect("127.0.0.1", port));
                Assert.True(server.Close());
                Assert.False(server.Close());
            }
            finally
            {
                client.Close();
                server.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void ServerRaisesTheDevicesFramesAndCloseStopsListening()
        {
            int port = FreePort();
            var reader = new Reader();
            var events = Watch(reader);
            try
            {
                Assert.True(reader.Listen(port));
                using (var device = new TcpClient("127.0.0.1", port))
                {
                    var s = device.GetStream();
                    // Two frames with two stray bytes between them, sent in one write. Reader must
                    // skip the noise and still raise each frame in order.
                    var frames = DeviceFrame(7, "C0001").Concat(new byte[] { 9, 9 }).Concat(DeviceFrame(8, "C0002")).ToArray();
                    s.Write(frames, 0, frames.Length);
                    Assert.True(Until(() => events.Count(e => e.StartsWith("text")) == 2));
                    Assert.True(Until(() => events.Contains("connected")));
                    Assert.True(reader.Close());
                    s.ReadTimeout = 5000;
                    // Close also drops the accepted device connection, which then reads end of
                    // stream.
                    Assert.Equal(0, s.Read(new byte[1], 0, 1));
                }
                Assert.True(Until(() => events.Contains("disconnected")));
                Assert.Equal(new[] { "data 7 C0001", "text 7 C0001", "data 8 C0002", "text 8 C0002" }, events.Where(e => !e.EndsWith("connected")));
                // After Close the port no longer accepts connections: the listener itself has
                // stopped.
                var refused = Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
                Assert.Equal(SocketError.ConnectionRefused, refused.SocketErrorCode);
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
