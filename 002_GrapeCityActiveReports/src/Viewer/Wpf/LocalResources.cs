using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Viewer.Wpf
{
	/// <summary>
	/// Contains localizable resources for the application.
	/// </summary>
	public sealed class LocalResources
	{
		/// <summary>
		/// The default constructor.
		/// </summary>
		public LocalResources()
		{
		}

		private static readonly WpfResources _resources;

		public WpfResources Resources
		{
			get
			{
				return _resources;
			}
		}

		/// <summary>
		/// Runs once per process, before the first use of the resources, so embedded resources are
		/// injected before they are read.
		/// </summary>
		static LocalResources()
		{
			_resources = new WpfResources();
			EmbeddedResourceManager.InjectTo(typeof(WpfResources));
		}
	}
}
