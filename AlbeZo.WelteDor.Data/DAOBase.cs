/*
 * Abstract base that gives derived data-access classes one log4net logger, named for DAOBase
 * itself.
 */
using System.Reflection;

using log4net;

namespace AlbeZo.WelteDor.Data
{
	/// <summary>
	/// Summary description for DAOBase.
	/// </summary>
	public abstract class DAOBase
	{
		#region Logger
		protected readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		protected DAOBase()
		{
		}
	}
}
