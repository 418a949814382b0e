/*
 * Watch hooks console output to each Reader's events, so both the connecting Reader and the
 * listening one report their traffic. The listener's callback counts text events. Main polls that
 * count every 100 ms for at most 100 rounds, about ten seconds, and then closes. The exit code is
 * 1 when no device accepts the connect or when fewer than three text frames arrive in time, else
 * 0.
 */
using System;
using System.Threading;
using PRILEREN;

// A Reader asks a device two things and prints the replies, then listens while a device sends frames.
// ReaderExample [HOST DEVICE_PORT LISTEN_PORT], defaults 127.0.0.1 5000 5001
static class ReaderExample
{
    static int Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : "127.0.0.1";
        int devicePort = args.Length > 1 ? int.Parse(args[1]) : 5000;
        int listenPort = args.Length > 2 ? int.Parse(args[2]) : 5001;

        var client = Watch(new Reader(), null);
        if (!client.Connect(host, devicePort))
        {
            Console.WriteLine("no device on " + host + ":" + devicePort);
            return 1;
        }
        string reply;
        Console.WriteLine("V -> " + (client.SendData(1, (byte)'V', "", out reply, 3000) ? reply : "(no reply)"));
        Console.WriteLine("R 1234 -> " + (client.SendData(7, (byte)'R', "1234", out reply, 3000) ? reply : "(no reply)"));
        client.Close();

        int frames = 0;
        var server = Watch(new Reader(), () => frames++);
        Console.WriteLine("listening on " + listenPort + ": " + server.Listen(listenPort));
        for (int i = 0; i < 100 && frames < 3; i++) Thread.Sleep(100);
        server.Close();
        Console.WriteLine("frames from the device: " + frames);
        return frames == 3 ? 0 : 1;
    }

    static Reader Watch(Reader r, Action onText)
    {
        r.OnConnected += ip => Console.WriteLine("connected " + ip);
        r.OnDisconnected += ip => Console.WriteLine("disconnected " + ip);
        // Binary data events are only printed; only text events reach onText and count toward
        // frames.
        r.OnReceviceData += (port, id, data) => Console.WriteLine("data from reader " + id + ": " + BitConverter.ToString(data));
        r.OnReceviceText += (port, id, text) => { Console.WriteLine("text from reader " + id + ": " + text); onText?.Invoke(); };
        return r;
    }
}
