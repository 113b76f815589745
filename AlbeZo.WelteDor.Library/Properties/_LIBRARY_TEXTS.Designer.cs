namespace AlbeZo.WelteDor.Library.Properties
{
	/// <summary>
	/// The resource class of _LIBRARY_TEXTS.resx, the texts that describe each LogType; a
	/// ResourceManager made from this type reads them.
	/// </summary>
	public class _LIBRARY_TEXTS
	{
	}
}
