/*
 * Opens embedded resource streams from the assembly containing this class by joining a fixed
 * prefix, a dot and the relative name, and throws instead of returning null when nothing matches.
 */
using System;
using System.IO;
using System.Reflection;
namespace GrapeCity.ActiveReports.Core.Rdl.Embedded
{
	internal class EmbeddedResourceLoader
	{
		private static readonly Assembly Assembly;
		private static string Prefix;
		public static Stream GetStream(string resourceRelativeName)
		{
			// For example, "a.txt" is looked up as "GrapeCity.ActiveReports.Rdl.a.txt".
			Stream stream = Assembly.GetManifestResourceStream(Prefix + "." + resourceRelativeName);
			if (stream == null)
			{
				throw new ArgumentOutOfRangeException("resourceRelativeName", "Embedded resource not found: " + Prefix + "." + resourceRelativeName);
			}
			return stream;
		}
		static EmbeddedResourceLoader()
		{
			Assembly = typeof(EmbeddedResourceLoader).Assembly;
			Prefix = "GrapeCity.ActiveReports.Rdl";
		}
	}
}
