/*
 * Declares label layout contracts. A validator checks a pie label against a layout context. A
 * layouter places a list of label views and a renderer draws such a list, both given a surface and
 * render state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPositionValidator
	{
		bool isValidPosition(PieLabel location, PieLayoutContext size);
	}

	internal interface IDataLabelLayouter
	{
		void _layoutDataLabelViewList(IRenderSurface ctx, System.Collections.Generic.List<ILabelView> dataLables, IRenderState refViewport);
	}

	internal interface ILabelRenderer
	{
		void _render(IRenderSurface ctx, System.Collections.Generic.List<ILabelView> dataLabels, IRenderState refViewport);
	}
}
