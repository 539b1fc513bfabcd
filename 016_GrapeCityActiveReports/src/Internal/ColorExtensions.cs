using System.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Writes colors as CSS text.
	/// </summary>
	internal static class ColorExtensions
	{
		/// <summary>
		/// The color's name when it has one, else #RRGGBB.
		/// </summary>
		public static string ToHtml(this Color color) => ColorTranslator.ToHtml(color);
	}
}
