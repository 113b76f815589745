/*
 * Stores and fetches service URLs through stored procedures. Writes pass each URL through
 * Encryption.Encrypt before binding it, and reads pass each stored value through
 * Encryption.Decrypt before returning it. The list read and both writes log and rethrow errors,
 * and the random read does no logging.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Data
{
    /// <summary>
    /// Takes its log from DAOBase instead of declaring one.
    /// </summary>
    public class ServicesDAO : DAOBase
    {
        /// <summary>
        /// Logs the error and then rethrows it, as the writes do.
        /// </summary>
        public ArrayList GetServiceUrls()
        {
            ArrayList result = new ArrayList();
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Services_GetServiceUrls");
                DataSet ds = requestDB.ExecuteDataSet(requestCMD);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Each URL comes from the first column of a row in the first returned table
                    // and is decrypted in row order. A table with no rows gives an empty list.
                    result.Add(Encryption.Decrypt(row[0].ToString()));
                }
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// No error handling: database errors reach the caller. An empty table gives null.
        /// </summary>
        public string GetRandomServiceUrl()
        {
            Database requestDB = DatabaseFactory.CreateDatabase();
            DbCommand requestCMD = requestDB.GetStoredProcCommand("Services_GetRandomServiceUrl");
            object url = requestDB.ExecuteScalar(requestCMD);
            // ExecuteScalar gives null when no row comes back. Otherwise the value is turned into
            // a string and decrypted.
            return url == null ? null : Encryption.Decrypt(url.ToString());
        }

        public void Delete(string url)
        {
            // A null url is ignored and the database is not touched.
            if (url == null)
                return;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Services_DeleteServiceByName");
                // The url is matched in its encrypted form, the same transform Insert applies
                // before storing.
                requestDB.AddInParameter(requestCMD, "@URL", DbType.String, Encryption.Encrypt(url));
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
        }

        public int? Insert(string url)
        {
            // A failed insert is logged and rethrown.
            int? result = 0;
            try
            {
                Database requestDB = DatabaseFactory.CreateDatabase();
                DbCommand requestCMD = requestDB.GetStoredProcCommand("Services_InsertService");
                requestDB.AddInParameter(requestCMD, "@URL", DbType.String, Encryption.Encrypt(url));
                requestDB.AddOutParameter(requestCMD, "@Id", DbType.Int32, 9);
                requestDB.ExecuteNonQuery(requestCMD);
                // The new key comes back through the output parameter @Id, which is read after the
                // command has run.
                result = (int?)requestDB.GetParameterValue(requestCMD, "@Id");
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
                throw;
            }
            return result;
        }
    }
}
