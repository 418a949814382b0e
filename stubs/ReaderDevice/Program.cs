// Stand-in for a reader device on TCP: answers each good request frame, and where it connects sends frames unasked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class ReaderDevice
{
    const byte Stx = 0x02, Etx = 0x03, Status = 0x06;
    static readonly object ConsoleLock = new object();

    // ReaderDevice [listen PORT] [connect HOST PORT] [id N]
    static int Main(string[] args)
    {
        byte id = 1;
        int listenPort = -1, connectPort = -1;
        string host = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "listen") listenPort = int.Parse(args[++i]);
            else if (args[i] == "connect" && i + 2 < args.Length) { host = args[++i]; connectPort = int.Parse(args[++i]); }
            else if (args[i] == "id") id = byte.Parse(args[++i]);
        }
        if (listenPort < 0 && host == null)
        {
            Console.Error.WriteLine("usage: ReaderDevice [listen PORT] [connect HOST PORT] [id N]");
            return 2;
        }
        var roles = new List<Thread>();
        if (host != null) roles.Add(new Thread(() => ConnectLoop(host, connectPort, id)));
        if (listenPort >= 0)
        {
            var listener = new TcpListener(IPAddress.Loopback, listenPort);
            listener.Start();
            Log("listening on " + listener.LocalEndpoint);
            roles.Add(new Thread(() => { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c, null)).Start(); } }));
        }
        roles.ForEach(t => t.Start());
        roles.ForEach(t => t.Join());
        return 0;
    }

    // Connects again and again; once connected, sends three card frames unasked and answers requests.
    static void ConnectLoop(string host, int port, byte id)
    {
        int card = 0;
        while (true)
        {
            try
            {
                var c = new TcpClient();
                c.Connect(host, port);
                Log("connected to " + host + ":" + port);
                Serve(c, s =>
                {
                    for (int n = 0; n < 3; n++)
                    {
                        Thread.Sleep(300);
                        Send(s, Frame(id, Encoding.ASCII.GetBytes("C" + (++card).ToString("D8"))));
                    }
                });
            }
            catch (Exception) { }
            Thread.Sleep(500);
        }
    }

    static void Serve(TcpClient c, Action<Stream> unasked)
    {
        using (c)
        {
            var s = c.GetStream();
            if (unasked != null) new Thread(() => { try { unasked(s); } catch (Exception) { } }).Start();
            var frame = new List<byte>();
            bool inFrame = false;
            var buf = new byte[4096];
            int n;
            try
            {
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    for (int i = 0; i < n; i++)
                    {
                        byte b = buf[i];
                        if (b == Stx) { inFrame = true; frame.Clear(); }
                        else if (b == Etx && inFrame) { inFrame = false; Answer(s, frame.ToArray()); }
                        else if (inFrame) frame.Add(b);
                    }
            }
            catch (IOException) { }
            Log("peer closed");
        }
    }

    // Request: 0xFF, reader id, length (data + 3), data, two hex checksum characters.
    static void Answer(Stream s, byte[] f)
    {
        if (f.Length < 5 || f[0] != 0xFF || f[2] != f.Length - 2 || Checksum(f, f.Length - 2) != Ascii(f, f.Length - 2, 2))
        {
            Log("ignored frame " + BitConverter.ToString(f));
            return;
        }
        byte[] data = f.Skip(3).Take(f.Length - 5).ToArray();
        Log("request for reader " + f[1] + ": " + Encoding.GetEncoding("iso-8859-9").GetString(data));
        Send(s, Frame(f[1], data));
    }

    // Frame: 0x02, reader id, status, length (payload + 3), payload, two hex checksum characters, 0x03.
    static byte[] Frame(byte id, byte[] payload)
    {
        var f = new List<byte> { id, Status, (byte)(payload.Length + 3) };
        f.AddRange(payload);
        f.AddRange(Encoding.ASCII.GetBytes(Checksum(f.ToArray(), f.Count)));
        f.Insert(0, Stx);
        f.Add(Etx);
        return f.ToArray();
    }

    // XOR of the start byte and every byte before the checksum, as two upper-case hex characters.
    static string Checksum(byte[] f, int count)
    {
        byte x = Stx;
        for (int i = 0; i < count; i++) x ^= f[i];
        return x.ToString("X2");
    }

    static string Ascii(byte[] f, int index, int count) { return Encoding.ASCII.GetString(f, index, count); }

    static void Send(Stream s, byte[] frame)
    {
        lock (s) s.Write(frame, 0, frame.Length);
        Log("sent " + BitConverter.ToString(frame));
    }

    static void Log(string text) { lock (ConsoleLock) Console.WriteLine("device: " + text); }
}
