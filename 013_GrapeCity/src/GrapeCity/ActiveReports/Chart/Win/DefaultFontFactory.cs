using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Win
{
	/// <summary>The font the designer's forms use: the system's message box font.</summary>
	internal static class DefaultFontFactory
	{
		public static Font DefaultWinFormsFont
		{
			get { return GetDefaultWinFormsFont(8.25f, FontStyle.Regular); }
		}

		public static Font GetDefaultWinFormsFont(float size, FontStyle style)
		{
			return new Font(SystemFonts.MessageBoxFont.FontFamily, size, style);
		}
	}
}
