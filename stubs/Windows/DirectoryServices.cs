// Stand-in for Windows accounts through System.DirectoryServices: "WinNT://machine" lists the
// machine's login accounts (those of /etc/passwd with a login shell) as children of schema class
// "User" with their "Name".
using System;
using System.Collections;
using System.IO;

namespace System.DirectoryServices
{
	public class DirectoryEntry
	{
		private readonly string m_path;
		private readonly PropertyCollection m_properties = new PropertyCollection();

		public DirectoryEntry(string path) { m_path = path; }

		private DirectoryEntry(string path, string schemaClassName, string name) : this(path)
		{
			SchemaClassName = schemaClassName;
			m_properties["Name"].Value = name;
		}

		public string SchemaClassName { get; private set; }

		public PropertyCollection Properties { get { return m_properties; } }

		public IEnumerable Children
		{
			get
			{
				ArrayList children = new ArrayList();
				if (!m_path.StartsWith("WinNT://", StringComparison.OrdinalIgnoreCase))
					throw new NotSupportedException(m_path);
				foreach (string line in File.ReadAllLines("/etc/passwd"))
				{
					string[] fields = line.Split(':');
					if (fields.Length < 7)
						continue;
					string shell = fields[6];
					if (shell.EndsWith("nologin") || shell.EndsWith("/false") || shell.EndsWith("/sync") || shell.Length == 0)
						continue;
					children.Add(new DirectoryEntry(m_path + "/" + fields[0], "User", fields[0]));
				}
				return children;
			}
		}
	}

	public class PropertyCollection
	{
		private readonly Hashtable m_values = new Hashtable();

		public PropertyValueCollection this[string propertyName]
		{
			get
			{
				if (!m_values.ContainsKey(propertyName))
					m_values[propertyName] = new PropertyValueCollection();
				return (PropertyValueCollection)m_values[propertyName];
			}
		}
	}

	public class PropertyValueCollection
	{
		public object Value { get; set; }
	}
}
