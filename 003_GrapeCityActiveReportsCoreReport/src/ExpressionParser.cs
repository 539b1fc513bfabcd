/*
 * Recognises template text of the form "[f:...]" and evaluates it as script. parse reduces the
 * text to a syntax object. evaluate then runs that syntax through the "js" calculation engine from
 * the registry, using a fresh ExpressionContext over the caller's resolver, and converts the
 * result into an AggregateValue. All evaluations share one static lock.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ExpressionParser : IExpressionEvaluator<IExpressionSyntax, IIdentifierResolver, AggregateValue>, IExpressionParser<IExpressionSyntax>
	{
		private static readonly object syncRoot = new object();
		private static ExpressionParser instance;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static ExpressionParser _defaultSyntaxEngine()
		{
			if (instance == null)
			{
				instance = (new ExpressionParser());
			}
			return instance;
		}
		/// <summary>
		/// The whole body runs under the static lock, so evaluations from every caller are
		/// serialised. A null syntax or a missing "js" engine yields null.
		/// </summary>
		public AggregateValue evaluate(IExpressionSyntax syntax, IIdentifierResolver resolver, List<IPluginConfig> configs, PluginCollection plugins)
		{
			lock (ExpressionParser.syncRoot)
			{
				if (syntax == null)
				{
					return null;
				}
				ExpressionContext context = (new ExpressionContext(resolver));
				ICalculationEngine engine = CalculationEngineRegistry._defaultBuildInCalculationEngineBuilders()._calculationEngine("js", context, configs, plugins);
				if (engine != null)
				{
					// A fixed variable declaration is put in front of the normalised expression
					// text, and the engine's raw result is converted with
					// DataValueConverter.FromObject.
					return DataValueConverter.FromObject(engine.evaluate("var __deprecated_in_5_12_1_feature__=0;" + TemplateStringHelper._normalize(syntax.syntaxExpression), null));
				}
				return null;
			}
		}
		/// <summary>
		/// Null text and text that does not match the pattern return null, so callers can treat
		/// null as "not an expression".
		/// </summary>
		public IExpressionSyntax parse(string text)
		{
			if (text == null)
			{
				return null;
			}
			if ((new PatternMatcher("\\[f\\:(.*?)\\]", "")).test(text))
			{
				// After trimming, the first three characters are dropped, which is the length of
				// the "[f:" prefix, and the rest is trimmed again to give the stored expression
				// text.
				text = StringExtensions.trim(StringExtensions.substring(StringExtensions.trim(text), 3));
				return (new SyntaxExpression(text));
			}
			return null;
		}
	}
}
