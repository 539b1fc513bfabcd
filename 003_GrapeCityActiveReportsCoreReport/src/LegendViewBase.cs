/*
 * Measures, lays out, draws, hit-tests and scrolls one chart legend, which is made of a title view
 * and a content view that the subclass creates. Most settings (position, orientation, title
 * position, padding, margin, icon color) are resolved in three layers: the legend's own option,
 * then the plot area's legend option, then the chart-wide config legend option, and finally a
 * fixed default. Measuring comes before layout. MeasureContent stores the title size and the
 * content-only size in legendSize, and LayoutChildren later combines legendSize, the render
 * state's original legend size and the padding to build the scroll viewport and the scroll content
 * size. Scrolling is considered only when the parent list view, which must first be set through
 * _internalParentView, holds exactly one legend; the scrollbar manager is rebuilt on each layout
 * and released by dispose.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class LegendViewBase<T0> : StyledChartElement<IPlotView2>, ILegendView, IRectangleView, IView,
	IInterfaceQuery, IMeasurable, ILayoutable, IRectangularBounds, IStyleHolder, IScrollHost, IDisposableView, ILegendInfo, IElementView,
	IChartBinding,
	IShapeContainer where T0 : ILegend
{

	private readonly string groupName = "";

	/// <summary>
	/// Gap placed between the title and the legend content, both when measuring and when laying
	/// out; subclasses can change it by overriding GetTitleSpacing.
	/// </summary>
	private readonly int titleSpacing = ChartDataLoader.GetIntValue(6);

	/// <summary>
	/// Smallest amount by which the scroll content must exceed the viewport, in either dimension,
	/// before _canScroll reports true.
	/// </summary>
	private readonly double scrollThreshold = ChartDataLoader.GetDoubleValue(29);

	private readonly ILegendTitleView titleView;

	/// <summary>
	/// Created lazily by _contentView on first use and reused after that.
	/// </summary>
	private ILegendContainerView contentView;

	/// <summary>
	/// Scroll viewport and scroll content size are written only by LayoutChildren, so _canScroll,
	/// _isHitTested and _createScrollbar need a layout to have run first.
	/// </summary>
	private IRectangle scrollRectangle;

	private ISize scrollContentSize;

	private IScrollable scrollbarManager;

	private readonly int kindCode;

	protected readonly T0 source;

	/// <summary>
	/// Filled on the first _title call and never cleared, so later changes to the option or the
	/// labels do not change the title.
	/// </summary>
	private string cachedTitle;

	private ISize measuredTitleSize;

	/// <summary>
	/// Size of the content view alone from the last MeasureContent, without the title;
	/// LayoutChildren starts the scroll content size from it.
	/// </summary>
	protected ISize legendSize;

	private LegendOption3 option;

	/// <summary>
	/// Parent list set through _internalParentView; _scrollable and the list-width lookups call
	/// into it, so it must be set before measuring.
	/// </summary>
	private ILegendListView listView;

	public LegendViewBase(IPlotView2 plotView, T0 legend) : base(plotView)
	{
		// The option is stored before the title view is built, and the legend kind is kept in
		// kindCode for KindCode.
		_option = legend._getOption();
		titleView = CreateTitleView();
		source = legend;
		kindCode = legend.Kind();
	}

	protected ILegendTitleView CreateTitleView()
	{
		return new LegendTitleView(this);
	}

	public ILegendDescriptor _getDefinition()
	{
		return this.source._getDefinition();
	}

	public void _refresh()
	{
		this.source._refresh(_getPlotAreaView());
	}

	public ISize titleSize {
		get {
			return measuredTitleSize;
		}
		set {
			measuredTitleSize = value;
		}
	}

	/// <summary>
	/// Merges the chart-wide legend option, the plot area legend option and this legend's option
	/// into one layout option; _isVertical reads groupOrientation from the result.
	/// </summary>
	public ILayoutOptions _legendsOption()
	{
		return LegendTypeChecker._mergeOptions(new ILayoutOptions[] {_getPlotAreaView()._getDefinition()._getDvConfigOption().legend, _getPlotAreaView()._getDefinition()._plotAreaOption.legend, this._option});
	}

	/// <summary>
	/// For Auto position the group orientation decides, and a null groupOrientation counts as
	/// vertical because null is not equal to Horizontal. For any other position, only Left and
	/// Right count as vertical.
	/// </summary>
	public bool _isVertical()
	{
		if (this.position == GrapeCity.DataVisualization.Options.LegendPosition.Auto) {
			System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> groupOrientation = this._legendsOption().groupOrientation;
			return groupOrientation != GrapeCity.DataVisualization.Chart.Orientation.Horizontal;
		}
		return this.position == GrapeCity.DataVisualization.Options.LegendPosition.Left || this.position == GrapeCity.DataVisualization.Options.LegendPosition.Right;
	}

	public virtual Margin _margin()
	{
		// The default margin puts the non-zero values on one pair of sides for vertical legends
		// and on the other pair for horizontal ones. Each later non-null layer overwrites the
		// earlier one, so the legend's own margin beats the plot area's, which beats the
		// chart-wide one.
		Margin margin;
		if (this._isVertical()) {
			margin = MarginBuilder._buildMargin(0d, ChartDataLoader.GetIntValue(58), 0d, ChartDataLoader.GetIntValue(58));
		} else {
			margin = MarginBuilder._buildMargin(ChartDataLoader.GetIntValue(58), 0d, ChartDataLoader.GetIntValue(58), 0d);
		}
		if ((this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.margin != null)) {
			margin = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.margin;
		}
		if ((this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.margin != null)) {
			margin = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.margin;
		}
		if ((this._option.margin != null)) {
			margin = this._option.margin;
		}
		return margin;
	}

	/// <summary>
	/// Alignment applies only to a scrollable legend; otherwise null is returned, and
	/// GetHorizontalOffset and GetVerticalOffset then give 0.
	/// </summary>
	protected System.Nullable<GrapeCity.DataVisualization.Options.HAlign> GetHorizontalAlign()
	{
		return this._scrollable() ? this._option.hAlign : default(System.Nullable<GrapeCity.DataVisualization.Options.HAlign>);
	}

	protected System.Nullable<GrapeCity.DataVisualization.Options.VAlign> GetVerticalAlign()
	{
		return this._scrollable() ? this._option.vAlign : default(System.Nullable<GrapeCity.DataVisualization.Options.VAlign>);
	}

	public GrapeCity.DataVisualization.Options.LegendPosition position
	{
		get {
			return this._position();
		}
	}

	public System.Nullable<double> _ellipsize()
	{
		return default(System.Nullable<double>);
	}

	protected virtual double GetTitleSpacing()
	{
		return this.titleSpacing;
	}

	/// <summary>
	/// Uses the first non-null orientation from the legend, plot area and chart-wide options, and
	/// falls back to Vertical.
	/// </summary>
	public GrapeCity.DataVisualization.Chart.Orientation _orientation()
	{
		System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> orientation = this._option.orientation;
		if (!(orientation != null))
			orientation = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.orientation;
		if (!(orientation != null))
			orientation = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.orientation;
		return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Chart.Orientation>(orientation, GrapeCity.DataVisualization.Chart.Orientation.Vertical);
	}

	/// <summary>
	/// Takes the icon color from the first option layer that sets one and converts it; returns null
	/// when no layer sets an icon color.
	/// </summary>
	public IColor _iconColor()
	{
		IColorOption colorOption = this._option.style.iconColor;
		if (colorOption != null)
			return ChartOptionConverter._colorFromOption(colorOption);
		colorOption = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.style.iconColor;
		if (colorOption != null)
			return ChartOptionConverter._colorFromOption(colorOption);
		colorOption = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.style.iconColor;
		if (colorOption != null)
			return ChartOptionConverter._colorFromOption(colorOption);
		return null;
	}

	public override IInterfaceQuery queryInterface(string name)
	{
		if (name == ""  || name == "")
			return this;
		return null;
	}

	/// <summary>
	/// The shape is built around the center of the current rectangle with rotation 0, so it matches
	/// the rectangle exactly.
	/// </summary>
	public IShape _shape()
	{
		return new RotatedShape(this._getRectangle().center.X, this._getRectangle().center.Y, this._getRectangle().width, this._getRectangle().height, 0);
	}

	/// <summary>
	/// Title position resolves through the three option layers and defaults to Top.
	/// </summary>
	public GrapeCity.DataVisualization.Options.Position _titlePosition()
	{
		System.Nullable<GrapeCity.DataVisualization.Options.Position> value = this._option.titlePosition;
		if (!(value != null))
			value = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.titlePosition;
		if (!(value != null))
			value = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.titlePosition;
		return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.Position>(value, GrapeCity.DataVisualization.Options.Position.Top);
	}

	/// <summary>
	/// Legend position resolves through the three option layers and defaults to Right; None makes
	/// measuring, layout and overlay drawing do nothing.
	/// </summary>
	public GrapeCity.DataVisualization.Options.LegendPosition _position()
	{
		System.Nullable<GrapeCity.DataVisualization.Options.LegendPosition> value = this._option.position;
		if (!(value != null))
			value = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.position;
		if (!(value != null))
			value = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.position;
		return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.LegendPosition>(value, GrapeCity.DataVisualization.Options.LegendPosition.Right);
	}

	/// <summary>
	/// Only two layers are checked here, the legend option and the plot area legend option, before
	/// the default of Right.
	/// </summary>
	public GrapeCity.DataVisualization.Options.Position _labelPosition()
	{
		System.Nullable<GrapeCity.DataVisualization.Options.Position> value = this._option.labelPosition;
		if (!(value != null))
			value = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.labelPosition;
		return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.Position>(value, GrapeCity.DataVisualization.Options.Position.Right);
	}

	/// <summary>
	/// Returns the title view; MeasureListSize, LayoutChildren, RenderListView and _hitTest all
	/// work on the title through this method.
	/// </summary>
	protected ILegendTitleView GetContentBuilder()
	{
		return this.titleView;
	}

	public ILegendContainerView _contentView()
	{
		if ((this.contentView == null))
			this.contentView = this.CreateContentView();
		return this.contentView;
	}

	protected abstract ILegendContainerView CreateContentView();

	/// <summary>
	/// The first layer with a padding object supplies it whole, with no per-side merging. When no
	/// layer sets padding, the default's non-null sides swap between vertical and horizontal
	/// legends, as in _margin.
	/// </summary>
	protected override PaddingOption3 GetPadding()
	{
		PaddingOption3 padding = this._option.padding;
		if ((padding != null))
			return padding;
		padding = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.padding;
		if ((padding != null))
			return padding;
		padding = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.padding;
		if ((padding != null))
			return padding;
		if (this._isVertical())
			return PaddingBuilder._buildPadding(ChartDataLoader.GetIntValue(58), default(System.Nullable<double>), ChartDataLoader.GetIntValue(58), default(System.Nullable<double>));
		return PaddingBuilder._buildPadding(default(System.Nullable<double>), ChartDataLoader.GetIntValue(58), default(System.Nullable<double>), ChartDataLoader.GetIntValue(58));
	}

	public string title {
		get {
			return this._title();
		}
	}

	public double KindCode {
		get {
			return this.kindCode;
		}
	}

	/// <summary>
	/// With no explicit title, the distinct non-null labels are joined in first-seen order. For
	/// example, labels A, null, B, A give the list A, B before joining.
	/// </summary>
	public string _title()
	{
		if ((this.cachedTitle == null)) {
			if ((this._option != null) && (this._option.title != null)) {
				this.cachedTitle = this._option.title;
			} else {
				List<string> labels = new System.Collections.Generic.List<string>();
				foreach (string label in this.source._labels) {
					if ((((label != null)) && (ArrayExtensions.indexOf<string>(labels, label) == -1)))
						ArrayExtensions.Push<string>(labels, new string[] {label});
				}
				this.cachedTitle = ArrayExtensions.Join<string>(labels, "");
			}
		}
		return this.cachedTitle;
	}

	/// <summary>
	/// A legend whose position is None measures as 0 by 0, before any transform is begun.
	/// </summary>
	protected override IMeasureInfo MeasureContent(IRenderSurface surface, ISize available)
	{
		if ((this._position() == GrapeCity.DataVisualization.Options.LegendPosition.None))
			return new MeasureResult(new RegionSize(0, 0));
		a_beginTransform(surface);
		// The title is measured first, and its size is kept in titleSize for later.
		ISize titleMeasure = this.MeasureListSize(surface, available);
		this.titleSize = titleMeasure.clone();
		available = available.clone();
		// The title's extent, plus the spacing, is removed from the available size on the title's
		// side, so the content is measured in what remains. Position None or any other value
		// removes nothing.
		GrapeCity.DataVisualization.Options.Position position = this._titlePosition();
		switch (position)
		{
			case GrapeCity.DataVisualization.Options.Position.Left:
			case GrapeCity.DataVisualization.Options.Position.Right:
				if ((titleMeasure.width > 0.0))
					available.width -= titleMeasure.width + this.GetTitleSpacing();
				break;
			case GrapeCity.DataVisualization.Options.Position.Top:
			case GrapeCity.DataVisualization.Options.Position.Bottom:
				if ((titleMeasure.height > 0.0))
					available.height -= titleMeasure.height + this.GetTitleSpacing();
				break;
		}
		IMeasureInfo result = this._contentView()._measure(surface, available);
		// legendSize keeps the content-only size before the title is added back below.
		this.legendSize = result.Size.clone();
		// The title is added back along its side, and the cross dimension is raised to the title's
		// if the title is larger. For example, a Top title of 40 by 12 over content of 80 by 50
		// gives a width of 80 and a height of 50 plus 12 plus the spacing.
		switch (position)
		{
			case GrapeCity.DataVisualization.Options.Position.Left:
			case GrapeCity.DataVisualization.Options.Position.Right:
				if ((titleMeasure.width > 0.0))
					result.Size.width += titleMeasure.width + this.GetTitleSpacing();
				if ((result.Size.height < titleMeasure.height))
					result.Size.height = titleMeasure.height;
				break;
			case GrapeCity.DataVisualization.Options.Position.Top:
			case GrapeCity.DataVisualization.Options.Position.Bottom:
				if ((titleMeasure.height > 0.0))
					result.Size.height += titleMeasure.height + this.GetTitleSpacing();
				if ((result.Size.width < titleMeasure.width))
					result.Size.width = titleMeasure.width;
				break;
		}
		// Restores the transform begun above, so the begin and restore calls stay paired on the
		// surface.
		surface.restoreTransform();
		return result;
	}

	private static void a_beginTransform(IRenderSurface surface)
	{
		surface.beginTransform();
	}

	/// <summary>
	/// Only vertical legends limit the width: the group maximum width capped by the available
	/// width, or else the group width. When the title text overflow is not Unbounded, that width
	/// (or the plot area width if neither is set) is reduced by stroke and padding before the title
	/// is measured.
	/// </summary>
	protected ISize MeasureListSize(IRenderSurface surface, ISize available)
	{
		ISize size = available.clone();
		if (this._isVertical()) {
			System.Nullable<double> width = null;
			System.Nullable<double> groupWidth = this._legendListView()._groupWidth();
			System.Nullable<double> groupMaxWidth = this._legendListView()._groupMaxWidth();
			if ((groupMaxWidth != null)) {
				System.Nullable<double>[] values = new System.Nullable<double>[2] {groupMaxWidth, size.width};
				width = MathHelper.min(values);
			} else if ((groupWidth != null)) {
				width = groupWidth;
			}
			if ((this.GetContentBuilder()._textOverflow() != GrapeCity.DataVisualization.Options.TextOverflow.Unbounded)) {
				size.width = width != null ? width.Value : this._getPlotAreaView()._getRectangle().width;
				size = this._calculateMeasureSize(surface, size, this.GetContentBuilder()._textOverflow());
			}
		}
		return this.GetContentBuilder()._measure(surface, size).Size;
	}

	/// <summary>
	/// Removes twice the surface stroke width and the padding sides from each dimension. For
	/// example, a width of 200 with stroke 1 and padding 5 on left and right gives 200 - 2 - 10 =
	/// 188. The result is not clamped at zero.
	/// </summary>
	public ISize _calculateMeasureSize(IRenderSurface surface, ISize available, GrapeCity.DataVisualization.Options.TextOverflow textOverflow)
	{
		ISize size = available.clone();
		System.Nullable<double> strokeWidth = surface.strokeWidth;
		if ((((strokeWidth != null)) && (strokeWidth > 0))) {
			strokeWidth = surface.strokeWidth;
			double stroke = strokeWidth.Value;
			size.width -= 2 * stroke;
			size.height -= 2 * stroke;
		}
		PaddingOption3 padding = this.GetPadding();
		if ((padding != null)) {
			size.width -= padding.left.value + padding.right.value;
			size.height -= padding.top.value + padding.bottom.value;
		}
		return size;
	}

	/// <summary>
	/// The visible part of the list view is where the list rectangle overlaps the plot area
	/// rectangle.
	/// </summary>
	private IRectangle GetVisibleListRectangle()
	{
		return RectangleUtil._intersectionOfRectangle(new IRectangle[] {this._legendListView()._getRectangle(), this._getPlotAreaView()._getRectangle()});
	}

	protected override void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
	{
		if ((this._position() == GrapeCity.DataVisualization.Options.LegendPosition.None))
			return;
		surface.beginTransform();
		// The bounds argument is replaced by the base class layout rectangle.
		bounds = base.LayoutRectangle;
		// A scrollable legend is clipped to the visible list area. A non-scrollable legend with
		// empty bounds drops its scrollbar and restores the transform before returning early.
		if (this._scrollable()) {
			bounds = RectangleUtil._intersectionOfRectangle(new IRectangle[] {this.GetVisibleListRectangle(), bounds});
		} else if (((bounds.height <= 0) || (bounds.width <= 0))) {
			if ((this.scrollbarManager != null)) {
				this.scrollbarManager.dispose();
				this.scrollbarManager = null;
			}
			surface.restoreTransform();
			return;
		}
		ISize originalSize = state._originalLegendSize;
		// The content size is the inner rectangle of the original legend size measured from the
		// origin, so it excludes whatever GetInnerRectangle trims.
		IRectangle innerRectangle = this.GetInnerRectangle(surface, new Rectangle(0, 0, originalSize.width, originalSize.height));
		ISize contentSize = originalSize.clone();
		contentSize.width = innerRectangle.width;
		contentSize.height = innerRectangle.height;
		// Placement inside the bounds follows alignment, which only applies to scrollable legends.
		IRectangle legendRectangle = new Rectangle(bounds.Left + this.GetHorizontalOffset(contentSize, bounds.Size), bounds.Top + this.GetVerticalOffset(contentSize, bounds.Size), contentSize.width, contentSize.height);
		IRectangle titleRectangle = legendRectangle.clone();
		// When the legend is larger than the bounds, the title area is clamped to the bounds so
		// the title stays visible.
		if ((legendRectangle.width > bounds.width)) {
			titleRectangle.Left = bounds.Left;
			titleRectangle.width = bounds.width;
		}
		if ((legendRectangle.height > bounds.height)) {
			titleRectangle.Top = bounds.Top;
			titleRectangle.height = bounds.height;
		}
		GrapeCity.DataVisualization.Options.Position titlePosition = this._titlePosition();
		ISize titleMeasure = this.GetContentBuilder()._measure(surface, bounds.Size).Size;
		// With no title position the title becomes a zero-size rectangle at the corner, which also
		// sets the spacing to 0 below.
		if (titlePosition == GrapeCity.DataVisualization.Options.Position.None) {
			titleMeasure = new RegionSize(0, 0);
			titleRectangle = new Rectangle(titleRectangle.Left, titleRectangle.Top, titleMeasure.width, titleMeasure.height);
		} else {
			switch (titlePosition)
			{
				case GrapeCity.DataVisualization.Options.Position.Left:
					// A Left title sits at the left edge and is centered vertically. For example,
					// a title area 100 high with a title 20 high puts the title 40 below the top.
					titleRectangle = new Rectangle(titleRectangle.Left, titleRectangle.Top + (titleRectangle.height - titleMeasure.height) / 2, titleMeasure.width, titleMeasure.height);
					break;
				case GrapeCity.DataVisualization.Options.Position.Right:
					titleRectangle = new Rectangle(titleRectangle.Left + (titleRectangle.width - titleMeasure.width), titleRectangle.Top + (titleRectangle.height - titleMeasure.height) / 2, titleMeasure.width, titleMeasure.height);
					break;
				case GrapeCity.DataVisualization.Options.Position.Top:
					titleRectangle = new Rectangle(titleRectangle.Left + (titleRectangle.width - titleMeasure.width) / 2, titleRectangle.Top, titleMeasure.width, titleMeasure.height);
					break;
				case GrapeCity.DataVisualization.Options.Position.Bottom:
					titleRectangle = new Rectangle(titleRectangle.Left + (titleRectangle.width - titleMeasure.width) / 2, titleRectangle.Top + (titleRectangle.height - titleMeasure.height), titleMeasure.width, titleMeasure.height);
					break;
			}
		}
		this.GetContentBuilder()._layout(surface, titleRectangle, state);
		double spacing = this.GetTitleSpacing();
		// No spacing is reserved when the title has no width or no height.
		if (((titleRectangle.width == 0) || (titleRectangle.height == 0))) {
			spacing = 0;
		}
		// The viewport starts at the legend's top-left corner and the bounds' right and bottom
		// edges; the title case below then moves the edge on the title's side.
		double left = legendRectangle.Left;
		double top = legendRectangle.Top;
		double right = bounds.right;
		double bottom = bounds.bottom;
		// The scroll content size starts from the content size measured in MeasureContent and
		// grows by the padding where the viewport is pushed into the padding.
		ISize scrollSize = this.legendSize;
		PaddingOption3 padding = this.GetPadding();
		IRectangle contentRectangle = legendRectangle.clone();
		// The content rectangle shrinks by the title's extent plus spacing, and the viewport edge
		// on the title's side moves past the title.
		switch (titlePosition)
		{
			case GrapeCity.DataVisualization.Options.Position.Left:
				left = titleRectangle.right + spacing;
				contentRectangle.width -= titleRectangle.width + spacing;
				break;
			case GrapeCity.DataVisualization.Options.Position.Right:
				right = titleRectangle.Left - spacing;
				contentRectangle.width -= titleRectangle.width + spacing;
				break;
			case GrapeCity.DataVisualization.Options.Position.Top:
				top = titleRectangle.bottom + spacing;
				contentRectangle.height -= titleRectangle.height + spacing;
				break;
			case GrapeCity.DataVisualization.Options.Position.Bottom:
				bottom = titleRectangle.Top - spacing;
				contentRectangle.height -= titleRectangle.height + spacing;
				break;
		}
		contentRectangle.Left = left;
		contentRectangle.Top = top;
		this._contentView()._layout(surface, contentRectangle, state);
		System.Nullable<double> strokeWidth = this._getStyle().strokeWidth;
		if ((strokeWidth == null))
			strokeWidth = 0;
		double overflowLimit = ChartDataLoader.GetDoubleValue(52);
		// With padding set, a legend flush with the left or top of the bounds extends its viewport
		// into that padding unless the title is on that side. The right and bottom edges also
		// extend into padding; for a scrollable legend they are capped at the visible list edge
		// minus the stroke width.
		if ((padding != null)) {
			if ((legendRectangle.Left == bounds.Left)) {
				if ((titlePosition != GrapeCity.DataVisualization.Options.Position.Left)) {
					left -= padding.left.value;
					scrollSize.width += padding.left.value;
				}
			}
			if (((legendRectangle.width > bounds.width) || ((legendRectangle.width - bounds.width) < overflowLimit))) {
				if ((titlePosition != GrapeCity.DataVisualization.Options.Position.Right)) {
					scrollSize.width += padding.right.value;
					if (this._scrollable()) {
						right = MathHelper.min(new System.Nullable<double>[] {(this.GetVisibleListRectangle().right - (strokeWidth == null ? default(System.Nullable<double>) : strokeWidth)), right + padding.right.value});
					} else {
						right += padding.right.value;
					}
				}
			}
			if ((legendRectangle.Top == bounds.Top)) {
				if ((titlePosition != GrapeCity.DataVisualization.Options.Position.Top)) {
					top -= padding.top.value;
					scrollSize.height += padding.top.value;
				}
			}
			if (((legendRectangle.height > bounds.height) || ((legendRectangle.height - bounds.height) < overflowLimit))) {
				if ((titlePosition != GrapeCity.DataVisualization.Options.Position.Bottom)) {
					scrollSize.height += padding.bottom.value;
					if (this._scrollable()) {
						bottom = MathHelper.min(new System.Nullable<double>[] {(this.GetVisibleListRectangle().bottom - (strokeWidth == null ? default(System.Nullable<double>) : strokeWidth)), bottom + padding.bottom.value});
					} else {
						bottom += padding.bottom.value;
					}
				}
			}
		} else {
			// Without padding, only a scrollable legend changes its right and bottom edges,
			// pulling them in to the visible list edge minus the stroke width when that edge is
			// closer.
			if (((legendRectangle.width > bounds.width) || ((legendRectangle.width - bounds.width) < overflowLimit))) {
				if ((titlePosition != GrapeCity.DataVisualization.Options.Position.Right)) {
					if (this._scrollable()) {
						right = MathHelper.min(new System.Nullable<double>[] {(this.GetVisibleListRectangle().right - (strokeWidth == null ? default(System.Nullable<double>) : strokeWidth)), right});
					}
				}
			}
			if (((legendRectangle.height > bounds.height) || ((legendRectangle.height - bounds.height) < overflowLimit))) {
				if ((titlePosition != GrapeCity.DataVisualization.Options.Position.Bottom)) {
					if (this._scrollable()) {
						bottom = MathHelper.min(new System.Nullable<double>[] {(this.GetVisibleListRectangle().bottom - (strokeWidth == null ? default(System.Nullable<double>) : strokeWidth)), bottom});
					}
				}
			}
		}
		// The viewport is passed to the content view, which scrolls within it through _scrollTo.
		this.scrollContentSize = scrollSize.clone();
		this.scrollRectangle = new Rectangle(left, top, right - left, bottom - top);
		this._contentView()._setRectangle(this.scrollRectangle);
		surface.restoreTransform();
		// The scrollbar manager is rebuilt after every layout, once the transform has been
		// restored, and is kept only when there is enough content to scroll.
		if ((this.scrollbarManager != null)) {
			this.scrollbarManager.dispose();
			this.scrollbarManager = null;
		}
		if (this._canScroll()) {
			this.scrollbarManager = new ScrollbarManager(this);
		}
	}

	/// <summary>
	/// The width used is the larger of the available and content widths, so the offset is never
	/// negative. For example, available 300 and content 200 give 50 for Center and 100 for Right;
	/// content of 350 gives 0.
	/// </summary>
	private double GetHorizontalOffset(ISize content, ISize available)
	{
		double width = available.width;
		if ((available.width < content.width))
			width = content.width;
		System.Nullable<GrapeCity.DataVisualization.Options.HAlign> align = this.GetHorizontalAlign();
		if ((align == null))
			return 0;
		switch (align.Value)
		{
			case GrapeCity.DataVisualization.Options.HAlign.Right:
				return width - content.width;
			case GrapeCity.DataVisualization.Options.HAlign.Center:
				return (width - content.width) / 2;
			case GrapeCity.DataVisualization.Options.HAlign.Left:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Works like GetHorizontalOffset, using heights and Top, Middle and Bottom alignment.
	/// </summary>
	private double GetVerticalOffset(ISize content, ISize available)
	{
		double height = available.height;
		if ((available.height < content.height))
			height = content.height;
		System.Nullable<GrapeCity.DataVisualization.Options.VAlign> align = this.GetVerticalAlign();
		if ((align == null))
			return 0;
		switch (align.Value)
		{
			case GrapeCity.DataVisualization.Options.VAlign.Middle:
				return (height - content.height) / 2;
			case GrapeCity.DataVisualization.Options.VAlign.Bottom:
				return height - content.height;
			case GrapeCity.DataVisualization.Options.VAlign.Top:
			default:
				return 0;
		}
	}

	/// <summary>
	/// A scrollable legend is clipped to its list view, so drawing and visibility only cover the
	/// part that shows.
	/// </summary>
	private IRectangle GetVisibleRectangle()
	{
		if ((this._scrollable() == false))
			return this._getRectangle();
		return RectangleUtil._intersectionOfRectangle(new IRectangle[] {this._legendListView()._getRectangle(), this._getRectangle()});
	}

	protected override void RenderContent(IRenderSurface surface, IRenderState state)
	{
		surface.beginTransform();
		StyleBuilder._applyStyle(surface, this._getStyle());
		// A background or border is drawn only when the fill is not transparent or the stroke is
		// wider than 0. The rectangle is inset by half the stroke so the stroke stays inside it;
		// for example, 0,0,100,50 with stroke 2 draws at 1,1 with size 98 by 48.
		if ((ColorUtilities._isTransparent(surface.fill) == false) || ((surface.strokeWidth != null) && (surface.strokeWidth > 0))) {
			IRectangle rectangle = this.GetVisibleRectangle();
			System.Nullable<double> strokeWidth = surface.strokeWidth;
			double stroke = strokeWidth.GetValueOrDefault();
			surface.drawRect(rectangle.Left + stroke / 2, rectangle.Top + stroke / 2, rectangle.width - stroke, rectangle.height - stroke, null, null);
		}
		surface.restoreTransform();
	}

	/// <summary>
	/// The overlay is drawn in a group clipped to the visible rectangle. The callback runs with the
	/// group surface, computes the inner rectangle there and then calls DrawOverlay.
	/// </summary>
	protected override void RenderAfter(IRenderSurface surface, IRenderState state)
	{
		LegendViewBase<T0> owner = this;
		IRectangle rectangle = owner.GetVisibleRectangle();
		IRegion region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(rectangle.Left, rectangle.Top, rectangle.width, rectangle.height);
		surface.drawGroup(this.groupName, region, null, new RenderCallback(groupSurface => {
			IRectangle inner = owner.GetInnerRectangle(groupSurface, owner._getRectangle());
			owner.DrawOverlay(groupSurface, inner, state);
		}));
	}

	/// <summary>
	/// Nothing is drawn for position None or empty bounds. The subclass hook RenderOverlay runs
	/// inside its own transform, and the title is rendered after that transform is restored.
	/// </summary>
	protected override void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
	{
		if ((this._position() == GrapeCity.DataVisualization.Options.LegendPosition.None))
			return;
		if (((bounds.width <= 0) || (bounds.height <= 0)))
			return;
		surface.beginTransform();
		this.RenderOverlay(surface, state);
		surface.restoreTransform();
		this.RenderListView(surface, state);
	}

	protected void RenderListView(IRenderSurface surface, IRenderState state)
	{
		this.GetContentBuilder()._render(surface, state);
	}

	protected virtual void RenderOverlay(IRenderSurface surface, IRenderState state)
	{
	}

	/// <summary>
	/// Scrolling is considered only when the parent list holds exactly one legend.
	/// </summary>
	public virtual bool _scrollable()
	{
		return this._legendListView()._legendViews().Count == 1;
	}

	/// <summary>
	/// Holds values only after LayoutChildren has run.
	/// </summary>
	public ISize _getScrollContentSize()
	{
		return this.scrollContentSize.clone();
	}

	public void _internalParentView(ILegendListView view)
	{
		this.listView = view;
	}

	/// <summary>
	/// True only for a scrollable legend whose laid-out content exceeds the viewport by at least
	/// scrollThreshold in width or height. For example, content 250 wide in a viewport 200 wide
	/// exceeds it by 50, which is then compared with the threshold.
	/// </summary>
	public bool _canScroll()
	{
		if (this._scrollable()) {
			IRectangle viewport = this.scrollRectangle;
			ISize content = this.scrollContentSize;
			if ((content.width - viewport.width) >= this.scrollThreshold)
				return true;
			return (content.height - viewport.height) >= this.scrollThreshold;
		}
		return false;
	}

	/// <summary>
	/// Releases the scrollbar manager; LayoutChildren may build a new one on the next layout.
	/// </summary>
	public void dispose()
	{
		if ((this.scrollbarManager != null)) {
			this.scrollbarManager.dispose();
			this.scrollbarManager = null;
		}
	}

	/// <summary>
	/// Only the z-level being tested can match. Inside the rectangle the title is tested first, and
	/// otherwise the hit is reported as legend content. If the predicate rejects that hit, null is
	/// returned without trying the base class; points outside the rectangle go to the base class.
	/// </summary>
	public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
	{
		if ((base._zLevel != zLevel))
			return null;
		IRectangle rectangle = this._getRectangle();
		if ((rectangle != null)) {
			if (rectangle.contains(point)) {
				PlotElementInfo info = this.GetContentBuilder()._hitTest(point, zLevel, predicate);
				if ((info != null))
					return info;
				info = new PlotElementInfo(point, this, this, GrapeCity.DataVisualization.Options.ElementType.LegendContent, null);
				if ((predicate != null)) {
					if (!predicate.predicate(info))
						return null;
				}
				return info;
			}
		}
		return base._hitTest(point, zLevel, predicate);
	}

	public override IStyle2 _getStyle()
	{
		// The style is built once and cached. It starts with no fill and the default border, then
		// applies the chart style, plot area style, chart-wide legend style, plot area legend
		// style and this legend's style, in that order.
		if ((base.Style == null)) {
			base.Style = StyleBuilder._buildStyle(default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<bool>));
			StyleBuilder._applyFill(base.Style, ChartColor.None());
			StyleBuilder._applyStyle(base.Style, BorderStyles._defaultBorderStyle());
			ChartOptionConverter._applyStyleOption(base.Style, this._getPlotAreaView()._getDefinition()._getDvConfigOption().style);
			ChartOptionConverter._applyStyleOption(base.Style, this._getPlotAreaView()._getDefinition()._plotAreaOption.style);
			ChartOptionConverter._applyStyleOption(base.Style, this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.style);
			ChartOptionConverter._applyStyleOption(base.Style, this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.style);
			ChartOptionConverter._applyStyleOption(base.Style, this._option.style);
		}
		return base.Style;
	}

	public LegendOption3 _option {
		get {
			return this.option;
		}
		private set {
			this.option = value;
		}
	}

	public ILegendListView _legendListView()
	{
		return this.listView;
	}

	public IPlotView2 _getPlotAreaView()
	{
		return base.Owner;
	}

	public GrapeCity.DataVisualization.Options.ElementType ElementType {
		get {
			return GrapeCity.DataVisualization.Options.ElementType.LegendContent;
		}
	}

	/// <summary>
	/// The parent is the plot view only when it is also an IPlotAreaModel; otherwise it is null.
	/// </summary>
	public IElementView parent {
		get {
			IPlotView2 plotView = this._getPlotAreaView();
			if ((plotView is IPlotAreaModel))
				return plotView as IPlotAreaModel;
			return null;
		}
	}

	/// <summary>
	/// Builds a new one-element list from the current rectangle on each read.
	/// </summary>
	public System.Collections.Generic.List<IShape> shapes {
		get {
			return new System.Collections.Generic.List<IShape>() {this._shape()};
		}
	}

	/// <summary>
	/// Returns null when the view offers no factory. Otherwise the scrollbar uses the laid-out
	/// viewport together with legendSize, not scrollContentSize.
	/// </summary>
	public IScrollbar _createScrollbar(GrapeCity.DataVisualization.Chart.Orientation orientation)
	{
		IZoomButtonFactory factory = ControlService._domManager(this._getPlotAreaView().GetDvView());
		if ((factory != null))
			return ScrollbarBuilder._buildScrollbar(orientation, this.scrollRectangle, this.legendSize, factory);
		return null;
	}

	public void _scrollTo(double x, double y)
	{
		this._contentView()._scrollTo(x, y);
	}

	/// <summary>
	/// Hit testing for scrolling uses the scroll viewport set by LayoutChildren, not the whole
	/// legend rectangle.
	/// </summary>
	public bool _isHitTested(double x, double y)
	{
		return this.scrollRectangle.contains(new Point2D(x, y));
	}

	/// <summary>
	/// An empty visible rectangle hides the legend before the base class visibility check is
	/// reached.
	/// </summary>
	public override bool _isVisible()
	{
		IRectangle rectangle = this.GetVisibleRectangle();
		if ((rectangle.width <= 0))
			return false;
		if ((rectangle.height <= 0))
			return false;
		return base._isVisible();
	}

}
}
