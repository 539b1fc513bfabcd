/*
 * An attribute that carries a resource key and resolves it to label text on demand.
 */
using System;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	internal sealed class LocalizedLabelAttribute : Attribute
	{
		private readonly string _resourceKey;
		public LocalizedLabelAttribute(string resourceKey)
		{
			_resourceKey = resourceKey;
		}

		public string ResourceKey { get { return _resourceKey; } }
		/// <summary>
		/// The value is not cached, so each read looks it up again under the current UI culture.
		/// </summary>
		public string ResourceValue { get { return Resources.ResourceManager.GetString(_resourceKey); } }
	}
}
