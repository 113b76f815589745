/*
 * Reads and writes banned-policy records through stored procedures, using a Database that each
 * method creates from the default Enterprise Library configuration. Lookups by game (optionally
 * with a user) and by policy id either report existence through ExecuteScalar or map the first
 * returned row into a BannedPolicy via FillBannedPolicyObject. Save sends a policy to Insert or
 * Update depending on whether it already has an Id, and both of those rethrow after logging. The
 * two list methods instead log and return null on failure.
 */
using System;
using System.Reflection;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Objects;
using log4net;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Collections;

namespace AlbeZo.WelteDor.Data
{
    public class BannedDAO
    {
        /// <summary>
        /// The logger is named after the declaring type found by reflection, and every catch block
        /// below writes to it only when error logging is enabled.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns null for a null id without calling the database. Otherwise it returns true when
        /// the procedure yields a result and false when it yields none.
        /// </summary>
        public bool? IsGameBanned(int? id)
        {
            if (id == null)
            {
                return null;
            }

            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_GetBannedPolicyByGameId");
            db.AddInParameter(cmd, "@Id", DbType.Int32, id);
            object obj = db.ExecuteScalar(cmd);

            // ExecuteScalar gives null only when there is no row; a row whose first column is NULL
            // comes back as DBNull.Value, which is not null, so it still counts as banned.
            if (obj == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This overload has the same null/true/false result but is scoped to one user.
        /// GetBannedPolicy(gameId, username) uses the same procedure, so the two agree on what
        /// matches.
        /// </summary>
        public bool? IsGameBanned(int? id, string userId)
        {
            if (id == null)
            {
                return null;
            }

            // A null user is replaced by the literal "SYSTEM", just as in GetBannedPolicy(gameId,
            // username).
            if (userId == null)
            {
                userId = "SYSTEM";
            }

            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_GetBannedPolicyByGameIdUserId");
            db.AddInParameter(cmd, "@Id", DbType.Int32, id);
            db.AddInParameter(cmd, "@UserId", DbType.String, userId);
            object obj = db.ExecuteScalar(cmd);

            if (obj == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike IsGameBanned, this method does not check for a null id before passing it to the
        /// procedure. It uses the same procedure as GetBannedPolicy(int?) and follows the same
        /// null-versus-DBNull rule for the scalar.
        /// </summary>
        public bool DoesBannedPolicyExist(int? id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_GetBannedPolicyById");
            db.AddInParameter(cmd, "@Id", DbType.Int32, id);
            object obj = db.ExecuteScalar(cmd);

            if (obj == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The reader is closed once the policy is read.
        /// </summary>
        public BannedPolicy GetBannedPolicy(int? id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_GetBannedPolicyById");
            db.AddInParameter(cmd, "@Id", DbType.Int32, id);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                // Only the first row is mapped, and any further rows are dropped when the reader
                // is disposed. If there are no rows, the result is null.
                return FillBannedPolicyObject(reader);
            }
        }

        /// <summary>
        /// A null gameId returns null before any database call; otherwise the first row for that
        /// game and user is mapped.
        /// </summary>
        public BannedPolicy GetBannedPolicy(int? gameId, string username)
        {
            if (gameId == null)
            {
                return null;
            }

            if (username == null)
            {
                username = "SYSTEM";
            }

            Database db = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_GetBannedPolicyByGameIdUserId");
            db.AddInParameter(cmd, "@Id", DbType.Int32, gameId);
            db.AddInParameter(cmd, "@UserId", DbType.String, username);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                return FillBannedPolicyObject(reader);
            }
        }

        /// <summary>
        /// Collects the first column of each row as text. It returns an empty array when there are
        /// no rows, and null when anything throws, because the error is logged and not rethrown.
        /// </summary>
        public string[] GetGamesList()
        {
            string[] list = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("BannedPolicy_GetGamesList");
                ArrayList temp = new ArrayList();
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // A NULL column is DBNull, whose ToString() returns an empty string, so it
                        // appears as "" in the list rather than as null.
                        temp.Add(reader[0].ToString());
                    }
                }

                // The copy into the array runs only after the reader is closed, so a failure while
                // reading leaves list null.
                list = new string[temp.Count];
                for (int i = 0; i < temp.Count; i++)
                {
                    list[i] = temp[i].ToString();
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }

            }
            return list;
        }

        /// <summary>
        /// Dispatches on p.Id: null means a new record for Insert, and any value goes to Update.
        /// Both return the instance they were given, so the result is p itself.
        /// </summary>
        public BannedPolicy Save(BannedPolicy p)
        {
            BannedPolicy policy;
            if (p == null)
            {
                return null;
            }

            if (p.Id == null)
            {
                policy = Insert(p);
            }
            else
            {
                policy = Update(p);
            }

            return policy;
        }

        /// <summary>
        /// Sets p.Id from the output parameter. On failure the error is logged and rethrown.
        /// </summary>
        private BannedPolicy Insert(BannedPolicy p)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_InsertBannedPolicy");
                db.AddInParameter(cmd, "@Username", DbType.String, p.Username);
                db.AddInParameter(cmd, "@GameId", DbType.Int32, p.GameId);
                db.AddInParameter(cmd, "@DateBanned", DbType.DateTime, p.DateBanned);
                db.AddOutParameter(cmd, "@Id", DbType.Int32, 9);
                db.ExecuteNonQuery(cmd);
                // If the procedure leaves @Id as DBNull, this cast throws and is logged and
                // rethrown. On success the Id is set, so a later Save of the same object goes to
                // Update.
                p.Id = (int?)db.GetParameterValue(cmd, "@Id");
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                throw;
            }
            return p;
        }

