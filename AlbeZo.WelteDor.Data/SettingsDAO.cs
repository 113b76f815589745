using System;
using System.Text;
using System.Reflection;

using log4net;
using Microsoft.Practices.EnterpriseLibrary.Data;

using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Data
{
    /// <summary>
    /// Reads and writes the single system settings row through stored procedures, encrypting most
    /// text fields on the way in and decrypting them on the way out.
    /// </summary>
    public class SettingsDAO
    {
        #region Logger
        /// <summary>
        /// The logger is named after the declaring type, so entries from this class carry the
        /// SettingsDAO name.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Public Methods
        /// <summary>
        /// Saves the specified WelteDor System details.
        /// </summary>
        public Setting Save(Setting s)
        {
            // Return null if the specified system does not exist.
            if (s == null)
                return null;

            // An Id with no value marks a record never stored, so it is inserted; any Id, even
            // zero, goes to update.
            if (!s.Id.HasValue)
                // Insert if the specified system does not exist.
                return Insert(s);
            else
                // Update if the specified system DOES exist.
                return Update(s);
        }

        /// <summary>
        /// Retrieves the overall System configuration.
        /// </summary>
        public Setting Get()
        {
            // Stays null when the reader has no row, so callers must handle a null result as "no
            // settings stored yet".
            Setting system = null;

            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Stored procedure to retrieve the system details.
                string sSQL = "System_GetSystemById";

                // Create a database command wrapper around our SQL statement.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

                // Add parameters to our command object.
                database.AddInParameter(dbCommand, "@Id", System.Data.DbType.Int32, "1");

                // Use our database context to execute the command.
                using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    system = FillSystemObject(reader);
                }

                
            }
            catch (Exception exception)
            {
                // Check for logging.
                if (log.IsErrorEnabled)
                {
                    // The full exception is logged here before being rethrown.
                    log.Error("A database error occured, Message: " + exception.Message, exception);
                }
                // The rethrown exception keeps the message and inner exception but not the
                // original stack trace or type, so callers see a plain Exception.
                throw new Exception(exception.Message, exception.InnerException);
            }

            return system;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Insert the specified WelteDor system details.
        /// </summary>
        private Setting Insert(Setting s)
        {
            // Failures are logged and rethrown to the caller.
            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Stored procedure to insert the system details.
                string sSQL = "System_InsertSystem";

                // Create a database command wrapper around our SQL statement.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

                // Add parameters to our command object.
                database.AddInParameter(dbCommand, "@AdminPassword", System.Data.DbType.String, s.AdminPassword);
                database.AddInParameter(dbCommand, "@LPQ1Id", System.Data.DbType.Int32, s.Lpq1Id);
                database.AddInParameter(dbCommand, "@LPQ1Ans", System.Data.DbType.String, Common.Encryption.Encrypt(s.Lpq1Ans));
                database.AddInParameter(dbCommand, "@LPQ2Id", System.Data.DbType.Int32, s.Lpq2Id);
                database.AddInParameter(dbCommand, "@LPQ2Ans", System.Data.DbType.String, Common.Encryption.Encrypt(s.Lpq2Ans));
                database.AddInParameter(dbCommand, "@AdminEmail", System.Data.DbType.String, Common.Encryption.Encrypt(s.AdminEmail));
                database.AddInParameter(dbCommand, "@SmtpServer", System.Data.DbType.String, Common.Encryption.Encrypt(s.SmtpServer));
                // Value throws if SmtpRequireLogin is null, and the catch below logs and rethrows
                // that, so the insert does not happen.
                database.AddInParameter(dbCommand, "@SmtpRequireLogin", System.Data.DbType.Boolean, s.SmtpRequireLogin.Value);
                database.AddInParameter(dbCommand, "@SmtpLogin", System.Data.DbType.String, Common.Encryption.Encrypt(s.SmtpLogin));
                database.AddInParameter(dbCommand, "@SmtpPassword", System.Data.DbType.String, Common.Encryption.Encrypt(s.SmtpPassword));
                database.AddInParameter(dbCommand, "@EnableOtherProcessWatcher", System.Data.DbType.Boolean, s.EnableOtherProcessWatcher);
                // Timers are stored as encrypted text, so FillSystemObject must decrypt and parse
                // them back to integers; a row written any other way will not read back.
                database.AddInParameter(dbCommand, "@RatingsSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.RatingsSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@BannedSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.BannedSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@TimeSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.TimeSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@UsageSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.UsageSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@TrimNonExactRatingResults", System.Data.DbType.Boolean, s.TrimNonExactRatingResults);
                // The hash is computed from the object as it stands, not from the encrypted values
                // being written.
                database.AddInParameter(dbCommand, "@Hash", System.Data.DbType.String, s.ComputeHash());
                database.AddOutParameter (dbCommand, "@Id", System.Data.DbType.Int32, 9);

                // Use our database context to execute the command.
                database.ExecuteNonQuery(dbCommand);
                // Reading the output parameter after execution is the only way the new row's Id
                // reaches the caller; the cast throws if the procedure returns DBNull.
                s.Id = (int?)database.GetParameterValue(dbCommand, "@Id");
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

            return s;
 
        }

        /// <summary>
        /// Update the specified WelteDor system details.
        /// </summary>
        private Setting Update(Setting s)
        {
            // As with Insert, errors are logged and rethrown.
            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Use two different SPs depending on the admin password status.
                string sSQL = "";
                // An empty or null password selects the procedure without the password parameter,
                // so saving settings without one leaves the stored password as it is.
                if (s.AdminPassword == null || s.AdminPassword.Length <= 0)
                    sSQL = "System_UpdateSystemWOAP";
                else
                    sSQL = "System_UpdateSystem";

                // Create a database command wrapper around our SQL statement.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);
                
                 // Add the additional parameter if the admin password is specified.
                    if (s.AdminPassword != null && s.AdminPassword.Length > 0)
                        database.AddInParameter(dbCommand, "@AdminPassword", System.Data.DbType.String, s.AdminPassword);

                // Add the rest of the parameters.
                database.AddInParameter(dbCommand, "@LPQ1Id", System.Data.DbType.Int32, s.Lpq1Id);
                database.AddInParameter(dbCommand, "@LPQ1Ans", System.Data.DbType.String, Common.Encryption.Encrypt(s.Lpq1Ans));
                database.AddInParameter(dbCommand, "@LPQ2Id", System.Data.DbType.Int32, s.Lpq2Id);
                database.AddInParameter(dbCommand, "@LPQ2Ans", System.Data.DbType.String, Common.Encryption.Encrypt(s.Lpq2Ans));
                database.AddInParameter(dbCommand, "@AdminEmail", System.Data.DbType.String, Common.Encryption.Encrypt(s.AdminEmail));
                database.AddInParameter(dbCommand, "@SmtpServer", System.Data.DbType.String, Common.Encryption.Encrypt(s.SmtpServer));
                // Value throws on a null SmtpRequireLogin, and the catch logs and rethrows the
                // exception.
                database.AddInParameter(dbCommand, "@SmtpRequireLogin", System.Data.DbType.Boolean, s.SmtpRequireLogin.Value);
                database.AddInParameter(dbCommand, "@SmtpLogin", System.Data.DbType.String, Common.Encryption.Encrypt(s.SmtpLogin));
                database.AddInParameter(dbCommand, "@SmtpPassword", System.Data.DbType.String, Common.Encryption.Encrypt(s.SmtpPassword));
                database.AddInParameter(dbCommand, "@EnableOtherProcessWatcher", System.Data.DbType.Boolean, s.EnableOtherProcessWatcher);
                database.AddInParameter(dbCommand, "@RatingsSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.RatingsSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@BannedSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.BannedSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@TimeSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.TimeSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@UsageSleepTimer", System.Data.DbType.String, Common.Encryption.Encrypt(s.UsageSleepTimer.ToString()));
                database.AddInParameter(dbCommand, "@TrimNonExactRatingResults", System.Data.DbType.Boolean, s.TrimNonExactRatingResults);
                database.AddInParameter(dbCommand, "@Hash", System.Data.DbType.String, s.ComputeHash());
                // Id goes last, but parameters are matched by name, so the order is not
                // significant.
                database.AddInParameter(dbCommand, "@Id", System.Data.DbType.Int32, s.Id);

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

            return s;
        }




        /// <summary>
        /// Fill the system object.
        /// </summary>
        private Setting FillSystemObject(System.Data.IDataReader reader)
        {
            // A null reader yields null instead of an exception.
            if (reader == null)
                return null;

            Setting system = null;

            // Only the first row is read; any further rows are ignored.
            if (reader.Read())
            {
                // Create the system object instance.
                system = new Setting();

                // Set the properties.
                // Id
                if (!reader.IsDBNull(reader.GetOrdinal("Id")))
                    system.Id = reader.GetInt32(reader.GetOrdinal("Id"));

                // AdminPassword
                if (!reader.IsDBNull(reader.GetOrdinal("AdminPassword")))
                    system.AdminPassword = reader.GetString(reader.GetOrdinal("AdminPassword"));

                // LPQ1Id
                if (!reader.IsDBNull(reader.GetOrdinal("LPQ1Id")))
                    system.Lpq1Id = reader.GetInt32(reader.GetOrdinal("LPQ1Id"));
                
                // LPQ1Ans
                if (!reader.IsDBNull(reader.GetOrdinal("LPQ1Ans")))
                    system.Lpq1Ans = WelteDor.Common.Encryption.Decrypt (reader.GetString(reader.GetOrdinal("LPQ1Ans")));
                
                // LPQ2Id
                if (!reader.IsDBNull(reader.GetOrdinal("LPQ2Id")))
                    system.Lpq2Id = reader.GetInt32(reader.GetOrdinal("LPQ2Id"));

                // LPQ2Ans
                if (!reader.IsDBNull(reader.GetOrdinal("LPQ2Ans")))
                    system.Lpq2Ans = WelteDor.Common.Encryption.Decrypt (reader.GetString(reader.GetOrdinal("LPQ2Ans")));
                
                // AdminEmail
                if (!reader.IsDBNull(reader.GetOrdinal("AdminEmail")))
                    system.AdminEmail = WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("AdminEmail")));
                
                // SmtpServer
                if (!reader.IsDBNull(reader.GetOrdinal("SmtpServer")))
                    system.SmtpServer = WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("SmtpServer")));
                
                // SmtpRequireLogin
                if (!reader.IsDBNull(reader.GetOrdinal("SmtpRequireLogin")))
                    system.SmtpRequireLogin = reader.GetBoolean(reader.GetOrdinal("SmtpRequireLogin"));
                
                // SmtpLogin
                if (!reader.IsDBNull(reader.GetOrdinal("SmtpLogin")))
                    system.SmtpLogin = WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("SmtpLogin")));

                // SmtpPassword
                if (!reader.IsDBNull(reader.GetOrdinal("SmtpPassword")))
                    system.SmtpPassword = WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("SmtpPassword")));
                
                // EnableOtherProcessWatcher
                if (!reader.IsDBNull(reader.GetOrdinal("EnableOtherProcessWatcher")))
                    system.EnableOtherProcessWatcher = reader.GetBoolean(reader.GetOrdinal("EnableOtherProcessWatcher"));

                // RatingsSleepTimer
                if (!reader.IsDBNull(reader.GetOrdinal("RatingsSleepTimer")))
                    system.RatingsSleepTimer = int.Parse(WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("RatingsSleepTimer"))));

                // BannedSleepTimer
                if (!reader.IsDBNull(reader.GetOrdinal("BannedSleepTimer")))
                    system.BannedSleepTimer = int.Parse(WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("BannedSleepTimer"))));

                // TimeSleepTimer
                if (!reader.IsDBNull(reader.GetOrdinal("TimeSleepTimer")))
                    system.TimeSleepTimer = int.Parse( WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("TimeSleepTimer"))) );

                // UsageSleepTimer
                if (!reader.IsDBNull(reader.GetOrdinal("UsageSleepTimer")))
                    system.UsageSleepTimer =  int.Parse( WelteDor.Common.Encryption.Decrypt(reader.GetString(reader.GetOrdinal("UsageSleepTimer"))) );

                // TrimNonExactRatingResults
                if (!reader.IsDBNull(reader.GetOrdinal("TrimNonExactRatingResults")))
                    system.TrimNonExactRatingResults = reader.GetBoolean(reader.GetOrdinal("TrimNonExactRatingResults"));
                              
                // Hash
                if (!reader.IsDBNull(reader.GetOrdinal("Hash")))
                    system.Hash = reader.GetString(reader.GetOrdinal("Hash"));

            }

            // The caller closes the reader.
            return system;
        }
        #endregion
    }
}
