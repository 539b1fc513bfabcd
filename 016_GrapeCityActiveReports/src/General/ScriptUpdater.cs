using System.Text.RegularExpressions;

namespace GrapeCity.ActiveReports.General
{
	/// <summary>
	/// Brings names written under the maker's former root namespace up to date.
	/// </summary>
	internal static class ScriptUpdater
	{
		private static readonly Regex FormerRoot = new Regex(@"(?<![\w.])DataDynamics\.", RegexOptions.Compiled);

		/// <summary>
		/// The name with each namespace that starts with the former root ("DataDynamics.") started with the library's
		/// root ("GrapeCity.") instead; the names of generic arguments too.
		/// </summary>
		public static string ReplaceDataDynamicsNames(string name)
			=> string.IsNullOrEmpty(name) ? name : FormerRoot.Replace(name, "GrapeCity.");
	}
}
