/*
 * Wraps an optional low-level render engine in a surface that forwards style properties and draw
 * calls, and quietly does nothing, or returns empty sizes and metrics, when no engine is attached.
 * Text measuring, text drawing and donut drawing go through six pluggable render APIs looked up
 * once in the constructor from a singleton registry, each falling back to a built-in default when
 * no plugin supplies it. Style state is saved and restored through a snapshot stack, which
 * beginRender and endRender drive as a pair. The default donut API picks among a full circle, a
 * ring outline or a segment path from the radii and sweep it is given.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region RenderApiImpls


    /// <summary>
    /// Every style member reads or writes the engine directly, so the engine holds the live style
    /// and this class only adds snapshots and null guards on top.
    /// </summary>
    internal class StyledRenderer : IRenderSurface, IInterfaceQuery, IStyle2, ITextWrapHost
    {
        #region Fields

        /// <summary>
        /// Each API field is fixed at construction and is never null afterwards, because a built-in
        /// fallback replaces a missing or mismatched plugin.
        /// </summary>
        private readonly IMeasureSingleLineRenderApi _measureSingleLineApi;
        private readonly IMeasureRenderApi _measureMultiLineApi;
        private readonly ISingleLineStringRenderApi _drawSingleLineApi;
        private readonly IMultiLineStringRenderApi _drawMultiLineStringApi;
        private readonly IMultiLinesRenderApi _drawMultiLinesApi;
        private readonly IDonutRenderApi _drawDonutApi;
        /// <summary>
        /// Snapshots of the full style, pushed by beginTransform and popped by restoreTransform in
        /// last-in, first-out order.
        /// </summary>
        private readonly List<IStyle2> _styleStack = new List<IStyle2>();
        /// <summary>
        /// May be null; every public member checks it before touching the engine.
        /// </summary>
        private IRenderer2 _renderEngine;

        #endregion Fields 

        #region Constructors

        public StyledRenderer(IRenderer2 renderEngine, ITextWrapPolicy wordWrapPolicy = null, List<IPluginConfig> extensions = null, PluginCollection extensionParameters = null)
        {
            this.renderEngine = renderEngine;
            // When no policy is passed, one is built from the wrap-policy registry using the same
            // extensions, but it is only used if the multi-line measurer falls back to the
            // built-in one.
            wordWrapPolicy = wordWrapPolicy ?? WordWrapPolicyBuilderRegistry._buildInStringWrapPolicyBuilders()._stringWrapPolicy(extensions, extensionParameters);

            // Each lookup asks the registry for the API under a resource-decoded key; a null
            // result or one of the wrong interface fails the type test and the default is used
            // instead.
            var measureSingleLineStringRenderApiTemp = RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("", 62167), extensions, extensionParameters);
            _measureSingleLineApi = measureSingleLineStringRenderApiTemp is IMeasureSingleLineRenderApi ? (measureSingleLineStringRenderApiTemp as IMeasureSingleLineRenderApi) : SingleLineTextMeasurer._measureSingleLineStringRenderApi;

            var measureMultiLineStringRenderApiTemp = RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("", 63117), extensions, extensionParameters);
            // The fallback measurer owns the wrap policy, so the wordWrapPolicy property reports
            // this policy only when no plugin measurer was found; a plugin measurer's own policy
            // wins.
            _measureMultiLineApi = measureMultiLineStringRenderApiTemp is IMeasureRenderApi ? (measureMultiLineStringRenderApiTemp as IMeasureRenderApi) : new WordWrapTextMeasurer(wordWrapPolicy);

            var drawSingleLineStringRenderApiTemp = RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("", 63150), extensions, extensionParameters);
            _drawSingleLineApi = drawSingleLineStringRenderApiTemp is ISingleLineStringRenderApi ? (drawSingleLineStringRenderApiTemp as ISingleLineStringRenderApi) : SingleLineStringDrawer._drawSingleLineStringRenderApi;

            var drawMultiLineStringRenderApiTemp = RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("", 59909), extensions, extensionParameters);
            // The fallback multi-line drawer is created per renderer with the extension
            // parameters, unlike the single-line, multi-line-list and donut fallbacks, which are
            // shared static instances.
            _drawMultiLineStringApi = drawMultiLineStringRenderApiTemp is IMultiLineStringRenderApi ? (drawMultiLineStringRenderApiTemp as IMultiLineStringRenderApi) : new WrappedTextDrawer(extensionParameters);

            var drawMultiLinesRenderApiTemp = RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("", 60417), extensions, extensionParameters);
            _drawMultiLinesApi = drawMultiLinesRenderApiTemp is IMultiLinesRenderApi ? (drawMultiLinesRenderApiTemp as IMultiLinesRenderApi) : MultiLineDrawer._drawMultiLinesRenderApi;

            var drawDonutRenderApiTemp = RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("", 57655), extensions, extensionParameters);
            _drawDonutApi = drawDonutRenderApiTemp is IDonutRenderApi ? (drawDonutRenderApiTemp as IDonutRenderApi) : DonutRenderApi._drawDonutRenderApi;
        }

        #endregion Constructors 

        #region Properties

        public IRenderer2 renderEngine
        {
            get { return _renderEngine;
            }
            private set { _renderEngine = value;
            }
        }

        public ITextWrapPolicy wordWrapPolicy
        {
            // Read from the measurer rather than stored, so multi-line drawing uses the same
            // policy that measuring used.
            get { return _measureMultiLineApi.wordWrapPolicy; }
        }

        public double? fillOpacity
        {
            get { return renderEngine != null ? renderEngine.fillOpacity : null; }
            set { if (renderEngine != null) renderEngine.fillOpacity = value; }
        }

        public IColor Fill
        {
            get { return renderEngine != null ? renderEngine.Fill : null; }
            set { if (renderEngine != null) renderEngine.Fill = value; }
        }

        /// <summary>
        /// Lower-case alias of Fill; both read and write the same engine property.
        /// </summary>
        public IColor fill { get => Fill; set => Fill = value; }

        public double? strokeOpacity
        {
            get { return renderEngine != null ? renderEngine.strokeOpacity : null; }
            set { if (renderEngine != null) renderEngine.strokeOpacity = value; }
        }

        public IColor stroke
        {
            get { return renderEngine != null ? renderEngine.stroke : null; }
            set { if (renderEngine != null) renderEngine.stroke = value; }
        }

        public double? strokeWidth
        {
            get { return renderEngine != null ? renderEngine.strokeWidth : null; }
            set { if (renderEngine != null) renderEngine.strokeWidth = value; }
        }

        public string strokeDasharray
        {
            get { return renderEngine != null ? renderEngine.strokeDasharray : null; }
            set { if (renderEngine != null) renderEngine.strokeDasharray = value; }
        }

        public bool? scalingStroke
        {
            get { return renderEngine != null ? renderEngine.scalingStroke : null; }
            set { if (renderEngine != null) renderEngine.scalingStroke = value; }
        }

        public string fontFamily
        {
            get { return renderEngine != null ? renderEngine.fontFamily : null; }
            set { if (renderEngine != null) renderEngine.fontFamily = value; }
        }

        public string fontSize
        {
            get { return renderEngine != null ? renderEngine.fontSize : null; }
            set { if (renderEngine != null) renderEngine.fontSize = value; }
        }

        public string fontWeight
        {
            get { return renderEngine != null ? renderEngine.fontWeight : null; }
            set { if (renderEngine != null) renderEngine.fontWeight = value; }
        }

        public FontStyle? fontStyle
        {
            // Unlike the other getters, this returns FontStyle.Normal instead of null when there
            // is no engine.
            get { return renderEngine != null ? renderEngine.fontStyle : FontStyle.Normal; }
            set { if (renderEngine != null) renderEngine.fontStyle = value; }
        }

        public double? textOpacity
        {
            get { return renderEngine != null ? renderEngine.textOpacity : null; }
            set { if (renderEngine != null) renderEngine.textOpacity = value; }
        }

        public string textFill
        {
            get { return renderEngine != null ? renderEngine.textFill : null; }
            set { if (renderEngine != null) renderEngine.textFill = value; }
        }

        public bool? textOverline
        {
            get { return renderEngine != null ? renderEngine.textOverline : null; }
            set { if (renderEngine != null) renderEngine.textOverline = value; }
        }

        public bool? textLineThrough
        {
            get { return renderEngine != null ? renderEngine.textLineThrough : null; }
            set { if (renderEngine != null) renderEngine.textLineThrough = value; }
        }

        public bool? textUnderline
        {
            get { return renderEngine != null ? renderEngine.textUnderline : null; }
            set { if (renderEngine != null) renderEngine.textUnderline = value; }
        }

        public TextWritingMode? textWritingMode
        {
            get { return renderEngine != null ? renderEngine.textWritingMode : null; }
            set { if (renderEngine != null) renderEngine.textWritingMode = value; }
        }

         #endregion Properties 

        #region Methods

        /// <summary>
        /// Pushes a style snapshot before starting the engine, so endRender can undo any style
        /// changes made while rendering.
        /// </summary>
        public void beginRender()
        {
            beginTransform();
            if ((renderEngine != null ? 1 : 0) != 0)
                renderEngine.beginRender();
        }

        /// <summary>
        /// Mirrors beginRender in reverse order: the engine ends first, then the saved style is
        /// copied back.
        /// </summary>
        public void endRender()
        {
            if ((renderEngine != null ? 1 : 0) != 0)
                renderEngine.endRender();
            restoreTransform();
        }

        public void setViewportSize(double width, double height)
        {
            if ((renderEngine != null ? 1 : 0) != 0)
                renderEngine.setViewportSize(width, height);
        }

        public void beginTransform()
        {
            // The snapshot is a clone of this renderer's current style, so later edits to the
            // engine style do not change the saved copy.
            ArrayExtensions.Push(_styleStack, new IStyle2[] { ShapeStyleCloner._styleCloneMaker._cloneOf(this) });
        }

        /// <summary>
        /// Must be paired with an earlier beginTransform; an unbalanced call finds the stack empty
        /// and throws a ChartFormatException.
        /// </summary>
        public void restoreTransform()
        {
            if (_styleStack.Count <= 0)
                throw new ChartFormatException(ErrorCode.IllegalArgument_StackArgumentError, _styleStack);

            var nele = ArrayExtensions.Pop(_styleStack);
            // Copies every style property from the popped snapshot back through this renderer's
            // setters, which write them into the engine.
            StyleBuilder._copyAllStyle(this, nele);
        }

        public ISize measureSingleLineString(string str)
        {
            // Without an engine, text measures as a zero size, so layout code still gets a value
            // instead of null.
            if ((renderEngine != null ? 1 : 0) == 0)
                return new RegionSize(0, 0);
            return _measureSingleLineApi.measureSingleLineString(renderEngine, str);
        }

        public ITextMetricsResult measureMultiLineString(string str, double maxWidth, TextOverflow textOverflow, List<string> postWrappedStringListProcessor = null)
        {
            // Returns an empty line list with a zero size, keeping callers free of null checks.
            if ((renderEngine != null ? 1 : 0) == 0)
                return new MultiLineMetricsResult(new List<ITextMetricsLine>(), new RegionSize(0, 0));
            return _measureMultiLineApi.measureMultiLineString(renderEngine, str, maxWidth, textOverflow, postWrappedStringListProcessor);
        }

        /// <summary>
        /// Returns null when there is no engine or the engine cannot make groups; in that case
        /// extraRender is not invoked.
        /// </summary>
        public IRenderLayer createGroup(string groupId, IRegion className, IMatrix rotate, IRectangle scale, double cx, double cy, double tx, double ty, RenderCallback extraRender = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0 || !(renderEngine is IGroupRenderer)) return null;

            // cx and cy go to the engine's createGroup, while tx and ty become the group's offsets
            // afterwards.
            var refergroup = (renderEngine as IGroupRenderer)
                      .createGroup(groupId, className, rotate, scale, cx, cy);

            if (refergroup != null)
            {
                refergroup.offsetX = tx;
                refergroup.offsetY = ty;
                // The callback runs inside the open group, so anything it draws lands in that
                // group before endGroup closes it.
                if ((extraRender != null ? 1 : 0) != 0)
                    extraRender(this);
                renderEngine.endGroup();
            }

            // A null group from the engine skips both the callback and endGroup.
            return refergroup;
        }

        public void drawGroup(string groupId = null, IRegion className = null, IMatrix rotate = null, RenderCallback extraRender = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            // A group is opened only if there is a non-empty id, a class region or a rotation; for
            // example drawGroup(null, null, null, cb) just runs cb with no group around it.
            if ((!string.IsNullOrEmpty(groupId))
                || ((className == null ? 1 : 0) == 0)
                || ((rotate == null ? 1 : 0) == 0))
            {
                // startGroup and endGroup bracket the callback, so every group opened here is
                // closed on this path.
                renderEngine.startGroup(groupId, className, rotate);
                if ((extraRender == null ? 1 : 0) == 0)
                    extraRender(this);
                renderEngine.endGroup();
            }
            else if ((extraRender == null ? 1 : 0) == 0)
                extraRender(this);
        }

        public void drawPath(IPath path, PathFillType fillType, LineCap lineCap, LineJoin lineJoin, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            renderEngine.drawPath(path, fillType, lineCap, lineJoin, className, rotate);
        }

        public void drawRect(double x, double y, double width, double height, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            // Rectangles with zero or negative width or height are dropped; drawRect(0, 0, 10, 0)
            // draws nothing.
            if ((width > 0) && (height > 0))
                renderEngine.drawRect(x, y, width, height, className, rotate);
        }

        public void drawLine(double x0, double y0, double x1, double y1, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            // A line whose two endpoints are equal has no length and is skipped.
            if ((x0 != x1) || (y0 != y1))
                renderEngine.drawLine(x0, y0, x1, y1, className, rotate);
        }

        public void drawLines(List<double> px, List<double> py, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            renderEngine.drawLines(px, py, className, rotate);
        }

        public void drawPolygon(List<double> px, List<double> py, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            renderEngine.drawPolygon(px, py, className, rotate);
        }

        public void drawEllipse(double cx, double cy, double rx, double ry, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            renderEngine.drawEllipse(cx, cy, rx, ry, className, rotate);
        }

        public void drawImage(IImageInfo href, double x, double y, double width, double height, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            renderEngine.drawImage(href, x, y, width, height, className, rotate);
        }

        public void drawSingleLineString(string str, double x, double y, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            _drawSingleLineApi.drawSingleLineString(renderEngine, str, x, y, className, rotate);
        }

        public void drawMultiLineString(string str, IRectangle blockRect, TextOverflow textOverflow, HAlign align, IRegion className = null, IMatrix rotate = null, List<string> postWrappedStringListProcessor = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            // Passes the shared wrap policy so drawn lines break the same way
            // measureMultiLineString reported them.
            _drawMultiLineStringApi.drawMultiLineString(renderEngine, wordWrapPolicy, str, blockRect, textOverflow, align, className, rotate, postWrappedStringListProcessor);
        }

        public void drawMultiLines(List<ITextMetricsLine> barText, IRectangle blockRect, HAlign align, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            _drawMultiLinesApi.drawMultiLines(renderEngine, barText, blockRect, align, className, rotate);
        }

        public void drawDonut(double cx, double cy, double rout, double rin, double start, double sweep, IRegion className = null, IMatrix rotate = null)
        {
            if ((renderEngine == null ? 1 : 0) != 0)
                return;
            _drawDonutApi.drawDonut(renderEngine, cx, cy, rout, rin, start, sweep, className, rotate);
        }

        public void startReferenceGroup(IRenderLayer refGroup)
        {
            // Reference groups need an engine that implements IGroupRenderer; otherwise start and
            // end are both no-ops.
            if ((renderEngine == null ? 1 : 0) != 0 || !(renderEngine is IGroupRenderer))
                return;
            (renderEngine as IGroupRenderer).startReferenceGroup(refGroup);
        }

        public void endReferenceGroup()
        {
            if ((renderEngine == null ? 1 : 0) != 0 || !(renderEngine is IGroupRenderer))
                return;
            (renderEngine as IGroupRenderer).endReferenceGroup();
        }

        /// <summary>
        /// Answers with this renderer for either of two decoded interface names and returns null
        /// for any other name.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 59662) || name == TextResources.DecodeText("", 63561))
                return this;
            return null;
        }

        #endregion Methods 
    }
    #region RenderApiPluginsBuilders
    /// <summary>
    /// Collects render API builder plugins and returns the first API that any resolved builder is
    /// willing to build.
    /// </summary>
    internal class RenderApiRegistry : PluginRegistryBase<IRenderApiBuilderHost>
    {
        #region Fields

        private static RenderApiRegistry _instance;
        /// <summary>
        /// Plugin type label declared on the registry.
        /// </summary>
        public const string _pluginType = "RenderApi";

        #endregion Fields

        #region Constructors

        public RenderApiRegistry(List<IRenderApiBuilderHost> buildIns, string key) : base(buildIns, key)
        {
        }

        #endregion Constructors 

        #region Methods

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create only
        /// one registry.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static RenderApiRegistry _buildInRenderApiBuilders()
        {
            // Created lazily with an empty built-in list, so every API it returns comes from
            // resolved plugins.
            if (_instance == null)
                _instance = new RenderApiRegistry(new List<IRenderApiBuilderHost>(), TextResources.DecodeText("", 57851));
            return _instance;
        }

        protected override IRenderApiBuilderHost CreateItem(IPlugin builderPlugin)
        {
            // Plugins that are not render API builder hosts map to null here.
            return builderPlugin is IRenderApiBuilderHost ? (builderPlugin as IRenderApiBuilderHost) : null;
        }

        /// <summary>
        /// Returns null when no builder is resolved or every builder declines the key;
        /// StyledRenderer then uses its own default.
        /// </summary>
        public IRenderApi renderApi(string api, List<IPluginConfig> extensions = null, PluginCollection extensionParameters = null)
        {
            foreach (var builderTemp in Resolve(extensions, extensionParameters))
            {
                var renderApi = builderTemp.item.buildRenderApi(api, builderTemp.option);
                // Resolution order decides precedence: the first non-null API wins and later
                // builders are not asked.
                if(renderApi!=null) return renderApi;
            }
            return null;
        }

         #endregion Methods 
    }

    #endregion 

    #region RenderApis

    #region DrawDounts

    /// <summary>
    /// Default donut drawer, used through the shared static instance whenever no plugin supplies
    /// one.
    /// </summary>
    internal class DonutRenderApi : IDonutRenderApi, IRenderApi
    {

        #region Fields

        private string _api;
        public static readonly DonutRenderApi _drawDonutRenderApi = new DonutRenderApi();

        #endregion Fields

        #region Constructors

        public DonutRenderApi()
        {
            // The API key is decoded once per instance and cannot be changed afterwards.
            Api = TextResources.DecodeText("", 61680);
        }

        #endregion Constructors 

        #region Properties

        public string Api
        {
            get { return _api; }
            private set { _api = value; }
        }

        #endregion Properties 

        #region Methods

        /// <summary>
        /// Angles are passed to the path builder unchanged, so start and sweep use whatever units
        /// it expects; the full-circle test compares sweep against MathHelpers.TwoPi.
        /// </summary>
        public void drawDonut(IRenderer2 renderEngine, double cx, double cy, double rOut, double rIn, double start, double sweep, IRegion cssClssName = null, IMatrix rotate = null)
        {
            // A zero or negative outer radius, or a zero sweep, draws nothing.
            if (rOut <= 0)
                return;
            if (sweep == 0) return;
            // A negative inner radius draws a full filled circle of radius rOut, ignoring start,
            // sweep and rotate.
            if (rIn < 0) { renderEngine.drawEllipse(cx, cy, rOut, rOut, cssClssName, null); return; }
            // Equal radii with a full sweep, for example rIn = rOut = 40 and sweep = TwoPi, draw
            // only the stroked outline of one circle.
            if ((rIn == rOut) && (sweep >= MathHelpers.TwoPi))
            {
                var cacheFill = renderEngine.Fill;
                // Fill is switched to none only for this draw and restored afterwards, so the
                // caller's fill is not changed.
                renderEngine.Fill = ChartColor.None();
                renderEngine.drawEllipse(cx, cy, rOut, rOut, cssClssName, null);
                renderEngine.Fill = cacheFill;
                return;
            }

            // Equal radii with a partial sweep build a zero-width segment and draw it with fill
            // turned off, leaving just a stroked arc.
            if (rIn == rOut && sweep < MathHelpers.TwoPi)
            {
                var cache = renderEngine.Fill;
                var pathIn = ChartPathBuilder._defaultPathBuilder._buildDonutSegment(cx, cy, rOut, rIn, start, sweep);
                renderEngine.Fill = ChartColor.None();
                renderEngine.drawPath(pathIn, PathFillType.EvenOdd, LineCap.Round, LineJoin.Round, cssClssName, rotate);
                renderEngine.Fill = cache;
                return;
            }

            // Ordinary case, for example rOut = 50, rIn = 20 and a half-turn sweep, builds one
            // ring segment; even-odd fill keeps the area inside the inner radius empty.
            var path = ChartPathBuilder._defaultPathBuilder._buildDonutSegment(cx, cy, rOut, rIn, start, sweep);
            renderEngine.drawPath(path, PathFillType.EvenOdd, LineCap.Round, LineJoin.Round, cssClssName, rotate);
        }

        #endregion Methods 
    }

    #endregion

    #endregion
    #endregion RenderApiImpls
}
