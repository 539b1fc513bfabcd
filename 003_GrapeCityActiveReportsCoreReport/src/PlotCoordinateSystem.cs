/*
 * Holds the two rectangles a layout produces for a plot, a logical rectangle and a drawn
 * rectangle. Both are fixed in the constructor, because the setters are private and nothing else
 * assigns them.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

internal class PlotCoordinateSystem : IPlotRects
{
	private IRectangle plotLogicRect;

	private IRectangle plotRect;

	public IRectangle _plotLogicRect
	{
		get
		{
			return plotLogicRect;
		}
		private set
		{
			plotLogicRect = value;
		}
	}

	public IRectangle _plotRect
	{
		get
		{
			return plotRect;
		}
		private set
		{
			plotRect = value;
		}
	}

	public PlotCoordinateSystem(IRectangle logicRect, IRectangle rect)
	{
		_plotLogicRect = logicRect;
		_plotRect = rect;
	}
}
