/*
 * Declares two double constants, 15 for title gap and 0.25 for minimum inner size.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelLayoutConstants
	{
		public const double _titleGap = 15;
		public const double _minInnerPlotAreaWidthOrHeight = 0.25;
	}
}
