using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering;
using GrapeCity.Enterprise.Data.Expressions;
using ea = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.AggregateType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Converts the label and tooltip templates of a legacy plot to expressions. A template is text with tokens in
	/// braces, "{name}" or "{name:format}". A token that names a text encoding of the plot (by its caption, or by the
	/// display name of its field) stands for that encoding's aggregated value; "{value}" stands for the first value of
	/// the series. The converted template is the expression that joins the text and those values with "&amp;".
	/// </summary>
	internal static class TemplateConverter
	{
		static readonly Regex Token = new Regex(@"\{([^{}:=]+)(?::([^{}]*))?\}", RegexOptions.Compiled);
		static readonly Regex Resolved = new Regex(@"\{=([^{}]*)\}", RegexOptions.Compiled);

		/// <summary>
		/// Marks each token that names a text encoding of the plot as resolved ("{=expression}"); other tokens stay
		/// as they are, without their format. The format is that of the first token that gives one, else empty.
		/// </summary>
		public static string ConvertEncodingTemplates(string template, LegacyChartPlot source, Plot plot, out string format)
		{
			string firstFormat = string.Empty;
			var result = Token.Replace(template, match =>
			{
				if (firstFormat.Length == 0 && match.Groups[2].Success)
					firstFormat = match.Groups[2].Value.Trim();
				var name = match.Groups[1].Value.Trim();
				var encoding = source.Encodings.Texts.FirstOrDefault(text => NamesField(text.Field.Items.FirstOrDefault(), name));
				if (encoding == null)
					return "{" + name + "}";
				var expression = AggregateConverter.Convert(encoding.Field.Items.First().Value, encoding.Aggregate, ea.None, null);
				return "{=" + ExpressionText(expression) + "}";
			});
			format = firstFormat;
			return result;
		}

		/// <summary>
		/// Resolves "{value}" to the series' first value and joins the template's text and resolved values into one
		/// expression (without its leading "="). A template with nothing resolved comes back as it is.
		/// </summary>
		public static string ConvertFieldValueTemplates(string template, DataSeries series, Plot plot)
		{
			if (string.IsNullOrEmpty(template))
				return template;
			var value = series.Values.FirstOrDefault()?.Value;
			var withValues = value == null ? template : Token.Replace(template, match =>
				string.Equals(match.Groups[1].Value.Trim(), "value", System.StringComparison.OrdinalIgnoreCase)
					? "{=" + ExpressionText(value) + "}"
					: match.Value);
			if (!Resolved.IsMatch(withValues))
				return template;
			var parts = new StringBuilder();
			int position = 0;
			foreach (Match match in Resolved.Matches(withValues))
			{
				AppendText(parts, withValues.Substring(position, match.Index - position));
				Append(parts, "(" + match.Groups[1].Value + ")");
				position = match.Index + match.Length;
			}
			AppendText(parts, withValues.Substring(position));
			return parts.ToString();
		}

		static bool NamesField(LegacyFieldItem item, string name)
			=> item != null && (name == item.Caption || (item.Value != null && name == item.Value.GetDisplayName()) || name == item.Value?.GetFieldName());

		/// <summary>The text of a value as an expression part: an expression without its "=", a constant as a quoted string.</summary>
		static string ExpressionText(ExpressionInfo expression)
			=> expression.IsExpression ? expression.Expression.Substring(1) : Quote(expression.Expression);

		static string Quote(string text) => "\"" + text.Replace("\"", "\"\"") + "\"";

		static void AppendText(StringBuilder parts, string text)
		{
			if (text.Length > 0)
				Append(parts, Quote(text));
		}

		static void Append(StringBuilder parts, string part)
		{
			if (parts.Length > 0)
				parts.Append(" & ");
			parts.Append(part);
		}
	}
}
