/*
 * Draws one data label for a donut-bar point, with an optional connecting line. The constructor
 * starts an empty linePoints list and builds a shape renderer from the label text and the
 * callout's shape; size, rectangle and refresh all delegate to that renderer. CreateStyle layers
 * text, fill and line styles from the broadest option to the most specific. RenderContent draws
 * the connecting line through linePoints before the shape, so the shape is painted on top of the
 * line.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LeaderLineDataLabelView: ChartLabel<IDonutBarPointView, ICalloutLabel>, IPointLabelView, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, IRadialBarPointView
  {
    /// <summary>
    /// Created once in the constructor; sizing, the label rectangle and drawing all go through it.
    /// </summary>
    private readonly ShapeRendererFactory shapeDrawer;

    /// <summary>
    /// Vertices of the connecting line in drawing order; they are split into separate X and Y
    /// arrays when drawn.
    /// </summary>
    public List<IPoint> linePoints { get; set; }

    public LeaderLineDataLabelView(IDonutBarPointView definition, ITextHolder dataLabel, ICalloutLabel parent)
      : base(definition, dataLabel, parent)
    {
      this.linePoints = new List<IPoint>();
      // parent must be non-null here because parent.shape is read; a null shape is passed straight
      // to the factory.
      this.shapeDrawer = ShapeRendererFactory._from(this, dataLabel.Text, parent.shape);
    }

    public IChartPointView _getPointView()
    {
      return this.Owner;
    }

    public IDonutBarPointView _radialBarPointView()
    {
      return this.Owner;
    }

    public void _refresh(IRenderSurface g)
    {
      this.shapeDrawer._refresh(g);
    }

    public ISize _getSize()
    {
      return this.shapeDrawer._getShapeSize();
    }

    public IRectangle _getRectangle()
    {
      return this.shapeDrawer._getRectangle();
    }

    protected override TextOverflow _textOverflow()
    {
      return TextOverflow.scrollDownUp;
    }

    /// <summary>
    /// Null means this class sets no horizontal alignment of its own.
    /// </summary>
    protected override HAlign? GetTextHAlign()
    {
      return null;
    }

    /// <summary>
    /// Each group is applied from the broadest source to the narrowest: data-visualization config,
    /// plot area, plot config for text only, then the point's own options. Later calls can
    /// therefore override earlier ones.
    /// </summary>
    protected override IStyle2 CreateStyle()
    {
      IStyle2 textStyle = StyleBuilder._buildStyle(new double?(), null, new double?(), null, new double?(), null, new bool?());
      // Font size and text fill start from TextResources defaults before any option is layered on.
      textStyle.fontSize = TextResources.DecodeText("", 62259);
      textStyle.textFill = TextResources.DecodeText("", 62536);
      ChartOptionConverter._applyTextStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._getDvConfigOption().textStyle);
      ChartOptionConverter._applyTextStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._getPlotAreaOption().textStyle);
      ChartOptionConverter._applyTextStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._plotConfigOption.textStyle);
      ChartOptionConverter._applyTextStyleOption(textStyle, this.Owner._getTextOption().textStyle);

      // Fill starts as ChartColor.None and changes only if a style option supplies one.
      StyleBuilder._applyFill(textStyle, ChartColor.None());
      ChartOptionConverter._applyFillStyleFromStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._getDvConfigOption().style);
      ChartOptionConverter._applyFillStyleFromStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._getPlotAreaOption().style);
      ChartOptionConverter._applyFillStyleFromStyleOption(textStyle, this.Owner._getTextOption().style);

      StyleBuilder._applyStyle(textStyle, BorderStyles._defaultBorderStyle());
      // The default border stroke is the point's colour. Example: a red slice gets a red label
      // border unless a line style overrides it.
      StyleBuilder._applyStroke(textStyle, this.CreateTextFormat());
      ChartOptionConverter._applyLineStyleFromStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._getDvConfigOption().style);
      ChartOptionConverter._applyLineStyleFromStyleOption(textStyle, this.Owner._getPlotView()._getDefinition()._getPlotAreaOption().style);
      // The callout's own style is the last line-style layer, so it can override the plot-level
      // styles.
      ChartOptionConverter._applyLineStyleFromStyleOption(textStyle, this.__option.style);
      return textStyle;
    }

    protected override IColor CreateTextFormat()
    {
      return this.Owner._getPointColor();
    }

    /// <summary>
    /// Draws nothing without a connectingLineStyle. beginTransform and restoreTransform bracket the
    /// line so the style applied for it is scoped to this drawing.
    /// </summary>
    protected void DrawConnectingLines(IRenderSurface g, IRenderState _renderContext)
    {
      if (this.__option.connectingLineStyle == null)
        return;
      g.beginTransform();
      this.ApplyConnectingLineStyle(g);
      g.drawLines(ArrayExtensions.Map<double, IPoint>(this.linePoints, p => p.X), ArrayExtensions.Map<double, IPoint>(this.linePoints, p => p.Y), null, null);
      g.restoreTransform();
    }

    protected void ApplyConnectingLineStyle(IRenderSurface g)
    {
      IStyle2 connectingLineStyle = null;
      BackgroundStyle lineStyleObj = this.__option.connectingLineStyle;
      if (lineStyleObj != null)
      {
        connectingLineStyle = StyleBuilder._buildStyle(new double?(), null, new double?(), null, new double?(), null, new bool?());
        ChartOptionConverter._applyLineStyleFromStyleOption(connectingLineStyle, lineStyleObj);
        // A line style with no stroke colour falls back to the point colour, so the line matches
        // its slice.
        if (connectingLineStyle.stroke == null)
          connectingLineStyle.stroke = this.CreateTextFormat();
        StyleBuilder._applyStyle(g, connectingLineStyle);
      }
    }

    protected override void RenderContent(IRenderSurface g, IRenderState _renderContext)
    {
      // The connecting line needs label text, but the shape is drawn either way.
      if (this.Text != null)
        this.DrawConnectingLines(g, _renderContext);
      this.shapeDrawer.Draw(g);
    }
  }
}
