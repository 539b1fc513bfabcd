namespace GrapeCity.ActiveReports.Chart.Win
{
	/// <summary>
	/// The designer's art (chart type gallery images), looked up by name. The art is missing from the
	/// first commit: Resources.resx ships empty, so every image is null.
	/// </summary>
	internal static class Resources
	{
		private static System.Resources.ResourceManager resourceManager;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
					resourceManager = new System.Resources.ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);
				return resourceManager;
			}
		}
	}
}