        /// <summary>
        /// Returns the same instance; a failed update is logged and rethrown.
        /// </summary>
        private BannedPolicy Update(BannedPolicy p)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_UpdateBannedPolicy");
                db.AddInParameter(cmd, "@Username", DbType.String, p.Username);
                db.AddInParameter(cmd, "@GameId", DbType.Int32, p.GameId);
                db.AddInParameter(cmd, "@DateBanned", DbType.DateTime, p.DateBanned);
                // @Id selects the row to change; Save only routes policies whose Id is set to this
                // method.
                db.AddInParameter(cmd, "@Id", DbType.Int32, p.Id);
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
            return p;
        }

        /// <summary>
        /// ExecuteScalar is used for a delete, so any returned value is ignored. Failures are logged
        /// and rethrown.
        /// </summary>
        public void Delete(int? id)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_DeleteBannedPolicy");
                db.AddInParameter(cmd, "@Id", DbType.Int32, id);
                db.ExecuteScalar(cmd);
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
        /// Follows the same pattern as GetGamesList for the users of one game, returning an empty
        /// array for no rows and null after a logged error. A null gameId is not checked.
        /// </summary>
        public string[] GetUsersListForGame(int? gameId)
        {
            string[] list = null;

            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("Banned_GetUsersForGame");
                db.AddInParameter(cmd, "@GameId", DbType.Int32, gameId);
                ArrayList temp = new ArrayList();
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        temp.Add(reader[0].ToString());
                    }
                }

                list = new string[temp.Count];
                for (int i = 0; i < temp.Count; i++)
                {
                    list[i] = temp[i].ToString();
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return list;
        }
        /// <summary>
        /// Reads at most one row per call and advances the reader. Null columns leave the property
        /// at its default.
        /// </summary>
        private BannedPolicy FillBannedPolicyObject(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            BannedPolicy p = null;
            if (reader.Read())
            {
                p = new BannedPolicy();
                // GetOrdinal throws if the result set lacks any of Id, Username, GameId or
                // DateBanned, so every procedure read through this method must return all four
                // columns.
                if (!reader.IsDBNull(reader.GetOrdinal("Id")))
                {
                    p.Id = reader.GetInt32(reader.GetOrdinal("Id"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("Username")))
                {
                    p.Username = reader.GetString(reader.GetOrdinal("Username"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("GameId")))
                {
                    p.GameId = reader.GetInt32(reader.GetOrdinal("GameId"));
                }

                if (!reader.IsDBNull(reader.GetOrdinal("DateBanned")))
                {
                    p.DateBanned = reader.GetDateTime(reader.GetOrdinal("DateBanned"));
                }
            }

            return p;
        }
    }
}
