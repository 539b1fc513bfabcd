using GrapeCity.Viewer.Common.Implementation;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A page as the viewer shows it: its size in inches and the device it is drawn for.
	/// </summary>
	public abstract class PageView
	{
		protected PageView(DeviceKind device)
		{
			Device = device;
		}

		public DeviceKind Device { get; }

		/// <summary>
		/// Size of the page in inches.
		/// </summary>
		public abstract Size Size { get; }

		/// <summary>
		/// A copy of the view that keeps its drawing in the given format.
		/// </summary>
		public abstract CachedPageView AsCachable(CacheFormat format);
	}
}
