/*
 * Stores and reads exception names through stored procedures. Each name passes through
 * Encryption.Encrypt before it is written or used as a delete key, and through Encryption.Decrypt
 * when read back. The read methods load the whole result with ExecuteDataSet, and they and the
 * delete methods rethrow after logging, while Insert logs and returns 0 instead. The logger is not
 * declared in this class, so it comes from DAOBase.
 */
using System;
using System.Collections;
using WelteDor.Library.Collections;
using WelteDor.Library.Objects;
using log4net;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using WelteDor.Common;

namespace WelteDor.Data
{
    public class ExceptionsDAO : DAOBase
    {
        /// <summary>
        /// Decrypts the first column of every row in the first table, in the order the procedure
        /// returns them; with no rows the list is empty.
        /// </summary>
        public ArrayList GetExceptionNames()
        {
            ArrayList list = new ArrayList();
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand cmd = db.GetStoredProcCommand("Exceptions_GetExceptionNames");
                DataSet ds = db.ExecuteDataSet(cmd);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    list.Add(Encryption.Decrypt(row[0].ToString()));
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
            return list;
        }

        /// <summary>
        /// Keys are row[0] as returned, not decrypted, and values are the decrypted row[1].
        /// SortedList orders entries by key, and its Add throws on a duplicate key, so two rows
        /// sharing a first column make the whole call fail after logging.
        /// </summary>
        public SortedList GetExceptions()
        {
            SortedList list = new SortedList();

            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand cmd = db.GetStoredProcCommand("Exceptions_GetExceptions");
                DataSet ds = db.ExecuteDataSet(cmd);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    list.Add(row[0], Encryption.Decrypt(row[1].ToString()));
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

            return list;
        }

        /// <summary>
        /// A null id is a silent no-op. Database errors are logged and rethrown.
        /// </summary>
        public void Delete(int? id)
        {
            if (id == null)
            {
                return;
            }

            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand cmd = db.GetStoredProcCommand("Exceptions_DeleteExceptionById");
                db.AddInParameter(cmd, "@Id", DbType.Int32, id);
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
        /// A null name returns without a call. Otherwise the name goes through the same Encrypt
        /// call that Insert applies before storing, and the procedure compares against that form.
        /// </summary>
        public void Delete(string name)
        {
            if (name == null)
            {
                return;
            }

            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand cmd = db.GetStoredProcCommand("Exceptions_DeleteExceptionByName");
                db.AddInParameter(cmd, "@Name", DbType.String, Encryption.Encrypt(name));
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

        public int? Insert(string name)
        {
            // Starting at 0 means a failed call returns 0, not null, because errors here are
            // logged but not rethrown, unlike in both Delete methods.
            int? id = 0;

            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                DbCommand cmd = db.GetStoredProcCommand("Exceptions_InsertException");
                db.AddInParameter(cmd, "@Name", DbType.String, Encryption.Encrypt(name));
                db.AddOutParameter(cmd, "@Id", DbType.Int32, 9);
                db.ExecuteNonQuery(cmd);
                // A DBNull output value makes this cast throw; that is caught like any other
                // error, and the method returns 0.
                id = (int?)db.GetParameterValue(cmd, "@Id");
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + ex.Message, ex);
                }
            }
            return id;
        }
    }
}
