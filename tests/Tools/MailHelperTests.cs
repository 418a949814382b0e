using System;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using Raltevex.Tools;
using Xunit;

namespace Tests.Tools
{
    // MailHelper sends to smtp.yandex.ru:587 (pointed at 127.0.0.1 by /etc/hosts); each test runs the SMTP stand-in there.
    public class MailHelperTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps each test's folder and inbox separate.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "MailHelperTests-" + Guid.NewGuid().ToString("N"));
        readonly SmtpStandIn smtp;

        public MailHelperTests()
        {
            Directory.CreateDirectory(work);
            try { smtp = new SmtpStandIn(Path.Combine(work, "inbox")); }
            catch { Directory.Delete(work, true); throw; }
        }

        public void Dispose()
        {
            smtp.Dispose();
            Directory.Delete(work, true);
        }

        /// <summary>
        /// Returns the parsed mails once count files exist in the inbox, asserting that exactly
        /// that many arrived.
        /// </summary>
        MailFile[] Receive(int count)
        {
            smtp.WaitForMails(count);
            Thread.Sleep(300); // no more than expected may follow
            string[] files = smtp.Mails();
            Assert.Equal(count, files.Length);
            return files.Select(MailFile.Read).ToArray();
        }

        [Fact]
        public async Task SendDeliversTheHtmlMailWithItsAttachmentToEachAddressAndFailsWithoutAServer()
        {
            string attachment = Path.Combine(work, "yoklama.csv");
            File.WriteAllText(attachment, "Ad;Giriş\nAyşe;08:01\n");
            const string html = "<h1>Yoklama</h1><p>Ek dosya: <b>bugün</b></p>";

            // One call with two addresses produces one separate mail for each address, hence two
            // files.
            MailHelper.Send("Günlük yoklama", html, attachment, "mudur@okul.test", "veli@okul.test");

            var mails = Receive(2);
            // Files carry no guaranteed order, so the recipients are sorted before they are
            // compared.
            Assert.Equal(new[] { "mudur@okul.test", "veli@okul.test" }, mails.Select(m => m.Header("To")).OrderBy(t => t));
            foreach (var mail in mails)
            {
                Assert.Equal("notification@mailer.example", mail.Header("From"));
                Assert.Equal("Günlük yoklama", mail.Header("Subject"));
                Assert.Equal(2, mail.Parts.Count);
                // The HTML body is the first part and the attachment the second, with its bytes
                // decoded intact.
                Assert.StartsWith("text/html", mail.Parts[0].Header("Content-Type"));
                Assert.Equal(html, mail.Parts[0].Text);
                Assert.Contains("filename=yoklama.csv", mail.Parts[1].Header("Content-Disposition"));
                Assert.Equal(File.ReadAllBytes(attachment), mail.Parts[1].Content);
            }

            smtp.Dispose();
            await Assert.ThrowsAsync<SmtpException>(() => MailHelper.Send("Günlük yoklama", html, attachment, "mudur@okul.test"));
        }

        [Fact]
        public void SendContactMailDeliversTheModelTableToEachAddressWithoutAttachment()
        {
            dynamic model = new ExpandoObject();
            model.Module = "Kapı";
            model.Name = "Örnek Okulu";
            model.Title = "Kart okunmuyor";
            model.Message = "Ana kapıdaki okuyucu çalışmıyor.";
            // An empty attachment path yields a single-part HTML mail.
            model.AttachmentPath = "";
            // The semicolon-separated list is split into one mail per address.
            model.ContactMails = "destek@okul.test;bilgi@okul.test";

            MailHelper.SendContactMail(model);

            var mails = Receive(2);
            Assert.Equal(new[] { "bilgi@okul.test", "destek@okul.test" }, mails.Select(m => m.Header("To")).OrderBy(t => t));
            foreach (var mail in mails)
            {
                Assert.Equal("Kapı yeni mail alındı!", mail.Header("Subject"));
                Assert.StartsWith("text/html", mail.Header("Content-Type")); // one part: no attachment for the empty path
                Assert.Empty(mail.Parts);
                string body = mail.Text;
                // The first cell holds the time as dd.MM.yyyy HH:mm:ss, followed by the machine
                // name.
                Assert.Matches(@"<td>\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d / \(işlem Yapan Bilgisayar Adı : " + Environment.MachineName + @"\)</td>", body);
                foreach (var cell in new[] { Environment.MachineName, "Örnek Okulu", "Kart okunmuyor", "Ana kapıdaki okuyucu çalışmıyor." })
                    Assert.Contains("<td>" + cell + "</td>", body);
            }
        }
    }
}
