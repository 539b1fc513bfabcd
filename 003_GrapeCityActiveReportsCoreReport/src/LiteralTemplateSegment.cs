/*
 * A template segment for plain text. It ignores the element, configs and plugins, and returns the
 * stored text after normalisation.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LiteralTemplateSegment : ITemplateSegment
	{
		private readonly IExpressionSyntax expressionSyntax;
		private readonly string formatText;
		/// <summary>
		/// The format is always null for literal segments.
		/// </summary>
		public LiteralTemplateSegment(string text)
		{
			expressionSyntax = (new SyntaxExpression(text));
			formatText = null;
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
		public string evaluate(ISeriesElement element, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins)
		{
			return (TemplateStringHelper._normalize(syntaxExpression.syntaxExpression));
		}
	}
}
