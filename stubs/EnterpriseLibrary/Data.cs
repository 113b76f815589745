// Stand-in for Enterprise Library's Data Access block (and for SQL Server behind it). It keeps only
// the members WelteDor calls and hands the work to SQLite (Mono.Data.Sqlite) on the file that the
// connection string named "WelteDor" gives. The given T-SQL runs unchanged: Translate rewrites
// just the constructs that the DAOs and the schema script use, and stored procedures are the
// script's CREATE PROCEDURE batches, run by name with the command's parameters.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
	/// <summary>
	/// Makes the database that the configuration names.
	/// </summary>
	public static class DatabaseFactory
	{
		public const string ConnectionName = "WelteDor";

		public static Database CreateDatabase()
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionName];
			if (settings == null)
				throw new ConfigurationErrorsException("No connection string named " + ConnectionName + ".");
			return new Database(settings.ConnectionString);
		}
	}

	/// <summary>
	/// A database reached through SQLite (commands are SqlCommands, only carriers of the text and
	/// parameters). Connection string: "Data Source=file.db;Schema=script.sql",
	/// both relative to the program's folder; a missing database file is made from the script.
	/// </summary>
	public class Database
	{
		private static readonly object CreateLock = new object();
		private static readonly Regex Assignment = new Regex(@"^(?:SELECT|SET)\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Dictionary<string, Dictionary<string, string>> ProceduresByScript = new Dictionary<string, Dictionary<string, string>>();

		private readonly string m_file;
		private readonly string m_script;

		public Database(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			m_file = Resolve((string)builder["Data Source"]);
			m_script = builder.ContainsKey("Schema") ? Resolve((string)builder["Schema"]) : null;
			lock (CreateLock)
			{
				if (!File.Exists(m_file) && m_script != null)
					CreateFromScript();
			}
		}

		#region Commands and parameters
		public DbCommand GetStoredProcCommand(string storedProcedureName)
		{
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = storedProcedureName;
			return command;
		}

		public DbCommand GetSqlStringCommand(string query)
		{
			SqlCommand command = new SqlCommand();
			command.CommandType = CommandType.Text;
			command.CommandText = query;
			return command;
		}

		public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
		{
			AddParameter(command, name, dbType, ParameterDirection.Input, value);
		}

		public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
		{
			AddParameter(command, name, dbType, ParameterDirection.Output, DBNull.Value);
		}

		public object GetParameterValue(DbCommand command, string name)
		{
			return command.Parameters[name].Value;
		}

		private static void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, object value)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = dbType;
			parameter.Direction = direction;
			parameter.Value = value ?? DBNull.Value;
			command.Parameters.Add(parameter);
		}
		#endregion

		#region Execution
		public IDataReader ExecuteReader(DbCommand command)
		{
			return (IDataReader)Run(command, Result.Reader);
		}

		public object ExecuteScalar(DbCommand command)
		{
			return Run(command, Result.Scalar);
		}

		public int ExecuteNonQuery(DbCommand command)
		{
			return (int)Run(command, Result.RowCount);
		}

		public DataSet ExecuteDataSet(DbCommand command)
		{
			DataSet dataSet = new DataSet();
			DataTable table = dataSet.Tables.Add("Table");
			using (IDataReader reader = ExecuteReader(command))
			{
				for (int i = 0; i < reader.FieldCount; i++)
					table.Columns.Add(reader.GetName(i), typeof(object));
				object[] values = new object[reader.FieldCount];
				while (reader.Read())
				{
					reader.GetValues(values);
					table.Rows.Add(values);
				}
			}
			return dataSet;
		}

		private enum Result { Reader, Scalar, RowCount }

		/// <summary>
		/// Runs the command's statements in order on one connection. Assignments to a variable fill
		/// that output parameter; the last statement gives the reader, scalar or row count.
		/// </summary>
		private object Run(DbCommand command, Result result)
		{
			string sql = command.CommandText;
			if (command.CommandType == CommandType.StoredProcedure)
			{
				string body;
				if (!Procedures().TryGetValue(sql.ToLowerInvariant(), out body))
					throw new InvalidOperationException("Could not find stored procedure '" + sql + "'.");
				sql = body;
			}

			List<string> statements = SplitStatements(Translate(sql));
			SqliteConnection connection = Open();
			try
			{
				int rows = 0;
				object scalar = null;
				for (int i = 0; i < statements.Count; i++)
				{
					string statement = statements[i];
					Match assignment = Assignment.Match(statement);
					if (assignment.Success)
					{
						DbParameter target = command.Parameters[assignment.Groups[1].Value];
						object value = Bind(connection, "SELECT " + assignment.Groups[2].Value, command).ExecuteScalar();
						target.Value = ToSqlServerType(value, target.DbType);
						continue;
					}

					SqliteCommand sqlite = Bind(connection, statement, command);
					bool last = i == statements.Count - 1 || OnlyAssignmentsFollow(statements, i);
					if (last && result == Result.Reader)
					{
						IDataReader reader = sqlite.ExecuteReader(CommandBehavior.CloseConnection);
						connection = null;
						return new SqlServerTypedReader(reader);
					}
					if (Regex.IsMatch(statement, @"^SELECT\b", RegexOptions.IgnoreCase))
					{
						object value = sqlite.ExecuteScalar();
						if (scalar == null)
							scalar = value;
					}
					else
						rows += sqlite.ExecuteNonQuery();
				}

				if (result == Result.Reader)
				{
					IDataReader empty = Bind(connection, "SELECT 1 WHERE 0", command).ExecuteReader(CommandBehavior.CloseConnection);
					connection = null;
					return new SqlServerTypedReader(empty);
				}
				if (result == Result.Scalar)
					return scalar == null ? null : ToSqlServerType(scalar, DbType.Object);
				return rows;
			}
			finally
			{
				if (connection != null)
					connection.Dispose();
			}
		}

		private static bool OnlyAssignmentsFollow(List<string> statements, int index)
		{
			for (int i = index + 1; i < statements.Count; i++)
				if (!Assignment.IsMatch(statements[i]))
					return false;
			return true;
		}

		private SqliteConnection Open()
		{
			SqliteConnection connection = new SqliteConnection("Data Source=" + m_file + ";Version=3;Journal Mode=WAL");
			connection.Open();
			using (SqliteCommand pragma = new SqliteCommand("PRAGMA busy_timeout = 15000", connection))
				pragma.ExecuteNonQuery();
			return connection;
		}

		/// <summary>
		/// A SQLite command for one statement with every @name it uses bound from the caller's
		/// command (unknown names bind NULL).
		/// </summary>
		private static SqliteCommand Bind(SqliteConnection connection, string statement, DbCommand source)
		{
			SqliteCommand command = new SqliteCommand(statement, connection);
			foreach (Match name in Regex.Matches(statement, @"@\w+"))
			{
				if (command.Parameters.Contains(name.Value))
					continue;
				object value = DBNull.Value;
				if (source.Parameters.Contains(name.Value))
					value = source.Parameters[name.Value].Value ?? DBNull.Value;
				if (value is Enum)
					value = Convert.ToInt32(value);
				else if (value is DateTime)
					value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF");
				command.Parameters.Add(new SqliteParameter(name.Value, value));
			}
			return command;
		}

		/// <summary>
		/// SQLite gives 64-bit integers where SQL Server gives int; the DAOs unbox int.
		/// </summary>
		internal static object ToSqlServerType(object value, DbType dbType)
		{
			if (value is long && (dbType == DbType.Int32 || dbType == DbType.Object) && (long)value >= int.MinValue && (long)value <= int.MaxValue)
				return (int)(long)value;
			return value ?? DBNull.Value;
		}
		#endregion

		#region T-SQL
		/// <summary>
		/// Rewrites the T-SQL constructs that the DAOs and the schema use into SQLite's.
		/// </summary>
		internal static string Translate(string sql)
		{
			sql = Regex.Replace(sql, @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bNEWID\s*\(\s*\)", "random()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bCONVERT\s*\(\s*CHAR\s*\(\s*8\s*\)\s*,\s*([^,()]+?)\s*,\s*112\s*\)", "strftime('%Y%m%d', $1)", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
			return sql;
		}

		/// <summary>
		/// T-SQL runs statements together without ';': a new one starts at a top-level SELECT,
		/// INSERT, UPDATE or DELETE that does not follow '(' or INSERT's column list, or at SET @.
		/// </summary>
		internal static List<string> SplitStatements(string sql)
		{
			List<string> statements = new List<string>();
			StringBuilder current = new StringBuilder();
			int depth = 0;
			bool inString = false;
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'')
					inString = !inString;
				else if (!inString && c == '(')
					depth++;
				else if (!inString && c == ')')
					depth--;
				else if (!inString && depth == 0 && (c == ';' || (IsWordStart(sql, i) && StartsStatement(sql, i, current.ToString()))))
				{
					Add(statements, current);
					if (c == ';')
						continue;
				}
				current.Append(c);
			}
			Add(statements, current);
			return statements;
		}

		private static bool IsWordStart(string sql, int i)
		{
			return char.IsLetter(sql[i]) && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == '@' || sql[i - 1] == '['));
		}

		private static bool StartsStatement(string sql, int i, string before)
		{
			if (before.Trim().Length == 0)
				return false;
			string rest = sql.Substring(i);
			if (Regex.IsMatch(rest, @"^SET\s+@", RegexOptions.IgnoreCase))
				return true;
			if (!Regex.IsMatch(rest, @"^(SELECT|INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase))
				return false;
			// INSERT ... SELECT and UNION SELECT continue the statement.
			string trimmed = before.TrimEnd();
			return !Regex.IsMatch(trimmed, @"(\bUNION(\s+ALL)?|\bINSERT\s+INTO\s+\S+(\s*\([^()]*\))?)$", RegexOptions.IgnoreCase);
		}

		private static void Add(List<string> statements, StringBuilder current)
		{
			string statement = current.ToString().Trim();
			if (statement.Length > 0)
				statements.Add(statement);
			current.Length = 0;
		}
		#endregion

		#region Schema script
		private static string Resolve(string path)
		{
			return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
		}

		private static List<string> Batches(string script)
		{
			List<string> batches = new List<string>();
			foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				if (batch.Trim().Length > 0)
					batches.Add(batch.Trim());
			return batches;
		}

		/// <summary>
		/// The script's procedures by lower-case name: the body after AS, with the parameter list
		/// dropped (the command's parameters are bound by name).
		/// </summary>
		private Dictionary<string, string> Procedures()
		{
			lock (ProceduresByScript)
			{
				Dictionary<string, string> procedures;
				if (!ProceduresByScript.TryGetValue(m_script ?? "", out procedures))
				{
					procedures = new Dictionary<string, string>();
					if (m_script != null)
					{
						foreach (string batch in Batches(File.ReadAllText(m_script)))
						{
							Match match = Regex.Match(batch, @"^CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?.*?\bAS\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
							if (match.Success)
								procedures[match.Groups[1].Value.ToLowerInvariant()] = match.Groups[2].Value;
						}
					}
					ProceduresByScript[m_script ?? ""] = procedures;
				}
				return procedures;
			}
		}

		/// <summary>
		/// Makes the database file from every batch of the script that is not a procedure.
		/// </summary>
		private void CreateFromScript()
		{
			string temporary = m_file + ".new";
			if (File.Exists(temporary))
				File.Delete(temporary);
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + temporary + ";Version=3;Journal Mode=WAL"))
			{
				connection.Open();
				foreach (string batch in Batches(File.ReadAllText(m_script)))
				{
					if (Regex.IsMatch(batch, @"^CREATE\s+PROC", RegexOptions.IgnoreCase))
						continue;
					foreach (string statement in SplitStatements(Translate(batch)))
						using (SqliteCommand command = new SqliteCommand(statement, connection))
							command.ExecuteNonQuery();
				}
			}
			SqliteConnection.ClearAllPools();
			File.Move(temporary, m_file);
		}
		#endregion
	}

	/// <summary>
	/// Passes a SQLite reader through, giving int where SQL Server's int column would (GetValue,
	/// the indexers), while GetInt32 and GetInt64 read either width.
	/// </summary>
	internal class SqlServerTypedReader : IDataReader
	{
		private readonly IDataReader m_reader;

		public SqlServerTypedReader(IDataReader reader) { m_reader = reader; }

		public object this[int i] { get { return GetValue(i); } }
		public object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public int Depth { get { return m_reader.Depth; } }
		public bool IsClosed { get { return m_reader.IsClosed; } }
		public int RecordsAffected { get { return m_reader.RecordsAffected; } }
		public int FieldCount { get { return m_reader.FieldCount; } }
		public void Close() { m_reader.Close(); }
		public void Dispose() { m_reader.Dispose(); }
		public DataTable GetSchemaTable() { return m_reader.GetSchemaTable(); }
		public bool NextResult() { return m_reader.NextResult(); }
		public bool Read() { return m_reader.Read(); }
		public bool GetBoolean(int i) { return Convert.ToBoolean(m_reader.GetValue(i)); }
		public byte GetByte(int i) { return m_reader.GetByte(i); }
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return m_reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
		public char GetChar(int i) { return m_reader.GetChar(i); }
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return m_reader.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
		public IDataReader GetData(int i) { return m_reader.GetData(i); }
		public string GetDataTypeName(int i) { return m_reader.GetDataTypeName(i); }
		public DateTime GetDateTime(int i) { return m_reader.GetDateTime(i); }
		public decimal GetDecimal(int i) { return m_reader.GetDecimal(i); }
		public double GetDouble(int i) { return m_reader.GetDouble(i); }
		public Type GetFieldType(int i) { return m_reader.GetFieldType(i); }
		public float GetFloat(int i) { return m_reader.GetFloat(i); }
		public Guid GetGuid(int i) { return m_reader.GetGuid(i); }
		public short GetInt16(int i) { return m_reader.GetInt16(i); }
		public int GetInt32(int i) { return Convert.ToInt32(m_reader.GetValue(i)); }
		public long GetInt64(int i) { return Convert.ToInt64(m_reader.GetValue(i)); }
		public string GetName(int i) { return m_reader.GetName(i); }
		public int GetOrdinal(string name) { return m_reader.GetOrdinal(name); }
		public string GetString(int i) { return Convert.ToString(m_reader.GetValue(i)); }
		public object GetValue(int i) { return Database.ToSqlServerType(m_reader.GetValue(i), DbType.Object); }
		public int GetValues(object[] values) { int count = m_reader.GetValues(values); for (int i = 0; i < count; i++) values[i] = Database.ToSqlServerType(values[i], DbType.Object); return count; }
		public bool IsDBNull(int i) { return m_reader.IsDBNull(i); }
	}
}
