/*
 * Views for a rankflow series and its labels. RankNodeView is built per series with a rank value
 * and looks up text options by scope name in the plot config. For each option found, it creates a
 * label view whose text is the option's template, or a default one, evaluated by a template parser
 * and token resolver. The head uses RankflowLabelView, the title TextStyledLabelView, and the left
 * and right ranks ConstrainedLabelView. These label views cap the measured width at the option's
 * maxWidth and lay out through the shared RankflowLabelLayoutPolicy. Nodes are RectangleElement2
 * views joined by RankflowNodePath segments, and RankTextView places a label over one node's
 * rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using GrapeCity.DataVisualization.Options;

/// <summary>
/// Label for a left or right rank; its measured width is kept at no less than 87 unless the
/// option's maxWidth is smaller.
/// </summary>
internal class ConstrainedLabelView : TextLabelBase<IRankflowSeriesView>
{
	private IStyle2 defaultStyle = null;

	public ConstrainedLabelView(IRankflowSeriesView plotView, string __scope, RankflowPlotConfig __option) : base(plotView, __scope, __option)
	{
	}

	/// <summary>
	/// The available width is capped at maxWidth before the base measure. The result is widened to
	/// at least 87 and then capped again: a base width of 40 with a maxWidth of 60 gives 87 and
	/// then 60, and with no maxWidth it stays 87.
	/// </summary>
	public override IMeasureInfo _measure(IRenderSurface renderer, ISize availableSize)
	{
		var size = availableSize.clone();
		var maxWidth = textOption?.maxWidth;
		if (maxWidth != null)
			size.width = System.Math.Min(size.width, maxWidth.Value);
		var ret = base._measure(renderer, size);
		var width = System.Math.Max(ret.Size.width, 87);
		if (maxWidth != null && width > maxWidth.Value)
			width = maxWidth.Value;
		ret.Size.width = width;
		return ret;
	}

	/// <summary>
	/// Built on the first call and cached, so later calls, and any change made to the returned
	/// style, share one object.
	/// </summary>
	protected override IStyle2 _getDefaultStyle()
	{
		if (defaultStyle == null)
		{
			defaultStyle = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
			defaultStyle.Fill = new ChartColor("#BFBFBF99");
			defaultStyle.textFill = "#595959";
		}
		return defaultStyle;
	}

	/// <summary>
	/// _measure runs against the full rectangle before the layout policy places the label in it;
	/// its return value is not used here.
	/// </summary>
	public override void _layout(IRenderSurface renderer, IRectangle layoutRect, IRenderState layoutType)
	{
		_measure(renderer, new RegionSize(layoutRect.width, layoutRect.height));
		var size = new RegionSize(layoutRect.width, layoutRect.height);
		RankflowLabelLayoutPolicy._defaultLayoutPolicy._layoutRankflowLableView(renderer, layoutRect, layoutType, this, size);
	}
}


internal class TextStyledLabelView : TextLabelBase<IRankflowSeriesView>
{
	public TextStyledLabelView(IRankflowSeriesView plotView, string __scope, RankflowPlotConfig __option) : base(plotView, __scope, __option)
	{
	}
	
	/// <summary>
	/// Only caps the available width at maxWidth; unlike ConstrainedLabelView, no minimum width
	/// applies.
	/// </summary>
	public override IMeasureInfo _measure(IRenderSurface renderer, ISize availableSize)
	{
		var size = availableSize.clone();
		var maxWidth = textOption?.maxWidth;
		if (maxWidth != null)
			size.width = System.Math.Min(size.width, maxWidth.Value);
		return base._measure(renderer, size);
	}
	
	/// <summary>
	/// Style layers are applied in this order: the series colours, then the default text fill, then
	/// the option's text style and data label style when an option is given.
	/// </summary>
	protected override IStyle2 BuildTextStyle(RankflowPlotConfig __option)
	{
		IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
		StyleBuilder._applyAllStyle(style, CreateSeriesStyle(Owner));
		StyleBuilder._applyAllStyle(style, _getDefaultStyle());
		if (__option != null)
		{
			ChartOptionConverter._applyTextStyleOption(style, __option.textStyle);
			ChartOptionConverter._applyDataLabelStyleFromStyleOption(style, textOption.style);
		}
		return style;
	}
	private IStyle2 defaultStyle;
	
	/// <summary>
	/// The palette's default colour is applied first; the series' own colour, when set, overrides
	/// it for both stroke and fill.
	/// </summary>
	private IStyle2 CreateSeriesStyle(IRankflowSeriesView plotView)
	{
		IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
		IColor color = plotView._getPlotView()._getDefinition()._getPaletteColorProvider()._defaultColor();
		if (color != null)
		{
			style.stroke = color;
			style.Fill = color;
		}
		IColor seriesColor = plotView.color;
		if (seriesColor != null)
		{
			style.stroke = seriesColor;
			style.Fill = seriesColor;
		}
		return style;
	}
	
	protected override IStyle2 _getDefaultStyle()
	{
		if (defaultStyle == null)
		{
			defaultStyle = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
		    defaultStyle.textFill = "#595959";
		}
		return defaultStyle;
	}

	public override void _layout(IRenderSurface renderer, IRectangle layoutRect, IRenderState layoutType)
	{
		_measure(renderer, new RegionSize(layoutRect.width, layoutRect.height));
		var size = new RegionSize(layoutRect.width, layoutRect.height);
		RankflowLabelLayoutPolicy._defaultLayoutPolicy._layoutRankflowLableView(renderer, layoutRect, layoutType, this, size);
	}
}

/// <summary>
/// Series view for one rank. Its label views are created once, in the constructor, and stay null
/// when no text option matches their scope.
/// </summary>
internal class RankNodeView : LineSeriesBase<IRankflowPlotView, IRankflowNode, IParallelSeriesDataModel>, IRankflowSeriesView
{
	public RankNodeView(IRankflowPlotView report, IParallelSeriesDataModel __scope, int _rankValue) : base(report, __scope)
	{
		rankValue = _rankValue;
		// formatter must be set before the label views are created, because EvaluateTemplate
		// passes it to the token resolver.
		formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _getPlotView()._getDefinition()._pluginCollection);
		var __yxHead = FindTextOption("yplot-flow-rank-head");
		headRankView = (__yxHead != null) ? CreateHeadRankView(EvaluateTemplate(__yxHead, "{Value}"), __yxHead) : null;
		var __yxTitle = FindTextOption("yplot-flow-rank-title");
		titleView = (__yxTitle != null) ? CreateTitleView(EvaluateTemplate(__yxTitle, "test"), __yxTitle) : null;
		var __yxLeft = FindTextOption("yplot-flow-rank-left");
		leftRankView = (__yxLeft != null) ? CreateLeftRankView(EvaluateTemplate(__yxLeft, "{Value}"), __yxLeft) : null;
		var __yxRight = FindTextOption("yplot-flow-rank-right");
		rightRankView = (__yxRight != null) ? CreateRightRankView(EvaluateTemplate(__yxRight, "{Value}"), __yxRight) : null;
	}
	
	private readonly int rankValue;
	public int _getRankValue()
	{
		return rankValue;
	}

	private readonly IFormatter formatter;
	private IRankflowTextView headRankView;
	private IRankflowTextView titleView;
	private IRankflowTextView leftRankView;
	private IRankflowTextView rightRankView;
	public IRankflowTextView _getFlowHeadRankView()
	{
		return headRankView;
	}
	public IRankflowTextView _getFlowTitleView()
	{
		return titleView;
	}
	public IRankflowTextView _getFlowLeftRankView()
	{
		return leftRankView;
	}
	public IRankflowTextView _getFlowRightRankView()
	{
		return rightRankView;
	}
	
	private IRankflowTextView CreateHeadRankView(string __value, RankflowPlotConfig __option)
	{
		return new RankflowLabelView(this, __value, __option);
	}
	
	private IRankflowTextView CreateTitleView(string __value, RankflowPlotConfig __option)
	{
		return new TextStyledLabelView(this, __value, __option);
	}
	
	private IRankflowTextView CreateLeftRankView(string __value, RankflowPlotConfig __option)
	{
		return new ConstrainedLabelView(this, __value, __option);
	}

	private IRankflowTextView CreateRightRankView(string __value, RankflowPlotConfig __option)
	{
		return new ConstrainedLabelView(this, __value, __option);
	}
	
	/// <summary>
	/// Returns the first text option whose scope matches, or null; a matching option has to be a
	/// RankflowPlotConfig for the direct cast to succeed.
	/// </summary>
	private RankflowPlotConfig FindTextOption(string __scopeName)
	{
		foreach (DataLabelOptions2 t in Owner._getDefinition()._plotOption.config.text)
			if (t.scope == __scopeName)
				return (RankflowPlotConfig)t;
		return null;
	}
	
	/// <summary>
	/// A null option or template falls back to the given default and to no format. The template is
	/// parsed and then evaluated, with tokens resolved against this view, the formatter and the
	/// plot's plugins.
	/// </summary>
	private string EvaluateTemplate(RankflowPlotConfig __option, string __defaultValue)
	{
		string value = (__option != null && __option.template != null) ? __option.template : __defaultValue;
		TemplateParser __syntaxEngine = TemplateParser._defaultSyntaxEngine();
		ITemplateExpression expression = __syntaxEngine.parse(value);
		IFormat __convertorInfo = __option != null ? __option.format : null;
		RankflowTokenResolver tokenResolver = new RankflowTokenResolver(this, __convertorInfo, formatter);
		IPlotDefinition2 definition = _getPlotView()._getDefinition();
		List<IPluginConfig> plugins = definition._plotConfigOption.plugins;
		PluginCollection pluginCollection = definition._pluginCollection;
		return __syntaxEngine.evaluate(expression, tokenResolver, plugins, pluginCollection);
	}

	/// <summary>
	/// Segments are built by NodeStyleComparer, whose style comparison also checks fill and fill
	/// opacity.
	/// </summary>
	protected override ChartSegment CreateSegment(List<IRankflowNode> children, CurveSegmentFactory<IRankflowNode, ISegmentProvider> defaultGeometryBuilder)
	{
		return new NodeStyleComparer(this, children, defaultGeometryBuilder);
	}
	/// <summary>
	/// Nulls and NaNs are both drawn as zero values.
	/// </summary>
	protected override ShowNulls GetShowNulls()
	{
		return ShowNulls.ShowAsZero;
	}
	protected override ShowNulls GetShowNaNs()
	{
		return ShowNulls.ShowAsZero;
	}
	
	protected override IRankflowNode CreatePointView(ICategoryValue plot, IParallelPointDataModel item)
	{
		return new RectangleElement2(this, plot, item, null);
	}
	
	protected override CurveSegmentFactory<IRankflowNode, ISegmentProvider> CreateSegmentFactory()
	{
		return (view, children, style) => new RankflowNodePath(view, children, style);
	}

	/// <summary>
	/// When the custom styles change the stroke, the fill is set to the new stroke so a node's fill
	/// matches its outline; an unchanged stroke leaves the fill alone.
	/// </summary>
	protected override void ApplyCustomStyles(IStyle2 __style)
	{
		var oldStroke = __style.stroke;
		base.ApplyCustomStyles(__style);
		if (oldStroke != __style.stroke)
			__style.Fill = __style.stroke;
	}

	/// <summary>
	/// Hands each node view from GetPointViews to the visitor, together with the given context.
	/// </summary>
	public void _traverseNodeView<TContext>(IViewVisitor<IRankflowNode, TContext> visitor,
		TContext context)
		where TContext : IEventState
	{
		ViewArrayTraverser._traverseViewArray(visitor, GetPointViews(), context);
	}
}

internal class NodeStyleComparer : StyledSegmentBuilder<ICurveSeriesShapeView, IRankflowNode, ISegmentProvider>
{
	public NodeStyleComparer(ICurveSeriesShapeView vm, List<IRankflowNode> children, CurveSegmentFactory<IRankflowNode, ISegmentProvider> defaultGeometryBuilder) : base(vm, children, defaultGeometryBuilder)
	{
	}
	
	/// <summary>
	/// Two styles match only if the base comparison passes and their fills and fill opacities
	/// match. A null style matches a non-null one only when that style has neither a fill nor a
	/// fill opacity, and two null styles match.
	/// </summary>
	protected override bool AreStylesEqual(IStyle2 a, IStyle2 b)
	{
		if (!base.AreStylesEqual(a, b))
			return false;
		if (a != null && b != null)
		{
			if (!AreStrokesEqual(a.Fill, b.Fill))
				return false;
			var fillOpacity = a.fillOpacity;
			var fillOpacity0 = b.fillOpacity;
			return fillOpacity == fillOpacity0;
		}
		if (a != null)
		{
			if (a.Fill == null)
				return !a.fillOpacity.HasValue;
			return false;
		}
		if (b != null)
		{
			if (b.Fill == null)
				return !b.fillOpacity.HasValue;
			return false;
		}
		return true;
	}
}


/// <summary>
/// Per-node label placed over the node rectangle, left-aligned and with white text by default.
/// </summary>
internal class RankTextView : TextDataLabelViewBase<IRankflowNode>, IRankflowTextView
{
	public RankTextView(IRankflowNode plotView, ITextHolder __option, RankflowPlotConfig textOption) : base(plotView, __option, textOption)
	{
	}
	
	public ITextView _getTextView()
	{
		return _textView();
	}
	
	/// <summary>
	/// Null when the option is not a RankflowPlotConfig.
	/// </summary>
	public RankflowPlotConfig _getTextOption()
	{
		return __option as RankflowPlotConfig;
	}
	
	protected override HAlign GetDefaultHAlign()
	{
		return HAlign.Left;
	}
	
	protected override IStyle2 CreateDefaultStyle()
	{
		var __ = base.CreateDefaultStyle();
		__.textFill = "#FFFFFF";
		return __;
	}
	
	public override IMeasureInfo _measure(IRenderSurface renderer, ISize availableSize)
	{
		var size = availableSize.clone();
		var maxWidth = __option.maxWidth;
		if (maxWidth != null)
			size.width = System.Math.Min(size.width, maxWidth.Value);
		return base._measure(renderer, size);
	}
	
	/// <summary>
	/// Hidden nodes get no label. The text is measured in a 39 by 39 box capped by maxWidth and
	/// placed in the node rectangle. A set angle, given in degrees, is converted to radians and the
	/// text is rotated about the centre of its rectangle, so 90 becomes about 1.571.
	/// </summary>
	protected override void LayoutText(IRenderSurface renderer, IRectangle layoutRect, IRenderState layoutType)
	{
		if (!pointView._isVisible())
			return;
		var textSize = _measure(renderer, new RegionSize(39, 39)).Size;
		var angle = __option.angle;
		RankflowLabelLayoutPolicy._defaultLayoutPolicy._layoutRankflowLableView(renderer, pointView._getRectangle(), layoutType, this, textSize);
		if (angle != null)
		{
			angle = new double?(MathHelpers._degreeToRadian(angle.Value));
			_setTextAngle(angle);
			_setTextLocation(_textView()._getRectangle().center);
		}
	}
}
}
