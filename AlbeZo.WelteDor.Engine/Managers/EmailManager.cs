/*
 * Builds HTML notification emails about policy violations and sends them over SMTP to the
 * administrator address held in the stored settings. A single shared instance is created the first
 * time the class is used. It loads the settings once through SettingsDAO and builds one SmtpClient
 * on port 25 for the configured server, attaching credentials only when login is required. Each
 * Send...ViolationMessage method assembles a body with <br> line breaks and passes it to
 * SendEmail, using the admin address as both sender and recipient. Settings changed after
 * construction are not picked up by that instance.
 */
using System;
using System.Net.Mail;
using System.Net;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Data;
using System.Text;
using AlbeZo.WelteDor.Library.Enumerations;

namespace AlbeZo.WelteDor.Engine.Managers
{
    public class EmailManager
    {
        #region Data Members

        /// <summary>
        /// Filled once in the constructor; SmtpServer, the login fields and AdminEmail are all
        /// taken from this copy.
        /// </summary>
        Setting m_settings;
        /// <summary>
        /// Reused for every send, so its host and credentials stay as they were set at
        /// construction.
        /// </summary>
        SmtpClient m_client;
        /// <summary>
        /// The static initializer runs the constructor, so a settings read or client setup failure
        /// there surfaces as a TypeInitializationException when the class is first used.
        /// </summary>
        static readonly EmailManager instance = new EmailManager();

        #endregion

        #region Constructor

