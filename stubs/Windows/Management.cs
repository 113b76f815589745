// Stand-in for WMI (System.Management): only the "Win32_Process ... ProcessID = 'N'" query, its
// "Name" and GetOwner, answered from /proc and /etc/passwd.
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
	public class ObjectQuery
	{
		public ObjectQuery(string queryString) { QueryString = queryString; }

		public string QueryString { get; private set; }
	}

	public class ManagementObjectSearcher
	{
		private readonly ObjectQuery m_query;

		public ManagementObjectSearcher(ObjectQuery query) { m_query = query; }

		public ManagementObjectCollection Get()
		{
			ArrayList found = new ArrayList();
			Match match = Regex.Match(m_query.QueryString, @"from\s+Win32_Process\s+where\s+ProcessID\s*=\s*'(\d+)'", RegexOptions.IgnoreCase);
			if (match.Success && Directory.Exists("/proc/" + match.Groups[1].Value))
				found.Add(new ManagementObject(int.Parse(match.Groups[1].Value)));
			return new ManagementObjectCollection(found);
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private readonly ArrayList m_objects;

		internal ManagementObjectCollection(ArrayList objects) { m_objects = objects; }

		public int Count { get { return m_objects.Count; } }

		public IEnumerator GetEnumerator() { return m_objects.GetEnumerator(); }
	}

	public class ManagementObject
	{
		private readonly int m_processId;

		internal ManagementObject(int processId) { m_processId = processId; }

		/// <summary>
		/// "Name" is the process name.
		/// </summary>
		public object this[string propertyName]
		{
			get { return propertyName == "Name" ? File.ReadAllText("/proc/" + m_processId + "/comm").Trim() : null; }
		}

		/// <summary>
		/// GetOwner fills args[0] with the owner's account name and args[1] with the machine name;
		/// it returns 0 (success).
		/// </summary>
		public object InvokeMethod(string methodName, object[] args)
		{
			if (methodName != "GetOwner")
				throw new NotSupportedException(methodName);
			Match uid = Regex.Match(File.ReadAllText("/proc/" + m_processId + "/status"), @"^Uid:\s+(\d+)", RegexOptions.Multiline);
			foreach (string line in File.ReadAllLines("/etc/passwd"))
			{
				string[] fields = line.Split(':');
				if (fields.Length > 2 && fields[2] == uid.Groups[1].Value)
					args[0] = fields[0];
			}
			args[1] = Environment.MachineName;
			return 0;
		}
	}
}
