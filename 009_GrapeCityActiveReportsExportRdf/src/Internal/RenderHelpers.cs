using System;
using System.Drawing;
using System.Globalization;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using FontStyle = GrapeCity.ActiveReports.Drawing.FontStyle;
using FontWeight = GrapeCity.ActiveReports.Drawing.FontWeight;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Conversions from the styles and areas of the layout to the settings and coordinates of a page.
	/// </summary>
	internal static class RenderHelpers
	{
		private const float TwipsPerInch = 1440f;

		/// <summary>
		/// The device the report is rendered for: paper when the output is paginated, else the screen.
		/// </summary>
		public static TargetDevice GetTargetDevice(IReport report, Settings settings)
			=> new TargetDevice(settings.Pagination ? TargetDeviceKind.Paper : TargetDeviceKind.Screen, InteractivityType.Static, new string[0], settings.Pagination, false);

		/// <summary>
		/// Whether the area's item is hidden.
		/// </summary>
		public static bool IsHidden(ILayoutArea area) => area.ReportItem != null && area.ReportItem.Hidden;

		/// <summary>
		/// The bounds of the area on its page, in inches: areas are placed in twips relative to their parent.
		/// </summary>
		public static RectangleF GetBounds(ILayoutArea area)
		{
			float left = 0, top = 0;
			for (var a = area; a != null; a = a.Parent)
			{
				left += a.Left;
				top += a.Top;
			}
			return new RectangleF(left / TwipsPerInch, top / TwipsPerInch, area.Width / TwipsPerInch, area.Height / TwipsPerInch);
		}

		/// <summary>
		/// Moves the bounds in by the style's padding.
		/// </summary>
		public static void ApplyPadding(IStyle style, ref RectangleF bounds)
		{
			if (style == null)
				return;
			float left = Inches(style.PaddingLeft), top = Inches(style.PaddingTop);
			bounds = new RectangleF(bounds.X + left, bounds.Y + top,
				Math.Max(0, bounds.Width - left - Inches(style.PaddingRight)), Math.Max(0, bounds.Height - top - Inches(style.PaddingBottom)));
		}

		private static float Inches(Length length) => length.IsUndefined ? 0 : (float)length.ToInches();

		/// <summary>
		/// The colour of a style value: a name ("Red"), "#RRGGBB" or "#AARRGGBB"; none is transparent.
		/// </summary>
		public static Color GetColor(string color)
		{
			if (string.IsNullOrEmpty(color))
				return Color.Transparent;
			if (color[0] == '#' && int.TryParse(color.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
				return Color.FromArgb(color.Length == 7 ? unchecked((int)0xFF000000) | argb : argb);
			return Color.FromName(color);
		}

		/// <summary>
		/// The pen of a border style; a missing style, "None" or an unknown one draws no line.
		/// </summary>
		public static PenStyles GetPenStyle(string borderStyle)
		{
			switch (borderStyle)
			{
				case "Solid":
				case "Double":
				case "Groove":
				case "Ridge":
				case "Inset":
				case "Outset":
					return PenStyles.Solid;
				case "Dashed":
					return PenStyles.Dash;
				case "Dotted":
					return PenStyles.Dot;
				case "DashDot":
					return PenStyles.DashDot;
				case "DashDotDot":
					return PenStyles.DashDotDot;
				default:
					return PenStyles.None;
			}
		}

		/// <summary>
		/// The pen width of a border width, in half points; no width is 1 point.
		/// </summary>
		public static short GetPenWidth(Length width) => (short)Math.Max(1, Math.Round((width.IsUndefined ? 1 : width.ToPoints()) * 2));

		/// <summary>
		/// The alignment of text by the style's value; "General" (or none) puts numbers and dates right and
		/// other text left.
		/// </summary>
		public static TextAlignment GetTextAlign(string textAlign, object value)
		{
			switch (textAlign)
			{
				case "Center": return TextAlignment.Center;
				case "Right": return TextAlignment.Right;
				case "Left": return TextAlignment.Left;
				case "Justify": return TextAlignment.Justify;
				default:
					return value is DateTime || (value != null && !(value is string) && !(value is bool) && IsNumber(value))
						? TextAlignment.Right : TextAlignment.Left;
			}
		}

		private static bool IsNumber(object value) => Type.GetTypeCode(value.GetType()) >= TypeCode.SByte && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal;

		/// <summary>
		/// The font of a style: family (Arial when none), size (10 points when none), italic, weight and
		/// decoration.
		/// </summary>
		public static RenderFont GetFont(IStyle style) => new RenderFont(GetFontInfo(style));

		/// <summary>
		/// Whether the font is the font of the style.
		/// </summary>
		public static bool FontEquals(RenderFont font, IStyle style)
		{
			var info = GetFontInfo(style);
			return font.Info.Family == info.Family && font.Info.Size == info.Size && font.Info.Style == info.Style
				&& font.Info.Weight == info.Weight && font.Info.Decoration == info.Decoration;
		}

		private static FontInfo GetFontInfo(IStyle style)
		{
			var decoration = FontDecoration.None;
			if (style.TextDecoration == "Underline") decoration = FontDecoration.Underline;
			if (style.TextDecoration == "LineThrough") decoration = FontDecoration.Strikethrough;
			return new FontInfo(string.IsNullOrEmpty(style.FontFamily) ? "Arial" : style.FontFamily,
				style.FontSize.IsUndefined ? 10f : (float)style.FontSize.ToPoints(),
				style.FontStyle == "Italic" ? FontStyle.Italic : FontStyle.Normal,
				GetWeight(style.FontWeight), decoration);
		}

		private static FontWeight GetWeight(string weight)
		{
			switch (weight)
			{
				case "SemiBold": return FontWeight.SemiBold;
				case "Bold":
				case "ExtraBold":
				case "Heavy":
					return FontWeight.Bold;
				default: return FontWeight.Normal;
			}
		}
	}
}
