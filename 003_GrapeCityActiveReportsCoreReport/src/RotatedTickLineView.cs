/*
 * Draws the straight outer-circle line used when axis labels are rotated, from the start point to
 * the end point of the supplied AxisLabelView2, and draws nothing when that line is null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RotatedTickLineView : ChartElement3<IAxisView>, ITickRotateLine, IView, IInterfaceQuery
    {
        public RotatedTickLineView(IAxisView axisView, double tick, AxisLabelView2 rotateLine)
            : base(axisView)
        {
            Tick = tick;
            this._rotateLine = rotateLine;
        }

        public double Tick { get; private set; }

        //ラベルを回転させる場合の円間（外周）の直線
        public AxisLabelView2 _rotateLine { get; private set; }

        protected override void RenderContent(IRenderSurface dc, IRenderState renderResult)
        {
            if (this._rotateLine != null)
            {
                // Both style arguments are passed as null.
                dc.drawLine(this._rotateLine.startPoint.X, this._rotateLine.startPoint.Y, this._rotateLine.endPoint.X, this._rotateLine.endPoint.Y, null, null);
            }
        }
    }
}
