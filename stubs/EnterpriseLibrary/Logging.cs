// Stand-in for Enterprise Library's Logging block: the Logger.Write overloads and LogEntry that
// WelteDor calls. Entries go to System.Diagnostics.Trace, so the listener that App.config names
// (the log file) receives them.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	public class LogEntry
	{
		public string Message;
		public ICollection<string> Categories = new List<string>();
		public int Priority;
		public int EventId;
		public TraceEventType Severity = TraceEventType.Information;
		public string Title;
		public string MachineName = Environment.MachineName;
		public DateTime TimeStamp = DateTime.Now;

		public override string ToString()
		{
			return TimeStamp.ToString("yyyy-MM-dd HH:mm:ss") + " " + Severity + " [" + string.Join(",", new List<string>(Categories).ToArray())
				+ "] priority " + Priority + " event " + EventId + " " + MachineName + " " + Title + ": " + Message;
		}
	}

	public static class Logger
	{
		public static void Write(object message)
		{
			Write(new LogEntry { Message = Convert.ToString(message) });
		}

		public static void Write(object message, string category, int priority, int eventId, TraceEventType severity, string title)
		{
			LogEntry entry = new LogEntry { Message = Convert.ToString(message), Priority = priority, EventId = eventId, Severity = severity, Title = title };
			entry.Categories.Add(category);
			Write(entry);
		}

		public static void Write(LogEntry entry)
		{
			Trace.WriteLine(entry.ToString());
			Trace.Flush();
		}
	}
}
