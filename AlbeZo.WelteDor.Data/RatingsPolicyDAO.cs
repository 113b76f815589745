/*
 * Stores and reads per-user ratings policies (a user name, eight Allow flags, a timestamp and a
 * hash) through stored procedures. Each method that talks to the database creates its own Database
 * handle from DatabaseFactory. Save is the single write entry point: objects without an Id go to
 * Insert, which fills the Id from an output parameter, and objects with an Id go to Update. The
 * lookups hand their reader to FillRatingsPolicyObject, which maps only the first row. Insert,
 * Update and Delete log and rethrow failures, GetRatingsPolicyUsers logs them and returns null,
 * and the lookups let exceptions reach the caller unlogged.
 */
namespace AlbeZo.WelteDor.Data
{
    using System;
    using System.Reflection;
    using System.Text;

    using log4net;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    using RatingsPolicy = AlbeZo.WelteDor.Library.Objects.RatingsPolicy;
    using System.Collections;

    public class RatingsPolicyDAO
    {
        #region Logger
        /// <summary>
        /// The logger is named after the declaring type found by reflection, so its entries carry
        /// the RatingsPolicyDAO name; every catch block here writes to it only when error level is
        /// enabled.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Save
        /// <summary>
        /// Returns the same instance it was given, so callers see the Id that Insert sets on their
        /// own object.
        /// </summary>
        public RatingsPolicy Save(RatingsPolicy p)
        {
            // Return null if the specified ratings doesn't exist.
            if (p == null)
                return null;

            // Only Id decides the branch: an object whose Id is 0 still has a value and goes to
            // Update.
            if (!p.Id.HasValue)
                // Insert if the specified rating policy does not exist.
                return Insert(p);
            else
                // Update if the specified rating policy DOES exist.
                return Update(p);
        }
        /// <summary>
        /// On success p.Id holds the key the procedure returned.
        /// </summary>
        private RatingsPolicy Insert(RatingsPolicy p)
        {
            // Errors are logged and rethrown.
            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Stored procedure to insert the rating policy.
                string sSQL = "Ratings_InsertRatingsPolicy";

                // Create a database command wrapper around our SQL statement.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

                // Add parameters to our command object.
                database.AddInParameter(dbCommand, "@Username", System.Data.DbType.String, p.UserName);

                // Every Allow flag must be set before saving; a null one throws on Value, and the
                // catch logs and rethrows it, so the row is not written.
                database.AddInParameter(dbCommand, "@AllowEC", System.Data.DbType.Boolean, p.AllowEC.Value);
                database.AddInParameter(dbCommand, "@AllowE", System.Data.DbType.Boolean, p.AllowE.Value);
                database.AddInParameter(dbCommand, "@Allow10P", System.Data.DbType.Boolean, p.Allow10P.Value);
                database.AddInParameter(dbCommand, "@AllowT", System.Data.DbType.Boolean, p.AllowT.Value);
                database.AddInParameter(dbCommand, "@AllowM", System.Data.DbType.Boolean, p.AllowM.Value);
                database.AddInParameter(dbCommand, "@AllowAO", System.Data.DbType.Boolean, p.AllowAO.Value);
                database.AddInParameter(dbCommand, "@AllowRP", System.Data.DbType.Boolean, p.AllowRP.Value);
                database.AddInParameter(dbCommand, "@AllowUnknown", System.Data.DbType.Boolean, p.AllowUnknown.Value);


                // The stored timestamp is the local clock at save time; p.Timestamp is neither
                // sent nor updated on p here.
                database.AddInParameter(dbCommand, "@TimeStamp", System.Data.DbType.DateTime, System.DateTime.Now);
                // ComputeHash runs on p as it stands, before the new Id is assigned below, so the
                // hash is taken while p.Id is still null.
                database.AddInParameter(dbCommand, "@Hash", System.Data.DbType.String, p.ComputeHash());
                // The output parameter carries back the key the procedure generates and can be
                // read only after ExecuteNonQuery has run.
                database.AddOutParameter(dbCommand, "@Id", System.Data.DbType.Int32, 9);

                // Use our database context to execute the command.
                database.ExecuteNonQuery(dbCommand);
                // The cast throws if the procedure returns no Id; that is logged and rethrown.
                p.Id = (int?)database.GetParameterValue(dbCommand, "@Id");
            }
            catch (Exception exception)
            {
                // Check for logging.
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + exception.Message, exception);
                }
                // The bare throw keeps the original exception and its stack trace, so callers of
                // Save receive the database error itself rather than a wrapper.
                throw;
            }

            return p;

        }
        /// <summary>
        /// Save calls this only when p.Id has a value, which keeps p.Id.Value below from throwing
        /// on that path.
        /// </summary>
        private RatingsPolicy Update(RatingsPolicy p)
        {
            // Errors are logged and rethrown, as in Insert.
            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Stored procedure to update the rating policy.
                string sSQL = "Ratings_UpdateRatingPolicy";
                
                // Create a database command wrapper around our SQL statement.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

                // Add the rest of the parameters.
                database.AddInParameter(dbCommand, "@Username", System.Data.DbType.String, p.UserName);
                database.AddInParameter(dbCommand, "@AllowEC", System.Data.DbType.Boolean, p.AllowEC.Value);
                database.AddInParameter(dbCommand, "@AllowE", System.Data.DbType.Boolean, p.AllowE.Value);
                database.AddInParameter(dbCommand, "@Allow10P", System.Data.DbType.Boolean, p.Allow10P.Value);
                database.AddInParameter(dbCommand, "@AllowT", System.Data.DbType.Boolean, p.AllowT.Value);
                database.AddInParameter(dbCommand, "@AllowM", System.Data.DbType.Boolean, p.AllowM.Value);
                database.AddInParameter(dbCommand, "@AllowAO", System.Data.DbType.Boolean, p.AllowAO.Value);
                database.AddInParameter(dbCommand, "@AllowRP", System.Data.DbType.Boolean, p.AllowRP.Value);
                database.AddInParameter(dbCommand, "@AllowUnknown", System.Data.DbType.Boolean, p.AllowUnknown.Value);
                // The timestamp is refreshed to the local clock on every update, whatever
                // p.Timestamp holds.
                database.AddInParameter(dbCommand, "@TimeStamp", System.Data.DbType.DateTime, System.DateTime.Now);
                database.AddInParameter(dbCommand, "@Hash", System.Data.DbType.String, p.ComputeHash());
                // Id selects the row to change; unlike Insert, no output parameter is read, so p
                // comes back unchanged.
                database.AddInParameter(dbCommand, "@Id", System.Data.DbType.Int32, p.Id.Value);

                // Use our database context to execute the command.
                database.ExecuteNonQuery(dbCommand);
            }
            catch (Exception exception)
            {
                // Check for logging.
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + exception.Message, exception);
                }
                throw;
            }

            return p;
        }

        #endregion
        #region DoesRatingPolicyExist
        /// <summary>
        /// Uses the same by-username procedure as GetRatingPolicy but reads only a scalar instead
        /// of mapping the row.
        /// </summary>
        public bool DoesRatingPolicyExist(string username)
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("RatingsPolicy_GetRatingPolicyByUsername");
            database.AddInParameter(dbCommand, "@Username", System.Data.DbType.String, username);

            object result = database.ExecuteScalar(dbCommand);

            // ExecuteScalar gives null only when no row comes back; a row whose first column is
            // DBNull yields DBNull.Value, which is not null, so that row still counts as existing.
            if (result == null)
                return false;

            return true;
        }
        #endregion
        #region Delete
        /// <summary>
        /// A null or unsaved policy has no row to remove, so it returns without touching the
        /// database. After a delete p.Id is left set, so passing the same object to Save afterwards
        /// goes to Update rather than Insert.
        /// </summary>
        public void Delete(RatingsPolicy p)
        {
            // Return if the specified ratings policy doesn't exist.
            if (p == null || !p.Id.HasValue)
                return;

            // A failed delete is logged and rethrown.
            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Set the command object with the stored procedure name.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("Ratings_DeleteRatingsPolicy");

                // Add the parameters.
                database.AddInParameter(dbCommand, "@Id", System.Data.DbType.Int32, p.Id.Value);

                // Execute the delete statement.
                database.ExecuteNonQuery(dbCommand);
            }
            catch (Exception exception)
            {
                // Check for logging.
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + exception.Message, exception);
                }
                throw;
            }
        }
        #endregion
        #region GetRatingPolicy
        /// <summary>
        /// Returns null when the user has no policy row; the using block disposes the reader once
        /// the first row has been mapped, even if mapping throws.
        /// </summary>
        public RatingsPolicy GetRatingPolicy(string username)
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("RatingsPolicy_GetRatingPolicyByUsername");
            database.AddInParameter(dbCommand, "@Username", System.Data.DbType.String, username);

            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                return FillRatingsPolicyObject(reader);
            }

        }
        #endregion
        #region GetRatingPolicyForSystem
        public RatingsPolicy GetRatingPolicyForSystem()
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("RatingsPolicy_GetRatingPolicyByUsername");
            // This is the same lookup as GetRatingPolicy with the literal username SYSTEM, so it
            // returns the row stored under that name, or null if there is none.
            database.AddInParameter(dbCommand, "@Username", System.Data.DbType.String, "SYSTEM");

            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                return FillRatingsPolicyObject(reader);
            }
        }
        #endregion
        #region GetRatingsPolicyUsers
        /// <summary>
        /// Failures are logged and swallowed, so the caller gets null on error but an empty array
        /// when the procedure returns no rows.
        /// </summary>
        public string[] GetRatingsPolicyUsers()
        {
            string[] toReturn = null;
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("RatingsPolicy_GetRatingPolicyUsers");
                ArrayList users = new ArrayList();
                using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while(reader.Read())
                    {
                        // Only the first column is read, and ToString turns a DBNull value into an
                        // empty string, so such a row is added as "" rather than skipped.
                        users.Add (reader[0].ToString());
                    }
                }

                // The copy keeps reader order; three rows give a three-element array indexed 0 to
                // 2.
                toReturn = new string[users.Count];
                for (int ndx = 0; ndx < users.Count; ndx++ )
                {
                    toReturn[ndx] = users[ndx].ToString();
                }

               
            }
            catch (Exception exception)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + exception.Message, exception);
                }
            }
            return toReturn;
        }
        #endregion
        #region FillRatingsPolicyObject
        /// <summary>
        /// Only the first row is mapped and later rows are ignored. GetOrdinal throws if a column
        /// is missing from the result, and a DBNull column leaves that property as the new object
        /// holds it.
        /// </summary>
        private RatingsPolicy FillRatingsPolicyObject(System.Data.IDataReader reader)
        {
            if (reader == null)
                return null;

            RatingsPolicy p = null;


            // With no row to read, p stays null and the caller receives null.
            if (reader.Read())
            {
                // Create the ratings policy object instance.
                p = new RatingsPolicy();
                // Set the properties.
                // Id
                if (!reader.IsDBNull(reader.GetOrdinal("Id")))
                    p.Id = reader.GetInt32(reader.GetOrdinal("Id"));
                // Username
                if (!reader.IsDBNull(reader.GetOrdinal("Username")))
                    p.UserName = reader.GetString(reader.GetOrdinal("Username"));
                // AllowEC
                if (!reader.IsDBNull(reader.GetOrdinal("AllowEC")))
                    p.AllowEC = reader.GetBoolean(reader.GetOrdinal("AllowEC"));

                if (!reader.IsDBNull(reader.GetOrdinal("AllowE")))
                    p.AllowE = reader.GetBoolean(reader.GetOrdinal("AllowE"));

                if (!reader.IsDBNull(reader.GetOrdinal("Allow10P")))
                    p.Allow10P = reader.GetBoolean(reader.GetOrdinal("Allow10P"));

                if (!reader.IsDBNull(reader.GetOrdinal("AllowT")))
                    p.AllowT = reader.GetBoolean(reader.GetOrdinal("AllowT"));

                if (!reader.IsDBNull(reader.GetOrdinal("AllowM")))
                    p.AllowM = reader.GetBoolean(reader.GetOrdinal("AllowM"));

                if (!reader.IsDBNull(reader.GetOrdinal("AllowAO")))
                    p.AllowAO = reader.GetBoolean(reader.GetOrdinal("AllowAO"));

                if (!reader.IsDBNull(reader.GetOrdinal("AllowRP")))
                    p.AllowRP = reader.GetBoolean(reader.GetOrdinal("AllowRP"));

                if (!reader.IsDBNull(reader.GetOrdinal("AllowUnknown")))
                    p.AllowUnknown = reader.GetBoolean(reader.GetOrdinal("AllowUnknown"));

                if (!reader.IsDBNull(reader.GetOrdinal("Timestamp")))
                    p.Timestamp = reader.GetDateTime(reader.GetOrdinal("Timestamp"));
            }
            return p;
        }
        #endregion
    }
}
