/*
 * Reads the LPQuestions table: it lists all question texts, looks up a question's Id by its text,
 * and looks up its text by Id. Unlike the other data classes, questions are read and matched as
 * plain text with no encryption. Each method opens the default configured database by itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace AlbeZo.WelteDor.Data
{
	/// <summary>
	/// Summary description for LpqDAO.
	/// </summary>
	public class LpqDAO
	{

		public ArrayList GetQuestions()
		{
			ArrayList exclusions = new ArrayList();
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT [Question]
																FROM dbo.LPQuestions");
			DataSet ds = database.ExecuteDataSet(dbCommand);

			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				// Values are added just as the DataRow returns them, so the list holds objects
				// rather than converted strings.
				exclusions.Add(dr[0]);
			}

			return exclusions;
		}

		public int? GetIdByQuestion(string question)
		{
			#region Arguement Exception Checking
			if(question == null || question.Length <= 0)
				throw new ArgumentNullException("question");
			#endregion

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT Id
																FROM LPQuestions
																WHERE (Question = @Question)");
			database.AddInParameter(dbCommand, "@Question", DbType.String, question);

			object id = database.ExecuteScalar(dbCommand);
			// ExecuteScalar gives null when no question has this text, and the method passes that
			// on as null.
			if(id == null)
				return null;
			return (int)id;
		}

		public string GetQuestionById(int? id)
		{
			#region Arguement Exception Checking
			if(id == null)
				throw new ArgumentNullException("id");
			#endregion

			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetSqlStringCommand(@"SELECT Question
																	FROM LPQuestions
																	WHERE ([Id] = @Id)");
			database.AddInParameter(dbCommand, "@Id", DbType.String, id);

			object question = database.ExecuteScalar(dbCommand);
			// A missing Id yields null from ExecuteScalar; otherwise the stored value is returned
			// as a string.
			if(question == null)
				return null;
			return question.ToString();
		}
	}
}
