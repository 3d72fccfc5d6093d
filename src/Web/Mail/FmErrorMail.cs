using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using LorroMex.Helper;

namespace LorroMex.Web.Mail
{
    public class FmErrorMail
    {
        /// <summary>
        /// Mails the last maxKilobytes KB of the file as an attachment from user to user through
        /// the SMTP server "host:port", logging in where the server offers it. False, and logged,
        /// on any failure.
        /// </summary>
        public static bool SendFile(string path, int maxKilobytes, string server, string user, string password)
        {
            try
            {
                var hostPort = server.Split(':');
                var fileName = Path.GetFileName(path);
                using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var message = new MailMessage(user, user))
                using (var client = new SmtpClient(hostPort[0], int.Parse(hostPort[1])))
                {
                    var length = (int)Math.Min(file.Length, maxKilobytes * 1024L);
                    file.Seek(-length, SeekOrigin.End);
                    var content = new MemoryStream(new BinaryReader(file).ReadBytes(length));

                    message.Subject = string.Format("Datei {0}", fileName);
                    message.Attachments.Add(new Attachment(content, fileName));
                    client.Credentials = new NetworkCredential(user, password);
                    client.Send(message);
                }
                return true;
            }
            catch (Exception e)
            {
                var msg = string.Format("Die Datei '{0}' konnte nicht gesendet werden: {1}", path, e.Message);
                FmLogging.WriteLine(msg);
                FmDebug.LogMethod(true, "{0}", msg);
                return false;
            }
        }
    }
}
