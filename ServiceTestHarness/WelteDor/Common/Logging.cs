/*
 * Exposes one shared log4net logger, named for the Logging class, through a static field.
 */
using log4net;
using System.Reflection;

namespace WelteDor.Common
{
    public class Logging
    {
        // logger object
        public static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Logging()
        {
        }
    }
}
