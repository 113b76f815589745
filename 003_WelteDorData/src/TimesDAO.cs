using Microsoft.Practices.EnterpriseLibrary.Data;
using WelteDor.Library.Exceptions;
using WelteDor.Library.Objects;

namespace WelteDor.Data
{
    /// <summary>
    /// Holds no members and touches no data.
    /// </summary>
    public class TimesDAO
    {
        public TimesDAO()
        {
        }
    }
}
