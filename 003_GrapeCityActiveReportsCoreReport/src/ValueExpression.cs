/*
 * Stores the parts of a parsed t: token: the token name, a path that ValueSyntaxEngine.parse sets
 * to "Undefined" when none is given, and an optional numeric index that stays null when absent.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ValueExpression : SyntaxExpression, ITokenExpression, IExpressionSyntax
	{
		public string token { get; private set; }
		public string path { get; private set; }
		public double? index { get; private set; }

		public ValueExpression(
			string expressionString, string token, string path, double? index
		) : base(expressionString)
		{
			this.token = token;
			this.path = path;
			this.index = index;
		}
	}
}
