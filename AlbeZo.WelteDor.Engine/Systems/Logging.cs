/*
 * Thin static front for Enterprise Library's Logger. Each Write overload turns the program's
 * LogPriority and LogType enumerations into the integer priority and event id, and fills the
 * remaining values with defaults. Where no severity is given it is Information, and the category
 * also serves as the title. Only the overload that takes a user name builds the LogEntry itself,
 * through WriteEntry, so that it can set the entry's MachineName.
 */
using System.Collections.Generic;

using Microsoft.Practices.EnterpriseLibrary.Logging;

using AlbeZo.WelteDor.Library.Enumerations;

namespace AlbeZo.WelteDor.Engine.Systems
{
	/// <summary>
	/// WelteDor Logging
	/// </summary>
	public static class Logging
	{
        public static void Write(string message)
        {
            Logger.Write(message);
        }

        public static void Write(string message, string category)
        {
            // Priority and event id are both 0 when the caller gives neither.
            Logger.Write(message, category, 0, 0, System.Diagnostics.TraceEventType.Information, category);
        }

		public static void Write(string message, string category, LogPriority priority)
		{
            Logger.Write(message, category, (int)priority, 0, System.Diagnostics.TraceEventType.Information, category);
		}
		
		public static void Write(string message, string category, LogPriority priority, LogType eventId)
		{
            Logger.Write(message, category, (int)priority, (int)eventId, System.Diagnostics.TraceEventType.Information, category);
		}

		public static void Write(string message, string category, LogPriority priority, LogType eventId, string userName)
		{
            // The one category is wrapped in a one-element array because LogEntry.Categories takes
            // a collection.
            WriteEntry(message, new string[] { category }, priority, eventId, System.Diagnostics.TraceEventType.Information, category, userName);
		}

		public static void Write(string message, string category, LogPriority priority, LogType eventId, System.Diagnostics.TraceEventType severity)
		{
            Logger.Write(message, category, (int)priority, (int)eventId, severity, category);
		}

		public static void Write(string message, string category, LogPriority priority, LogType eventId, System.Diagnostics.TraceEventType severity, string title)
		{
            Logger.Write(message, category, (int)priority, (int)eventId, severity, title);
		}

		#region Private Methods

		private static void WriteEntry(string message, ICollection<string> categories, LogPriority priority, LogType eventId, System.Diagnostics.TraceEventType severity, string title, string userName)
		{			
			LogEntry logEntry = new LogEntry();

			logEntry.Message = message;
			logEntry.Categories = categories;
			logEntry.Priority = (int)priority;
			logEntry.EventId = (int)eventId;
			logEntry.Severity = severity;
			logEntry.Title = title;
			// A null or empty user name leaves MachineName at LogEntry's own default. A non-empty
			// one is stored in MachineName, since there is no user field.
			if (userName != null && userName.Length > 0)
                logEntry.MachineName = userName;

			Logger.Write(logEntry);
		}

		#endregion
	}
}
