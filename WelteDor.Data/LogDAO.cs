/*
 * Persists Log entries through stored procedures and maps result rows back into Log objects. Save
 * sends entries without an Id to Insert, which reads the new key from an output parameter, and
 * entries with an Id to Update. Both send the value of l.ComputeHash() as @Hash. Every read feeds
 * an open reader to FillLog, which consumes one row per call, so the list methods call it until it
 * returns null. Insert, Update, Get(int?) and Clear let errors reach the caller, while the other
 * reads log them and return null or what was collected.
 */
using System;
using System.Text;
using System.Reflection;
using WelteDor.Library;
using log4net;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using WelteDor.Library.Objects;
using System.Data;
using WelteDor.Library.Collections;
using WelteDor.Library.Enumerations;
using System.Security.Cryptography;

namespace WelteDor.Data
{
    public class LogDAO
    {
        /// <summary>
        /// Logger named after the declaring type; the catch blocks write to it only when error
        /// logging is enabled.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Inside this method the local variable log, which holds a Log, hides the logger field of
        /// the same name. A null argument returns null without a database call.
        /// </summary>
        public Log Save(Log l)
        {
            Log log;
            if (l == null)
            {
                return null;
            }

            if (l.Id == null)
            {
                log = Insert(l);
                return log;
            }

            log = Update(l);
            return log;
        }

        private Log Insert(Log l)
        {
            // There is no try/catch here, so database errors reach the caller unlogged.
            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_InsertLog");
            // LogType is sent as its underlying integer, and FillLog casts it back the same way.
            db.AddInParameter(cmd, "@Type", DbType.Int32, (int)l.LogType);
            db.AddInParameter(cmd, "@ParentId", DbType.Int32, l.ParentId);
            db.AddInParameter(cmd, "@Username", DbType.String, l.Username);
            db.AddInParameter(cmd, "@Time", DbType.Int32, l.Time);
            db.AddInParameter(cmd, "@TimeType", DbType.Int32, l.TimeType);
            db.AddInParameter(cmd, "@Message", DbType.String, l.Message);
            db.AddInParameter(cmd, "@Timestamp", DbType.DateTime, l.Timestamp);
            db.AddInParameter(cmd, "@Hash", DbType.String, l.ComputeHash());
            db.AddOutParameter(cmd, "@Id", DbType.Int32, 9);

            db.ExecuteNonQuery(cmd);

            // The output is checked for DBNull before parsing. When the procedure yields no key,
            // l.Id stays null, so a later Save of the same object inserts it again.
            if (db.GetParameterValue(cmd, "@Id") != DBNull.Value)
            {
                l.Id = Int32.Parse(db.GetParameterValue(cmd, "@Id").ToString());
            }

            return l;
        }

        /// <summary>
        /// Id, ParentId, Time and Timestamp are sent as DbType.String here but as typed values on
        /// insert, so the procedure's parameter types must accept both.
        /// </summary>
        private Log Update(Log l)
        {
            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_UpdateLog");
            db.AddInParameter(cmd, "@Id", DbType.String, l.Id);
            db.AddInParameter(cmd, "@Type", DbType.Int32, (int)l.LogType);
            db.AddInParameter(cmd, "@ParentId", DbType.String, l.ParentId);
            db.AddInParameter(cmd, "@Username", DbType.String, l.Username);
            db.AddInParameter(cmd, "@Time", DbType.String, l.Time);
            db.AddInParameter(cmd, "@TimeType", DbType.Int32, l.TimeType);
            db.AddInParameter(cmd, "@Message", DbType.String, l.Message);
            db.AddInParameter(cmd, "@Timestamp", DbType.String, l.Timestamp);
            db.AddInParameter(cmd, "@Hash", DbType.String, l.ComputeHash());

            // Nothing is read back and errors are not caught here; l is returned as passed.
            db.ExecuteNonQuery(cmd);
            return l;
        }

        /// <summary>
        /// There is no null check on id and no try/catch, so database errors propagate to the
        /// caller.
        /// </summary>
        public Log Get(int? id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_GetLog");
            db.AddInParameter(cmd, "@Id", DbType.Int32, id);

            // Returns null when no row matches.
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                return FillLog(reader);
            }
        }

