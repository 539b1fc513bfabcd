/*
 * Draws the gradient bar of a lightness legend. _measure sizes the bar from the height of one line
 * of legend text, and _layout centres it in the bounds it is given. RenderContent then draws a
 * rectangle there with a style built once, whose fill is a lightness gradient of the icon colour.
 * _measure must run before _layout, because layout reads the width and height that measuring
 * stores.
 */
using System.Text.Json;
using VELROVEX.ActiveReports.Core.Data.ExpressionInfo;
using VELROVEX.ActiveReports.Core.Rdl.Elements;
using VELROVEX.ActiveReports.Core.Rendering.ChartEngineInfo;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rdl.ReportItems;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendSwatch : LegendItemViewBase, IRectangularBounds, IStyleHolder
  {
    /// <summary>
    /// Lightness bounds handed to the gradient builder; the view passes in the data model's
    /// configured range.
    /// </summary>
    private readonly double minLightness;
    private readonly double maxLightness;
    private IStyle2 style;
    private double left;
    private double top;
    private double width;
    private double height;
    public LegendSwatch(ILegendView legendView, double minLightness, double maxLightness) : base(legendView) => (this.minLightness, this.maxLightness) = (minLightness, maxLightness);
    public override IMeasureInfo _measure(IRenderSurface surface, ISize size)
    {
      surface.beginTransform();
      StyleBuilder._applyAllStyle(surface, this.BuildTextStyle());
      var sizeF = surface.measureSingleLineString(TextResources.DecodeText("", 62773));
      surface.restoreTransform();
      Orientation orientation = this.GetOwnerView()._orientation();
      // The bar is 1.2 text heights thick and 5 text heights long: with a text height of 10, a
      // vertical legend gets a 12 by 50 bar and a horizontal one a 50 by 12 bar.
      double length1 = (double) sizeF.height * 1.2;
      double length2 = (double) sizeF.height * 5.0;
      this.width = orientation == Orientation.Vertical ? length1 : length2;
      this.height = orientation == Orientation.Vertical ? length2 : length1;
      return new MeasureResult(new RegionSize(this.width, this.height));
    }

    public override void _layout(IRectangle bounds)
    {
      // Centres the bar: bounds centred at (100, 40) with a 12 by 50 bar give left 94 and top 15.
      this.left = bounds.center.x - this.width / 2.0;
      this.top = bounds.center.y - this.height / 2.0;
    }

    protected override void RenderContent(IRenderSurface surface, IRenderState state)
    {
      surface.beginTransform();
      StyleBuilder._applyStyle(surface, this._getStyle());
      surface.drawRect(this._getLeft(), this._getTop(), this._getWidth(), this._getHeight(), null, null);
      surface.restoreTransform();
    }

    public IStyle2 _getStyle()
    {
      // The style is built on first use and cached, so it keeps the icon colour seen at that time.
      if (this.style == null)
      {
        IColor iconColor = this.GetIconColor();
        this.style = StyleBuilder._buildStyle(new double?(), (string) null, new double?(), (string) null, new double?(), (string) null, new bool?());
        this.style.stroke = iconColor;
        this.style.Fill = this.BuildFillColor(iconColor);
      }
      return this.style;
    }

    /// <summary>
    /// Only solid colours become a gradient running along the legend orientation; other colour
    /// kinds are used as they are.
    /// </summary>
    private IColor BuildFillColor(IColor color) => !(color is ISolidColor) ? color : ColorUtilities._buildLinearGradientColorByLightnessRange(color as ISolidColor, this.minLightness, this.maxLightness, this.GetOwnerView()._orientation());

    public double _getLeft() => this.left;

    public double _getTop() => this.top;

    public double _getWidth() => this.width;

    public double _getHeight() => this.height;
  }
}