        /// <summary>
        /// Settings must be read before the client is created because the server name comes from
        /// them, and SetupMailClient relies on m_client already existing.
        /// </summary>
        public EmailManager()
        {
            SettingsDAO dao = new SettingsDAO();
            m_settings = dao.Get();
            dao = null;

            // let default smtp port be 25
            m_client = new SmtpClient(m_settings.SmtpServer, 25);
            SetupMailClient();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shared instance used by the watchers; the public constructor still allows separate
        /// instances, and each of those reads the settings again.
        /// </summary>
        public static EmailManager Instance
        {
            get { return instance; }
        }

        void SetupMailClient()
        {
            // SmtpRequireLogin is nullable, and null is treated the same as false, which leaves
            // the client with its default credential settings.
            if (m_settings.SmtpRequireLogin.HasValue && m_settings.SmtpRequireLogin.Value)
            {
                NetworkCredential credentials = new NetworkCredential(m_settings.SmtpLogin
                    , m_settings.SmtpPassword);

                // need to specify explicit credentials, or it does not
                // work.
                m_client.UseDefaultCredentials = false;
                m_client.Credentials = credentials;
                m_client.DeliveryMethod = SmtpDeliveryMethod.Network;
            }
        }

        /// <summary>
        /// The MailAddress constructors run before the try, so a null or malformed address throws
        /// to the caller. Any failure inside Send is discarded, and the caller gets no sign of it.
        /// </summary>
        public void SendEmail(string from, string to, string subject, string body, bool isHtml)
        {
            MailMessage message = new MailMessage();
            message.From = new MailAddress(from);
            message.To.Add(new MailAddress(to));
            message.IsBodyHtml = isHtml;
            message.Subject = subject;
            message.Body = body;

            try
            {
                m_client.Send(message);
            }
            catch
            {
                // dont care about errors.
            }
        }

        /// <summary>
        /// The values are inserted into the HTML as given, and the timestamp is formatted by
        /// DateTime's default ToString for the current culture.
        /// </summary>
        public void SendBannedViolationMessage(string username, DateTime timestamp, string gameName)
        {
            StringBuilder body = new StringBuilder();

            body.Append("<br>");
            body.Append("Banned Game Policy Violation");
            body.Append("<br>");
            body.Append("<br>");

            body.Append("WelteDor has detected a Banned Game Policy violation.");
            body.Append("<br>");
            body.Append("Username: " + username);
            body.Append("<br>");
            body.Append("Game: " + gameName);
            body.Append("<br>");
            body.Append("Timestamp: " + timestamp);
            body.Append("<br>");

            body.Append("WelteDor has terminated the game in accordance with the policy. If this is in error<br>");
            body.Append("the user should be removed from the banned list for this game in the GShiled Manager.<br>");
            body.Append("<br>");

            body.Append("Thank You for using WelteDor!");


            // Sender and recipient are both AdminEmail, so only the administrator receives it; a
            // null or malformed AdminEmail throws in SendEmail before anything is sent.
            SendEmail(m_settings.AdminEmail, m_settings.AdminEmail, "WelteDor: Banned Game Policy Violation", body.ToString(), true);
        }

        /// <summary>
        /// Same layout as the banned message with an extra Game Rating line, and the rating is
        /// written as its enum name.
        /// </summary>
        public void SendRatingViolationMessage(string username, DateTime timestamp, string gameName, RatingType gameRating)
        {
            StringBuilder body = new StringBuilder();

            body.Append("<br>");
            body.Append("Ratings Policy Violation");
            body.Append("<br>");
            body.Append("<br>");

            body.Append("WelteDor has detected an ESRB Ratings Policy violation.");
            body.Append("<br>");
            body.Append("Username: " + username);
            body.Append("<br>");
            body.Append("Game: " + gameName);
            body.Append("<br>");
            body.Append("Game Rating: " + gameRating.ToString());
            body.Append("<br>");
            body.Append("Timestamp: " + timestamp);
            body.Append("<br>");

            body.Append("WelteDor has terminated the game in accordance with the policy. If this is in error<br>");
            body.Append("the users ESRB Ratings Policy should be adjusted in the GShiled Manager.<br>");
            body.Append("<br>");

            body.Append("Thank You for using WelteDor!");


            SendEmail(m_settings.AdminEmail, m_settings.AdminEmail, "WelteDor: Ratings Policy Violation", body.ToString(), true);
        }

        /// <summary>
        /// timePlayed is printed exactly as passed and labelled as minutes; no conversion happens
        /// here.
        /// </summary>
        public void SendUsageViolationMessage(string username, DateTime timestamp, int timePlayed)
        {
            StringBuilder body = new StringBuilder();

            body.Append("<br>");
            body.Append("Usage Policy Violation");
            body.Append("<br>");
            body.Append("<br>");

            body.Append("WelteDor has detected a Usage Policy violation.");
            body.Append("<br>");
            body.Append("Username: " + username);
            body.Append("<br>");
            body.Append("Total Time Played (Minutes): " + timePlayed);
            body.Append("<br>");
            body.Append("Timestamp: " + timestamp);
            body.Append("<br>");

            body.Append("WelteDor has terminated the game in accordance with the policy. If this is in error<br>");
            body.Append("the users playing time for the day should be adjusted in the GShiled Manager.<br>");
            body.Append("<br>");

            body.Append("Thank You for using WelteDor!");


            SendEmail(m_settings.AdminEmail, m_settings.AdminEmail, "WelteDor: Usage Policy Violation", body.ToString(), true);
        }

        /// <summary>
        /// Carries only the username and timestamp, with no game name line.
        /// </summary>
        public void SendTimeViolationMessage(string username, DateTime timestamp)
        {
            StringBuilder body = new StringBuilder();

            body.Append("<br>");
            body.Append("Time Policy Violation");
            body.Append("<br>");
            body.Append("<br>");

            body.Append("WelteDor has detected a Time Policy violation.");
            body.Append("<br>");
            body.Append("Username: " + username);
            body.Append("<br>");
            body.Append("Timestamp: " + timestamp);
            body.Append("<br>");

            body.Append("WelteDor has terminated the game in accordance with the policy. If this is in error<br>");
            body.Append("the user should have this Time of Day (Blackout) times modified in the GShiled Manager.<br>");
            body.Append("<br>");

            body.Append("Thank You for using WelteDor!");


            SendEmail(m_settings.AdminEmail, m_settings.AdminEmail, "WelteDor: Time Policy Violation", body.ToString(), true);
        }

        #endregion
    }
}
