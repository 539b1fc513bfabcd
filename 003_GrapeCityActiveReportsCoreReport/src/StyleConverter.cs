/*
 * Turns report IStyle settings into chart option objects: element fill and stroke, line style,
 * text style, paddings, dash arrays and text decoration. Lengths are turned into pixels by
 * dividing twips by 15, so 1pt (20 twips) is about 1.33 px. Dash patterns come from
 * BorderDrawingStyle names, and the IStyle overload parses the style text ignoring case.
 */
using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using FontStyle = GrapeCity.DataVisualization.Chart.FontStyle;
using FontWeight = GrapeCity.ActiveReports.PageReportModel.FontWeight;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal static class StyleConverter
  {
    public static StyleOption GetElementStyle(IStyle s)
        {
            return new StyleOption
            {
                fill = ChartUtility.CreateColorOption(s.BackgroundColor),
                stroke = string.IsNullOrEmpty(s.DefaultBorderColor) ? null : ChartUtility.CreateColorOption(s.DefaultBorderColor),
                strokeDasharray = GetDashArray(s),
                strokeWidth = GetStrokeWidth(s)
            };
        }

        public static BackgroundStyle GetLineStyle(IStyle s)
        {
            var defaultStyle = new StyleOption()
            {
                stroke = string.IsNullOrEmpty(s.DefaultBorderColor) ? ChartUtility.CreateColorOption("Black") : ChartUtility.CreateColorOption(s.DefaultBorderColor),
                strokeWidth = GetStrokeWidth(s),
                strokeDasharray = GetDashArray(s),
            };
            return defaultStyle;
        }

        public static TextStyleOptions GetTextStyle(IStyle s)
        {
            // If parsing fails, the out value is the enum's default. FontStyle parsing ignores
            // case, but FontWeight parsing does not.
            Enum.TryParse(s.FontStyle, true, out FontStyle fontStyle);
            Enum.TryParse(s.FontWeight, out FontWeight fw);
            // Only "tb-rl", in any case, selects top-to-bottom writing; every other value keeps
            // the default.
            var bWritingMode = string.Equals(s.WritingMode, "tb-rl", StringComparison.InvariantCultureIgnoreCase) ? TextWritingMode.TopToBottomRightToLeft : TextWritingMode.Default;
            return new TextStyleOptions
            {
                color = s.Color,
                fontFamily = s.FontFamily,
                fontSize = $"{s.FontSize.ToPoints()}pt",
                fontStyle = fontStyle,
                fontWeight = FixFontWeight(fw),
                textDecoration = GetTextDecorationOption(s),
                writingMode = bWritingMode
            };
        }

    /// <summary>
    /// Replaces the relative weights Lighter and Bolder with the fixed extremes Thin and Black,
    /// then returns the weight's underlying enum number as text.
    /// </summary>
    private static string FixFontWeight(FontWeight fw)
    {
      switch (fw)
      {
        case FontWeight.Lighter:
          {
            fw = FontWeight.Thin;
            break;
          }
        case FontWeight.Bolder:
          {
            fw = FontWeight.Black;
            break;
          }
      }

      return ((int)fw).ToString();
    }

    public static MarginOptions GetPaddings(IStyle s)
        {
            return new MarginOptions
            {
                left = ChartUtility.CreateValueOption((s.PaddingLeft.ToTwips()) / 15f, ValueOptionType.Pixel),
                right = ChartUtility.CreateValueOption((s.PaddingRight.ToTwips()) / 15f, ValueOptionType.Pixel),
                top = ChartUtility.CreateValueOption((s.PaddingTop.ToTwips()) / 15f, ValueOptionType.Pixel),
                bottom = ChartUtility.CreateValueOption((s.PaddingBottom.ToTwips()) / 15f, ValueOptionType.Pixel)
            };
        }

        public static float GetStrokeWidth(IStyle s)
        {
            // A style of "none", in any case, gives width 0 whatever the set width is; otherwise
            // the width is converted from twips to pixels.
            return s.DefaultBorderStyle.ToLower() == "none" ? 0.0f : (s.DefaultBorderWidth.ToTwips() / 15f);
        }

        public static string GetDashArray(IStyle s)
        {
            // Enum.Parse ignores case but throws when the style text is not a BorderDrawingStyle
            // name.
            return GetDashArray((BorderDrawingStyle)Enum.Parse(typeof(BorderDrawingStyle), s.DefaultBorderStyle, true));
        }

        public static string GetDashArray(BorderDrawingStyle s)
        {
            // Solid, NotSet and any unlisted style keep "0", a dash array with no gaps.
            string str = "0";
            switch (s)
            {
                case BorderDrawingStyle.Dotted:
                    str = "1, 1";
                    break;
                case BorderDrawingStyle.Dashed:
                    // The values are comma-separated dash and gap lengths; dashed gives 4 on, 4
                    // off.
                    str = $"{4}, {4}";
                    break;
                case BorderDrawingStyle.DashDotDash:
                    str = $"{4}, {4}, 1, {4}";
                    break;
                case BorderDrawingStyle.DashDotDotDash:
                    str = $"{4}, {4}, 1, {4}, 1, {4}";
                    break;
            }
            return str;
        }

        public static TextDecorationOptions GetTextDecorationOption(IStyle s)
        {
            return new TextDecorationOptions()
            {
                lineThrough = s.TextDecoration.ToLowerInvariant().Contains("linethrough"),
                underline = s.TextDecoration.ToLowerInvariant().Contains("underline"),
                overline = s.TextDecoration.ToLowerInvariant().Contains("overline"),
            };
        }

        /// <summary>
        /// Returns the same width as GetStrokeWidth, widened to double.
        /// </summary>
        public static double GetStrokeWidthOption(IStyle s)
        {
            return GetStrokeWidth(s);
        }
  }
}
