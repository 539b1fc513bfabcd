/*
 * Turns one parsed token expression into text. The value syntax engine resolves the token against
 * the series element, and the result goes with a format, format type and string formatting to a
 * text-info converter chosen from the built-in registry for the given plugin configs and context.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FormattedSegment : ITemplateSegment
	{
		public IExpressionSyntax syntaxExpression
		{
			get
			{
				return _syntaxExpression;
			}
		}
		public string format
		{
			get
			{
				return _format;
			}
		}
		private readonly ITokenExpression _syntaxExpression;
		private readonly string _format;
		private readonly ValueSyntaxEngine _syntaxEngine;
		public FormattedSegment(
			ITokenExpression syntaxExpression,
			ValueSyntaxEngine syntaxEngine,
			string format = null
		)
		{
			_syntaxExpression = syntaxExpression;
			_format = format;
			_syntaxEngine = syntaxEngine;
		}
		public string evaluate(
			ISeriesElement engine,
			List<IPluginConfig> args,
			PluginCollection context
			)
		{
			var value = _syntaxEngine.evaluate(_syntaxExpression, engine, args, context);
			// A format given at construction wins; the series element supplies a default format
			// for this expression only when it is null, so an empty string still counts as an
			// explicit format.
			var format = _format == null ? engine._getDefaultFormat(_syntaxExpression) : _format;
			var formatType = engine._getDefaultFormatType();
			var formatting = engine._getStringFormatting();
			return TextInfoConverterRegistry._defaultBuildInTextInfoConverterBuilders()
				._textInfoConverter(args, context)
				._convertValueInfo(value, format, formatType, formatting);
		}
	}
}
