using System.Collections.Specialized;
using GrapeCity.ActiveReports.Extensibility.Rendering;

namespace GrapeCity.ActiveReports.Export.Rdf
{
	/// <summary>
	/// Rdf export settings.
	/// </summary>
	public sealed class Settings : ISettings
	{
		/// <summary>
		/// Pagination is on unless the settings say otherwise.
		/// </summary>
		private bool _pagination = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="Settings"/> class.
		/// </summary>
		public Settings()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Settings"/> class with given settings.
		/// </summary>
		/// <param name="settings">Rendering settings.</param>
		public Settings(NameValueCollection settings)
		{
			DeserializeSettings(settings);
		}

		/// <summary>
		/// Gets or sets value indicating whether content of the render should be separated into pages.
		/// </summary>
		public bool Pagination
		{
			get { return _pagination; }
			set { _pagination = value; }
		}

		/// <inheritdoc/>
		NameValueCollection ISettings.GetSettings()
		{
			return SerializeSettings();
		}

		/// <inheritdoc/>
		void ISettings.ApplySettings(NameValueCollection settings)
		{
			DeserializeSettings(settings);

		}

		private NameValueCollection SerializeSettings()
		{
			return new NameValueCollection
			{
				[nameof(Pagination)] = Pagination.ToString()
			};
		}

		internal void DeserializeSettings(NameValueCollection settings)
		{
			if (settings == null)
			{
				return;
			}
			var pagination = settings[nameof(Pagination)];
			// A missing or empty key keeps the current value.
			if (!string.IsNullOrEmpty(pagination))
			{
				// Only "true", in any case, enables pagination. Any other non-empty value, such as
				// "yes", turns it off.
				Pagination = string.Compare(pagination, "true", System.StringComparison.InvariantCultureIgnoreCase) == 0;
			}
		}

		/// <summary>
		/// Converts a <see cref="Settings"/> class to <see cref="NameValueCollection"/>.
		/// </summary>
		/// <param name="settings"><see cref="Settings"/> instance.</param>
		/// <returns>Name-value collection.</returns>
		public static implicit operator NameValueCollection(Settings settings)
		{
			// The conversion yields only the Pagination key.
			return ((ISettings)settings).GetSettings();
		}
	}
}
