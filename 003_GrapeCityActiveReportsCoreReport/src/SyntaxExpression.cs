/*
 * An immutable holder for the expression text of a segment. The text is set once in the
 * constructor and only read afterwards.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SyntaxExpression : IExpressionSyntax
	{
		private string expressionText;
		public SyntaxExpression(string text)
		{
			syntaxExpression = text;
		}
		public string syntaxExpression
		{
			get
			{
				return expressionText;
			}
			private set
			{
				expressionText = value;
			}
		}
	}
}
