using System;
using System.Net.Mail;

namespace AlbeZo.WelteDor.Library.Objects
{
	/// <summary>
	/// Serializable carrier for an e-mail notification. Addresses and the attachment path are plain
	/// strings and nothing here validates them. Body and BodyHtml are set independently of each
	/// other.
	/// </summary>
	[Serializable()] 
	public class Message
	{	
		private string m_from;
		private string m_to;
		private string m_subject;
		private string m_body;
		private string m_bodyHtml;
		private string m_attachmentPath;

		/// <summary>
		/// Get/sets the Message from address
		/// </summary>
		public string From
		{
			get
			{
				return m_from;
			}
			set
			{
				m_from = value;			
			}
		}

		/// <summary>
		/// Get/sets the Message to address
		/// </summary>
		public string To
		{
			get
			{
				return m_to;
			}
			set
			{
				m_to = value;			
			}
		}

		/// <summary>
		/// Get/sets the Message subject
		/// </summary>
		public string Subject
		{
			get
			{
				return m_subject;
			}
			set
			{
				m_subject = value;			
			}
		}

		/// <summary>
		/// Get/sets the Message body
		/// </summary>
		public string Body
		{
			get
			{
				return m_body;
			}
			set
			{
				m_body = value;			
			}
		}

		/// <summary>
		/// Get/sets the Message body html
		/// </summary>
		public string BodyHtml
		{
			get
			{
				return m_bodyHtml;
			}
			set
			{
				m_bodyHtml = value;			
			}
		}

		/// <summary>
		/// Get/sets the Message attachment path
		/// </summary>
		public string AttachmentPath
		{
			get
			{
				return m_attachmentPath;
			}
			set
			{
				m_attachmentPath = value;			
			}
		}
	}
}
