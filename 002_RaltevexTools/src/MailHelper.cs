/*
 * Sends HTML notification mail over SMTP using fixed host, sender and credential fields.
 * SendContactMail builds a subject and an HTML table from a dynamic model, splits its
 * semicolon-separated recipient list and passes everything to Send. Send runs on a background task
 * and sends one separate message per recipient.
 */
using System.Threading.Tasks;
using System.Net.Mail;
using System;

namespace Raltevex.Tools
{
    public static class MailHelper
    {
        /// <summary>
        /// The sends run synchronously inside Task.Factory.StartNew, so the caller awaits one task
        /// covering the whole loop. A failure on one recipient ends the loop, so later recipients
        /// get no mail, and the exception surfaces when the task is awaited.
        /// </summary>
        public static async Task Send(string subject, string body, string attachmentPath = "", params string[] to)
        {
            await Task.Factory.StartNew(() =>
            {
                foreach (var mail in to)
                {
                    // A new message and client are built for each recipient, so each person sees
                    // only their own address in To. Any attachment is opened again for every
                    // message.
                    MailMessage newMsg = new MailMessage
                   {
                       From = new MailAddress(mailFrom),
                   };
                    newMsg.To.Add(mail);
                    newMsg.Subject = subject;
                    newMsg.IsBodyHtml = true;
                    newMsg.Body = body;

                    if (!string.IsNullOrWhiteSpace(attachmentPath))
                    {
                        newMsg.Attachments.Add(new Attachment(attachmentPath));
                    }

                    SmtpClient client = new SmtpClient(mailhost, mailPort)
                    {
                        UseDefaultCredentials = false,
                        Credentials = new System.Net.NetworkCredential(mailFrom, mailPassword),
                        EnableSsl = mailUseSsl
                    };
                    // Disposing the message releases the attachment's file handle after each send.
                    using (newMsg)
                    using (client)
                        client.Send(newMsg);
                }
            });
        }

        /// <summary>
        /// Members of the dynamic model are resolved at run time, so a missing Module, Name, Title,
        /// Message, ContactMails or AttachmentPath only fails when this method is called.
        /// </summary>
        public static Task SendContactMail(dynamic model)
        {
            var message = "{0} yeni mail alındı!";
            message = string.Format(message, model.Module);
            string body = @"
            <table>
            <tr>
                <td><b>Tarih:</b></td>
                <td>{0:dd.MM.yyyy HH:mm:ss} / (işlem Yapan Bilgisayar Adı : {1})</td>
            </tr>
            <tr>
                <td><b>işlem Yapan Bilgisayar Adı :</b></td>
                <td>{2}</td>
            </tr>
            <tr>
                <td><b>Kurum Adı:</b></td>
                <td>{3}</td>
            </tr>           
            <tr>
                <td><b>Başlık:</b></td>
                <td>{4}</td>
            </tr>
            <tr>
                <td><b>Mesaj:</b></td>
                <td>{5}</td>
            </tr>

            </table>";
            // Placeholders {1} and {2} both receive Environment.MachineName, and {0} uses the
            // dd.MM.yyyy HH:mm:ss format given in the template.
            var bodyContent = string.Format(body, DateTime.Now, Environment.MachineName, Environment.MachineName, model.Name, model.Title, model.Message);
            // The list is split on ';' with no trimming, so a value such as "a@x;b@y;" also yields
            // an empty final entry that is passed on to To.Add.
            string[] toArr = model.ContactMails.Split(';');
            return Send(message, bodyContent, model.AttachmentPath, toArr);
        }

        private static readonly string mailhost = "smtp.yandex.ru";
        private static readonly string mailFrom = "notification@mailer.example";
        private static readonly string mailPassword = "MAIL_PASSWORD_PLACEHOLDER";
        private static readonly int mailPort = 587;
        private static readonly bool mailUseSsl = true;
    }
}
