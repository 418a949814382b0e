// Reads a mail file written by the SMTP stand-in: its headers and its parts, decoded (used by these tests and by ToolsExample).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Tests.Tools
{
    public class MailFile
    {
        /// <summary>
        /// Header names are matched case-insensitively. A repeated header keeps only its last
        /// value.
        /// </summary>
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<MailFile> Parts = new List<MailFile>();
        public byte[] Content;
        /// <summary>
        /// Text treats Content as UTF-8; base64 parts are decoded before this.
        /// </summary>
        public string Text => Encoding.UTF8.GetString(Content);
        public string Header(string name) => Headers.TryGetValue(name, out var value) ? DecodeWords(value) : null;

        public static MailFile Read(string path) => Parse(File.ReadAllText(path));

        /// <summary>
        /// The headers end at the first blank line, and the rest is the body. Folded header lines,
        /// where CRLF is followed by a space or tab, are joined before the split. When Content-Type
        /// names a boundary, each part is parsed again recursively.
        /// </summary>
        public static MailFile Parse(string raw)
        {
            var mail = new MailFile();
            int split = raw.IndexOf("\r\n\r\n");
            string body = split < 0 ? "" : raw.Substring(split + 4);
            foreach (var line in Regex.Replace(split < 0 ? raw : raw.Substring(0, split), @"\r\n[ \t]+", " ").Split(new[] { "\r\n" }, 0))
                if (line.IndexOf(':') > 0)
                    mail.Headers[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
            var boundary = Regex.Match(mail.Header("Content-Type") ?? "", "boundary=\"?([^\";]+)", RegexOptions.IgnoreCase);
            if (boundary.Success)
                foreach (var part in ("\r\n" + body).Split(new[] { "\r\n--" + boundary.Groups[1].Value }, 0).Skip(1).Where(p => !p.StartsWith("--")))
                    mail.Parts.Add(Parse(part.Substring(part.IndexOf("\r\n") + 2)));
            mail.Content = string.Equals(mail.Header("Content-Transfer-Encoding"), "base64", StringComparison.OrdinalIgnoreCase)
                ? Convert.FromBase64String(body) : Encoding.UTF8.GetBytes(body);
            return mail;
        }

        /// <summary>
        /// Decodes encoded words in a header value. Whitespace between two adjacent encoded words
        /// is removed first. B words are base64; in Q words "_" means a space and =XX is one byte.
        /// For example, =?utf-8?Q?G=C3=BCnl=C3=BCk?= decodes to Günlük.
        /// </summary>
        static string DecodeWords(string value) =>
            Regex.Replace(Regex.Replace(value, @"(?<=\?=)\s+(?==\?)", ""), @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", m => Encoding.GetEncoding(m.Groups[1].Value).GetString(
                m.Groups[2].Value.ToUpperInvariant() == "B" ? Convert.FromBase64String(m.Groups[3].Value)
                : Regex.Matches(m.Groups[3].Value.Replace('_', ' '), "=[0-9A-Fa-f]{2}|.").Cast<Match>()
                    .Select(c => c.Length == 3 ? Convert.ToByte(c.Value.Substring(1), 16) : (byte)c.Value[0]).ToArray()));
    }
}
