/*
 * A trendline formula whose coefficients are set from a list, with success reported as a bool. It
 * also builds matrices of doubles from lists of nullable values.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ITrendlineEquation : ITrendlineFormula
	{
		bool setCoefficients(System.Collections.Generic.List<double> c);

		System.Collections.Generic.List<System.Collections.Generic.List<double>> matrixX(
			System.Collections.Generic.List<double?> values);

		System.Collections.Generic.List<System.Collections.Generic.List<double>> matrixY(
			System.Collections.Generic.List<double?> values);
	}

}
