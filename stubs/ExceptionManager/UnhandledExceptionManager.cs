// Stand-in for the ExceptionManager library's unhandled-exception handler that PassRecovery
// installs: only AddHandler, which writes an unhandled exception to the console and ends the
// program.
using System;

namespace ExceptionManager
{
	public class UnhandledExceptionManager
	{
		/// <summary>
		/// Installs the handler for the current application domain; consoleApp tells that the
		/// report goes to the console.
		/// </summary>
		public static void AddHandler(bool consoleApp)
		{
			AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
			{
				Console.Error.WriteLine("An unhandled exception occurred: " + e.ExceptionObject);
				Environment.Exit(1);
			};
		}
	}
}
