using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class PaddingConverter
	{
		/// <summary>
		/// Reads padding written as in CSS: one to four numbers (pixels, "px" allowed), all sides, then
		/// top/bottom and left/right, then top, left/right and bottom, then top, right, bottom and left.
		/// Text that isn't such a list gives null.
		/// </summary>
		public static Margin _parse(string text, ExpressionOptions context, bool supportTransparent)
		{
			if (text == null)
				return null;
			var parts = text.Split(new[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 1 || parts.Length > 4)
				return null;
			var values = new double[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				var part = parts[i].EndsWith("px") ? parts[i].Substring(0, parts[i].Length - 2) : parts[i];
				if (!double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
					return null;
			}
			double top = values[0];
			double right = values.Length > 1 ? values[1] : top;
			double bottom = values.Length > 2 ? values[2] : top;
			double left = values.Length > 3 ? values[3] : right;
			return new PaddingOption(default(System.Text.Json.JsonElement?), context?.strictMode) { top = top, right = right, bottom = bottom, left = left };
		}
	}
}
