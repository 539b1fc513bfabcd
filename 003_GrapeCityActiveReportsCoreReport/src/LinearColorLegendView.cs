/*
 * Legend view for a linear color legend. It builds a color bar from the legend's gradient, ticks
 * and format, and wraps that bar in a ColorBarContentView. It then renders that content view as
 * its overlay.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearColorLegendView : LegendViewBase<ILinearColorLegend>
    {
        public LinearColorLegendView(IPlotView2 plotView, ILinearColorLegend legend)
            : base(plotView, legend)
        {
        }

        /// <summary>
        /// True only for a title that is non-null and non-empty.
        /// </summary>
        public bool _hasTittle()
        {
            if (this.title != null)
            {
                return this.title.Length > 0;
            }
            return false;
        }

        protected override ILegendContainerView CreateContentView()
        {
            int axisTickSpace;
            // The chosen value is passed to _linearColor as its degree argument, and which
            // ChartDataLoader entry is used depends only on whether the orientation is zero.
            if (this._orientation() != 0)
            {
                axisTickSpace = ChartDataLoader.GetIntValue(28);
            }
            else
            {
                axisTickSpace = ChartDataLoader.GetIntValue(31);
            }
            var contentView = new LegendColorBarView(this, this.source._linearColor(axisTickSpace), this.source._ticks(), this.source._format());
            return new ColorBarContentView(this, contentView);
        }

        protected override void RenderOverlay(IRenderSurface context, IRenderState clientContext)
        {
            this._contentView()._render(context, clientContext);
        }
    }
}
