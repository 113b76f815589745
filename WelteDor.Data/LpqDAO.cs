/*
 * Reads the question list and maps questions to ids and back through three stored procedures, each
 * call creating its own Database handle. GetQuestions logs and swallows errors, while the two
 * lookups let exceptions reach the caller unlogged.
 */
namespace WelteDor.Data
{
    using System;
    using System.Reflection;
    using System.Collections;
    using System.Data;

    using log4net;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    public class LpqDAO
    {
        #region Logger
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Collects the first column of every row in the first result table. On failure the list
        /// comes back empty or partly filled, never null.
        /// </summary>
        public ArrayList GetQuestions()
        {
            ArrayList questions = new ArrayList();

            try
            {
                // Create a handle to the database.
                Database database = DatabaseFactory.CreateDatabase();

                // Stored procedure to retrieve the questions.
                string sSQL = "Lpq_GetQuestions";

                // Create a database command wrapper around our SQL statement.
                System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

                // Execute our statement.
                DataSet ds = database.ExecuteDataSet(dbCommand);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    questions.Add(dr[0]);
                }
            }
            catch (Exception exception)
            {
                // Check for logging.
                if (log.IsErrorEnabled)
                {
                    log.Error("A database error occured, Message: " + exception.Message, exception);
                }
            }

            return questions;
        }

        public int? GetIdByQuestion(string question)
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("Lpq_GetIdByQuestion");
            database.AddInParameter(dbCommand, "@Question", System.Data.DbType.String, question);

            object result = database.ExecuteScalar(dbCommand);

            if (result == null)
                return null;

            // The scalar is unboxed straight to int, so the procedure's first column must be an
            // int; when no row is found the method returns null instead.
            return (int)result;


        }

        public string GetQuestionById(int? id)
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("Lpq_GetQuestionById");
            database.AddInParameter(dbCommand, "@Id", System.Data.DbType.String, id);

            object result = database.ExecuteScalar(dbCommand);

            if (result == null)
                return null;


            // Any non-null scalar is returned as its ToString text.
            return result.ToString();
        }
    }
}
