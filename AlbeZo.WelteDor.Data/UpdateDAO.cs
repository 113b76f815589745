/*
 * Declares an internal, empty data-access class with only a parameterless constructor.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace AlbeZo.WelteDor.Data
{
    class UpdateDAO
    {
        #region Constructor
        public UpdateDAO()
        {

        }
        #endregion
    }
}
