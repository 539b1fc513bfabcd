/*
 * A formula with a kind string, a nullable evaluation and a math expression.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ITrendlineFormula
	{
		string GetKind();

		double? Evaluate(double? i);

		MathExpression expression();
	}
}
