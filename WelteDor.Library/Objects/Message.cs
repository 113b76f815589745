/*
 * Holds the parts of a message as settable strings: sender, recipient, subject, plain and HTML
 * bodies, and one attachment path, with no checks on any of them.
 */
namespace WelteDor.Library.Objects
{
    public class Message
    {
        #region Members
        protected string m_from;
        protected string m_to;
        protected string m_subject;
        protected string m_body;
        /// <summary>
        /// An HTML form of the body, kept apart from the plain Body; neither is filled from the
        /// other.
        /// </summary>
        protected string m_bodyHtml;
        /// <summary>
        /// Only one attachment path is held, and nothing here checks that it exists.
        /// </summary>
        protected string m_attachmentPath;
        #endregion

        #region Properties
        public string From
        {
            get { return m_from; }
            set { m_from = value; }
        }

        public string To
        {
            get { return m_to; }
            set { m_to = value; }
        }

        public string Subject
        {
            get { return m_subject; }
            set { m_subject = value; }
        }

        public string Body
        {
            get { return m_body; }
            set { m_body = value; }
        }

        public string BodyHtml
        {
            get { return m_bodyHtml; }
            set { m_bodyHtml = value; }
        }

        public string AttachmentPath
        {
            get { return m_attachmentPath; }
            set { m_attachmentPath = value; }
        }
        #endregion
    }
}
