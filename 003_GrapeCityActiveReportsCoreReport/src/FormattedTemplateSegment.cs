/*
 * A template segment holding a parsed expression and an optional format. When evaluated it
 * computes the expression's value through the parser, then turns that value into text with the
 * converter the TextInfoConverterRegistry resolves for the same configs and plugins.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FormattedTemplateSegment : ITemplateSegment
	{
		private readonly IExpressionSyntax expressionSyntax;
		private readonly string formatText;
		private readonly ExpressionParser parser;
		public FormattedTemplateSegment(IExpressionSyntax syntax, ExpressionParser expressionParser, string format = null)
		{
			expressionSyntax = syntax;
			parser = expressionParser;
			formatText = format;
		}
		public IExpressionSyntax syntaxExpression
		{
			get
			{
				return expressionSyntax;
			}
		}
		public string format
		{
			get
			{
				return formatText;
			}
		}
		/// <summary>
		/// The element serves twice: as the resolver for identifiers in the expression, and as the
		/// source of the default format, the format type and the formatter.
		/// </summary>
		public string evaluate(ISeriesElement element, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins)
		{
			AggregateValue value = parser.evaluate(expressionSyntax, element, configs, plugins);
			// A format given at construction wins. The element's default for this syntax is used
			// only when no format was given.
			string valueFormat = formatText ?? element._getDefaultFormat(expressionSyntax);
			string formatType = element._getDefaultFormatType();
			IFormatter formatter = element._getStringFormatting();
			return TextInfoConverterRegistry._defaultBuildInTextInfoConverterBuilders()._textInfoConverter(configs, plugins)._convertDataValue(value, valueFormat, formatType, formatter);
		}
	}
}
