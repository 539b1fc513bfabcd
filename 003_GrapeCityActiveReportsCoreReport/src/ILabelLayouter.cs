/*
 * Lays out labels on a render surface using the given render state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ILabelLayouter
	{
		void layout(IRenderSurface ctx, IRenderState refViewport);
	}
}
