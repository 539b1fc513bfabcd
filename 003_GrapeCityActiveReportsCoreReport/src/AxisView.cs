/*
 * Draws, lays out and hit-tests a single chart axis, and chooses its scale, tick labels, grid
 * lines, tick marks, unit label and title from the axis definition's options. The constructor
 * builds the axis data model from the text encodings of every plot view in the owning coordinate
 * system. It also builds the label-layout, grid-line and string-format policies from the option
 * plugins. `_createAxisScale` picks a scale builder by value scale type, configures the scale from
 * the options and stores it in the scale model; tick labels, label formats and category views are
 * then read back from that model. Layout first makes every label visible and then runs the
 * subclass hooks. Rendering brackets each drawing group in a transform, and abstract members let
 * subclasses supply the body, axis line, tick label type and measuring.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Options;
    using GrapeCity.DataVisualization.Chart;

    internal abstract partial class AxisView<T0, T1> : ChartElement3<T1>, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder, IShapeContainer
        where T0 : IAxisDefinition where T1 : ICoordinateSystemView
    {
        /// <summary>
        /// Cached on the first call to GetId and never rebuilt, so later changes to the coordinate
        /// system's id do not reach it.
        /// </summary>
        private string id = null;
        /// <summary>
        /// Starts as the shared read-only rectangle rather than null, so RenderContent draws until
        /// a subclass assigns null through SetRectangle.
        /// </summary>
        private IRectangle rectangle = Rectangle.ReadOnlyRect;
        private readonly IAxisTitleView titleView;
        private readonly IAxisOptionView unitLabelView;
        /// <summary>
        /// Grid line and tick lists are created empty here and filled elsewhere; rendering and hit
        /// testing simply iterate whatever they hold.
        /// </summary>
        private readonly List<IGridLineView> majorGridLineViews;
        private readonly List<IGridLineView> minorGridLineViews;
        private readonly List<ITickRotateLine> majorTickViews;
        private readonly List<ITickRotateLine> minorTickViews;
        private bool expand = false;
        /// <summary>
        /// Fixed at 1.0 in the constructor; GetTickLength uses it for any TickMark value other than
        /// Out, In, Both and None, which gives a full outward length.
        /// </summary>
        private readonly double defaultTickDirection;
        /// <summary>
        /// Never assigned in this class, so `_getAcutalOrigin` falls back to the option origin
        /// while it stays null.
        /// </summary>
        private double? actualOrigin = null;
        /// <summary>
        /// Null means no direction has been set; any set value, true or false, makes `_isMirror`
        /// report true.
        /// </summary>
        private bool? isForwardDirection = null;
        protected IDimensionAxis axisModel;
        protected readonly IFormatter stringFormatter;
        protected readonly T0 axisDefinition;
        private double? autoAngle;
        private TextOverflow? autoOverflow;
        private IAxisScaleModel scaleModel;
        /// <summary>
        /// Lazily built by `_categoryValueViews` and set back to null whenever a scale is created
        /// or updated, so the next read rebuilds it from the new scale.
        /// </summary>
        protected List<IAxisTick> categoryValueCache = null;
        protected readonly ILabelLayoutPolicy labelLayoutPolicy;
        protected readonly IGridLineDisplayPolicy gridLinePolicy;

        /// <summary>
        /// Builds the concrete tick label from formatted text, the axis position value, its
        /// dimension value and its label keys; `_buildTickValue` calls it last.
        /// </summary>
        protected abstract TickLabelView CreateTickLabel(string a, double b, AggregateValue c, List<AggregateValue> d);

        protected abstract void RenderBody(IRenderSurface a, IRenderState b);

        protected abstract void RenderAxisLine(IRenderSurface a, IRenderState b);

        /// <summary>
        /// Measures the axis against the available size; the result type carries the axis size used
        /// by the caller's layout.
        /// </summary>
        public abstract IAxisSizeView _measure(IRenderSurface a, ISize b);

        /// <summary>
        /// Fallback label angle that `_getCorrectAngle` uses when no angle is configured for the
        /// axis.
        /// </summary>
        public double? _autoAngle
        {
            get
            {
                return autoAngle;
            }

            set
            {
                autoAngle = value;
            }
        }
        public TextOverflow? _autoOverflow
        {
            get
            {
                return autoOverflow;
            }

            set
            {
                autoOverflow = value;
            }
        }

        /// <summary>
        /// Holds the current scale; min, max, majorUnit, minorUnit, the tick labels and
        /// `_getLabelFormat` all read from it.
        /// </summary>
        public IAxisScaleModel _scaleModel
        {
            get
            {
                return scaleModel;
            }

            set
            {
                scaleModel = value;
            }
        }

        public IRectangle _rectangle()
        {
            return rectangle;
        }

        protected void SetRectangle(IRectangle a)
        {
            rectangle = a;
        }

        /// <summary>
        /// axisDefinition is assigned first because CreateTitleView, CreateUnitLabelView and
        /// CreateAxisModel all read it. These are virtual calls made from the constructor, so an
        /// override runs before the derived constructor body. CreateAxisModel also reads Owner
        /// through `_getCoordinateSystemView`, so the owner passed to the base constructor must
        /// already be the coordinate system view.
        /// </summary>
        public AxisView(T1 a, T0 b) : base(a)
        {
            axisDefinition = b;
            titleView = CreateTitleView();
            unitLabelView = CreateUnitLabelView();
            majorGridLineViews = new List<IGridLineView>();
            minorGridLineViews = new List<IGridLineView>();
            majorTickViews = new List<ITickRotateLine>();
            minorTickViews = new List<ITickRotateLine>();
            defaultTickDirection = 1.0;
            axisModel = CreateAxisModel();
            _scaleModel = new AxisScaleWrapper();
            labelLayoutPolicy = AxisLabelLayoutPolicyBuilder.defaultBuildInAxisLabelLayoutPolicyBuilders()._axisLabelLayoutPolicy(this, axisDefinition._option.plugins, axisDefinition._pluginCollection);
            gridLinePolicy = GridLineDisplayPolicyBuilder._defaultBuildInGridLineDisplayPolicyBuilders()._gridLineDisplayPolicy(axisDefinition._option.plugins, axisDefinition._pluginCollection);
            stringFormatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(axisDefinition._option.plugins, axisDefinition._pluginCollection);
        }

        /// <summary>
        /// Resolves the label format in priority order: an explicit format option, then the axis
        /// model's format for the label keys, then a numeric format derived from the tick step, and
        /// finally the string formatter's defaults for numbers or dates. A null result means none
        /// of these applied.
        /// </summary>
        public string _getLabelFormat(AggregateValue a, List<AggregateValue> b)
        {
            string c = null;
            var d = _getDefinition()._option.format;
            if (d != null)
            {
                c = d.value;
            }
            if (c == null)
            {
                c = axisModel._getLabelFormat(b);
            }
            if (c == null)
            {
                if (DataValueConverter.IsNumberValue(a))
                {
                    // The step is (max - min) / tickNumber, and a missing max, min or tick count
                    // counts as 0. For example, max 10, min 0 and 4 ticks give a step of 2.5,
                    // which GetNumberFormat turns into "f".
                    double? e = null, f = null, g = null;
                    e = _scaleModel._maximum;
                    f = _scaleModel._minimum;
                    g = _scaleModel._getTickNumber();
                    double? h = null;
                    h = ((e.HasValue ? (double)e.Value : 0.0) - (f.HasValue ? (double)f.Value : 0.0)) / (g.HasValue ? (double)g.Value : 0.0);
                    // An explicit major unit replaces the computed step; the scale model reports
                    // NaN when none is set.
                    if (!DoubleHelper.isNaN(_scaleModel._majorUnit))
                    {
                        h = _scaleModel._majorUnit;
                    }
                    c = GetNumberFormat(h);
                }

            }

            if (c == null && stringFormatter != null && (DataValueConverter.IsNumberValue(a)))
            {
                return stringFormatter.defaultFormat(DataType.Boolean, false);
            }

            if (c == null && stringFormatter != null && (DataValueConverter.IsDateTimeValue(a)))
            {
                return stringFormatter.defaultFormat(DataType.DateTime, false);
            }

            return c;
        }

        /// <summary>
        /// Maps a step size to a fixed-point format string. A step of 2.0005 has 4 significant
        /// decimal digits and yields "f4". Steps whose fractional part is 0.001 or larger, such as
        /// 2.5 or 5, yield the bare "f".
        /// </summary>
        private string GetNumberFormat(double? a)
        {
            if (a.HasValue)
            {
                var b = (double)a.Value;
                var c = GetDecimalDigits(b);
                if (c <= 0)
                {
                    return "f";
                }

                return "f" + c.ToString();
            }

            var d = MathHelper.round(a);
            if (d == 0.0 || DoubleHelper.isNaN(d))
            {
                return "f";
            }

            return "f0";
        }

        /// <summary>
        /// Counts decimals only for small fractional parts. For 2.0005 the fraction is about
        /// 0.0005, log10 is about -3.3, the floor is -4 and b becomes 4, which is returned. For 2.5
        /// the fraction 0.5 gives floor(log10) = -1 and b = 1, which is not above 2, so 0 is
        /// returned. Non-positive and NaN inputs return 0.
        /// </summary>
        private int GetDecimalDigits(double a)
        {
            if (a <= 0.0 || DoubleHelper.isNaN(a))
            {
                return 0;
            }

            // Only the fractional part matters, so whole numbers return 0 at the next check.
            a = a - MathHelper.floor(a);
            if (a == 0.0)
            {
                return 0;
            }

            int b = (int)MathHelper.floor(MathHelper.log(a) / MathHelper.LN10);
            b = -b;
            if (b > 2)
            {
                return b;
            }

            b = 0;
            return b;
        }

        /// <summary>
        /// Hook run by `_layout` after every label has been made visible; the base version does
        /// nothing.
        /// </summary>
        protected virtual void OnBeforeLayout(IRenderSurface a, IRectangle b, IRenderState c)
        {
        }

        /// <summary>
        /// Returns the first hit in fixed priority order: major grid lines, minor grid lines,
        /// labels, unit label, title, and then the base element. Nothing is tested unless the
        /// requested z level matches this axis's level.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            if (_zLevel != b)
            {
                return null;
            }

            PlotElementInfo d = null;
            foreach (var e in _majorGridLineViews())
            {
                d = e._hitTest(a, b, c);
                if (d != null)
                {
                    return d;
                }
            }

            foreach (var f in _minorGridLineViews())
            {
                d = f._hitTest(a, b, c);
                if (d != null)
                {
                    return d;
                }
            }

            foreach (var g in _labelViews())
            {
                // Each label is cast to AxisLabelView, so every entry from `_labelViews` must be
                // of that type.
                d = (g as AxisLabelView)._hitTest(a, b, c);
                if (d != null)
                {
                    return d;
                }
            }

            var h = GetUnitLabelView();
            if (h != null)
            {
                d = h._hitTest(a, b, c);
                if (d != null)
                {
                    return d;
                }
            }

            var i = _titleView();
            if (i != null)
            {
                d = i._hitTest(a, b, c);
                if (d != null)
                {
                    return d;
                }
            }

            return base._hitTest(a, b, c);
        }

        /// <summary>
        /// Collects the text encoding definitions of every plot view in the coordinate system into
        /// one list. It then builds the dimension axis from that list together with the axis option
        /// plugins and plugin collection.
        /// </summary>
        protected IDimensionAxis CreateAxisModel()
        {
            var a = _getDefinition()._option.plugins;
            PluginCollection b = null;
            List<IAggregatedFieldEncoding> c = null;
            int e = 0;
            IPlotViewBase[] d = null;
            b = _getDefinition()._pluginCollection;
            d = _getCoordinateSystemView()._getPlotViews();
            c = new List<IAggregatedFieldEncoding>();
            for (e = 0; e < d.Length; e++)
            {
                foreach (var f in d[e]._getDefinition()._getEncodingsDefinition()._textEncodingDefinitions)
                {
                    var g = f;
                    c.Add(g);
                }
            }

            return new DimensionAxis(c, a, b, null);
        }

        /// <summary>
        /// Computes the outward part of a tick as 0.5 * (1 + direction) * size. With size 6: Out
        /// (direction 1) gives 6, Both (direction 0) gives 3, In (direction -1) gives 0, and None
        /// always gives 0.
        /// </summary>
        protected double GetTickLength(TickMark a, double b)
        {
            var c = 0.0;
            var d = b;
            var e = defaultTickDirection;
            var f = a;
            if (f == TickMark.Out)
            {
                e = 1.0;
            }
            else if (f == TickMark.In)
            {
                e = -1.0;
            }
            else if (f == TickMark.Both)
            {
                e = 0.0;
            }

            if (f != TickMark.None)
            {
                c += 0.5 * (1.0 + e) * d;
            }

            return c;
        }

        /// <summary>
        /// Chooses the configured label angle first, then the auto angle, then 0, so the result is
        /// never null.
        /// </summary>
        public double? _getCorrectAngle()
        {
            double? a = GetLabelAngle();
            if (!a.HasValue)
            {
                if (_autoAngle.HasValue)
                {
                    a = _autoAngle;
                }
                else
                {
                    a = 0.0;
                }
            }

            return a;
        }

        /// <summary>
        /// Maps the value scale type to its default builder and returns null for any other type.
        /// </summary>
        private IAxisBuilder GetScaleBuilder(ValueScaleType a)
        {
            if (a == ValueScaleType.Ordinal)
            {
                return OrdinalAxisScaleBuilder.defaultOrdinalAxisScaleBuilder;
            }
            else if (a == ValueScaleType.Linear)
            {
                return LinearAxisScaleBuilder.defaultLinearAxisScaleBuilder;
            }
            else if (a == ValueScaleType.Log)
            {
                return LogAxisScaleBuilder.defaultLogAxisScaleBuilder;
            }
            else if (a == ValueScaleType.Time)
            {
                return TimeAxisScaleBuilder.defaultTimeAxisScaleBuilder;
            }

            return null;
        }

        public double? _getAcutalOrigin()
        {
            double? a = actualOrigin;
            if (!a.HasValue)
            {
                a = GetOrigin();
            }

            return a;
        }

        /// <summary>
        /// Builds the id once from the coordinate system id plus this axis's suffix; subclasses
        /// change the suffix by overriding GetIdSuffix.
        /// </summary>
        public string GetId()
        {
            if (id == null)
            {
                id = _getCoordinateSystemView().GetId() + GetIdSuffix();
            }

            return id;
        }

        protected virtual string GetIdSuffix()
        {
            return PolygonHelper.SerializeValue("Axis_");
        }

        /// <summary>
        /// Returns a new one-element list on each read, built from the current rectangle.
        /// </summary>
        public List<IShape> shapes
        {
            get
            {
                return new List<IShape> { _shape() };
            }
        }

        /// <summary>
        /// Turns an axis position into a tick label. It takes the dimension value and label keys at
        /// that position, formats the text with the default label builder and this axis's string
        /// formatter, and passes everything to CreateTickLabel.
        /// </summary>
        public ITickValue _buildTickValue(double a)
        {
            AggregateValue b = _itemValue(a);
            List<AggregateValue> c = null;
            string d = null;
            c = axisModel._getLabelKeys(a);
            d = AxisLabelBuilder.defaultAxisLabelBuilder().buildLabel(this, stringFormatter, b, c);
            return CreateTickLabel(d, a, b, c);
        }

        public void applyConditionalFormat()
        {
            new ConditionalFormattingApplier()._apply(this);
        }

        public ElementType ElementType
        {
            get
            {
                return ElementType.YAxis;
            }
        }

        /// <summary>
        /// The parent in the element tree is the layout view of the coordinate system, not the
        /// coordinate system itself.
        /// </summary>
        public IElementView parent
        {
            get
            {
                return _getCoordinateSystemView()._getLayoutView();
            }
        }

        public double? min
        {
            get
            {
                return _scaleModel._minimum;
            }
        }

        public double? max
        {
            get
            {
                return _scaleModel._maximum;
            }
        }

        public double? majorUnit
        {
            get
            {
                return _scaleModel._majorUnit;
            }
        }

        public double? minorUnit
        {
            get
            {
                return _scaleModel._minorUnit;
            }
        }

        public AxisPosition position
        {
            get
            {
                return _position();
            }
        }

        public AxisType axisType
        {
            get
            {
                var a = axisDefinition;
                return a._option.type;
            }
        }

        /// <summary>
        /// Answers capability queries by interface name. Grid, label and category queries return
        /// new wrapper objects over the current lists. A title query returns null when there is no
        /// title view, and any other name goes to the base implementation.
        /// </summary>
        public override IInterfaceQuery queryInterface(string a)
        {
            if (a == "IAxisModel" || a == "IAxisView")
            {
                return this;
            }
            else if (a == "ITitleView")
            {
                var b = _titleView();
                if (b == null)
                {
                    return null;
                }

                return new TitleProvider(b);
            }
            else if (a == "IGridView")
            {
                // Major grid lines come before minor ones in the combined list.
                return new GridLinesProvider(ArrayExtensions.concat(_majorGridLineViews(), _minorGridLineViews()));
            }
            else if (a == "ILabelView")
            {
                return new LabelCollection(_labelViews());
            }
            else if (a == "ICategoryValueView")
            {
                return new CategoryValueSource(_categoryValueViews());
            }

            return base.queryInterface(a);
        }

        /// <summary>
        /// Uses the current rectangle's center and size with zero rotation, so SetRectangle changes
        /// what later hit shapes and layout shapes report.
        /// </summary>
        public virtual IShape _shape()
        {
            return new RotatedShape(_rectangle().center.X, _rectangle().center.Y, _rectangle().width, _rectangle().height, 0.0);
        }

        /// <summary>
        /// Copies the major and minor units to the scale only when they are set and not NaN, so
        /// unset units leave the scale's own choice. It then applies the reversed flag, date modes
        /// for date scales, and equal padding at both ends for padded scales.
        /// </summary>
        private void ConfigureScale(IAxisScale2 a)
        {
            var b = GetMajorUnit();
            if (b.HasValue)
            {
                if (!DoubleHelper.isNaN(b))
                {
                    a._setMajorUnit(b);
                }
            }

            var c = GetMinorUnit();
            if (c.HasValue)
            {
                if (!DoubleHelper.isNaN(c))
                {
                    a._setMinorUnit((double)c.Value);
                }
            }

            a._setReversed(ReadReversedOption());
            if (a is IDateScale)
            {
                (a as IDateScale)._setBaseDateMode(GetBaseDateMode());
                (a as IDateScale)._setMajorDateMode(GetMajorDateMode());
                (a as IDateScale)._setMinorDateMode(GetMinorDateMode());
            }

            if (a is IPaddedScale)
            {
                var d = (IPaddedScale)a;
                var e = new List<double>();
                // The same axisPadding value is added twice, once for each end of the domain.
                e.Add(axisDefinition._option.axisPadding);
                e.Add(axisDefinition._option.axisPadding);
                d._setDomainPadding(e);
            }
        }

        public void _resetAxisDataModel()
        {
            axisModel._reset();
        }

        public void _applyDimension(IDimension a)
        {
            axisModel._applyDimension(a);
        }

        public void _applyHierarchicalDimension(IDimension a)
        {
            axisModel._applyHierarchicalDimension(a);
        }

        public List<IDimension> _getDimensions()
        {
            return ArrayExtensions.asArray<IDimension>(axisModel._getDimensions());
        }

        public AggregateValue _getTokenValue(string a, List<AggregateValue> b)
        {
            return axisModel._getTokenValue(a, b);
        }

        public void _applyOverlayDomain(IScaleRange a)
        {
            axisModel._applyOverlayDomain(a);
        }

        public IScaleRange _getOverlayDomain()
        {
            return axisModel._getOverlayDomain();
        }

        public ValueScaleType _getScaleType()
        {
            return axisModel._getValueScaleType();
        }

        public AggregateValue _itemValue(double a)
        {
            return axisModel._getDimensionValue(a);
        }

        /// <summary>
        /// Creates and installs a new scale. It builds the scale policy, picks the builder for the
        /// current scale type, builds the scale with OnScaleUpdated as its update callback, applies
        /// the options, runs ConfigureScale and stores the scale in the scale model. Tick labels
        /// and category views read the stored scale afterwards.
        /// </summary>
        public IAxisScale2 _createAxisScale()
        {
            var a = CreateScalePolicy();
            IAxisScale2 b = null;
            var d = GetScaleBuilder(_getScaleType());
            b = d.build(axisDefinition._option, this, a, new AxisUpdateCallback(OnScaleUpdated));
            ApplyScaleOptions(b, _getScaleType(), axisDefinition._option);
            ConfigureScale(b);
            _scaleModel._scale = b;
            return b;
        }

        private void OnScaleUpdated(IAxisScale2 a)
        {
            OnScaleCreated(a);
        }

        /// <summary>
        /// The base version only clears the category cache; overrides should keep that call so
        /// `_categoryValueViews` does not return views from an old scale.
        /// </summary>
        protected virtual void OnScaleCreated(IAxisScale2 a)
        {
            ResetCategoryCache(a);
        }

        protected virtual IAxisScale CreateScalePolicy()
        {
            return AxisScalePolicyRegistry._defaultBuildInAxisScalePolicyBuilders()._axisScalePolicy(this, _getScaleType(), axisDefinition._option.plugins, axisDefinition._pluginCollection);
        }

        public bool _getExpand()
        {
            return expand;
        }

        public void _setExpand(bool a)
        {
            expand = a;
        }

        public IAxisTitleView _titleView()
        {
            return titleView;
        }

        protected IAxisOptionView GetUnitLabelView()
        {
            return unitLabelView;
        }

        public List<IGridLineView> _majorGridLineViews()
        {
            return majorGridLineViews;
        }

        public List<IGridLineView> _minorGridLineViews()
        {
            return minorGridLineViews;
        }

        protected List<ITickRotateLine> GetMajorTickViews()
        {
            return majorTickViews;
        }

        protected List<ITickRotateLine> GetMinorTickViews()
        {
            return minorTickViews;
        }

        protected virtual IAxisTitleView CreateTitleView()
        {
            return new ChartTitleElement(this);
        }

        protected virtual IAxisOptionView CreateUnitLabelView()
        {
            return new ChartTextLabel(this, axisDefinition._option.unitLabel);
        }

        protected virtual ITickRotateLine CreateTickLine(double a, AxisLabelView2 b)
        {
            return new RotatedTickLineView(this, a, b);
        }

        /// <summary>
        /// Wraps the scale model's major tick value models as label views, so the labels change
        /// whenever the scale changes.
        /// </summary>
        public virtual List<IAxisLabelView> _labelViews()
        {
            return ArrayExtensions.asArray<IAxisLabelView>(_majorTickLabelViews());
        }

        public List<TickLabelView> _majorTickLabelViews()
        {
            return ArrayExtensions.asArray<TickLabelView>(_scaleModel._majorTickValueModels());
        }

        protected void ResetCategoryCache(IAxisScale2 a)
        {
            categoryValueCache = null;
        }

        /// <summary>
        /// Builds the cache on first use after a reset. Scales without data ticks get an empty
        /// list, which is cached too, so they are not re-checked until the next reset.
        /// </summary>
        public List<IAxisTick> _categoryValueViews()
        {
            if (categoryValueCache == null)
            {
                if (_scaleModel._scale is IDataTickScale)
                {
                    categoryValueCache = CreateCategoryValueViews(_scaleModel._scale as IDataTickScale);
                }
                else
                {
                    categoryValueCache = new List<IAxisTick>();
                }
            }

            return categoryValueCache;
        }

        /// <summary>
        /// The base version returns an empty list; subclasses supply the category views.
        /// </summary>
        protected virtual List<IAxisTick> CreateCategoryValueViews(IDataTickScale a)
        {
            return new List<IAxisTick>();
        }

        protected virtual void OnLayoutCompleted()
        {
        }

        /// <summary>
        /// Sets every label back to visible before the hooks run, so labels hidden by an earlier
        /// layout pass can appear again. OnBeforeLayout runs before OnLayoutCompleted.
        /// </summary>
        public void _layout(IRenderSurface a, IRectangle b, IRenderState c)
        {
            var d = _labelViews();
            for (int e = 0; e < d.Count; e++)
            {
                d[e]._visible = true;
            }

            OnBeforeLayout(a, b, c);
            OnLayoutCompleted();
        }

        /// <summary>
        /// Draws the axis inside one named group whose callback calls RenderBody. A clip region is
        /// built only during the label pass and only when CreateClipRect returns a rectangle.
        /// Styles applied here are undone by restoreTransform.
        /// </summary>
        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            IRectangle d = null;
            IRegion e = null;
            var c = new BodyRenderer();
            c.Owner = this;
            c.Context = b;
            // A null rectangle means the axis is not drawn at all; the early return happens before
            // beginTransform, so no transform is left open.
            if (_rectangle() == null)
            {
                return;
            }

            a.beginTransform();
            ChartOptionConverter._applyStyleOption(a, GetStyle());
            ChartOptionConverter._applyTextStyleOption(a, GetTextStyle());
            if (c.Context._renderLabel)
            {
                d = CreateClipRect();
                if (d != null)
                {
                    e = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(d.Left, d.Top, d.width, d.height);
                }
            }

            a.drawGroup(GetAxisTypeName(), e, null, new RenderCallback(c.Draw));
            a.restoreTransform();
        }

        /// <summary>
        /// The base axis never clips; subclasses return a rectangle to clip label drawing.
        /// </summary>
        protected virtual IRectangle CreateClipRect()
        {
            return null;
        }

        /// <summary>
        /// Renders visible major grid lines and records their tick values, then renders visible
        /// minor lines whose tick value is not exactly one of those. For example, with majors at 0
        /// and 10 and minors at 5 and 10, only the minor at 5 is drawn. The grid-line policy can
        /// suppress all of them for the current position and state.
        /// </summary>
        protected void RenderGridLines(IRenderSurface a, IRenderState b)
        {
            var c = new GridLineCollector();
            c.Canvas = a;
            c.Context = b;
            if (!ShouldDisplayLabel(c.Context))
            {
                return;
            }

            c.tickValues = new List<double>();
            // The majors must run first because the minor pass reads the tick values they record.
            ArrayExtensions.forEach(_majorGridLineViews(), new Action<IGridLineView>(c.CollectAndRender));
            ArrayExtensions.forEach(_minorGridLineViews(), new Action<IGridLineView>(c.RenderNewTick));
        }

        /// <summary>
        /// Returns true when any value in the list equals the tick or lies within 75.0 of it,
        /// inclusive. The exact-equality test also matches equal infinite values, whose difference
        /// is NaN.
        /// </summary>
        private bool ContainsNearTick(List<double> a, double b)
        {
            bool c = false;
            foreach (var d in a)
            {
                var e = d;
                if (e == b)
                {
                    c = true;
                    break;
                }
                else if (MathHelper.abs(e - b) <= 75.0)
                {
                    c = true;
                    break;
                }
            }

            return c;
        }

        /// <summary>
        /// Tick marks are drawn only in the non-label pass and only when the axis position is not
        /// none. Major and minor marks each get their own transform, with the axis line style, a
        /// default line style, a style clear and then the tick style applied in that order.
        /// </summary>
        protected virtual void RenderTickMarks(IRenderSurface a, IRenderState b)
        {
            var c = new RenderState();
            c.Context = b;

            if (c.Context._renderLabel || _position() == AxisPosition.none)
            {
                return;
            }

            // Holds the major tick values drawn in this call; it stays empty when major marks are
            // None, so then no minor tick is suppressed.
            List<double> d = new List<double>();
            if (GetMajorTickMark() != TickMark.None)
            {
                a.beginTransform();
                ApplyAxisLineStyle(a);
                StyleBuilder._applyStyle(a, GetMajorLineStyle());
                StyleBuilder._clearStyle(a);
                ChartOptionConverter._applyLineStyleFromStyleOption(a, GetMajorTickStyle());
                foreach (var e in GetMajorTickViews())
                {
                    var f = new TickRenderer();
                    f.Tick = e;
                    f.State = c;
                    d.Add(f.Tick.Tick);
                    a.drawGroup("majorTicks", null, null, new RenderCallback(f.Draw));
                }

                a.restoreTransform();
            }

            if (GetMinorTickMark() != TickMark.None)
            {
                a.beginTransform();
                ApplyAxisLineStyle(a);
                StyleBuilder._applyStyle(a, GetMinorLineStyle());
                StyleBuilder._clearStyle(a);
                ChartOptionConverter._applyLineStyleFromStyleOption(a, GetMinorTickStyle());
                foreach (var k in GetMinorTickViews())
                {
                    var l = new GridLineRenderer();
                    l.State = c;
                    l.Tick = k;
                    // A minor tick is skipped only when it lies near a major tick and the two mark
                    // kinds could overlap. For example, major Out and minor In near a major still
                    // draw, but major Out with minor Out, or any case where either mark is Both,
                    // skip it.
                    if (!ContainsNearTick(d, l.Tick.Tick) || GetMajorTickMark() != GetMinorTickMark() && GetMajorTickMark() != TickMark.Both && GetMinorTickMark() != TickMark.Both)
                    {
                        a.drawGroup("minorTicks", null, null, new RenderCallback(l.Draw));
                    }
                }

                a.restoreTransform();
            }
        }

        /// <summary>
        /// Draws every label view through the label renderer, which skips null entries; nothing is
        /// drawn unless IsLabelVisible passes.
        /// </summary>
        protected virtual void RenderLabels(IRenderSurface a, IRenderState b)
        {
            var c = new LabelRenderer();
            c.Canvas = a;
            c.Context = b;
            if (!IsLabelVisible(c.Context))
            {
                return;
            }

            ArrayExtensions.forEach(_labelViews(), new Action<IAxisLabelView, int>(c.Render));
        }

        /// <summary>
        /// Draws the unit label only during the label pass and only when the labels option is not
        /// none; an unset labels option still allows drawing.
        /// </summary>
        protected void RenderUnitLabel(IRenderSurface a, IRenderState b)
        {
            var c = GetUnitLabelView();
            if (c != null)
            {
                if (b._renderLabel)
                {
                    AxisPosition? d = _labels();
                    AxisPosition e = AxisPosition.none;
                    if (!(d == e))
                    {
                        c._render(a, b);
                    }
                }
            }
        }

        /// <summary>
        /// The title is drawn only in the label pass, only when the axis position is not none, and
        /// only when a title view exists.
        /// </summary>
        protected void RenderTitle(IRenderSurface a, IRenderState b)
        {
            if (!b._renderLabel || _position() == AxisPosition.none)
            {
                return;
            }

            if (_titleView() == null)
            {
                return;
            }

            _titleView()._render(a, b);
        }

        /// <summary>
        /// Applies the chart configuration style, then the plot area style, then the axis style,
        /// each on top of the previous one.
        /// </summary>
        protected void ApplyAxisLineStyle(IStyle2 a)
        {
            var b = _getCoordinateSystemView()._getDefinition();
            ChartOptionConverter._applyStyleOption(a, b._getDvConfigOption().style);
            ChartOptionConverter._applyStyleOption(a, b._getPlotAreaOption().style);
            ChartOptionConverter._applyStyleOption(a, GetStyle());
        }

        /// <summary>
        /// Despite its name, this decides grid-line drawing in RenderGridLines by asking the
        /// grid-line policy about the axis position and render state.
        /// </summary>
        protected virtual bool ShouldDisplayLabel(IRenderState a)
        {
            return gridLinePolicy._shouldDisplay(_position(), a);
        }

        /// <summary>
        /// True only during the label pass, with an axis position other than none and a labels
        /// option that is not none; an unset labels option counts as visible.
        /// </summary>
        protected virtual bool IsLabelVisible(IRenderState a)
        {
            if (a._renderLabel && _position() != AxisPosition.none)
            {
                AxisPosition? b = _labels();
                AxisPosition c = AxisPosition.none;
                if (b == c)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts from the padded label and unit label shapes and adds the title's rotated
        /// rectangle only when requested and the title is visible.
        /// </summary>
        public virtual List<RotatedShape> _getLayoutShapes(bool a)
        {
            List<RotatedShape> b = _getLayoutLabelShapes();
            var c = _titleView();
            if (a)
            {
                if (c != null)
                {
                    if (c._isVisible())
                    {
                        b.Add(c._rotatedRectangle());
                    }
                }
            }

            return b;
        }

        /// <summary>
        /// Collects a padded rectangle for each visible label, then adds the unit label's
        /// axis-aligned bounding box when labels are not none and the unit label exists and is
        /// visible.
        /// </summary>
        public virtual List<RotatedShape> _getLayoutLabelShapes()
        {
            var a = new LabelShapeCollector();
            a.Shapes = new List<RotatedShape>();
            a.Owner = this;
            ArrayExtensions.forEach(_labelViews(), new Action<IAxisLabelView>(a.CollectLabelShape));

            var b = GetUnitLabelView();
            var c = _labels();
            AxisPosition d = AxisPosition.none;
            if (!(c == d || b == null || !b._isVisible()))
            {
                var e = b._getOption().textStyle.padding;
                RotatedShape f = b._getRotatedRectangle();
                // The bounding box spans the min and max of the four rotated corners, so a rotated
                // unit label gets the smallest upright box that contains it.
                var g = MathHelper.min(f.leftTop.X, f.rightTop.X, f.rightBottom.X, f.leftBottom.X);
                var h = MathHelper.max(f.leftTop.X, f.rightTop.X, f.rightBottom.X, f.leftBottom.X);
                var i = MathHelper.min(f.leftTop.Y, f.rightTop.Y, f.rightBottom.Y, f.leftBottom.Y);
                var j = MathHelper.max(f.leftTop.Y, f.rightTop.Y, f.rightBottom.Y, f.leftBottom.Y);
                Rectangle k = new Rectangle(g, i, h - g, j - i);
                // Padding is added only along the axis orientation. For example, a horizontal box
                // at x 10 with width 20 and padding left 4, right 6 becomes x 6 with width 30. A
                // null padding adds nothing.
                if (GetOrientation() == Orientation.horizontal)
                {
                    k.Left = k.Left - (e == null ? 0.0 : e.left.value);
                    k.width = k.width + (e == null ? 0.0 : e.left.value + e.right.value);
                }
                else if (GetOrientation() == Orientation.vertical)
                {
                    k.Top = k.Top - (e == null ? 0.0 : e.top.value);
                    k.height = k.height + (e == null ? 0.0 : e.top.value + e.bottom.value);
                }

                a.Shapes.Add(RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(k));
            }

            return a.Shapes;
        }

        /// <summary>
        /// Returns a label's upright bounding box widened along the axis orientation. It uses the
        /// label style padding, or the definition's default padding on both sides when none is set.
        /// With default padding p, a horizontal box moves left by p and grows by 2p.
        /// </summary>
        public IRectangle _getLabelViewRectangle(IAxisLabelView a)
        {
            PaddingOption3 b = GetLabelStyle().padding;
            RotatedShape c = a._getRotatedRectangle();
            double d = MathHelper.min(c.leftTop.X, c.rightTop.X, c.rightBottom.X, c.leftBottom.X);
            double e = MathHelper.max(c.leftTop.X, c.rightTop.X, c.rightBottom.X, c.leftBottom.X);
            double f = MathHelper.min(c.leftTop.Y, c.rightTop.Y, c.rightBottom.Y, c.leftBottom.Y);
            double g = MathHelper.max(c.leftTop.Y, c.rightTop.Y, c.rightBottom.Y, c.leftBottom.Y);
            Rectangle h = new Rectangle(d, f, e - d, g - f);
            if (GetOrientation() == Orientation.horizontal)
            {
                h.Left = h.Left - (b == null ? axisDefinition._getDefaultLabelPadding() : b.left.value);
                h.width = h.width + (b == null ? axisDefinition._getDefaultLabelPadding() * 2 : b.left.value + b.right.value);
            }
            else if (GetOrientation() == Orientation.vertical)
            {
                h.Top = h.Top - (b == null ? axisDefinition._getDefaultLabelPadding() : b.top.value);
                h.height = h.height + (b == null ? axisDefinition._getDefaultLabelPadding() * 2 : b.top.value + b.bottom.value);
            }

            return h;
        }

        /// <summary>
        /// Tests the shape against each rectangle, converted to an unrotated shape at the same
        /// center and size. A null entry throws a ChartFormatException instead of being skipped.
        /// </summary>
        private bool IntersectsRectangles(RotatedShape a, List<IRectangle> b)
        {
            foreach (var c in b)
            {
                if (c == null)
                {
                    throw new ChartFormatException(ErrorCode.ASSERT_ERROR, new object[] { c });
                }
                else if (GeometryUtils._whetherIntersect(a, new RotatedShape((c.Left + c.right) / 2, (c.Top + c.bottom) / 2, c.width, c.height, 0.0)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true on the first intersecting shape; a null entry throws a
        /// ChartFormatException.
        /// </summary>
        private bool IntersectsShapes(RotatedShape a, List<RotatedShape> b)
        {
            foreach (var c in b)
            {
                if (c == null)
                {
                    throw new ChartFormatException(ErrorCode.ASSERT_ERROR, new object[] { c });
                }
                else if (GeometryUtils._whetherIntersect(c, a))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when all four corners of the rotated shape lie inside the plot area rectangle,
        /// with edges counted as inside.
        /// </summary>
        private bool IsInsidePlotArea(RotatedShape a)
        {
            var m = _getCoordinateSystemView()._getLayoutView()._getPlotAreaView()._getRectangle();
            var b = m.Left;
            var c = m.right;
            var d = m.Top;
            var e = m.bottom;
            var f = a.leftTop;
            var g = a.leftBottom;
            var h = a.rightTop;
            var i = a.rightBottom;
            return b <= f.X && f.X <= c && d <= f.Y && f.Y <= e
                && b <= g.X && g.X <= c && d <= g.Y && g.Y <= e
                && b <= h.X && h.X <= c && d <= h.Y && h.Y <= e
                && b <= i.X && i.X <= c && d <= i.Y && i.Y <= e;
        }

        /// <summary>
        /// Checks the shape against the content view of each legend in the plot area; legends
        /// without a content view are ignored.
        /// </summary>
        private bool IntersectsLegend(RotatedShape a)
        {
            foreach (var b in _getCoordinateSystemView()._getLayoutView()._getPlotAreaView()._getLegendViews())
            {
                var c = b._contentView();
                if (c != null)
                {
                    if (c._intersectWith(a))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when the shape collides. Overlap with the temporary axis labels always
        /// counts. In the visible mode nothing else counts. In other modes, leaving the plot area
        /// or touching a legend counts. Only the hidden mode also checks other labels and the
        /// legend, header and footer labels.
        /// </summary>
        protected bool IsLabelPlaceable(IRenderState a, RotatedShape b, OverlappingLabels c)
        {
            if (IntersectsShapes(b, a._tmpAxisLabels))
            {
                return true;
            }

            if (c == OverlappingLabels.visible)
            {
                return false;
            }

            if (!IsInsidePlotArea(b) || IntersectsLegend(b))
            {
                return true;
            }

            if (c == OverlappingLabels.hidden)
            {
                return IntersectsShapes(b, a._labels) || IntersectsRectangles(b, a._legendsLabels) || IntersectsRectangles(b, a._headerLabels) || IntersectsRectangles(b, a._footerLabels);
            }

            return false;
        }

        /// <summary>
        /// Returns NaN rather than null when the option is unset; ConfigureScale treats NaN as not
        /// set.
        /// </summary>
        protected double? GetMajorUnit()
        {
            if (axisDefinition._option.majorUnit == null)
            {
                return new double?(double.NaN);
            }

            return axisDefinition._option.majorUnit.value;
        }

        protected double? GetMinorUnit()
        {
            if (axisDefinition._option.minorUnit == null)
            {
                return new double?(double.NaN);
            }

            return axisDefinition._option.minorUnit.value;
        }

        protected DateMode? GetBaseDateMode()
        {
            return axisDefinition._option.dateMode;
        }

        /// <summary>
        /// Reads dateMode from the majorUnit option directly, so ConfigureScale calls it for date
        /// scales without the null check GetMajorUnit makes.
        /// </summary>
        protected DateMode? GetMajorDateMode()
        {
            return axisDefinition._option.majorUnit.dateMode;
        }

        protected DateMode? GetMinorDateMode()
        {
            return axisDefinition._option.minorUnit.dateMode;
        }

        protected double GetMajorTickSize()
        {
            var a = axisDefinition._option.majorTickSize;
            if (a.HasValue)
            {
                return (double)a.Value;
            }

            return 0.4;
        }

        protected double GetMinorTickSize()
        {
            var a = axisDefinition._option.minorTickSize;
            if (a.HasValue)
            {
                return (double)a.Value;
            }

            return 2.0;
        }

        /// <summary>
        /// An unset option defaults to outward major ticks, while minor ticks default to None.
        /// </summary>
        protected virtual TickMark GetMajorTickMark()
        {
            var a = axisDefinition._option.majorTicks;
            if (a.HasValue)
            {
                return a.Value;
            }

            return TickMark.Out;
        }

        protected TickMark GetMinorTickMark()
        {
            var a = axisDefinition._option.minorTicks;
            if (a.HasValue)
            {
                return a.Value;
            }

            return TickMark.None;
        }

        protected BackgroundStyle GetMajorTickStyle()
        {
            return axisDefinition._option.majorTickStyle;
        }

        protected BackgroundStyle GetMinorTickStyle()
        {
            return axisDefinition._option.minorTickStyle;
        }

        protected TickMark GetGroupGridMark()
        {
            return axisDefinition._option.groupGrid;
        }

        protected BackgroundStyle GetGroupGridStyle()
        {
            return axisDefinition._option.groupGridStyle;
        }

        protected bool HasMajorGrid()
        {
            return axisDefinition._option.majorGrid;
        }

        protected bool HasMinorGrid()
        {
            return axisDefinition._option.minorGrid;
        }

        protected TextStyle GetTextStyle()
        {
            return axisDefinition._option.textStyle;
        }

        protected ILabelStyleOption GetLabelStyle()
        {
            return axisDefinition._option.labelStyle;
        }

        protected ILabelStyleOption GetTitleStyle()
        {
            return axisDefinition._option.titleStyle;
        }

        protected BackgroundStyle GetLineStyle()
        {
            return axisDefinition._option.lineStyle;
        }

        protected BackgroundStyle GetStyle()
        {
            return axisDefinition._option.style;
        }

        protected virtual bool IsAxisLineVisible()
        {
            var a = axisDefinition._option.axisLine;
            if (a.HasValue)
            {
                return a.Value;
            }

            return true;
        }

        public virtual AxisPosition? _labels()
        {
            return axisDefinition._option.labels;
        }

        /// <summary>
        /// An unset position defaults to top, so only an explicit none hides ticks, labels and the
        /// title.
        /// </summary>
        public virtual AxisPosition _position()
        {
            var a = axisDefinition._option.position;
            if (a.HasValue)
            {
                return a.Value;
            }

            return AxisPosition.top;
        }

        protected virtual double? GetOrigin()
        {
            return axisDefinition._option.origin;
        }

        protected OverlappingLabels GetOverlappingLabels()
        {
            var a = axisDefinition._option.overlappingLabels;
            if (a.HasValue)
            {
                return a.Value;
            }

            return OverlappingLabels.visible;
        }

        protected IFormat GetFormat()
        {
            return axisDefinition._option.format;
        }

        protected Orientation GetOrientation()
        {
            return axisDefinition._orientation;
        }

        /// <summary>
        /// An explicit title option wins. Otherwise the distinct non-empty dimension names are
        /// joined with commas in first-seen order, so dimensions named Region, Year, Region give
        /// "Region,Year". With no names the result is null.
        /// </summary>
        public virtual string _title()
        {
            var a = axisDefinition._option;
            if (a.title != null)
            {
                return a.title;
            }

            var b = new List<string>();
            foreach (var c in _getDimensions())
            {
                var d = c.Name;
                if (d != null)
                {
                    if (d.Length > 0)
                    {
                        if (ArrayExtensions.indexOf(b, d) < 0)
                        {
                            b.Add(d);
                        }
                    }
                }
            }

            if (b.Count > 0)
            {
                return ArrayExtensions.Join(b, ",");
            }

            return null;
        }

        /// <summary>
        /// Picks one angle from the labelAngle list using the first category dimension that has
        /// data fields. The index is the field count minus one, clamped to the last entry. For
        /// example, angles [30, 45] give 30 for one field and 45 for three fields. An empty list
        /// skips to the next dimension. If no dimension decides, the first angle or null is
        /// returned.
        /// </summary>
        protected virtual double? GetLabelAngle()
        {
            var c = axisDefinition;
            var a = c._option.labelAngle;
            // Reads Count from the labelAngle option directly, so that option must be non-null
            // here.
            var b = a.Count;
            foreach (var d in _getDimensions())
            {
                var e = d._getDefinition();
                if (e != null)
                {
                    if (e._getEncodingDefinition() is ICategoryEncoding)
                    {
                        var f = e._getDataFieldDefinitions();
                        if (f != null)
                        {
                            if (f.Length != 0)
                            {
                                var g = f.Length - 1;
                                if (g < b)
                                {
                                    return a[g];
                                }

                                if (b <= 0)
                                {
                                    continue;
                                }

                                return a[b - 1];
                            }
                        }
                    }
                }
            }

            if (b > 0)
            {
                return a[0];
            }

            return null;
        }

        /// <summary>
        /// Returns one angle per data field of the first category dimension with fields. The list
        /// is cut to the field count and padded with its last entry, so [30] with three fields
        /// becomes [30, 30, 30] and [30, 45, 60] with two fields becomes [30, 45]. An empty list
        /// stays empty.
        /// </summary>
        protected List<double?> GetLabelAngles()
        {
            foreach (var a in _getDimensions())
            {
                var b = a._getDefinition();
                if (b == null)
                {
                    continue;
                }

                if (!(b._getEncodingDefinition() is ICategoryEncoding))
                {
                    continue;
                }

                var c = b._getDataFieldDefinitions();
                if (c != null)
                {
                    if (c.Length != 0)
                    {
                        var d = c.Length;
                        var f = axisDefinition;
                        var e = f._option.labelAngle;
                        e = ArrayExtensions.slice(e, 0, d);
                        if (e.Count > 0)
                        {
                            for (var g = e.Count; g < d; g++)
                            {
                                e.Add(e[e.Count - 1]);
                            }
                        }

                        return e;
                    }
                }
            }

            return new List<double?>();
        }

        public bool? _getIsForwardDirection()
        {
            return isForwardDirection;
        }

        public void _setIsForwardDirection(bool? a)
        {
            isForwardDirection = a;
        }

        /// <summary>
        /// True for either set direction; only the unset state counts as not mirrored.
        /// </summary>
        public bool _isMirror()
        {
            return isForwardDirection.HasValue;
        }

        /// <summary>
        /// Names the drawing group by axis type; any other type gives a null group name.
        /// </summary>
        protected string GetAxisTypeName()
        {
            var e = axisDefinition._option.type;
            if (e == AxisType.xAxis)
            {
                return "xAxisGroup";
            }
            else if (e == AxisType.yAxis)
            {
                return "yAxisGroup";
            }

            return null;
        }

        protected IStyle2 GetAxisLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }

        protected IStyle2 GetMajorLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }

        protected IStyle2 GetMinorLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }

        protected IStyle2 GetGridLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }

        protected IStyle2 GetLabelLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }

        protected IStyle2 GetTickLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }

        public IAxisDefinition _getDefinition()
        {
            return axisDefinition;
        }

        /// <summary>
        /// The owner passed to the constructor must be a coordinate system view, or this cast
        /// throws.
        /// </summary>
        public ICoordinateSystemView _getCoordinateSystemView()
        {
            return (ICoordinateSystemView)Owner;
        }

        /// <summary>
        /// Carries the owner and render state into the RenderCallback so that the drawing group can
        /// call the abstract RenderBody.
        /// </summary>
        private sealed class BodyRenderer
        {
            public AxisView<T0, T1> Owner;
            public IRenderState Context;

            internal void Draw(IRenderSurface c)
            {
                Owner.RenderBody(c, Context);
            }
        }

        /// <summary>
        /// Shares tickValues between the major and minor passes of RenderGridLines;
        /// CollectAndRender must run over every major line before RenderNewTick runs over the
        /// minors.
        /// </summary>
        private sealed class GridLineCollector
        {
            public IRenderSurface Canvas;
            public IRenderState Context;
            public List<double> tickValues;

            internal void CollectAndRender(IGridLineView d)
            {
                if (d != null)
                {
                    if (d._isVisible())
                    {
                        tickValues.Add(d.Tick);
                        d._render(Canvas, Context);
                    }
                }
            }

            internal void RenderNewTick(IGridLineView d)
            {
                if (d != null)
                {
                    if (d._isVisible())
                    {
                        // Matching is by exact equality, unlike the 75.0 tolerance used for tick
                        // marks.
                        if (ArrayExtensions.indexOf(tickValues, d.Tick) >= 0)
                        {
                            return;
                        }

                        d._render(Canvas, Context);
                    }
                }
            }
        }

        /// <summary>
        /// A single instance is shared by every tick renderer in one RenderTickMarks call, so they
        /// all draw with the same render state.
        /// </summary>
        private sealed class RenderState
        {
            public IRenderState Context;
        }

        private sealed class TickRenderer
        {
            public ITickRotateLine Tick;
            public RenderState State;

            internal void Draw(IRenderSurface c)
            {
                Tick._render(c, State.Context);
            }
        }

        private sealed class GridLineRenderer
        {
            public ITickRotateLine Tick;
            public RenderState State;

            internal void Draw(IRenderSurface c)
            {
                Tick._render(c, State.Context);
            }
        }

        private sealed class LabelRenderer
        {
            public IRenderSurface Canvas;
            public IRenderState Context;

            /// <summary>
            /// The index supplied by forEach is ignored, and each non-null label is cast to
            /// AxisLabelView before rendering.
            /// </summary>
            internal void Render(IAxisLabelView c, int d)
            {
                if (c != null)
                {
                    (c as AxisLabelView)._render(Canvas, Context);
                }
            }
        }

        private sealed class LabelShapeCollector
        {
            public AxisView<T0, T1> Owner;
            public List<RotatedShape> Shapes;

            /// <summary>
            /// Skips hidden labels and all labels when the labels option is none; otherwise adds
            /// the owner's padded label rectangle as an unrotated shape.
            /// </summary>
            internal void CollectLabelShape(IAxisLabelView c)
            {
                if (!c._isVisible())
                {
                    return;
                }

                AxisPosition? e = Owner._labels();
                AxisPosition f = AxisPosition.none;
                if (e == f)
                {
                    return;
                }

                var d = Owner._getLabelViewRectangle(c);
                Shapes.Add(RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(d));
            }
        }
    }
}
