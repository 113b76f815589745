// Stand-in for Enterprise Library's Exception Handling block: a policy logs the exception through
// Logger and asks for no rethrow.
using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
	public static class ExceptionPolicy
	{
		public static bool HandleException(Exception exception, string policyName)
		{
			Logger.Write(exception.ToString(), "Exceptions", 2, 0, TraceEventType.Error, policyName);
			return false;
		}
	}
}