        /// <summary>
        /// Loads every row the procedure returns. An error before the collection is created gives
        /// null, while an error during reading returns the collection holding the rows added up to
        /// that point.
        /// </summary>
        public LogsCollection Get()
        {
            LogsCollection lc = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_GetLogs");
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader != null)
                    {
                        lc = new LogsCollection();
                        Log l = FillLog(reader);
                        // FillLog returns null once Read() finds no further row, which ends the
                        // loop; with no rows the result is an empty collection, not null.
                        while (l != null)
                        {
                            lc.Add(l);
                            l = FillLog(reader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return lc;
        }

        /// <summary>
        /// Uses the same loop as Get() over Logs_GetTopLogs. Nothing here limits the row count, so
        /// the procedure decides how many entries come back.
        /// </summary>
        public LogsCollection GetLast10()
        {
            LogsCollection lc = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_GetTopLogs");
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader != null)
                    {
                        lc = new LogsCollection();
                        Log l = FillLog(reader);
                        while (l != null)
                        {
                            lc.Add(l);
                            l = FillLog(reader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return lc;
        }

        /// <summary>
        /// Unlike the read methods, this one rethrows a failure after logging, so callers learn
        /// that the logs were not cleared.
        /// </summary>
        public void Clear()
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_ClearLogs");
                db.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                throw;
            }
        }

        /// <summary>
        /// Maps only the first row for this day, user and game, and ignores further rows; any error
        /// gives null after logging.
        /// </summary>
        public Log GetUsageLogForProcessByDay(DateTime day, string username, int? gameId)
        {
            Log l = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_GetUsageLogForProcessByDay");
                db.AddInParameter(cmd, "@GameId", DbType.Int32, gameId);
                db.AddInParameter(cmd, "@Username", DbType.String, username);
                // The whole DateTime, including the time of day, is sent as @Day; nothing here
                // truncates it.
                db.AddInParameter(cmd, "@Day", DbType.DateTime, day);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    l = FillLog(reader);
                }

            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return l;
        }

        /// <summary>
        /// Uses the same collect-until-null loop as Get(), filtered by user name, and returns the
        /// same null or partial result on error.
        /// </summary>
        public LogsCollection GetUsageLogs(string userName)
        {
            LogsCollection lc = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_GetUsageLog");
                db.AddInParameter(cmd, "@Username", DbType.String, userName);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader != null)
                    {
                        lc = new LogsCollection();
                        Log l = FillLog(reader);
                        while (l != null)
                        {
                            lc.Add(l);
                            l = FillLog(reader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return lc;
        }

        /// <summary>
        /// Uses the same loop as GetUsageLogs, with the day added as a filter.
        /// </summary>
        public LogsCollection GetUsageLogsForDay(DateTime day, string userName)
        {
            LogsCollection lc = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Logs_GetUsageLogForDay");
                db.AddInParameter(cmd, "@Username", DbType.String, userName);
                db.AddInParameter(cmd, "@Day", DbType.DateTime, day);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader != null)
                    {
                        lc = new LogsCollection();
                        Log l = FillLog(reader);
                        while (l != null)
                        {
                            lc.Add(l);
                            l = FillLog(reader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return lc;
        }

        /// <summary>
        /// Returns null for a null reader or when no row is left; otherwise it maps the next row
        /// and leaves properties at their defaults for NULL columns. GetOrdinal throws if any of
        /// the nine columns is missing.
        /// </summary>
        private Log FillLog(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            Log l = null;
            if (reader.Read())
            {
                l = new Log();
                if (!reader.IsDBNull(reader.GetOrdinal("Id")))
                {
                    l.Id = reader.GetInt32(reader.GetOrdinal("Id"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Type")))
                {
                    // The integer is cast without a range check, so a value with no named LogType
                    // member still becomes a LogType; TimeType below is cast the same way.
                    l.LogType = (LogType)reader.GetInt32(reader.GetOrdinal("Type"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("ParentId")))
                {
                    l.ParentId = reader.GetInt32(reader.GetOrdinal("ParentId"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Username")))
                {
                    l.Username = reader.GetString(reader.GetOrdinal("Username"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Time")))
                {
                    l.Time = reader.GetInt32(reader.GetOrdinal("Time"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("TimeType")))
                {
                    l.TimeType = (TimeTypes)reader.GetInt32(reader.GetOrdinal("TimeType"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Message")))
                {
                    l.Message = reader.GetString(reader.GetOrdinal("Message"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Timestamp")))
                {
                    l.Timestamp = reader.GetDateTime(reader.GetOrdinal("Timestamp"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Hash")))
                {
                    l.Hash = reader.GetString(reader.GetOrdinal("Hash"));
                }
            }
            return l;
        }
    }
}
