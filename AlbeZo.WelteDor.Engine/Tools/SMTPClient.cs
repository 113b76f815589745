/*
 * Sends one e-mail built from a Message, with the file at AttachmentPath attached, through the
 * SMTP host named in the settings.
 */
using System;
using System.Net.Mail;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Engine.Tools
{
    public class SMTPClient
    {

        #region Public Methods

        public static void Send(Message message, Setting settings)
        {
			if (message == null)
				throw new ArgumentNullException("message");
			if (settings == null)
				throw new ArgumentNullException("settings");

            // Disposing the message also disposes its attachment, which closes the attached file.
            using (MailMessage msg = new MailMessage(message.From, message.To))
            {
                msg.Subject = message.Subject;
                msg.Body = message.Body;

                // An attachment is always added, so the message must name a readable file. Errors
                // from SmtpClient.Send reach the caller.
                msg.Attachments.Add(new Attachment(message.AttachmentPath));

                SmtpClient smtp = new SmtpClient(settings.SmtpServer);
                smtp.Send(msg);
            }
        }

        #endregion
    }
}
