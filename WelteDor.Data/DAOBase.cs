/*
 * Abstract base giving every subclass a shared logger named DAOBase rather than after the
 * subclass.
 */
using System.Reflection;

using log4net;

namespace WelteDor.Data
{
    public abstract class DAOBase
    {
        #region Logger
        protected readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
