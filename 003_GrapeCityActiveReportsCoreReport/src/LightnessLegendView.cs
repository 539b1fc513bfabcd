/*
 * Lightness legend view whose content is a colour bar holding a LegendSwatch. The swatch is built
 * with the data model's lightness bounds, so the bar's gradient spans the same range as the point
 * mapping.
 */
using VELROVEX.ActiveReports.Core.Data.ExpressionInfo;
using VELROVEX.ActiveReports.Core.Rendering.ChartEngineInfo;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LightnessLegendView : LegendViewBase<LightnessLegendDataModel>
  {
    public LightnessLegendView(IPlotView2 plotView, LightnessLegendDataModel legend) : base(plotView, legend)
    {
    }

    protected override ILegendContainerView CreateContentView() => new ColorBarContentView(this, new LegendSwatch(this, this.source._minLightness, this.source._maxLightness));

    protected override void RenderOverlay(
      IRenderSurface surface,
      IRenderState state)
    {
      // The overlay draws only the content view.
      this._contentView()._render(surface, state);
    }
  }
}
