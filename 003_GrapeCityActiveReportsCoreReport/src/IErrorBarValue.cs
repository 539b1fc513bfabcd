/*
 * An error value whose read-only plus and minus amounts are set through nullable setters, plus a
 * settable nullable join value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IErrorBarValue
	{
		double Plus { get; }

		double minus { get; }

		double? JoinValue { get; set; }

		void setPlus(double? value);

		void setMinus(double? value);
	}
}
