namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// Reads the configuration sections from the application's configuration file.
	/// </summary>
	public sealed class DefaultConfigurationProvider : IConfigurationProvider
	{
		public object GetSection(string sectionName) => System.Configuration.ConfigurationManager.GetSection(sectionName);
	}
}
