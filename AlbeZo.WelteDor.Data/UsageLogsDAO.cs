/*
 * Stores and reads Log records in a UsageLogs table through Enterprise Library Database commands
 * built from SQL strings. Save sends a log to the private Insert or Update depending on whether it
 * already has an Id, and both writes recompute the Hash from the log's fields. Every read method
 * passes its reader to FillLog, which maps one row per call; the collection readers call it
 * repeatedly until it returns null. Each method creates its own Database from the default
 * configuration, so the class holds no state between calls.
 */
using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Data
{
	/// <summary>
	/// Summary description for UsageLogsDAO.
	/// </summary>
	public class UsageLogsDAO
	{
		/// <summary>
		/// Save hands back the same Log instance it received, with Id filled in when an insert ran.
		/// </summary>
		public Log Save(Log log)
		{
			if(log == null)
				throw new ArgumentNullException("log");

			// A log without an Id has never been stored, so it is inserted; one with an Id
			// overwrites that row.
			if(!log.Id.HasValue)
				return Insert(log);
			else
				return Update(log);
		}

		private Log Insert(Log log)
		{
			if(log == null)
				throw new ArgumentNullException("log");
			// Save already routes only Id-less logs here; this check guards direct calls from
			// inside the class.
			if(log.Id.HasValue)
				throw new ArgumentException("Log.Id must be null to perform an insert.");

			
			Database database    = DatabaseFactory.CreateDatabase();
			// The INSERT and SELECT run as one batch, so Scope_Identity returns the Id generated
			// by this insert rather than one from another scope.
			DbCommand dbCommand  = database.GetSqlStringCommand(@"	INSERT INTO [UsageLogs]
																	([Type] ,[ParentId] ,[UserName] ,[Time] ,[TimeType] ,[Message] ,[Timestamp] ,[Hash])
																	VALUES	(@Type ,@ParentId ,@UserName ,@Time ,@TimeType ,@Message ,@Timestamp ,@Hash)
																	SELECT @Id = Scope_Identity()");
			
			// The LogType enum is stored as its integer value, and FillLog casts that integer back
			// to the enum.
			database.AddInParameter(dbCommand, "@Type", DbType.Int32, (int)log.LogType);
			database.AddInParameter(dbCommand, "@ParentId", DbType.Int32, log.ParentId);
			database.AddInParameter(dbCommand, "@UserName", DbType.String, log.UserName);
			database.AddInParameter(dbCommand, "@Time", DbType.Int32, log.Time);
			database.AddInParameter(dbCommand, "@TimeType", DbType.Int32, log.TimeType);
			database.AddInParameter(dbCommand, "@Message", DbType.String, log.Message);
			database.AddInParameter(dbCommand, "@Timestamp", DbType.DateTime, log.Timestamp);
			// The hash is computed from the log's current field values at save time, so it must
			// come after every field is set.
			database.AddInParameter(dbCommand, "@Hash", DbType.String, log.ComputeHash());

			// Scope_Identity is written into this output parameter, so Id is only set after
			// ExecuteNonQuery and only when the value is not DBNull.
			database.AddOutParameter(dbCommand, "@Id", DbType.Int32, 9);

			database.ExecuteNonQuery(dbCommand);		
			
			// For example, if Scope_Identity yields 42, the output parameter holds 42 and log.Id
			// becomes 42.
			if(database.GetParameterValue(dbCommand, "@Id") != DBNull.Value)
				log.Id = int.Parse(database.GetParameterValue(dbCommand, "@Id").ToString());

			return log;
		}

		/// <summary>
		/// If no row has this Id, the UPDATE affects zero rows; the affected count is ignored, so
		/// the log is returned with no error.
		/// </summary>
		private Log Update(Log log)
		{
			if(log == null)
				throw new ArgumentNullException("log");
			if(!log.Id.HasValue)
				throw new ArgumentException("Log.Id must be not null to perform an update.");

			Database database    = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand  = database.GetSqlStringCommand(@"UPDATE [UsageLogs]
																	SET [Type] = @Type ,[ParentId] = @ParentId ,[UserName] = @UserName ,[Time] = @Time
																		 ,[TimeType] = @TimeType ,[Message] = @Message ,[Timestamp] = @Timestamp ,[Hash] = @Hash
																	WHERE (Id = @Id)");
			
			// Every column including Hash is rewritten, and the hash is recomputed from the values
			// being saved.
			database.AddInParameter(dbCommand, "@Id", DbType.String, log.Id);
			database.AddInParameter(dbCommand, "@Type", DbType.Int32, log.LogType);
			database.AddInParameter(dbCommand, "@ParentId", DbType.String, log.ParentId);
			database.AddInParameter(dbCommand, "@UserName", DbType.String, log.UserName);
			database.AddInParameter(dbCommand, "@Time", DbType.String, log.Time);
			database.AddInParameter(dbCommand, "@TimeType", DbType.Int32, log.TimeType);
			database.AddInParameter(dbCommand, "@Message", DbType.String, log.Message);
			database.AddInParameter(dbCommand, "@Timestamp", DbType.DateTime, log.Timestamp);
			database.AddInParameter(dbCommand, "@Hash", DbType.String, log.ComputeHash());

			database.ExecuteNonQuery(dbCommand);
			return log;
		}

		/// <summary>
		/// Returns only the first row read. If no row matches, FillLog returns null and so does
		/// this method.
		/// </summary>
		public Log Get(int? id)
		{
			#region Arguement Exception Checking
			// A null id is rejected before any database work starts.
			if(id == null)
				throw new ArgumentNullException("id");
			#endregion

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Id], [Type], [ParentId], [UserName], [Time], 
																		[TimeType], [Message], [Timestamp], [Hash]
																	FROM [UsageLogs]
																	WHERE (Id = @Id)");
			database.AddInParameter(dbCommand, "@Id", DbType.Int32, id);
			// The reader is disposed after FillLog has copied the row's values, so the returned
			// Log does not depend on the open reader.
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				return FillLog(reader);
			}
		}

		/// <summary>
		/// Reads every row with no filter. The query has no ORDER BY, so the collection follows
		/// whatever order the database returns.
		/// </summary>
		public LogsCollection Get()
		{
			LogsCollection logs = null;

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Id], [Type], [ParentId], [UserName], 
																		[Time], [TimeType], [Message], [Timestamp], [Hash]
																	FROM [UsageLogs]");
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				// An empty result still yields an empty collection; null is returned only when there
				// is no reader.
				if(reader != null)
				{
					logs = new LogsCollection();
					Log log = FillLog(reader);
					// FillLog returns null once the reader is exhausted, which ends the loop.
					while(log != null)
					{
						logs.Add(log);
						log = FillLog(reader);
					}
				}
			}
			return logs;
		}

		/// <summary>
		/// Deletes every usage log row with no filter, in a single statement.
		/// </summary>
		public void Clear()
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"DELETE FROM [UsageLogs]");
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Matches rows of Type 200 for this user and parent id whose Timestamp falls on the same
		/// calendar date as day. Style 112 turns both values into eight-character date text, which
		/// drops the time of day. For example, a Timestamp at 23:59 and a day at 00:00 on the same
		/// date convert to identical text and match.
		/// </summary>
		public Log GetUsageLogForProcessByDay(DateTime? day, string userName, int? gameId)
		{
			#region Arguement Exception Checking
			if(day == null)
				throw new ArgumentNullException("day");
			// A null userName and an empty one both throw ArgumentNullException.
			if(userName == null || userName.Length <= 0)
				throw new ArgumentNullException("username");
			if(gameId == null)
				throw new ArgumentNullException("gameId");
			#endregion

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Id], [Type], [ParentId], [UserName], 
																		[Time], [TimeType], [Message], [Timestamp], [Hash]
																	 FROM [UsageLogs]
																	 WHERE (Type = 200) AND (UserName = @UserName) AND ([ParentId] = @GameId) AND 
																		(CONVERT(CHAR(8),[Timestamp],112) = CONVERT(CHAR(8),@Day,112))");
			database.AddInParameter(dbCommand, "@GameId", DbType.Int32, gameId);
			database.AddInParameter(dbCommand, "@UserName", DbType.String, userName);
			database.AddInParameter(dbCommand, "@Day", DbType.DateTime, day);
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				// Only the first matching row is returned, even if several rows match the day,
				// user and parent id. Null is returned when none match.
				Log log	= FillLog(reader);
				return log;
			}
		}

		/// <summary>
		/// Filters by an exact UserName match. A user with no rows gets an empty collection rather
		/// than null.
		/// </summary>
		public LogsCollection GetUsageLogs(string userName)
		{
			#region Arguement Exception Checking
			if(userName == null || userName.Length <= 0)
				throw new ArgumentNullException("userName");
			#endregion
			
			LogsCollection logs = null;
			Log log;

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Id], [Type], [ParentId], [UserName], [Time], 
																		[TimeType], [Message], [Timestamp], [Hash]
																	 FROM [UsageLogs]
																	 WHERE (UserName = @UserName)");
			database.AddInParameter(dbCommand, "@UserName", DbType.String, userName);
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				if(reader != null)
				{
					logs = new LogsCollection();
					log = FillLog(reader);
					while(log != null)
					{
						logs.Add(log);
						log = FillLog(reader);
					}
				}
			}

			return logs;
		}

		/// <summary>
		/// Combines the user filter with the same date-only comparison used by
		/// GetUsageLogForProcessByDay, but with no Type or ParentId filter. All of that user's logs
		/// for the date are returned.
		/// </summary>
		public LogsCollection GetUsageLogsForDay(DateTime? day, string userName)
		{
			#region Arguement Exception Checking
			if(day == null)
				throw new ArgumentNullException("day");
			if(userName == null || userName.Length <= 0)
				throw new ArgumentNullException("userName");
			#endregion
			
			LogsCollection logs = null;
			Log log;

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Id], [Type], [ParentId], [UserName], [Time], 
																		[TimeType], [Message], [Timestamp], [Hash]
																	FROM [UsageLogs]
																	WHERE (UserName = @UserName) AND (CONVERT(CHAR(8),[Timestamp],112) = CONVERT(CHAR(8),@Day,112))");
			database.AddInParameter(dbCommand, "@UserName", DbType.String, userName);
			database.AddInParameter(dbCommand, "@Day", DbType.DateTime, day);
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				if(reader != null)
				{
					logs = new LogsCollection();
					log  = FillLog(reader);
					while(log != null)
					{
						logs.Add(log);
						log = FillLog(reader);
					}
				}
			}

			return logs;
		}

		/// <summary>
		/// Reads one row per call and advances the reader; returns null when no rows remain.
		/// Columns that are DBNull leave the Log property at its default.
		/// </summary>
		private Log FillLog(IDataReader reader)
		{
			#region Arguement Exception Checking
			// Every caller passes a reader straight from ExecuteReader, and this check stops a
			// missing one before Read is called.
			if(reader == null)
				throw new ArgumentNullException("reader");
			#endregion
			
			Log log = null;
			if(reader.Read())
			{	
				log = new Log();
				// Each column is found by name through GetOrdinal, so every SELECT feeding this
				// method must include all nine named columns. A missing column makes GetOrdinal
				// throw.
				if(!reader.IsDBNull(reader.GetOrdinal("Id")))	log.Id = reader.GetInt32(reader.GetOrdinal("Id"));
				// The stored integer is cast straight to LogType without checking it is a defined
				// value.
				if(!reader.IsDBNull(reader.GetOrdinal("Type")))	log.LogType = (LogType)reader.GetInt32(reader.GetOrdinal("Type"));
				if(!reader.IsDBNull(reader.GetOrdinal("ParentId")))	log.ParentId = reader.GetInt32(reader.GetOrdinal("ParentId"));
				if(!reader.IsDBNull(reader.GetOrdinal("UserName")))	log.UserName = reader.GetString(reader.GetOrdinal("UserName"));
				if(!reader.IsDBNull(reader.GetOrdinal("Time")))	log.Time = reader.GetInt32(reader.GetOrdinal("Time"));
				// TimeType is cast from its stored integer in the same way as LogType above.
				if(!reader.IsDBNull(reader.GetOrdinal("TimeType")))	log.TimeType =(TimeType)reader.GetInt32(reader.GetOrdinal("TimeType"));
				if(!reader.IsDBNull(reader.GetOrdinal("Message")))	log.Message = reader.GetString(reader.GetOrdinal("Message"));
				if(!reader.IsDBNull(reader.GetOrdinal("Timestamp")))	log.Timestamp = reader.GetDateTime(reader.GetOrdinal("Timestamp"));
				// Hash is read as stored and is not recomputed, so it reflects the field values at
				// the last Insert or Update.
				if(!reader.IsDBNull(reader.GetOrdinal("Hash")))	log.Hash = reader.GetString(reader.GetOrdinal("Hash"));
			}
			return log;
		}


	}
}
