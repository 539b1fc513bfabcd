/*
 * Orders views for drawing by two flags. A hovered view compares greater than an unhovered one,
 * and only when hover ties does a floated point view compare greater than an unfloated one. Hover
 * comes from IHoverable._isHover and floating from IChartPointView._floated; a view implementing
 * neither interface counts as false for both.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class VisualViewOrderComparer: GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IOrderComparer<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView>
	{
		/// <summary>
		/// For example, a hovered first view against a floated but unhovered second gives 1 from
		/// the hover step, and floating is never checked.
		/// </summary>
		public double _compare(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView first, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView second)
		{
			int result = CompareHover(first, second);
			if (result != 0)
			{
				return result;
			}
			result = CompareFloated(first, second);
			return result;
		}
		private int CompareHover(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView first, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView second)
		{
			// Gives 1 when only first is hovered, -1 when only second is, and 0 when both or
			// neither are.
			if (IsHovered(first))
			{
				return (IsHovered(second) == false) ? 1 : 0;
			}
			if (!IsHovered(second))
			{
				return 0;
			}
			return -1;
		}
		private int CompareFloated(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView first, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView second)
		{
			// Same three-way pattern as CompareHover, applied to the floated flag.
			if (IsFloated(first))
			{
				return (IsFloated(second) == false) ? 1 : 0;
			}
			if (!IsFloated(second))
			{
				return 0;
			}
			return -1;
		}
		private bool IsHovered(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView view)
		{
			// A view that is not IHoverable counts as not hovered, as does a null view, since is
			// yields false for null.
			if (view is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverable)
			{
				return (view as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverable)._isHover();
			}
			return false;
		}
		private bool IsFloated(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IView view)
		{
			if (view is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartPointView)
			{
				return (view as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartPointView)._floated;
			}
			return false;
		}
	} // VisualViewOrderComparer
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
