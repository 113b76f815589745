using System;
using System.ComponentModel;
using System.Resources;

namespace AlbeZo.WelteDor.Library.Enumerations
{
	/// <summary>
	/// A description read from a strongly typed resource class by its key, so enum members show
	/// text in the current UI culture.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private ResourceManager m_resourceManager;
		private string m_resourceKey;

		/// <summary>
		/// Takes the resource class (which has a static ResourceManager) and the key.
		/// </summary>
		public LocalizedDescriptionAttribute(Type resourceType, string resourceKey)
		{
			m_resourceManager = new ResourceManager(resourceType);
			m_resourceKey = resourceKey;
		}

		/// <summary>
		/// The resource string for the key, or the key itself when there is none.
		/// </summary>
		public override string Description
		{
			get
			{
				string description = m_resourceManager.GetString(m_resourceKey);
				return description ?? m_resourceKey;
			}
		}
	}
}
