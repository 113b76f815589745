/*
 * Declares an empty type that has only a parameterless constructor.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Data
{
    public class TimesDAO
    {
        public TimesDAO()
        {
        }
    }
}
