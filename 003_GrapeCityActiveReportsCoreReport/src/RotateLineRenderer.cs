/*
 * Holds an AxisLabelView2 for an axis view and draws a single line from its start point to its end
 * point. Nothing is drawn when that object is null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal  class RotateLineRenderer : ChartElement3<IAxisView>, IRotateLineProvider, IView, IInterfaceQuery
	{
		private AxisLabelView2 rotateLine;

		public RotateLineRenderer(IAxisView cs, AxisLabelView2 sz) : base(cs)
		{
			rotateLine = sz;
		}

		public AxisLabelView2 _getRotateLine()
		{
			return rotateLine;
		}

		protected override void RenderContent(IRenderSurface graphic, IRenderState context)
		{
			// A null line object skips drawing entirely, with no error.
			if (_getRotateLine() != null)
			{
				graphic.drawLine(_getRotateLine().startPoint.X, _getRotateLine().startPoint.Y,
					_getRotateLine().endPoint.X, _getRotateLine().endPoint.Y, null, null);
			}
		}
	}
}
