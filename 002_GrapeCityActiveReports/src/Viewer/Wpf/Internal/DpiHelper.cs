using GrapeCity.ActiveReports.Viewer.Common.Internal;

namespace GrapeCity.ActiveReports.Viewer.Wpf.Internal
{
	/// <summary>
	/// Resolution of the screen the viewer draws on.
	/// </summary>
	internal static class DpiHelper
	{
		public static float ScreenDpi => GraphicsPageView.ScreenResolution.X;
	}
}
