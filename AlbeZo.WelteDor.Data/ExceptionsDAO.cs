/*
 * Reads and changes rows of the Exceptions table, storing each name in encrypted form. Names go
 * through Encryption.Encrypt before an insert or lookup, and through Encryption.Decrypt when read.
 * Each method creates the default configured database by itself, so instances carry only the
 * logger inherited from DAOBase and no other state.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Data
{
	/// <summary>
	/// Summary description for ExceptionsDAO.
	/// </summary>
	public class ExceptionsDAO : DAOBase
	{

		public ArrayList GetExceptionNames()
		{
			ArrayList exclusions = new ArrayList();
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Name]
																FROM dbo.Exceptions");
			// Loads the whole result into a DataSet before building the list, so all rows sit in
			// memory at once.
			DataSet ds = database.ExecuteDataSet(dbCommand);

			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				exclusions.Add(Encryption.Decrypt(dr[0].ToString()));
			}

			return exclusions;
		}

		public SortedList GetExceptions()
		{
			SortedList exclusions = new SortedList();
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Id], [Name]
																FROM dbo.Exceptions");
			DataSet ds = database.ExecuteDataSet(dbCommand);

			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				// Id values become the keys, so the returned list is ordered by Id, and
				// SortedList.Add throws if a key repeats.
				exclusions.Add(dr[0], Encryption.Decrypt(dr[1].ToString()));
			}

			return exclusions;
		}

		public int? GetExceptionByName(string name)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand("SELECT [Id] FROM Exceptions WHERE ([Name] = @Name)");
			// The stored column holds encrypted text, so the argument is encrypted before the
			// comparison. When nothing matches, ExecuteScalar returns null and so does this
			// method.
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
			DbCommand dbCommand = database.GetSqlStringCommand(@"DELETE
																FROM Exceptions
																WHERE (Id = @Id)");
			database.AddInParameter(dbCommand, "@Id", DbType.Int32, id);
			database.ExecuteNonQuery(dbCommand);
		}

		public void Delete(string name)
		{
			// Only null is rejected here, so an empty name is still encrypted and sent to the
			// DELETE.
			if(name == null)
				throw new ArgumentNullException("name");

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"DELETE
																FROM Exceptions
																WHERE ([Name] = @Name)");
			database.AddInParameter(dbCommand, "@Name", DbType.String, Encryption.Encrypt(name));
			database.ExecuteNonQuery(dbCommand);
		}

		public int? Insert(string name)
		{
			if(name == null || name.Length <= 0)
				throw new ArgumentNullException("name");

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"INSERT INTO Exceptions 
																	([Name]) VALUES (@Name)
																	SELECT Scope_Identity()");
			database.AddInParameter(dbCommand, "@Name", DbType.String, Encryption.Encrypt(name));
			// SCOPE_IDENTITY comes back as a decimal, which is why the value is parsed from its
			// string form rather than cast.
			int? id = int.Parse(database.ExecuteScalar(dbCommand).ToString());

			return id;
		}

	}
}
