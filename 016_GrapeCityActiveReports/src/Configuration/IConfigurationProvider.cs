namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// Gives the configuration sections of the reporting library.
	/// </summary>
	public interface IConfigurationProvider
	{
		/// <summary>
		/// Gets the object a configuration section's handler built, or null when there is no such section.
		/// </summary>
		object GetSection(string sectionName);
	}
}
