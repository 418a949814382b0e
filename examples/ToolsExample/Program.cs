// Example of 002: Crypto round trip, then MailHelper's two jobs delivered to the SMTP stand-in (stubs/SmtpServer).
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using Raltevex.Tools;
using Tests.Tools;

static class Program
{
    static int Main()
    {
        var crypto = new Crypto();
        string sifreli = crypto.Sifrele("Merhaba, okul girişi!");
        Console.WriteLine($"Crypto: Sifrele -> {sifreli}\n        SifreCoz -> {crypto.SifreCoz(sifreli)}");

        // Each run gets a fresh folder under the temp path, named by a new Guid, to hold the inbox
        // and the attachment. The finally block deletes it even when a check fails or something
        // throws.
        string work = Path.Combine(Path.GetTempPath(), "ToolsExample-" + Guid.NewGuid().ToString("N"));
        string inbox = Path.Combine(work, "inbox"), attachment = Path.Combine(work, "rapor.txt");
        Directory.CreateDirectory(work);
        File.WriteAllText(attachment, "Giriş: 41, çıkış: 39\n");
        try
        {
            // SmtpStandIn is disposed at the end of this using block, which comes before the
            // finally block removes the folder its inbox lives in.
            using (var smtp = new SmtpStandIn(inbox))
            {
                MailHelper.Send("Günlük rapor", "<h1>Rapor</h1><p>Ek dosyaya bakınız.</p>", attachment, "mudur@okul.test", "veli@okul.test");
                dynamic model = new ExpandoObject();
                model.Module = "Kapı";
                model.Name = "Örnek Okulu";
                model.Title = "Kart okunmuyor";
                model.Message = "Ana kapıdaki okuyucu kartları okumuyor.";
                model.AttachmentPath = "";
                model.ContactMails = "destek@okul.test;bilgi@okul.test";
                MailHelper.SendContactMail(model);

                // The array may hold fewer than four files; Main then prints the count it got and
                // returns 1.
                string[] mails = smtp.WaitForMails(4);
                // Sorting by path length, then by path, gives a fixed print order whatever order
                // the files were found in.
                foreach (var file in mails.OrderBy(f => f.Length).ThenBy(f => f))
                {
                    var mail = MailFile.Read(file);
                    Console.WriteLine($"\n== {Path.GetFileName(file)}: From {mail.Header("From")} To {mail.Header("To")}\n   Subject: {mail.Header("Subject")}");
                    // A mail without MIME parts is printed as its own single part.
                    foreach (var part in mail.Parts.Count > 0 ? mail.Parts : new List<MailFile> { mail })
                        Console.WriteLine($"   [{part.Header("Content-Type")}{(part.Header("Content-Disposition") is string d ? "; " + d : "")}]\n{part.Text.TrimEnd()}");
                }
                Console.WriteLine($"{mails.Length} of 4 mails received.");
                return mails.Length == 4 ? 0 : 1;
            }
        }
        finally
        {
            Directory.Delete(work, true);
        }
    }
}
