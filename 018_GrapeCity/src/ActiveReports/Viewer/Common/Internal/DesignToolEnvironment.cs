using System.ComponentModel;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// Whether the viewer's code runs in an application or inside a design tool that shows the viewer.
	/// </summary>
	internal static class DesignToolEnvironment
	{
		public static bool NotInDesignTool => LicenseManager.UsageMode != LicenseUsageMode.Designtime;
	}
}
