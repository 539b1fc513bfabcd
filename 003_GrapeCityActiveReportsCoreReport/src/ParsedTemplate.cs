/*
 * Holds a template string together with its parsed segments, in the order in which
 * TemplateParser.evaluate concatenates their output.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParsedTemplate :
		SyntaxExpression,
		ITemplateExpression,
		IExpressionSyntax
	{
		public System.Collections.Generic.List<ITemplateSegment> segments { get; private set; }

		public ParsedTemplate(
			string expressionString, System.Collections.Generic.List<ITemplateSegment> segments
		) : base(expressionString)
		{
			this.segments = segments;
		}
	}
}
