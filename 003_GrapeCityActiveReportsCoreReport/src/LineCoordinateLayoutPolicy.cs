/*
 * Lays out axes for Cartesian charts whose horizontal extent is narrowed by a factor f, read from
 * ChartDataLoader at index 29. ApplyHorizontalRange trims the scale range by width times f on the
 * side the axis direction points from. The two axis-view overrides then follow the same steps.
 * They measure the axis into a main-side size and an other-side size, and build a label rectangle
 * for each side. Each rectangle is placed against the origin or the margin-reduced plot bounds.
 * The content rectangle and the other-side rectangle are put on the render state only for the
 * duration of the axis's _layout call and are cleared afterward.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;


namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

	internal class LineCoordinateLayoutPolicy : CartesianCoordinateSystemLayout
	{

		public LineCoordinateLayoutPolicy(IPaddingHolder definition) : base(definition)
		{
		}


		/// <summary>
		/// For example, with Left 100, width 200 and right 300, a forward axis gets the range [100
		/// + 200f, 300] and a reverse axis gets [100, 300 - 200f]. applyDirectly selects _setRange
		/// over _internalSetRange; the values are the same either way.
		/// </summary>
		protected override void ApplyHorizontalRange(IAxisLabelMeasure _leftScale, IRectangle smartLabelElementSize, bool applyDirectly)
		{
			// A null direction counts as reverse because GetValueOrDefault yields false.
			if (_leftScale._getIsForwardDirection().GetValueOrDefault())
			{
				if (applyDirectly)
				{
					_leftScale._scaleModel._setRange(new List<double>() { smartLabelElementSize.Left + smartLabelElementSize.width * ChartDataLoader.GetDoubleValue(29), smartLabelElementSize.right });
				}
				else
				{
					_leftScale._scaleModel._internalSetRange(new List<double>() { smartLabelElementSize.Left + smartLabelElementSize.width * ChartDataLoader.GetDoubleValue(29), smartLabelElementSize.right });
				}
			}
			else
			{
				if (applyDirectly)
				{
					_leftScale._scaleModel._setRange(new List<double>() { smartLabelElementSize.Left, smartLabelElementSize.right - smartLabelElementSize.width * ChartDataLoader.GetDoubleValue(29) });
				}
				else
				{
					_leftScale._scaleModel._internalSetRange(new List<double>() { smartLabelElementSize.Left, smartLabelElementSize.right - smartLabelElementSize.width * ChartDataLoader.GetDoubleValue(29) });
				}
			}
		}

		protected override void LayoutHorizontalAxisView(IAxisLabelMeasure _viewModelDiagramModel, IRenderSurface _renderSurface, IRectangle _plotSize, IRenderState _renderState, ElementMargin _margin, IRectangle _cartesianCoordinateSystemWithAxisContentSize, IRectangle _cartesianCoordinateSystemWithAxisSize, IAxisLabelMeasure _crossAxis)
		{
			// The axis is measured against the content width and the full plot height.
			ISize availableSize = new RegionSize(_cartesianCoordinateSystemWithAxisContentSize.width, _plotSize.height);
			Position _axisPosition = _viewModelDiagramModel.getViewPosition(), labelPosition = _viewModelDiagramModel.getLabelPosition();
			double? origin = _viewModelDiagramModel._getAcutalOrigin();

			// Index 0 is the height of the main label band and index 1 is the height of the
			// other-side band.
			List<double> axisSizes = MeasureHorizontalAxisSize(_viewModelDiagramModel, availableSize, _renderSurface);
			double horizontalAndReverseBottomAxisElementSizeHeight = ArrayExtensions.Get<double>(axisSizes, 0);
			double otherSideHorizontalAxisElementSizeHeight = ArrayExtensions.Get<double>(axisSizes, 1);

			bool _hasOtherSide = _viewModelDiagramModel._hasOtherSide();
			// The margin-reduced plot bounds give the edges used when there is no origin, and they
			// are always used for the other side.
			IRectangle availableSmartLabelElementSize = ComputeInnerBounds(_plotSize, _margin);

			double? originPosition = null;
			// The origin is mapped to a coordinate only when both the origin value and a cross
			// axis exist; otherwise placement falls back to the bounds.
			if (origin.HasValue && _crossAxis != null)
			{
				originPosition = _crossAxis._scaleModel._value(origin);
			}

			bool? isForwardDirection = _viewModelDiagramModel._getIsForwardDirection();
			// A forward axis starts its band at Left + width*f and a reverse axis starts it at
			// Left; both bands are width*f wide. Top starts at 0 and is set below.
			Rectangle smartLabelElementSize = isForwardDirection.GetValueOrDefault()
				? new Rectangle(_cartesianCoordinateSystemWithAxisContentSize.Left + _cartesianCoordinateSystemWithAxisContentSize.width * ChartDataLoader.GetDoubleValue(29), 0, _cartesianCoordinateSystemWithAxisContentSize.width * ChartDataLoader.GetDoubleValue(29), horizontalAndReverseBottomAxisElementSizeHeight)
				: new Rectangle(_cartesianCoordinateSystemWithAxisContentSize.Left, 0, _cartesianCoordinateSystemWithAxisContentSize.width * ChartDataLoader.GetDoubleValue(29), horizontalAndReverseBottomAxisElementSizeHeight);
			// The other-side band spans the full content width and exists only when the axis has
			// another side.
			Rectangle otherSideSmartLabelElementSize = _hasOtherSide ? new Rectangle(_cartesianCoordinateSystemWithAxisContentSize.Left, 0, _cartesianCoordinateSystemWithAxisContentSize.width, otherSideHorizontalAxisElementSizeHeight) : null;

			// For example, with the origin at 250 and a band height of 20, Inside puts Top at 230
			// (above the origin) and Outside puts it at 250. Any other position leaves Top at 0.
			if (originPosition.HasValue)
			{
				if (_axisPosition == Position.Inside)
				{
					smartLabelElementSize.Top = originPosition.Value - horizontalAndReverseBottomAxisElementSizeHeight;
				}
				else if (_axisPosition == Position.Outside)
				{
					smartLabelElementSize.Top = originPosition.Value;
				}
			}
			else if (_axisPosition == Position.Inside)
			{
				// Without an origin, Inside sits just above the top edge of the bounds and Outside
				// starts at their bottom edge.
				smartLabelElementSize.Top = availableSmartLabelElementSize.Top - horizontalAndReverseBottomAxisElementSizeHeight;
			}
			else if (_axisPosition == Position.Outside)
			{
				smartLabelElementSize.Top = availableSmartLabelElementSize.bottom;
			}

			if (otherSideSmartLabelElementSize != null)
			{
				// The other side is placed by the label position, not by the axis position.
				if (labelPosition == Position.Inside)
				{
					otherSideSmartLabelElementSize.Top = availableSmartLabelElementSize.Top - otherSideHorizontalAxisElementSizeHeight;
				}
				else if (labelPosition == Position.Outside)
				{
					otherSideSmartLabelElementSize.Top = availableSmartLabelElementSize.bottom;
				}
			}

			// The content width is combined with the full height including the axis. It is set
			// only for this _layout call and reset to null afterward, so later layouts do not pick
			// it up.
			_renderState._lineCartesianCoordinateSystemContent = new Rectangle(_cartesianCoordinateSystemWithAxisContentSize.Left, _cartesianCoordinateSystemWithAxisContentSize.Top, _cartesianCoordinateSystemWithAxisContentSize.width, _cartesianCoordinateSystemWithAxisSize.height);
			if (_hasOtherSide)
			{
				// _otherSideRect exists only during _layout and is cleared right after it.
				_renderState._otherSideRect = otherSideSmartLabelElementSize;
				_viewModelDiagramModel._layout(_renderSurface, smartLabelElementSize, _renderState);
				_renderState._otherSideRect = null;
			}
			else
			{
				_viewModelDiagramModel._layout(_renderSurface, smartLabelElementSize, _renderState);
			}
			_renderState._lineCartesianCoordinateSystemContent = null;
		}

		protected override void LayoutVerticalAxisView(IAxisLabelMeasure _viewModelDiagramModel, IRenderSurface _renderSurface, IRectangle _plotSize, IRenderState _renderState, ElementMargin _margin, IRectangle _cartesianCoordinateSystemWithAxisContentSize, IRectangle _cartesianCoordinateSystemWithAxisSize, IAxisLabelMeasure _crossAxis)
		{
			// The vertical axis is measured against the plot width and the content height.
			ISize availableSize = new RegionSize(_plotSize.width, _cartesianCoordinateSystemWithAxisContentSize.height);
			List<double> axisSizes = MeasureVerticalAxisSize(_viewModelDiagramModel, availableSize, _renderSurface);
			double actualHeight1 = ArrayExtensions.Get<double>(axisSizes, 0);
			double actualHeight2 = ArrayExtensions.Get<double>(axisSizes, 1);
			Position axisPosition = _viewModelDiagramModel.getViewPosition(), labelPosition = _viewModelDiagramModel.getLabelPosition();

			bool hasOtherSide = _viewModelDiagramModel._hasOtherSide();
			IRectangle availableSmartLabelElementSize = ComputeInnerBounds(_plotSize, _margin);

			// The band's left edge is offset by content width times f from the content's left
			// edge; its top matches the content's top.
			Rectangle smartLabelElementSize = new Rectangle(_cartesianCoordinateSystemWithAxisContentSize.Left + _cartesianCoordinateSystemWithAxisContentSize.width * ChartDataLoader.GetDoubleValue(29), _cartesianCoordinateSystemWithAxisContentSize.Top, _cartesianCoordinateSystemWithAxisContentSize.height, actualHeight1);

			Rectangle otherSideSmartLabelElementSize = hasOtherSide ? new Rectangle(0, _cartesianCoordinateSystemWithAxisContentSize.Top, _cartesianCoordinateSystemWithAxisContentSize.height, actualHeight2) : null;


			// Inside shifts the band left by its own measured size. For example, with content Left
			// 50, width 400 and size 30, Left becomes 50 + 400f - 30.
			if (axisPosition == Position.Inside)
			{
				smartLabelElementSize.Left -= actualHeight1;
			}
			if (otherSideSmartLabelElementSize != null)
			{
				if (labelPosition == Position.Inside)
				{
					// Inside places the other side left of the inner bounds, and the left margin
					// shrinks by the same size.
					otherSideSmartLabelElementSize.Left = availableSmartLabelElementSize.Left - actualHeight2;
					_margin.Left -= actualHeight2;
				}
				else if (labelPosition == Position.Outside)
				{
					// Outside places the other side at the inner right edge, and the right margin
					// shrinks by the same size.
					otherSideSmartLabelElementSize.Left = availableSmartLabelElementSize.right;
					_margin._right -= actualHeight2;
				}
			}

			// This uses the full width including the axis with the content height, mirroring the
			// horizontal case. It is cleared after _layout.
			_renderState._lineCartesianCoordinateSystemContent = new Rectangle(_cartesianCoordinateSystemWithAxisContentSize.Left, _cartesianCoordinateSystemWithAxisContentSize.Top, _cartesianCoordinateSystemWithAxisSize.width, _cartesianCoordinateSystemWithAxisContentSize.height);
			if (hasOtherSide)
			{
				_renderState._otherSideRect = otherSideSmartLabelElementSize;
				_viewModelDiagramModel._layout(_renderSurface, smartLabelElementSize, _renderState);
				_renderState._otherSideRect = null;
			}
			else
			{
				_viewModelDiagramModel._layout(_renderSurface, smartLabelElementSize, _renderState);
			}
			_renderState._lineCartesianCoordinateSystemContent = null;
		}
	}
}
