/*
 * Reads and changes rows of the DirectoryNameExclusions table, keeping each name encrypted in the
 * database. Names go through Encryption.Encrypt before they are written or used in a WHERE clause,
 * and through Encryption.Decrypt when read back. Each method opens the default configured database
 * through DatabaseFactory by itself, so the class holds no state and its calls need no particular
 * order.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using AlbeZo.WelteDor.Common;


namespace AlbeZo.WelteDor.Data
{
	/// <summary>
	/// Summary description for DirectoryNameExclusionsDAO.
	/// </summary>
	public class DirectoryNameExclusionsDAO
	{
		/// <summary>
		/// Streams the rows through a data reader, which the using block disposes, and returns the
		/// decrypted names in the order the query yields them.
		/// </summary>
		public ArrayList GetExclusionNames()
		{
			ArrayList exclusions = new ArrayList();
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand("SELECT [Name] FROM DirectoryNameExclusions");
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				while(reader.Read())
				{
					exclusions.Add(Encryption.Decrypt(reader[0].ToString()));
				}
			}

			return exclusions;
		}

		/// <summary>
		/// The Id column values become the keys, so the list is sorted by Id rather than by name,
		/// and SortedList.Add throws if an Id repeats.
		/// </summary>
		public SortedList GetExclusions()
		{
			SortedList exclusions = new SortedList();
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand("SELECT [Id], [Name] FROM DirectoryNameExclusions");
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				while(reader.Read())
				{
					exclusions.Add(reader[0], Encryption.Decrypt(reader[1].ToString()));
				}
			}

			return exclusions;
		}

		/// <summary>
		/// Matches by encrypting the given name and comparing it with the stored column. When no
		/// row matches, ExecuteScalar yields null and the method returns null.
		/// </summary>
		public int? GetExclusionByName(string name)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand("SELECT [Id] FROM DirectoryNameExclusions WHERE ([Name] = @Name)");
			database.AddInParameter(dbCommand, "@Name", DbType.String, Encryption.Encrypt(name));

			object result = database.ExecuteScalar(dbCommand);
			if(result != null)
				return (int)result;
			return null;

		}

		public void Delete(int? id)
		{
			if(id == null)
				throw new ArgumentNullException("id");

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand("DELETE FROM DirectoryNameExclusions WHERE ([Id] = @Id)");
			database.AddInParameter(dbCommand, "@Id", DbType.Int32, id);
			database.ExecuteNonQuery(dbCommand);
		}

		public void Delete(string name)
		{
			if(name == null || name.Length <= 0)
				throw new ArgumentNullException("name");

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand("DELETE FROM DirectoryNameExclusions WHERE ([Name] = @Name)");
			database.AddInParameter(dbCommand, "@Name", DbType.String, Encryption.Encrypt(name));
			database.ExecuteNonQuery(dbCommand);
		}

		public int? Insert(string name)
		{
			if(name == null || name.Length <= 0)
				throw new ArgumentNullException("name");

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"INSERT INTO [DirectoryNameExclusions] ([Name]) VALUES (@Name) SELECT SCOPE_IDENTITY()");
			database.AddInParameter(dbCommand, "@Name", DbType.String, Encryption.Encrypt(name));
			// SCOPE_IDENTITY returns a decimal, so a direct int cast of the boxed value would
			// fail. Instead, a new Id of 42 becomes the string "42" and is then parsed to 42.
			int? id = int.Parse(database.ExecuteScalar(dbCommand).ToString());

			return id;
		}


	}
}
