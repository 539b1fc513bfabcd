/*
 * A radial bar label view that holds settable line points, links to its donut bar point view, and
 * reports its size and rectangle.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IRadialBarPointView : ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding
	{
		List<IPoint> linePoints { get; set; }

		IDonutBarPointView _radialBarPointView();
		void _refresh(IRenderSurface ctx);

		ISize _getSize();
		IRectangle _getRectangle();
	}
}
