/*
 * Builds, lays out, renders and hit-tests a data label for each visible stacked series of a
 * cartesian plot view that yields text. CreateLabelViews gets the stacked series from
 * AxisPositions. BuildLabel evaluates the label template, wraps the text in JunctionShape content
 * inside a LabelShapeOption, and binds attachment agents to it. LayoutLabels lays out all labels,
 * re-lays out those that overflow the inner plot area, and shifts them back inside the plot
 * outline. RenderContent suppresses overlapping labels before drawing.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  /** @internal */
  internal class ClusterLabelLayout : DataLabelViewBase2<ICartesianPlotView, IBelrovanDataLabelView, LabelShapeOption>, IBoundingRectProvider, IInterfaceQuery {

    public ClusterLabelLayout(ICartesianPlotView a, IBelrovanDataLabelView b) : base(a, b) { }

    public IBelrovanDataLabelView _belrovanClusterLabelOverlayDefinition() => definition;
    
    /// <summary>
    /// Series that are hidden or yield no text give null and are skipped. A null series list gives
    /// an empty result.
    /// </summary>
    protected override List<LabelShapeOption> CreateLabelViews() {
      var a = new List<LabelShapeOption>();
      var b = AxisPositions.extractStackClusterView(Owner);
      if (b != null)
        foreach (var c in b) {
          var d = CreateLabel(c);
          if (d != null) {
            var e = new LabelShapeOption[ChartDataLoader.GetIntValue(1)];
            e[ChartDataLoader.GetIntValue(0)] = d;
            ArrayExtensions.Push(a, e);
          }
        }
      return a;
    }
    private LabelShapeOption CreateLabel(IStackedSeries a) {
      // A new formatter is built for each series from the default builders and the definition's
      // plugin collection, with no format string.
      var b = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, definition._pluginCollection);
      return BuildLabel(a, b);
    }
    private LabelShapeOption BuildLabel(IStackedSeries a, IFormatter b) {
      if (!a._visible()) return null;
      var c = _belrovanClusterLabelOverlayDefinition()._getBelrovanDataLabelOption();
      var d = BuildLabelText(a, c, b);
      if (d == null) return null;
      var e = CreateLabelContent(d, c);
      // The view is built first. Only when it exists are the radial-stack and point attachment
      // agents wrapped in an AttachmentAgentManager and bound to it.
      var f = CreateLabelView(a._plotView(), d, e, c);
      if (f != null) {
        var h = new AttachmentAgent[ChartDataLoader.GetIntValue(3)];
        h[ChartDataLoader.GetIntValue(0)] = new RadialStackAttachmentAgent(a, c, e);
        h[ChartDataLoader.GetIntValue(1)] = new PointAttachmentProvider2(a, c, e);
        IAttachmentAgentFactory g = new AttachmentAgentManager(h);
        if (e == null || g == null)
          return null;
        f.Bind(g);
      }
      return f;
    }
    private string BuildLabelText(IStackedSeries a, IDataLabelLayout b, IFormatter c) {
      List<string> d;
      // A null template falls back to a decoded default. The template is evaluated against a
      // LabelTextProvider over the series, with the owner definition's plugin config and plugin
      // collection available to the evaluation.
      var e = b.template == null ? TextResources.DecodeText("", 61083) : b.template;
      string g; {
        var f = TemplateParser._defaultSyntaxEngine();
        var h = f.parse(e);
        var i = new LabelTextProvider(a, c);
        var j = Owner._getDefinition()._plotConfigOption.plugins;
        var k = Owner._getDefinition()._pluginCollection;
        g = f.evaluate(h, i, j, k);
      }
      d = SplitLines(g);
      if (d == null)
      {
          return null;
      }
      else if (d.Count > ChartDataLoader.GetIntValue(0))
      {
          return ArrayExtensions.Join(d, TextResources.DecodeText("", 60585));
      }
      else
      {
          return null;
      }
    }
    /// <summary>
    /// Splits on a decoded delimiter and replaces each piece in place with the concatenated values
    /// of its parsed FormatTokens. A null input gives an empty list.
    /// </summary>
    private List<string> SplitLines(string a) {
      var b = new List<string>();
      if (a != null) {
        b = StringExtensions.split(a, TextResources.DecodeText("", 57953));
        for (var c = ChartDataLoader.GetIntValue(0); c < b.Count; c += ChartDataLoader.GetIntValue(1)) {
          var d = "";
          foreach (var f in FormatToken._parse(ArrayExtensions.Get(b, c)))
            d += f.value;
          ArrayExtensions.Set(b, c, d);
        }
      }
      return b;
    }
    private LabelShapeOption CreateLabelView(IPlotViewBase a, string b, IImageShapeView c, IDataLabelLayout d) {
      var e = new LabelShapeOption(a, b, d);
      e._setContent(c);
      // An offset that fails to parse leaves the default offsets. A shape from the options
      // replaces the view's shape only when one is set.
      IPoint2D f = ChartGeometryHelpers._parseCoordinateValue(d.offset);
      if(f != null)
      {
          e.xOffset = f.X;
          e.yOffset = f.Y;
      }
      if(d.shape.content != null)
      {
        e.shape = d.shape.content;
      }
      return e;
    }
    private IImageShapeView CreateLabelContent(string a, IDataLabelLayout b) {
      var c = new JunctionShape(a);
      c.textStyle = b.textStyle;
      c.backgroundStyle = b.style;
      // Label center and shape scale are optional pairs. When they are absent, the shape keeps its
      // own location and scale.
      if (b.shape.labelCenter != null)
        c._setShapeLocation(ArrayExtensions.Get(b.shape.labelCenter, ChartDataLoader.GetIntValue(0)), ArrayExtensions.Get(b.shape.labelCenter, ChartDataLoader.GetIntValue(1)));
      if (b.shape.shapeScale != null)
        c._setShapeScale(ArrayExtensions.Get(b.shape.shapeScale, ChartDataLoader.GetIntValue(0)), ArrayExtensions.Get(b.shape.shapeScale, ChartDataLoader.GetIntValue(1)));
      c._position(b.position);
      return c;
    }
    /// <summary>
    /// Every label is laid out first so the later passes can read its bounding rectangle. Clamping
    /// runs last so no later layout undoes its translation.
    /// </summary>
    protected override void LayoutLabels(IRenderSurface a, IRenderState b) {
      foreach (var c in labelViews)
        c._layoutLabel(a, b);
      AdjustOverflowingLabels(a, Owner, labelViews, b);
      ClampLabelsToOutline(a, Owner, labelViews, b);
    }
    protected override void RenderContent(IRenderSurface a, IRenderState b) {
      if (b._renderLabel) {
        // Overlap is computed only when labels are rendered, using the owner's overlappingLabels
        // setting. Labels flagged as overlapping are neither drawn nor hit-tested.
        IntersectionChecker._checkOverlap<LabelShapeOption>(b, labelViews, Owner._dataPointDataLabelOption().overlappingLabels);
        foreach (var c in labelViews) {
          if (!c._getOverlap())
            c._render(a, b);
        }
      }
    }
    /// <summary>
    /// Only the matching z level is tested. Labels are walked in reverse so the one drawn last is
    /// checked first, and the first non-null hit is returned.
    /// </summary>
    public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c) {
      if (_zLevel != b)
        return null;

      foreach (var d in ArrayExtensions.reverse(ArrayExtensions.concat(labelViews))) {
        if (d != null) {
          if (!d._getOverlap()) {
            var e = d._hitTest(a, b, c);
            if (e != null)
              return e;
          }
        }
      }
      return null;
    }
    /// <summary>
    /// Unions the rectangles of visible labels that expose an IBoundingRectProvider. Returns null
    /// when no label contributes one.
    /// </summary>
    public override IRectangle _getBoundingRectangle() {
      var a = new List<IRectangle>();
      foreach (var b in labelViews) {
        if (!b._isVisible()) continue;
        var c = b.queryInterface(TextResources.DecodeText("", 61908)) as IBoundingRectProvider;
        if (c != null) {
          var d = new IRectangle[ChartDataLoader.GetIntValue(1)];
          d[ChartDataLoader.GetIntValue(0)] = c._getBoundingRectangle();
          ArrayExtensions.Push(a, d);
        }
      }

      if (a.Count > ChartDataLoader.GetIntValue(0))
        return RectangleUtil._unionOfRectangles(ArrayExtensions.toArray(a));
      return null;
    }
    /// <summary>
    /// Only labels at one specific position value are checked. With swapped axes, overflow beyond
    /// the inner plot area is tested horizontally, and otherwise vertically, against the tolerances
    /// in f. An overflowing label is laid out again under another position and then switched back,
    /// so the stored position is kept while the new layout remains.
    /// </summary>
    private void AdjustOverflowingLabels(IRenderSurface a, ICartesianPlotView b, List<LabelShapeOption> c, IRenderState d) {
      var e = d._innerPlotAreaRect;
      if (e == null) return;
      var f = new List<double> { ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29) };
      var g = b._isSwapedAxes();
      foreach (var h in c) {
        bool k;
        var i = h._getBoundingRectangle();
        if ((int)h.option.position != ChartDataLoader.GetIntValue(3))
          continue;
        if (i == null)
          continue;
        k = ChartDataLoader.GetIntValue(0) != 0;
        if (g) {
          if (e.Left - i.Left > ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(14)) ||
              i.right - e.right > ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(1))) {
            k = ChartDataLoader.GetIntValue(1) != 0;
          }
        } else {
          if (e.Top - i.Top > ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(0)) ||
              i.bottom - e.bottom > ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(3))) {
            k = ChartDataLoader.GetIntValue(1) != 0;
          }
        }
        if (k) {
          ((IJunctionLayoutView)h._getContent())._position((BELROVANPosition)ChartDataLoader.GetIntValue(1));
          h._layoutLabel(a, d);
          ((IJunctionLayoutView)h._getContent())._position((BELROVANPosition)ChartDataLoader.GetIntValue(3));
        }
      }
    }
    /// <summary>
    /// Left overflow is tested before right, and top before bottom, so a label larger than the
    /// outline aligns to the outline's left or top edge. Example: with the outline spanning 0 to
    /// 100 and a label spanning 95 to 115, the label moves by -15.
    /// </summary>
    private void ClampLabelsToOutline(IRenderSurface _a, ICartesianPlotView b, List<LabelShapeOption> c, IRenderState d) {
      var e = b._getOutlineRectangle();
      if (e == null) return;
      foreach (var f in c) {
        var g = f._getBoundingRectangle();
        if (g == null) continue;
        var h = ChartDataLoader.GetDoubleValue(0);
        var j = ChartDataLoader.GetDoubleValue(0);
        if (g.Left < e.Left)
          h = e.Left - g.Left;
        else if (g.right > e.right)
          h = e.right - g.right;
        if (g.Top < e.Top)
          j = e.Top - g.Top;
        else if (g.bottom > e.bottom)
          j = e.bottom - g.bottom;
        f._translate(h, j);
      }
    }

    /// <summary>
    /// Returns itself for one decoded name and a BoundedItem wrapper for another; any other name
    /// gives null.
    /// </summary>
    public override IInterfaceQuery queryInterface(string a) {
      if (a == TextResources.DecodeText("", 61652))
        return this;
      if (a == TextResources.DecodeText("", 61990)) {
        return BoundedItem.Pack(this);
      }
      return null;
    }
  }
}
