namespace AlbeZo.WelteDor.Data
{
	/// <summary>
	/// Summary description for DAOBase.
	/// </summary>
	public abstract class DAOBase
	{

		/// <summary>
		/// Abstract with only a protected constructor, so it exists solely as a base for DAOs.
		/// </summary>
		protected DAOBase()
		{
		}
	}
}
