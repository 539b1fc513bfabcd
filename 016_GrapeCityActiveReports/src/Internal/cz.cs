using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Description attribute from resource attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private readonly string _resourceName;
		/// <summary>
		/// The key is resolved on each read of Description, so the text follows the current UI
		/// culture of the resource manager.
		/// </summary>
		internal LocalizedDescriptionAttribute(string resourceName)
		{
			_resourceName = resourceName;
		}

		/// <summary>
		/// Returns null when the resource key is not found, so no description is shown.
		/// </summary>
		public override string Description => Resources.ResourceManager.GetString(_resourceName);
	}

	/// <summary>
	/// Display name attribute from resource attribute.
	/// </summary>
	internal class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		private readonly string _resourceName;

		/// <summary>
		/// Initializes a new instance of LocalizedDisplayNameAttribute with specified
		/// resource name.
		/// </summary>
		/// <param name="resourceName">Resource name for display-name.</param>
		public LocalizedDisplayNameAttribute(string resourceName)
		{
			_resourceName = resourceName;
		}

		/// <summary>
		/// Looked up on each access; a missing key yields a null display name.
		/// </summary>
		public override string DisplayName => Resources.ResourceManager.GetString(_resourceName);
	}
}
