// Stand-in for the Updater's update server: an HTTP server on 127.0.0.1, used as http_proxy, answering
// GET .../api/version/kontrol?modulAdi=M&version=V[&fileLength=L] from <packages>/M.zip (first .exe entry = the program).
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

static class UpdateServer
{
    static string packages;

    static void Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: mono UpdateServer.exe <packages folder> [port]"); Environment.Exit(2); }
        packages = Path.GetFullPath(args[0]);
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 0);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string request = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string[] parts = request.Split(' ');
            Uri url;
            if (parts.Length < 2 || !Uri.TryCreate(new Uri("http://127.0.0.1/"), parts[1], out url)) url = null;
            byte[] body = null;
            if (parts[0] == "GET" && url != null && url.AbsolutePath.EndsWith("/api/version/kontrol"))
                body = Answer(url.Query.TrimStart('?').Split('&').Select(p => p.Split(new[] { '=' }, 2))
                    .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : ""));
            string status = body == null ? "404 Not Found" : "200 OK";
            body = body ?? new byte[0];
            Console.WriteLine(request + " -> " + status + ", " + body.Length + " bytes");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }

    // The zip's bytes when its program's file version (or, when fileLength is sent, its length) differs; else empty.
    static byte[] Answer(System.Collections.Generic.Dictionary<string, string> query)
    {
        string modulAdi, version, fileLength;
        if (!query.TryGetValue("modulAdi", out modulAdi) || !query.TryGetValue("version", out version)) return null;
        string zipPath = Path.Combine(packages, modulAdi + ".zip");
        if (modulAdi.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(zipPath)) return new byte[0];
        bool differs;
        using (ZipArchive zip = ZipFile.OpenRead(zipPath))
        {
            ZipArchiveEntry program = zip.Entries.First(e => e.Name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "_" + program.Name);
            program.ExtractToFile(temp);
            try { differs = FileVersionInfo.GetVersionInfo(temp).FileVersion != version; }
            finally { File.Delete(temp); }
            if (query.TryGetValue("fileLength", out fileLength)) differs |= fileLength != program.Length.ToString();
        }
        return differs ? File.ReadAllBytes(zipPath) : new byte[0];
    }
}
