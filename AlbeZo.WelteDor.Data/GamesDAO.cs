/*
 * Reads, checks, lists, saves and deletes game rows through named stored procedures, and maps the
 * result columns onto Game objects. The existence tests check ExecuteScalar for a non-null value.
 * The single-game loaders hand the open reader to FillGameObject, which maps at most one row and
 * disposes the reader. Save picks Insert when the Game has no Id and Update otherwise; both send
 * the same seventeen column values, and Insert writes the generated key back onto the object it
 * was given. GetGames first collects every Id and then calls GetGame once per Id, so it makes one
 * extra database round trip per game.
 */
using System;
using System.Collections;
using System.Reflection;
using log4net;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Data
{
    /// <summary>
    /// Data access for game records. Every call opens its own database through the default
    /// Enterprise Library configuration and runs one stored procedure. Database errors are logged;
    /// lookups then give false or null, while a failed save reaches the caller.
    /// </summary>
    public class GamesDAO
    {
        /// <summary>
        /// Logger named after GamesDAO, found through reflection on the current method's declaring
        /// type. Every catch block writes to it, and messages go out only when the error level is
        /// enabled.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True when Games_GetGameByPath returns any first-column value for path. ExecuteScalar
        /// gives null when no row comes back, so false means either no match or a logged database
        /// error, and the caller cannot tell the two apart.
        /// </summary>
        public bool DoesGameExist(string path)
        {
            object result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameByPath");
                requestDB.AddInParameter(requestCMD, "@Path", DbType.String, path);
                result = requestDB.ExecuteScalar(requestCMD);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            if (result == null)
                return false;
            else
                return true;
        }

        public bool DoesGameExist(string productName, string company)
        {
            object result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameByProductNameCompany");
                requestDB.AddInParameter(requestCMD, "@Name", DbType.String, productName);
                requestDB.AddInParameter(requestCMD, "@Company", DbType.String, company);
                result = requestDB.ExecuteScalar(requestCMD);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            if (result == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Existence test by Id through Games_GetGameById, the same procedure GetGame(int?) reads
        /// full rows from.
        /// </summary>
        public bool DoesGameExist(int? id)
        {
            object result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameById");
                requestDB.AddInParameter(requestCMD, "@Id", DbType.Int32, id);
                result = requestDB.ExecuteScalar(requestCMD);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            if (result == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Loads the game with this Id, or returns null when no row matches or the query fails. The
        /// reader from ExecuteReader goes straight to FillGameObject, which then owns and disposes
        /// it.
        /// </summary>
        public Game GetGame(int? id)
        {
            Game result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameById");
                requestDB.AddInParameter(requestCMD, "@Id", DbType.Int32, id);
                // If ExecuteReader throws, no reader exists and result stays null.
                result = this.FillGameObject(requestDB.ExecuteReader(requestCMD));
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Loads a game by path, with the same null cases as GetGame(int?). It uses the same
        /// procedure as DoesGameExist(string), so the two agree on what counts as a match.
        /// </summary>
        public Game GetGame(string path)
        {
            Game result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameByPath");
                requestDB.AddInParameter(requestCMD, "@Path", DbType.String, path);
                result = this.FillGameObject(requestDB.ExecuteReader(requestCMD));
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Loads a game by name through Games_GetGameByName. Only the first returned row is mapped,
        /// so when several rows share a name the rest are dropped.
        /// </summary>
        public Game GetGameByName(string name)
        {
            Game result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameByName");
                requestDB.AddInParameter(requestCMD, "@Name", DbType.String, name);
                result = this.FillGameObject(requestDB.ExecuteReader(requestCMD));
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Loads a game by product name and company, using the same procedure as
        /// DoesGameExist(string, string).
        /// </summary>
        public Game GetGame(string productName, string company)
        {
            Game result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameByProductNameCompany");
                requestDB.AddInParameter(requestCMD, "@Name", DbType.String, productName);
                requestDB.AddInParameter(requestCMD, "@Company", DbType.String, company);
                result = this.FillGameObject(requestDB.ExecuteReader(requestCMD));
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the same instance it was given, not a reloaded copy, and a null argument gives
        /// null. Unlike the lookups, write errors reach the caller.
        /// </summary>
        public Game Save(Game g)
        {
            if (g == null)
                return null;

            Game result;

            // Example: a new Game with a null Id is inserted and comes back with Id set, say to
            // 42. Saving it again then takes the Update path for row 42.
            if (!g.Id.HasValue)
                result = this.Insert(g);
            else
                result = this.Update(g);

            return result;
        }

        /// <summary>
        /// Writes a new row and copies the generated key back into g.Id. On failure the error is
        /// logged and rethrown.
        /// </summary>
        private Game Insert(Game g)
        {
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_InsertGame");
                requestDB.AddInParameter(requestCMD, "@Name", DbType.String, g.Name);
                requestDB.AddInParameter(requestCMD, "@Publisher", DbType.String, g.Publisher);
                requestDB.AddInParameter(requestCMD, "@Content", DbType.String, g.Content);
                requestDB.AddInParameter(requestCMD, "@Rating", DbType.String, g.Rating);
                // RatingType.Value throws when RatingType is null. That exception is logged below
                // and rethrown, and the row is not written.
                requestDB.AddInParameter(requestCMD, "@RatingType", DbType.Int32, g.RatingType.Value);
                requestDB.AddInParameter(requestCMD, "@Platforms", DbType.String, g.Platforms);
                requestDB.AddInParameter(requestCMD, "@FileName", DbType.String, g.FileName);
                requestDB.AddInParameter(requestCMD, "@Path", DbType.String, g.Path);
                requestDB.AddInParameter(requestCMD, "@InternalName", DbType.String, g.InternalName);
                requestDB.AddInParameter(requestCMD, "@ProductName", DbType.String, g.ProductName);
                requestDB.AddInParameter(requestCMD, "@Company", DbType.String, g.Company);
                requestDB.AddInParameter(requestCMD, "@DirectoryName", DbType.String, g.DirectoryName);
                requestDB.AddInParameter(requestCMD, "@DateAdded", DbType.DateTime, g.DateAdded);
                requestDB.AddInParameter(requestCMD, "@WasChecked", DbType.Boolean, g.WasChecked);
                requestDB.AddInParameter(requestCMD, "@DateChecked", DbType.DateTime, g.DateChecked);
                requestDB.AddInParameter(requestCMD, "@NotAGame", DbType.Boolean, g.NotAGame);
                // Hash is sent from ComputeHash() at save time, not from the Hash property.
                requestDB.AddInParameter(requestCMD, "@Hash", DbType.String, g.ComputeHash());
                // 9 is the declared size of the output parameter that carries the new key back.
                requestDB.AddOutParameter(requestCMD, "@Id", DbType.Int32, 9);
                // The command must finish before the output parameter can be read.
                requestDB.ExecuteNonQuery(requestCMD);
                // The output value is unboxed as int?. A DBNull result would throw here, be
                // logged and rethrown.
                g.Id = (int?)requestDB.GetParameterValue(requestCMD, "@Id");
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                // throw; keeps the original stack trace, so Save's caller sees the database
                // exception itself.
                throw;
            }
            return g;
        }

        /// <summary>
        /// Overwrites every column of the row with this Id, including DateAdded, so fields left
        /// null on g are written as null. Errors are logged and rethrown.
        /// </summary>
        private Game Update(Game g)
        {
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_UpdateGame");
                requestDB.AddInParameter(requestCMD, "@Name", DbType.String, g.Name);
                requestDB.AddInParameter(requestCMD, "@Publisher", DbType.String, g.Publisher);
                requestDB.AddInParameter(requestCMD, "@Content", DbType.String, g.Content);
                requestDB.AddInParameter(requestCMD, "@Rating", DbType.String, g.Rating);
                // As in Insert, a null RatingType throws here before anything is sent.
                requestDB.AddInParameter(requestCMD, "@RatingType", DbType.Int32, g.RatingType.Value);
                requestDB.AddInParameter(requestCMD, "@Platforms", DbType.String, g.Platforms);
                requestDB.AddInParameter(requestCMD, "@FileName", DbType.String, g.FileName);
                requestDB.AddInParameter(requestCMD, "@Path", DbType.String, g.Path);
                requestDB.AddInParameter(requestCMD, "@InternalName", DbType.String, g.InternalName);
                requestDB.AddInParameter(requestCMD, "@ProductName", DbType.String, g.ProductName);
                requestDB.AddInParameter(requestCMD, "@Company", DbType.String, g.Company);
                requestDB.AddInParameter(requestCMD, "@DirectoryName", DbType.String, g.DirectoryName);
                requestDB.AddInParameter(requestCMD, "@DateAdded", DbType.DateTime, g.DateAdded);
                requestDB.AddInParameter(requestCMD, "@WasChecked", DbType.Boolean, g.WasChecked);
                requestDB.AddInParameter(requestCMD, "@DateChecked", DbType.DateTime, g.DateChecked);
                requestDB.AddInParameter(requestCMD, "@NotAGame", DbType.Boolean, g.NotAGame);
                requestDB.AddInParameter(requestCMD, "@Hash", DbType.String, g.ComputeHash());
                // @Id selects the row to overwrite. Save only routes here when Id has a value.
                requestDB.AddInParameter(requestCMD, "@Id", DbType.Int32, g.Id);
                requestDB.ExecuteNonQuery(requestCMD);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                throw;
            }
            return g;
        }

        /// <summary>
        /// Deletes the game row with this Id. Errors are logged and swallowed, so the caller gets
        /// no sign of failure. The command runs through ExecuteScalar and its result is discarded.
        /// </summary>
        public void Delete(int? id)
        {
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_DeleteGame");
                requestDB.AddInParameter(requestCMD, "@Id", DbType.Int32, id);
                requestDB.ExecuteScalar(requestCMD);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns the first column of every row from Games_GetGamesList as strings, in reader
        /// order. No rows gives an empty array and a failure gives null. A DBNull value becomes an
        /// empty string through ToString.
        /// </summary>
        public string[] GetGamesList()
        {
            string[] result = null;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGamesList");
                // The row count is unknown before reading, so values are gathered in an ArrayList
                // and copied into an exact-size array after the reader is closed.
                ArrayList list = new ArrayList();
                using (IDataReader r = requestDB.ExecuteReader(requestCMD))
                {
                    while (r.Read())
                    {
                        list.Add(r[0].ToString());
                    }
                }
                result = new string[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    result[i] = list[i].ToString();
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Every stored game, read one by one by Id. Null when the Id query fails.
        /// </summary>
        public GameCollection GetGames()
        {
            // All Ids are read and the reader is closed before any GetGame call, so only one
            // reader is open at a time on this path.
            ArrayList ids = new ArrayList();
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Games_GetGameIds");
                using (IDataReader r = requestDB.ExecuteReader(requestCMD))
                {
                    while (r.Read())
                        ids.Add(r.GetInt32(0));
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                // A failed Id query returns null, while an empty table gives an empty collection.
                return null;
            }

            GameCollection result = new GameCollection();
            // Each GetGame opens its own database. If one fails, it is logged and null is added,
            // so the collection keeps one entry per Id but may hold nulls.
            foreach (int id in ids)
                result.Add(this.GetGame(id));
            return result;
        }

        /// <summary>
        /// Maps the first row of reader onto a new Game, or returns null for a null reader or an
        /// empty result. The using block disposes the reader on every path, including an exception
        /// thrown while mapping.
        /// </summary>
        private Game FillGameObject(IDataReader reader)
        {
            if (reader == null)
                return null;

            Game result = null;

            using (reader)
            {
                // Rows after the first are never read.
                if (reader.Read())
                {
                    result = new Game();
                    // Each column is looked up by name and checked for DBNull first, so a null
                    // column leaves that property as new Game() set it. A column missing from the
                    // result makes GetOrdinal throw, and the calling lookup then logs the error
                    // and returns null.
                    if (!reader.IsDBNull(reader.GetOrdinal("Id")))
                        result.Id = reader.GetInt32(reader.GetOrdinal("Id"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Name")))
                        result.Name = reader.GetString(reader.GetOrdinal("Name"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Publisher")))
                        result.Publisher = reader.GetString(reader.GetOrdinal("Publisher"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Content")))
                        result.Content = reader.GetString(reader.GetOrdinal("Content"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Rating")))
                        result.Rating = reader.GetString(reader.GetOrdinal("Rating"));
                    if (!reader.IsDBNull(reader.GetOrdinal("RatingType")))
                        result.RatingType = reader.GetInt32(reader.GetOrdinal("RatingType"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Platforms")))
                        result.Platforms = reader.GetString(reader.GetOrdinal("Platforms"));
                    if (!reader.IsDBNull(reader.GetOrdinal("FileName")))
                        result.FileName = reader.GetString(reader.GetOrdinal("FileName"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Path")))
                        result.Path = reader.GetString(reader.GetOrdinal("Path"));
                    if (!reader.IsDBNull(reader.GetOrdinal("InternalName")))
                        result.InternalName = reader.GetString(reader.GetOrdinal("InternalName"));
                    if (!reader.IsDBNull(reader.GetOrdinal("ProductName")))
                        result.ProductName = reader.GetString(reader.GetOrdinal("ProductName"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Company")))
                        result.Company = reader.GetString(reader.GetOrdinal("Company"));
                    if (!reader.IsDBNull(reader.GetOrdinal("DirectoryName")))
                        result.DirectoryName = reader.GetString(reader.GetOrdinal("DirectoryName"));
                    if (!reader.IsDBNull(reader.GetOrdinal("DateAdded")))
                        result.DateAdded = reader.GetDateTime(reader.GetOrdinal("DateAdded"));
                    if (!reader.IsDBNull(reader.GetOrdinal("WasChecked")))
                        result.WasChecked = reader.GetBoolean(reader.GetOrdinal("WasChecked"));
                    if (!reader.IsDBNull(reader.GetOrdinal("DateChecked")))
                        result.DateChecked = reader.GetDateTime(reader.GetOrdinal("DateChecked"));
                    if (!reader.IsDBNull(reader.GetOrdinal("NotAGame")))
                        result.NotAGame = reader.GetBoolean(reader.GetOrdinal("NotAGame"));
                    if (!reader.IsDBNull(reader.GetOrdinal("Hash")))
                        result.Hash = reader.GetString(reader.GetOrdinal("Hash"));
                }
            }
            return result;
        }
    }
}
