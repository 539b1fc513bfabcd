/*
 * Parses token expressions that start with t: into a token name, a path and an optional index, and
 * evaluates them by asking a token value resolver for the value matching those three parts. One
 * shared instance is created lazily by _defaultSyntaxEngine, whose Synchronized attribute keeps
 * concurrent first calls from creating two.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ValueSyntaxEngine :
		IExpressionEvaluator<ITokenExpression, ITokenValueResolver, IStringFormatter>,
		IExpressionParser<ITokenExpression>
	{
		private static ValueSyntaxEngine _engine;
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static ValueSyntaxEngine _defaultSyntaxEngine()
		{
			if(_engine == null)
			{
				_engine = new ValueSyntaxEngine();
			}
			return _engine;
		}

		public IStringFormatter evaluate(
			ITokenExpression syntaxExpression,
			ITokenValueResolver engine,
			List<IPluginConfig> args,
			PluginCollection context
		)
		{
			if(syntaxExpression == null)
			{
				return null;
			}
			var expression = syntaxExpression;
			// The resolver does all the lookup work; this engine only forwards the parsed parts.
			return engine.getTokenValue(expression.token, expression.path, expression.index);
		}
		
		public ITokenExpression parse(string expressionStr)
		{
			if(expressionStr == null)
			{
				return null;
			}
			var tokenRegex = new PatternMatcher(
				"^t:",
				""
			);
			var tokenExp = tokenRegex.exec(expressionStr);
			// Any string not starting with t:, including an empty one, is rejected with null.
			if (tokenExp == null)
			{
				return null;
			}
			var token = TemplateStringHelper._trim(ArrayExtensions.Get<string>((List<string>)tokenExp, 1));
			token = TemplateStringHelper._normalize(token);
			// The index group is optional: when it is absent the index stays null, otherwise it is
			// read as an integer through DoubleHelper.parseInt.
			var indexStr = ArrayExtensions.Get<string>((List<string>)tokenExp, ChartDataLoader.GetIntValue(21));
			var index = indexStr != null
				? (double?)DoubleHelper.parseInt(indexStr, ChartDataLoader.GetIntValue(6))
				: null;
			string path = null;
			var pathSegmentStr = ArrayExtensions.Get<string>((List<string>)tokenExp, ChartDataLoader.GetIntValue(27));
			if(pathSegmentStr != null)
			{
				pathSegmentStr = TemplateStringHelper._trim(pathSegmentStr);
				// A path group made only of whitespace counts as absent; a non-empty one has its
				// leading part cut off by substring, and the rest is trimmed again and normalized.
				if(pathSegmentStr != "")
				{
					var subSeriesSegment = TemplateStringHelper._trim(
						StringExtensions.substring(pathSegmentStr, ChartDataLoader.GetDoubleValue(1))
					);
					path = TemplateStringHelper._normalize(subSeriesSegment);
				}
			}
			// Falling back to the literal "Undefined" guarantees a non-null path in every
			// expression this method returns.
			if (path == null)
			{
				path = "Undefined";
			}
			return new ValueExpression(expressionStr, token, path, index);
		}
	}
}
