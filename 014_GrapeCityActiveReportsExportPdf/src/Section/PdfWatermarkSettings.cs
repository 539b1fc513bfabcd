using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Document.Drawing.Internal;
using GrapeCity.ActiveReports.Export.Pdf.Internal;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.ActiveReports.Tools;
using Color = System.Drawing.Color;

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
	/// <summary>
	/// Represents properties for PDF watermark.
	/// </summary>
	public sealed class PdfWatermarkSettings
	{
		/// <summary>
		/// Defaults here mirror the DefaultValue attributes below, so the designer shows changed
		/// values in bold only when they differ from these.
		/// </summary>
		private const FontStyle DefaultStyle = FontStyle.Regular;
		private static readonly Color DefaultColor = Color.Gray;
		private const string DefaultFontName = "Arial";
		private const bool DefaultPrintOnly = false;
		private const float DefaultFontSize = 20;
		private const float DefaultAngle = 0f;
		private const string DefaultText = "";

		static PdfWatermarkSettings()
		{
			// Runs once per type before first use, so the LocalizedDescription lookups below find
			// their resource strings.
			EmbeddedResourceManager.InjectTo(typeof(Resources));
		}

		/// <summary>
		/// Gets or sets the font style of text.
		/// </summary>
		[DefaultValue(DefaultStyle)]
		[LocalizedDescription("Desc_WatermarkFontStyle")]
		public FontStyle FontStyle { get; set; }
		/// <summary>
		/// Gets or sets the angle in degrees in which the watermark will be rotated counter clockwise.
		/// </summary>
		[DefaultValue(DefaultAngle)]
		[LocalizedDescription("Desc_WatermarkAngle")]
		public float Angle { get; set; }
		/// <summary>
		/// Gets or sets watermark text. 
		/// </summary>
		[DefaultValue(DefaultText)]
		[LocalizedDescription("Desc_WatermarkTitle")]
		public string Text { get; set; } = DefaultText;
		/// <summary>
		/// Gets or sets a value which indicates whether the watermark is visible when the page is printed.
		/// False, the watermark is visible when the page is printed. 
		/// </summary>
		[DefaultValue(DefaultPrintOnly)]
		[LocalizedDescription("Desc_WatermarkPrintOnly")]
		public bool PrintOnly { get; set; }
		/// <summary>
		/// Gets or sets the font name of watermark. 
		/// </summary>
		[DefaultValue(DefaultFontName)]
		[LocalizedDescription("Desc_WatermarkFont")]
		[Editor("System.Drawing.Design.FontNameEditor, System.Drawing.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeConverter(typeof(FontNameConverter))]
		public string FontName { get; set; } = DefaultFontName;
		/// <summary>
		/// Gets or sets the font size of text in watermark.
		/// </summary>
		[DefaultValue(DefaultFontSize)]
		[LocalizedDescription("Desc_WatermarkFontSize")]
		public float FontSize { get; set; } = DefaultFontSize;
		/// <summary>
		/// Gets or sets the color used to display watermark.
		/// </summary>
		[DefaultValue(typeof(Color), "Color.Gray")]
		[LocalizedDescription("Desc_WatermarkColor")]
		public Color Color { get; set; } = DefaultColor;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void ApplySettings(System.Collections.Specialized.NameValueCollection settings)
		{
			// A null collection leaves every property as it is; a non-null one always rewrites
			// Text, Color and FontName.
			if(settings == null)
				return;
			// A missing key falls back to the default's text ("0"), which parses in any culture,
			// so Angle is reset to the default rather than kept.
			if (float.TryParse(settings["WatermarkAngle"] ?? DefaultAngle.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float nAngle))
				this.Angle = nAngle;
			// NumberStyles.Any also accepts thousands separators and currency symbols, so "1,020"
			// parses as 1020 here; the angle uses the stricter NumberStyles.Float.
			if (float.TryParse(settings["WatermarkFontSize"] ?? DefaultFontSize.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out float nSize))
				this.FontSize = nSize;

			// Parsing ignores case, so "bold" and "Bold" both match; text that names no member
			// leaves FontStyle unchanged.
			string fontStyle = settings["WatermarkFontStyle"] ?? DefaultStyle.ToString();
			if (Enum.TryParse<FontStyle>(fontStyle, true, out FontStyle style))
				this.FontStyle = style;

			string printOnly = settings["WatermarkPrintOnly"] ?? DefaultPrintOnly.ToString();
			if (bool.TryParse(printOnly, out bool bPrintOnly))
				this.PrintOnly = bPrintOnly;

			// Unlike the other keys, the title has no fallback: a missing key sets Text to null,
			// not to the empty default.
			this.Text = settings["WatermarkTitle"];
			this.Color = ParseColor(settings["WatermarkColor"]);
			this.FontName = settings["WatermarkFontName"] ?? DefaultFontName;
		}

		/// <summary>
		/// An integer string is read as packed ARGB first; anything else goes through the ToColor
		/// extension, and an empty result falls back to gray.
		/// </summary>
		private static Color ParseColor(string color)
		{
			if (int.TryParse(color, out int argb))
				return Color.FromArgb(argb);

			var parsed = color.ToColor(DefaultColor);
            if (!parsed.IsEmpty)
                return parsed;
			
			return DefaultColor;
		}
	}
}
