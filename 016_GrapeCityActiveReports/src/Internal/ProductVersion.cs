using System.Reflection;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// The version of this assembly.
	/// </summary>
	internal static class ProductVersion
	{
		public static readonly int MajorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;
	}
}
