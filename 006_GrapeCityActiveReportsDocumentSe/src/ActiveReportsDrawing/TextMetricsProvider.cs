using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Drawing.Core;

namespace GrapeCity.ActiveReports.Drawing
{
	/// <summary>
	/// Vertical metrics of a font, in points.
	/// </summary>
	public sealed class FontMetrics
	{
		public FontMetrics(float ascent, float descent, float lineSpacing)
		{
			Ascent = ascent;
			Descent = descent;
			LineSpacing = lineSpacing;
		}

		public float Ascent { get; }
		public float Descent { get; }
		public float LineSpacing { get; }

		/// <summary>
		/// Gets the distance from the top of a line to its baseline.
		/// </summary>
		public float BaseLine => Ascent;
	}

	/// <summary>
	/// Measures text and fonts for layout.
	/// </summary>
	public interface ITextMetricsProvider
	{
		/// <summary>
		/// Gets the vertical metrics of the font.
		/// </summary>
		FontMetrics GetFontMetrics(FontInfo font);
	}

	/// <summary>
	/// Creates the text measurer of a document.
	/// </summary>
	public interface IMetricsProvider
	{
		ITextMetricsProvider CreateMetricsProvider();
	}

	/// <summary>
	/// Measures text through System.Drawing (GDI+, libgdiplus under Mono), which finds the fonts of the system by
	/// family name: the fonts of a fonts factory carry no font data in this build (see <see cref="Core.FontsFactory"/>).
	/// </summary>
	public sealed class TextMetricsProvider : ITextMetricsProvider, IFontNameResolver
	{
		/// <summary>
		/// Settings of text measuring.
		/// </summary>
		public sealed class TextSettings
		{
			/// <summary>
			/// Gets or sets the rules by which text is broken into lines.
			/// </summary>
			public LineBreakingAlgorithm LineBreaking { get; set; }
		}

		public TextMetricsProvider(IFontsFactory fonts) : this(fonts, new TextSettings())
		{
		}

		public TextMetricsProvider(IFontsFactory fonts, TextSettings settings)
		{
		}

		/// <inheritdoc/>
		public FontMetrics GetFontMetrics(FontInfo font)
		{
			var style = font.Weight >= FontWeight.SemiBold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
			using (var gdiFont = new System.Drawing.Font(font.Family, font.Size <= 0 ? 10 : font.Size, style))
			{
				var family = gdiFont.FontFamily;
				if (!family.IsStyleAvailable(style))
					style = System.Drawing.FontStyle.Regular;
				float em = family.GetEmHeight(style);
				return new FontMetrics(font.Size * family.GetCellAscent(style) / em, font.Size * family.GetCellDescent(style) / em, font.Size * family.GetLineSpacing(style) / em);
			}
		}

		/// <summary>
		/// Gets the family that System.Drawing draws <paramref name="fontFamily"/> with (a family the system lacks gives its
		/// substitute).
		/// </summary>
		public string GetFontFamily(string fontFamily)
		{
			if (string.IsNullOrWhiteSpace(fontFamily))
				return null;
			using (var gdiFont = new System.Drawing.Font(fontFamily, 10))
				return gdiFont.FontFamily.Name;
		}
	}
}
