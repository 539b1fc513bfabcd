/*
 * Supplies the tree map pieces for a chart engine: a layout policy that decides which hierarchy
 * points are dropped and what value sizes each one, a plot definition factory, a plot view
 * factory, and a data label that fits its text into a point or header rectangle.
 * PlotDefinitionPlugin3 builds a HierarchicalPlotDefinition from a plot option, and
 * PlotViewFactory6 pairs such a definition with hierarchical plot data to make a TreeMapView.
 * HierarchicalPointPlugin hands itself out as the point layout policy only for tree map plot
 * views. DataLabel3 builds its text style on first use and keeps the rectangle it last laid out or
 * drew, which its shape, overlap and translate members then read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Layout;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.TypeDescriptor;
using GrapeCity.DataVisualization.Schema.Json;
using GrapeCity.DataVisualization.Schema;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Interfaces_impl;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Element;
using GrapeCity.ActiveReports.Core.Data;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Acts as both the point layout policy and the builder for it, so the builder method returns
    /// this same instance rather than a new object.
    /// </summary>
    internal class HierarchicalPointPlugin : IHierarchyPointLayoutPolicy, IHierarchyPointLayoutPolicyBuilder, IInterfaceQuery, IPlugin
    {
        public HierarchicalPointPlugin()
        {
            Name = TextResources.DecodeText("", 59772);
            Type = TextResources.DecodeText("", 63223);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        /// <summary>
        /// Returns true to drop a point. Points that are not tree map points are dropped, as are
        /// points below the top level that have no key, and points whose summary is zero or
        /// negative. The last rule matters because the same summary is what _getLayoutVisualValue
        /// hands to layout, so such a point would get no positive size.
        /// </summary>
        public bool _shouldFilter(IHierarchyPointView _point)
        {
            var treeMapPoint = _point as ITreeMapPointView;
            if (treeMapPoint == null)
            {
                return true;
            }
            // Top-level points are kept even with a null key; only points deeper than depth 1 need
            // a key.
            if (treeMapPoint._depth() > 1 && treeMapPoint.GetKey() == null)
            {
                return true;
            }
            if (GetSummaryValue(treeMapPoint) <= 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Non-tree-map points get 0 here, but _shouldFilter already drops them, so in practice
        /// only kept points reach this value.
        /// </summary>
        public double _getLayoutVisualValue(IHierarchyPointView _point)
        {
            if (_point is ITreeMapPointView)
            {
                var treeMapPoint = _point as ITreeMapPointView;
                return (GetSummaryValue(treeMapPoint));
            }
            return 0;
        }
        /// <summary>
        /// Shared by the filter and the layout value so both judge a point by the same number.
        /// </summary>
        private double GetSummaryValue(ITreeMapPointView point)
        {
            return (point._getDataSummaryValue());
        }
        /// <summary>
        /// Yields this policy only when the container is both a hierarchical plot view and a tree
        /// map plot view; any other container gets null.
        /// </summary>
        public IHierarchyPointLayoutPolicy _buildHierarchicalPointViewLayoutPolicy(IPlotViewBase _containerView)
        {
            if (_containerView is IHierarchicalPlotView)
            {
                if (_containerView is ITreeMapPlotView)
                {
                    return this;
                }
            }
            return null;
        }
        /// <summary>
        /// Answers with this instance for exactly three key strings and null for every other key.
        /// </summary>
        public IInterfaceQuery queryInterface(string key)
        {
            if (key == "plugin.barWidth.2" || key == "plugin.barWidth" || key == "plotview.barWidth")
            {
                return this;
            }
            return null;
        }
        public static readonly HierarchicalPointPlugin defaultPlugin = new HierarchicalPointPlugin();
    }
    internal partial class HierarchicalPlotDefinition<TDefinition> : EncodingsDefinitionBase<TDefinition>, ITreeMapPlotDefinition, IHierarchicalPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where TDefinition : IPlotDefinition
    {
        public override string _getType()
        {
            return TextResources.DecodeText("", 58314);
        }
        public override string _getCoordinateSystemType()
        {
            return TextResources.DecodeText("", 63725);
        }
    }
    internal class PlotDefinitionPlugin3 : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public PlotDefinitionPlugin3()
        {
            Name = TextResources.DecodeText("", 63529);
            Type = TextResources.DecodeText("", 61448);
            priority = 0;
        }
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        /// <summary>
        /// Builds a definition only when the option type equals "bar" exactly, since the string
        /// comparison is case-sensitive. The data schema is looked up by the option's data name.
        /// Any other type returns null.
        /// </summary>
        public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition _chart, PlotOption2 _jsonDefinition, ICoordinateSystemHolder _pluginCollection)
        {
            if (_jsonDefinition.type == "bar")
            {
                return new HierarchicalPlotDefinition<IPlotAreaDefinition>(_chart, _chart._findDataSchema(_jsonDefinition.data), _jsonDefinition, null);
            }
            return null;
        }
        public IInterfaceQuery queryInterface(string key)
        {
            if (key == "plugin.plotdefinition" || key == "plotdefinition")
            {
                return this;
            }
            return null;
        }
        public static readonly PlotDefinitionPlugin3 _defaultPlugin = new PlotDefinitionPlugin3();
    }
    /// <summary>
    /// Returns a TreeMapView only when the definition is a tree map definition and the coordinate
    /// data is a hierarchical plot; otherwise it returns null.
    /// </summary>
    internal class PlotViewFactory6 : IPlotViewBuilder
    {
        public IPlotViewBase _buildPlotView(IPlotAreaView _chart, IPlotDefinition2 _definition, IPlotData coordinate)
        {
            if (_definition is ITreeMapPlotDefinition)
            {
                if (coordinate is IHierarchicalPlot)
                {
                    return new TreeMapView<IPlotAreaView>(_chart, _definition as ITreeMapPlotDefinition, coordinate as IHierarchicalPlot);
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Result of fitting a label: the text to draw, possibly truncated, and the box to draw it in.
    /// </summary>
    class LabelLayout
    {
        public string Text { get; set; }
        public IRectangle Bounds { get; set; }
    }
    internal class DataLabel3 : ChartElement3<ITreeMapPointView>, ITextPointView, IView, IInterfaceQuery, ILabelView, IOverlappable, IShapeView, IElementView, IChartBinding, ILabelElement
    {
        /// <summary>
        /// Built on first use by GetTextStyle and then reused for every measure and render.
        /// </summary>
        private IStyle2 _textStyle;
        /// <summary>
        /// Set by _layout and by each render call, and read by _rectangleShape, _getRectangle and
        /// _translate; it stays null until one of those calls runs.
        /// </summary>
        private IRectangle _bounds;
        private string _label;
        public DataLabel3(ITreeMapPointView point, string label) : base(point)
        {
            _label = label;
        }
        /// <summary>
        /// Measures with the label's own text style applied, and trims text that is too wide to
        /// maxWidth minus 3. For example, with maxWidth 50 and text measuring 70, characters are
        /// dropped until the text is at most 47 wide. The returned size is that of the trimmed
        /// text, but neither the trimmed text nor its size is stored.
        /// </summary>
        public ISize _measureSize(IRenderSurface surface, double maxWidth)
        {
            ISize size = default(ISize);
            string text = _label;
            // The begin/restore pair keeps the style applied for measuring from leaking into the
            // surface's later drawing state.
            surface.beginTransform();
            {
                StyleBuilder._applyAllStyle(surface, GetTextStyle());
                size = surface.measureSingleLineString(text);
                if (size.width > maxWidth)
                {
                    text = TruncateToWidth(surface, text, maxWidth - 3);
                    size = surface.measureSingleLineString(text);
                }
            }
            surface.restoreTransform();
            return size;
        }
        public void _layout(IRenderSurface surface, IRenderState state, IRectangle rect)
        {
            // Cloned so that a later _translate moves only this label's copy and not the caller's
            // rectangle.
            _bounds = rect.clone();
            OnLayout(surface, state);
        }
        protected IStyle2 CreateTextStyle()
        {
            ShapeStyle style = new ShapeStyle();
            IPlotViewBase plotView = Owner._getPlotView();
            // Plot-level text options are applied first and the point's own Text options second,
            // so the point's settings are layered over the plot's.
            ChartOptionConverter._applyTextStyleOption(style, plotView._getDefinition()._plotConfigOption.textStyle);
            ChartOptionConverter._applyTextStyleOption(style, Owner.Text.textStyle);
            return style;
        }
        protected void OnLayout(IRenderSurface surface, IRenderState state)
        {
        }
        public void _setLabel(string label)
        {
            _label = label;
        }
        /// <summary>
        /// Draws the label anchored to the bottom-left of the point rectangle. The base text style
        /// is applied first, then any style from a plugin policy found for this label. The drawn
        /// box is stored in _bounds.
        /// </summary>
        public void renderByPointRect(IRenderSurface surface, IRectangle pointRect, IStyle2 style)
        {
            if (!_isVisible())
            {
                return;
            }
            surface.beginTransform();
            {
                StyleBuilder._applyAllStyle(surface, GetTextStyle());
                var definition = Owner._getPlotView()._getDefinition();
                {
                    var policy = DataLabelTextStyleBuilders._defaultBuilders()._dataLabelTextStylePolicy(this, definition._plotConfigOption.plugins, definition._pluginCollection);
                    if (policy != null)
                    {
                        StyleBuilder._applyAllStyle(surface, policy._buildTextStyle(surface, style));
                    }
                }
                var layout = LayoutPointText(surface, pointRect);
                if (layout != null)
                {
                    _bounds = layout.Bounds.clone();
                    // Clips to the point rectangle only when the text rises above its top. For
                    // example, with a point top of 100, height 20 and text 30 high, the text top
                    // is 100 + 20 - 30 - 2 = 88, which is less than 100, so the text is clipped.
                    var region = layout.Bounds.Top < pointRect.Top ? RegionBuilder.defaultRegionBuilder.buildRectangleRegion(pointRect.Left, pointRect.Top, pointRect.width, pointRect.height) : null;
                    surface.drawGroup("datalabel", region, null, target => { target.drawMultiLineString(layout.Text, layout.Bounds, TextOverflow.Visible, HAlign.Left, null, null, null); });
                }
            }
            surface.restoreTransform();
        }
        /// <summary>
        /// Fits the label as one line across the full header width and centres it vertically. For
        /// example, with a header top of 10, height 30 and text 12 high, the text top is 10 + (30 -
        /// 12) / 2 = 19.
        /// </summary>
        private LabelLayout LayoutHeaderText(IRenderSurface surface, IRectangle headerRect)
        {
            LabelLayout _result = new LabelLayout();
            string text = _label;
            ISize size = surface.measureSingleLineString(text);
            if (size.width > headerRect.width)
            {
                text = TruncateToWidth(surface, text, headerRect.width - 3);
                size = surface.measureSingleLineString(text);
            }
            _result.Bounds = new Rectangle(headerRect.Left, headerRect.Top + (headerRect.height - size.height) / 2, headerRect.width, size.height);
            _result.Text = ArrayExtensions.Join<string>(StringExtensions.split(text, TextResources.DecodeText("", 59577)));
            return _result;
        }
        /// <summary>
        /// Splits the label on newlines and trims each line on its own to the point width minus 3.
        /// Line heights are summed, but the width of the RegionSize is never set here.
        /// </summary>
        private LabelLayout LayoutPointText(IRenderSurface surface, IRectangle pointRect)
        {
            var text = default(string);
            var size = default(RegionSize);
            var lines = default(List<string>);
            var index = default(int);
            LabelLayout _result = new LabelLayout();
            text = _label;
            size = new RegionSize(0, 0);
            lines = StringExtensions.split(text, "\n");
            for (index = 0; index < lines.Count; index++)
            {
                var lineSize = surface.measureSingleLineString(lines[index]);
                if (lineSize.width > pointRect.width)
                {
                    lines[index] = TruncateToWidth(surface, lines[index], pointRect.width - 3);
                    lineSize = surface.measureSingleLineString(lines[index]);
                }
                size.height += lineSize.height;
            }
            _result.Bounds = new Rectangle(pointRect.Left + 2, pointRect.bottom - size.height - 2, pointRect.width - 2, size.height);
            _result.Text = ArrayExtensions.Join<string>(lines, "\n");
            return _result;
        }
        /// <summary>
        /// Same order of steps as renderByPointRect, but the text is centred horizontally and no
        /// clip region is used.
        /// </summary>
        public void renderByHeaderRect(IRenderSurface surface, IRectangle headerRect, IStyle2 style)
        {
            if (!_isVisible())
            {
                return;
            }
            surface.beginTransform();
            {
                StyleBuilder._applyAllStyle(surface, GetTextStyle());
                var definition = Owner._getPlotView()._getDefinition();
                {
                    var policy = DataLabelTextStyleBuilders._defaultBuilders()._dataLabelTextStylePolicy(this, definition._plotConfigOption.plugins, definition._pluginCollection);
                    if (policy != null)
                    {
                        StyleBuilder._applyAllStyle(surface, policy._buildTextStyle(surface, style));
                    }
                }
                var layout = LayoutHeaderText(surface, headerRect);
                if (layout != null)
                {
                    _bounds = layout.Bounds.clone();
                    surface.drawGroup("datalabel", null, null, target => { target.drawMultiLineString(layout.Text, layout.Bounds, TextOverflow.Visible, HAlign.Middle, null, null, null); });
                }
            }
            surface.restoreTransform();
        }
        /// <summary>
        /// Drops one character from the end and measures again until the text fits or is empty, so
        /// the cost grows with the text length. An empty string comes back when even one character
        /// is too wide, and no ellipsis is added.
        /// </summary>
        private string TruncateToWidth(IRenderSurface surface, string text, double maxWidth)
        {
            for (ISize size = surface.measureSingleLineString(text); size.width > maxWidth && text.Length > 0; text = StringExtensions.substr(text, 0, text.Length - 1), size = surface.measureSingleLineString(text))
                ;
            return text;
        }
        private IStyle2 GetTextStyle()
        {
            if (_textStyle == null)
            {
                _textStyle = CreateTextStyle();
            }
            return _textStyle;
        }
        public void _layoutLabel(IRenderSurface surface, IRenderState state)
        {
            _layout(surface, state, _bounds);
        }
        /// <summary>
        /// Before any layout this is a zero-sized shape at the origin; afterwards it is centred on
        /// the stored bounds with no rotation.
        /// </summary>
        public RotatedShape _rectangleShape()
        {
            if (_bounds == null)
            {
                return new RotatedShape(0, 0, 0, 0, 0);
            }
            var center = _bounds.center;
            return new RotatedShape(center.X, center.Y, _bounds.width, _bounds.height, 0);
        }
        /// <summary>
        /// Always reports no overlap, and _setOverlap below ignores its argument.
        /// </summary>
        public bool _getOverlap()
        {
            return false;
        }
        public void _setOverlap(bool overlap)
        {
        }
        /// <summary>
        /// Shifts the stored box in place, and does nothing before any layout has set it.
        /// </summary>
        public void _translate(double offsetX, double offsetY)
        {
            if (_bounds != null)
            {
                _bounds.Left += offsetX;
                _bounds.Top += offsetY;
            }
        }
        public IShape _shape()
        {
            return _rectangleShape();
        }
        public IRectangle _getRectangle()
        {
            return _bounds;
        }
        public string _getText()
        {
            return _label;
        }
        public string Text
        {
            get
            {
                return _label;
            }
        }
        public bool visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }
        public IElementView parent
        {
            get
            {
                return Owner;
            }
        }
        public GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get
            {
                return GrapeCity.DataVisualization.Options.ElementType.TextBlock;
            }
        }
        /// <summary>
        /// Handles only the label view key itself and passes every other key to the base element.
        /// </summary>
        public override IInterfaceQuery queryInterface(string key)
        {
            if (key == "element.labelview")
            {
                return this;
            }
            return base.queryInterface(key);
        }
    }
}
