using System.Diagnostics;
using System.Reflection;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Product information read from this assembly.
	/// </summary>
	internal static class ProductInfo
	{
		/// <summary>
		/// The copyright of this assembly, or null when it has no file.
		/// </summary>
		public static string Copyright = GetCopyright();

		private static string GetCopyright()
		{
			var assemblyLocation = Assembly.GetExecutingAssembly().Location;
			if (string.IsNullOrEmpty(assemblyLocation))
			{
				return null;
			}
			return FileVersionInfo.GetVersionInfo(assemblyLocation)?.LegalCopyright;
		}
	}
}
