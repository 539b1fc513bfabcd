/*
 * Chart text label element that sizes itself from its header width and height options, then lays
 * out, renders and hit-tests one text view. The text style and box style are built on first use
 * and cached. Each is built by applying the chart-wide option first and then the label's own
 * option. The text view is created lazily by GetLabelLayout, which measure, layout, render and hit
 * testing all call, so it captures the title, alignment, overflow and text style in effect at
 * first use.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TextLabelElement2 : StyledChartElement<IChartView>, HeaderView, IRectangleView, IView, IInterfaceQuery, IMeasurable, ILayoutable, IRectangularBounds, IStyleHolder, IElementView, IChartBinding, ITitle, IShapeContainer
	{
		/// <summary>
		/// Built once by GetLabelLayout and reused; later option changes are not picked up.
		/// </summary>
		private ITextView textView;
		private IStyle2 labelTextStyle;
		protected readonly IHeader labelOptions;
		protected IChartConfig GetChartOption()
		{
			return Owner._getDefinition()._dvConfigOption;
		}
		private IStyle2 GetTextStyle()
		{
			// Cached after the first call; the label's text style is applied after the chart-wide
			// one.
			if(labelTextStyle == null)
			{
				IStyle2 style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
				ChartOptionConverter._applyTextStyleOption(style, GetChartOption().textStyle);
				ChartOptionConverter._applyTextStyleOption(style, labelOptions.textStyle);
				labelTextStyle = style;
			}
			return labelTextStyle;
		}
		protected override string GetGroupName()
		{
			return TextResources.DecodeText("", 60066);
		}
		protected ITextView GetLabelLayout()
		{
			if(textView == null)
			{
				textView = new ChartTextView(this, GetTitle(), _textOverflow(), labelOptions.padding, labelOptions.hAlign, labelOptions.vAlign, GetTextStyle(), null, GetTextAlignment(), null);
			}
			return textView;
		}
		public GrapeCity.DataVisualization.Options.TextOverflow _textOverflow()
		{
			// The label's overflow wins; otherwise the chart's; if both are null, the default
			// passed to _toNonNullEnum is used.
			GrapeCity.DataVisualization.Options.TextOverflow? overflow = labelOptions.textStyle.overflow;
			if(overflow == null)
			{
				overflow = GetChartOption().textStyle.overflow;
			}
			return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.TextOverflow>(overflow, (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(3));
		}
		public IShape _shape()
		{
			// The shape is centred on the element rectangle with the same size and the rotation
			// value given.
			return new RotatedShape(_getRectangle().center.X, _getRectangle().center.Y, _getRectangle().width, _getRectangle().height, ChartDataLoader.GetDoubleValue(0));
		}
		public override IStyle2 _getStyle()
		{
			// Built only while Style is null: no fill, default border, then chart style, then
			// label style.
			if(Style == null)
			{
				Style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
				StyleBuilder._applyFill(Style, ChartColor.None());
				StyleBuilder._applyStyle(Style, BorderStyles._defaultBorderStyle());
				ChartOptionConverter._applyStyleOption(Style, GetChartOption().style);
				ChartOptionConverter._applyStyleOption(Style, labelOptions.style);
			}
			return Style;
		}
		private string GetTitle()
		{
			return labelOptions.title;
		}
		private GrapeCity.DataVisualization.Options.HAlign? GetTextAlignment()
		{
			// Unlike overflow, alignment stays null when neither the label nor the chart sets it.
			GrapeCity.DataVisualization.Options.HAlign? alignment = labelOptions.textStyle.alignment;
			if(alignment == null)
			{
				alignment = GetChartOption().textStyle.alignment;
			}
			return alignment;
		}
		public override IMeasureInfo _measure(IRenderSurface surface, ISize available)
		{
			Dimension widthOption = labelOptions.width;
			double width = available.width;
			bool autoWidth = false;
			// Width has three cases. One type with the matching value sets autoWidth so the
			// measured width is kept. Another type uses the value directly. A third scales
			// available width, e.g. 0.5 of 400 gives 200. Any other type keeps the available
			// width.
			if(widthOption != null)
			{
				if((int)widthOption.type == ChartDataLoader.GetIntValue(21))
				{
					if(EnumHelpers._equalWithEnum<GrapeCity.DataVisualization.Options.HeaderFooterWidthOptionType>(widthOption.value, (GrapeCity.DataVisualization.Options.HeaderFooterWidthOptionType)ChartDataLoader.GetIntValue(0)))
					{
						width = ChartDataLoader.GetDoubleValue(39);
						autoWidth = true;
					}
				}
				else if((int)widthOption.type == ChartDataLoader.GetIntValue(14))
				{
					width = (double)widthOption.value;
				}
				else if((int)widthOption.type == ChartDataLoader.GetIntValue(3))
				{
					width = (double)widthOption.value * available.width;
				}
			}
			Dimension maxHeightOption = labelOptions.maxHeight;
			Dimension heightOption = labelOptions.height;
			double height = available.height;
			double maxHeight = ChartDataLoader.GetDoubleValue(39);
			bool fixedHeight = false;
			// A maxHeight option makes the height option ignored entirely; it sets both the
			// measuring height and the cap, and fixedHeight stays false.
			if(maxHeightOption != null)
			{
				if((int)maxHeightOption.type == ChartDataLoader.GetIntValue(3))
				{
					height = maxHeight = (double)maxHeightOption.value * available.height;
				}
				else if((int)maxHeightOption.type == ChartDataLoader.GetIntValue(14))
				{
					height = maxHeight = (double)maxHeightOption.value;
				}
			}
			else if(heightOption != null)
			{
				if((int)heightOption.type == ChartDataLoader.GetIntValue(3))
				{
					height = (double)heightOption.value * available.height;
					fixedHeight = true;
				}
				else if((int)heightOption.type == ChartDataLoader.GetIntValue(14))
				{
					height = (double)heightOption.value;
					fixedHeight = true;
				}
			}
			// The content is measured against the resolved size, then the result is overwritten:
			// width is forced unless autoWidth.
			IMeasureInfo result = base._measure(surface, new RegionSize(width, height));
			if(!autoWidth)
			{
				result.Size.width = width;
			}
			// The cap is checked first, so a fixed height is applied only when the measured height
			// does not exceed maxHeight; e.g. a height of 0.25 of 300 forces 75.
			if(result.Size.height > maxHeight)
			{
				result.Size.height = maxHeight;
			}
			else if(fixedHeight)
			{
				result.Size.height = height;
			}
			return result;
		}
		/// <summary>
		/// Carries the element and render state into the drawGroup callback.
		/// </summary>
		private sealed class RenderState
		{
			public TextLabelElement2 owner;
			public IRenderState renderContext;
			internal void RenderLabels(IRenderSurface surface)
			{
				owner.GetLabelLayout()._render(surface, renderContext);
				// Each render pushes the label rectangle onto _headerLabels in the shared render
				// state.
				ArrayExtensions.Push<IRectangle>(renderContext._headerLabels, new IRectangle[] { owner.GetLabelLayout()._getRectangle() });
			}
		}
		protected override void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			RenderState renderState = new RenderState();
			renderState.renderContext = state;
			renderState.owner = this;
			// At another z-level the label is drawn directly; at the current one it is drawn
			// inside a group whose region comes from a copy of the element rectangle.
			if(_zLevel != renderState.renderContext._currentZLevel)
			{
				GetLabelLayout()._render(surface, renderState.renderContext);
				ArrayExtensions.Push<IRectangle>(renderState.renderContext._headerLabels, new IRectangle[] { GetLabelLayout()._getRectangle() });
				return;
			}
			IRectangle rectangle = _getRectangle().clone();
			IRegion region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(rectangle.Left, rectangle.Top, rectangle.width, rectangle.height);
			surface.drawGroup(null, region, null, new RenderCallback(renderState.RenderLabels));
		}
		public TextLabelElement2(IChartView view, IHeader options) : base(view)
		{
			labelOptions = options;
		}
		protected override void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			GetLabelLayout()._layout(surface, bounds, state);
		}
		public override IInterfaceQuery queryInterface(string name)
		{
			// The two names listed here return this element; all others defer to the base.
			if(name == TextResources.DecodeText("", 57506) || name == TextResources.DecodeText("", 59070))
			{
				return this;
			}
			return base.queryInterface(name);
		}
		protected override IMeasureInfo MeasureContent(IRenderSurface surface, ISize available)
		{
			return GetLabelLayout()._measure(surface, available);
		}
		public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
		{
			// Hits count only at the element's own z-level.
			if(_zLevel != zLevel)
			{
				return null;
			}
			IRectangle rectangle = GetLabelLayout()._getRectangle();
			if(rectangle != null)
			{
				if(rectangle.contains(point))
				{
					PlotElementInfo info = new PlotElementInfo(point, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(1), null);
					// A predicate rejection returns null without asking the base.
					if(predicate != null && !predicate.predicate(info))
					{
						return null;
					}
					return info;
				}
			}
			// Reached when there is no text rectangle or the point is outside it.
			return base._hitTest(point, zLevel, predicate);
		}
		public string title
		{
			get
			{
				return GetTitle();
			}
		}
		public List<IShape> shapes
		{
			get
			{
				// A new single-shape list is built on each read.
				return new List<IShape>() {_shape()};
			}
		}
		public GrapeCity.DataVisualization.Options.ElementType ElementType
		{
			get
			{
				// Matches the element type used in _hitTest results.
				return (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(1);
			}
		}
		public IElementView parent
		{
			get
			{
				return Owner;
			}
		}
	}
}
