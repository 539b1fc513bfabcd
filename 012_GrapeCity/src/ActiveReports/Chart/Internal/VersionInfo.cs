/*
 * Holds a version string constant equal to the one in ChartAssemblyNames.
 */
using System;

namespace ActiveReports.Chart.Internal
{
	internal static class VersionInfo
	{
		public const string Version = "19.0.0.0";
	}
}
