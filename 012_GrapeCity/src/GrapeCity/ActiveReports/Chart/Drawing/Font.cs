using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Drawing
{
	/// <summary>
	/// A font of a chart item: family, size in points and style.
	/// </summary>
	public sealed class Font
	{
		public Font(string name, float size, FontStyle style)
		{
			Name = name;
			Size = size;
			Style = style;
		}

		public string Name { get; }

		public float Size { get; }

		public FontStyle Style { get; }
	}
}
