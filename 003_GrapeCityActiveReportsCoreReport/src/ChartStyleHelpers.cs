/*
 * Static predicates that report whether chart actions, bar settings, lines and series borders
 * still carry default or unset values. The string constants are the defaults the line and border
 * checks compare against, and PlotConfig uses the same constants to build its initial bar line.
 * The line checks accept a line either when it matches the given style, width and color, or when
 * all three are inherited or empty.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using Line = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Line;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class ChartStyleHelpers
	{
		public const string BarLineStyleDefault = "Solid";
		public const string ConnectingStyleDefault = "None";
		public const string LineWidthDefault = "1pt";
		public const string LineColorDefault = "Black";

		/// <summary>
		/// Returns true only for a non-null action that has no apply parameters, bookmark link,
		/// drillthrough report name, drillthrough parameters or hyperlink. A null action gives
		/// false.
		/// </summary>
		public static bool SkipAction(Action action)
		{
			return action != null && action.ApplyParameters == null && action.BookmarkLink.IsNullOrEmpty() && action.Drillthrough.ReportName.IsNullOrEmpty()
				&& action.Drillthrough.Parameters.Count == 0 && action.Hyperlink.IsNullOrEmpty();
		}

		/// <summary>
		/// True when none of the five optional sizing values has been set.
		/// </summary>
		internal static bool IsBarSettingsDefault(BarSettings settings)
		{
			return !settings.Overlap.HasValue && !settings.BottomWidth.HasValue && !settings.TopWidth.HasValue
			                           && !settings.Width.HasValue && !settings.BottomWidth.HasValue && !settings.NeckHeight.HasValue;
		}

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, this reads as (all three match the defaults)
		/// || IsLineEmpty. A line of "None", "1pt", "Black" qualifies, and so does a line whose
		/// three values are all inherited or empty.
		/// </summary>
		public static bool IsConnectingLineDefault(Line line)
		{
			return line.Style == ConnectingStyleDefault 
			       && line.Width == LineWidthDefault
				   && line.Color == LineColorDefault
			       || IsLineEmpty(line);
		}

		/// <summary>
		/// Same shape as IsConnectingLineDefault, except the default style is "Solid". This is the
		/// style PlotConfig gives BarLineStyle, so a fresh config passes.
		/// </summary>
		public static bool IsBarLineDefault(Line line)
		{
			return line.Style == BarLineStyleDefault
			       && line.Width == LineWidthDefault
			       && line.Color == LineColorDefault
			       || IsLineEmpty(line);
		}

		/// <summary>
		/// The caller supplies the expected values, which are compared with ==.
		/// </summary>
		public static bool IsLineDefaultOrEmpty(Line line, ExpressionInfo style, 
			ExpressionInfo width, ExpressionInfo color)
		{
			return line.Style == style
			       && line.Width == width
			       && line.Color == color
			       || IsLineEmpty(line);
		}

		/// <summary>
		/// Each of width, color and style must separately be inherited or empty. One set value
		/// makes the line non-empty.
		/// </summary>
		public static bool IsLineEmpty(Line line)
		{
			return (line.Width.IsInheritedValue() || line.Width.IsNullOrEmpty()) 
			       && (line.Color.IsInheritedValue() || line.Color.IsNullOrEmpty()) 
			       && (line.Style.IsInheritedValue() || line.Style.IsNullOrEmpty());
		}


		/// <summary>
		/// Width must be "1pt" and style "None" exactly. Color may be "Black" or inherited.
		/// </summary>
		public static bool IsSeriesBorderDefault(Border border)
		{
			return border.Width == LineWidthDefault
			       && (border.Color.IsInheritedValue() || border.Color == LineColorDefault)
			       && border.Style == ConnectingStyleDefault;
		}

		/// <summary>
		/// Unlike IsLineEmpty, an empty color does not count here; only an inherited color does.
		/// </summary>
		public static bool IsSeriesBorderNullOrEmpty(Border border)
		{
			return (border.Width.IsInheritedValue() || border.Width.IsNullOrEmpty())
			       && border.Color.IsInheritedValue()
				   && (border.Style.IsInheritedValue() || border.Style.IsNullOrEmpty());
		}
	}
}
