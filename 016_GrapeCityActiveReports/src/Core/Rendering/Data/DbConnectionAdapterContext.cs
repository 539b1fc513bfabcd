namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// What an adapter knows of the report when it sets a connection string.
	/// </summary>
	public sealed class DbConnectionAdapterContext
	{
		public DbConnectionAdapterContext(ResourceLocator resourceLocator)
		{
			ResourceLocator = resourceLocator;
		}

		/// <summary>
		/// Locates the report's resources; its base resolves relative file paths. May be null.
		/// </summary>
		public ResourceLocator ResourceLocator { get; }
	}
}
