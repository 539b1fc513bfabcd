namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// The reporting configuration as the renderers read it.
	/// </summary>
	public interface IConfigurationManager
	{
		/// <summary>The custom report item types, by the type names templates give them.</summary>
		ReportItemsConfigurationDictionary ReportItems { get; }
	}
}
