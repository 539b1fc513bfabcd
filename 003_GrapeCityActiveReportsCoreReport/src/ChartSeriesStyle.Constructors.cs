#nullable disable
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class ChartSeriesStyle
  {
    public ChartSeriesStyle(System.Text.Json.JsonElement? option, bool? strictMode = null) : base(option)
    {
    }

    /// <summary>
    /// A style that starts with the values of the given one (none for null) and reports only the
    /// changes made to it afterwards.
    /// </summary>
    public ChartSeriesStyle(IMarkerStyle source) : base(source != null ? source.option() : null)
    {
      if (source == null)
        return;
      this._fillOpacity = source.fillOpacity;
      this._strokeOpacity = source.strokeOpacity;
      this._fill = source.Fill;
      this._backgroundColor = source.backgroundColor;
      this._stroke = source.stroke;
      this._strokeWidth = source.strokeWidth;
      this._strokeDasharray = source.strokeDasharray;
      this._symbolShape = source.symbolShape;
      this._symbolOpacity = source.symbolOpacity;
      this._symbolStrokeOpacity = source.symbolStrokeOpacity;
      this._symbolFill = source.symbolFill;
      this._symbolStroke = source.symbolStroke;
      this._symbolStrokeWidth = source.symbolStrokeWidth;
      this._symbolStrokeDasharray = source.symbolStrokeDasharray;
      this._symbolSize = source.symbolSize;
      this._borderRadius = source.borderRadius;
    }
  }
}
