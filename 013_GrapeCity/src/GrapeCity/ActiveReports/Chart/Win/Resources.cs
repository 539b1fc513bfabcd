namespace GrapeCity.ActiveReports.Chart.Win
{
	/// <summary>The designer's images (Resources.resx beside this file).</summary>
	internal static class Resources
	{
		private static System.Resources.ResourceManager resourceManager;

		public static System.Resources.ResourceManager ResourceManager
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
