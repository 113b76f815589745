/*
 * Console tool that resets the stored admin password once two security questions are answered
 * correctly. It loads one Setting record, shows each question by the id held in that record, and
 * compares trimmed input with the stored answers. Only when both answers match and the new
 * password is typed twice alike is the password set and saved.
 */
using System;
using ExceptionManager;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Objects;

namespace PassRecovery
{
	class Program
	{
		static void Main(string[] args)	{
			// Registered first, before any other call in Main runs.
			UnhandledExceptionManager.AddHandler(true);
			SettingsDAO settingsDAO = new SettingsDAO();
			LpqDAO lpqDAO = new LpqDAO();

			Setting s = settingsDAO.Get();

			Console.WriteLine(@"#############################################################");
			Console.WriteLine(@"#                                                           #");
			Console.WriteLine(@"#                WelteDor Password Recovery                  #");
			Console.WriteLine(@"#                                                           #");
			Console.WriteLine(@"#############################################################");
			Console.WriteLine(@"");
			Console.WriteLine(@"Please answer the following questions to reset your password.");
			Console.WriteLine(@"");
			Console.WriteLine(@"Question 1:");
			Console.WriteLine(lpqDAO.GetQuestionById(s.Lpq1Id));
			Console.Write(@"Answer: ");
			string answer1 = Console.ReadLine();
			// Both sides are trimmed but case is kept, so "Blue " matches "Blue" and "blue" does
			// not.
			if (answer1.Trim() == s.Lpq1Ans.Trim())	{
				Console.WriteLine(@"");
				Console.WriteLine(@"Question 2:");
				Console.WriteLine(lpqDAO.GetQuestionById(s.Lpq2Id));
				Console.Write(@"Answer: ");
				string answer2 = Console.ReadLine();
				if (answer2.Trim() == s.Lpq2Ans.Trim())	{
					Console.WriteLine(@"");
					Console.WriteLine(@"Please type in your new password:");
					string newPass = Console.ReadLine();
					Console.WriteLine(@"");
					Console.WriteLine(@"Please retype in your new password:");
					string newPass2 = Console.ReadLine();
					Console.WriteLine(@"");

					// The trimmed value is both compared and stored, so surrounding spaces are not
					// passed to SetAdminPassword.
					if (newPass.Trim() == newPass2.Trim()) {
						s.SetAdminPassword(newPass2.Trim());
						// This is the only save; a wrong answer exits with code 1, and a mismatch
						// just prints a message and returns.
						settingsDAO.Save(s);
						Console.WriteLine("");
						Console.WriteLine(@"Your Password has been reset, Press Enter to Exit.");
						Console.ReadLine();
					} else 	{
						Console.WriteLine(@"Your Passwords do not match!");
					}
				} else 	{
					Console.WriteLine(@"Answer for Question 2 is incorrect.");
					Environment.Exit(1);
				}
			} else {
				Console.WriteLine(@"Answer for Question 1 is incorrect.");
				Environment.Exit(1);
			}
		}
	}
}
