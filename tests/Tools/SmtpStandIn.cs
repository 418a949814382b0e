// Runs the SMTP stand-in (stubs/SmtpServer) with an inbox folder and trusts its certificate while it runs (used by these tests and by ToolsExample).
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Threading;

namespace Tests.Tools
{
    /// <summary>
    /// Starts a Python SMTP script with an inbox folder and reads its first output line to learn
    /// that it is ready and which certificate hash it serves. That hash is then accepted by a
    /// process-wide certificate callback. Mails and WaitForMails poll the inbox for .eml files.
    /// Dispose puts back the callback that was captured when the object was built and stops the
    /// process.
    /// </summary>
    public sealed class SmtpStandIn : IDisposable
    {
        const string Script = "stubs/SmtpServer/smtp_server.py";
        readonly Process server;
        readonly string inbox;
        readonly RemoteCertificateValidationCallback previousCallback = ServicePointManager.ServerCertificateValidationCallback;

        public SmtpStandIn(string inbox)
        {
            this.inbox = inbox;
            string script = null;
            // Walks up from the base directory through its parents and stops at the first one that
            // holds the script.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); script == null && dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, Script)))
                    script = Path.Combine(dir.FullName, Script);
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{script}\" \"{inbox}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            var ready = server.StandardOutput.ReadLineAsync();
            // The first line must start with "ready ". A 20 s timeout, closed output or any other
            // line stops the process and restores the callback before throwing.
            if (!ready.Wait(20000) || ready.Result == null || !ready.Result.StartsWith("ready "))
            {
                Dispose();
                throw new Exception("the SMTP stand-in did not start (is port 587 free, is smtp.yandex.ru in /etc/hosts?)");
            }
            // Everything after the six characters of "ready " is compared with
            // cert.GetCertHashString().
            string fingerprint = ready.Result.Substring(6);
            ServicePointManager.ServerCertificateValidationCallback =
                (s, cert, chain, errors) => errors == SslPolicyErrors.None || cert.GetCertHashString() == fingerprint;
        }

        // The messages received so far, one .eml file each.
        public string[] Mails() => Directory.Exists(inbox) ? Directory.GetFiles(inbox, "*.eml") : new string[0];

        // Waits up to 30 s until at least count messages have arrived; returns those there.
        public string[] WaitForMails(int count)
        {
            var deadline = DateTime.Now.AddSeconds(30);
            string[] mails;
            // Mails() is read again each round, so fewer than count files are returned if 30 s
            // pass first.
            while ((mails = Mails()).Length < count && DateTime.Now < deadline)
                Thread.Sleep(100);
            return mails;
        }

        public void Dispose()
        {
            ServicePointManager.ServerCertificateValidationCallback = previousCallback;
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit(5000);
        }
    }
}
