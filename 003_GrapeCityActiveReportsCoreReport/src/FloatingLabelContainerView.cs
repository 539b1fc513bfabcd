/*
 * Builds, measures and aligns floating data labels for bar points drawn on swapped axes, and
 * reports the value-axis padding those labels need. CreateLabelView makes one label element per
 * qualifying point and fills it with a text item styled from the box label option. It binds that
 * label to an attachment agent that anchors it at the bar's end. _preparePadding measures every
 * label and stores yPadding, so _yRangePadding returns null until it has run. After the base
 * layout, UpdateConnectionPoints moves every label's connection point to one shared x position.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class FloatingLabelContainerView : PointDataLabelViewBase<IPlotViewBase, ISwappedBarLabelView, ChartLabelElement>, IRangePadding, IInterfaceQuery
{
	/// <summary>
	/// Holds two entries: a leading 0 and the trailing padding built in _preparePadding.
	/// </summary>
	private List<double> yPadding;

	public FloatingLabelContainerView(IPlotViewBase plotView, ISwappedBarLabelView label)
		: base(plotView, label)
	{
	}

	public List<double> _xRangePadding()
	{
		return null;
	}

	public List<double> _yRangePadding()
	{
		return yPadding;
	}

	protected override ChartLabelElement CreateLabelView(IChartPointView pointView)
	{
		var dataLabel = pointView._dataLabel();
		if (dataLabel == null)
			return null;
		// A point that is not a RotatedLayoutContext gets a label only when it is a
		// FunnelSeriesView whose plot has swapped axes; any other point returns null and gets no
		// label.
		if (!(pointView is RotatedLayoutContext))
		{
			if (!(pointView is FunnelSeriesView))
				return null;
			if (!((pointView as FunnelSeriesView)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes()))
				return null;
		}

		var option = pointView.Text as IBoxLabel;
		var labelView = CreateLabelElement(pointView, option);
		if (labelView != null)
		{
			var content = CreateTextItem(dataLabel, option);
			// Content and the attachment binding are set only for cartesian points; any other
			// point gets back a label element with neither.
			if (pointView is ICartesianPointView)
			{
				// The single agent anchors the label at the bar's end and gates it on the plot
				// having swapped axes.
				var agents = new AttachmentAgent[]
				{
					new SwappedAxesPointFilter<ICartesianPointView>(pointView as ICartesianPointView)
				};

				var manager = new AttachmentAgentManager(agents);
				if (content == null || manager == null)
					return null;
				labelView._setContent(content);
				labelView.Bind(manager);
			}
		}
		return labelView;
	}

	private ChartLabelElement CreateLabelElement(IChartPointView pointView, IBoxLabel option)
	{
		return new ChartLabelElement(pointView, option.connectingLineStyle);
	}

	private ChartItemBase CreateTextItem(ITextHolder dataLabel, IBoxLabel option)
	{
		var item = new ChartTextItem(dataLabel.Text);
		item.backgroundStyle = option.style;
		item.textStyle = option.textStyle;
		// The junction layouter places the connecting line's end at the text box's left-middle
		// point.
		item.junctionLayouter = new LabelJunctionLayouter(option, item);
		return item;
	}

	private List<ChartLabelElement> GetLabelViews()
	{
		return labelViews;
	}

	public void _preparePadding(IRenderSurface surface)
	{
		IBoxLabel option = definition._getBelrovanSwappedBarFloatingDataLabelOption();
		var paddingOutside = 0D;
		if (option.paddingOutside != 0D)
		{
			paddingOutside = option.paddingOutside;
		}

		var paddingInside = 0D;
		if (option.minPaddingInside != 0D)
		{
			paddingInside = option.minPaddingInside;
		}

		var maxWidth = 0D;
		foreach (var labelView in GetLabelViews())
		{
			// Each label is resized first so that its width is current before the widest one is
			// taken.
			labelView._refreshSize(surface);
			maxWidth = Math.Max(labelView.width, maxWidth);
		}

		// With minPaddingInside 4, paddingOutside 6 and a widest label of 50, yPadding becomes [0,
		// 60].
		yPadding = new List<double>() { 0D, paddingInside + paddingOutside + maxWidth };
	}

	protected override void LayoutLabels(IRenderSurface surface, IRenderState state)
	{
		base.LayoutLabels(surface, state);
		// Connection points are realigned only after the base layout has placed every label.
		UpdateConnectionPoints();
	}

	private void UpdateConnectionPoints()
	{
		IBoxLabel option = definition._getBelrovanSwappedBarFloatingDataLabelOption();
		var paddingOutside = 0D;
		if (option.paddingOutside != 0D)
		{
			paddingOutside = option.paddingOutside;
		}

		// This case uses the widths from the last _preparePadding without resizing. With a layout
		// right edge of 500, paddingOutside 6 and a widest label of 50, every label's connection x
		// becomes 444 and its Y is kept.
		if (!(Owner as IBarSeriesView)._yAxisView()._scaleModel._getReversed())
		{
			var maxWidth = 0D;
			foreach (var labelView in GetLabelViews())
			{
				maxWidth = Math.Max(labelView.width, maxWidth);
			}

			var layoutRectangle = Owner._getLayoutView()._rectangle();
			foreach (var labelView in GetLabelViews())
			{
				if (labelView._getMatrixTransformInfo() is IShapeBox shapeBox)
				{
					shapeBox._setConnectionPoint(layoutRectangle.right - paddingOutside - maxWidth, shapeBox._getConnectionPoint().Y);
				}
			}
		}
		else
		{
			// With a reversed scale, labels align to the owner's left edge plus paddingOutside; a
			// left edge of 20 and padding of 6 give x = 26.
			var rectangle = Owner._rectangle();
			foreach (var labelView in GetLabelViews())
			{
				if (labelView._getMatrixTransformInfo() is IShapeBox shapeBox)
				{
					shapeBox._setConnectionPoint(rectangle.Left + paddingOutside, shapeBox._getConnectionPoint().Y);
				}
			}
		}
	}

	public override IInterfaceQuery queryInterface(string interfaceName)
	{
		// Only this exact name returns the container itself; any other name is passed to the base
		// query.
		if (interfaceName == "IGCESSwappedBarFloatingLabelContainer")
			return this;
		return base.queryInterface(interfaceName);
	}
}
}
