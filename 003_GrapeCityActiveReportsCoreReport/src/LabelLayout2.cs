/*
 * Lays out chart data labels and decides on each layout pass which ones are hidden. Init must run
 * first: it wraps the source labels and records their start positions, the inner plot area and the
 * visible point shapes. _layout starts the animation loop when the plot rectangle changes. It then
 * hides labels that are invisible, leave the plot area or, right after RequestAxisLabelCheck, hit
 * an axis label, and finally updates every label and calls the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LabelLayout2 : IRenderLayouter, IAnimationLoop
	{
		readonly IPlotViewBase plotView;
		System.Collections.Generic.List<LabelLayout3> labels;
		///<summary>
		///标签原本的中心位置
		///</summary>
		System.Collections.Generic.List<IPoint> originalPositions;
		readonly IDataLabelLayout dataLabelLayout;
		IRectangle plotAreaRect;
		/// <summary>
		/// Compared with the current rectangle so that the start time and animation start run only
		/// when the rectangle changes. Init resets it to null, which forces that path on the next
		/// pass.
		/// </summary>
		IRectangle lastRectangle;
		System.Collections.Generic.List<IShape> pointShapes;
		double elapsed;
		bool animationStarted;
		bool checkAxisLabels;
		double? startTime;
		readonly double factor;
		public LabelLayout2(IPlotViewBase plotView, IDataLabelLayout dataLabelLayout)
		{
			this.plotView = plotView;
			this.pointShapes = new System.Collections.Generic.List<IShape>();
			this.elapsed = 0;
			this.animationStarted = false;
			this.checkAxisLabels = false;
			this.startTime = null;
			this.factor = 1;
			this.dataLabelLayout = dataLabelLayout;
		}

		public void Init(System.Collections.Generic.List<ConnectingLineLabel> sourceLabels, IRenderState state)
		{
			this.labels = ArrayExtensions.Map<LabelLayout3, ConnectingLineLabel>(sourceLabels, label => new LabelLayout3(label));
			this.originalPositions = ArrayExtensions.Map<IPoint, LabelLayout3>(this.labels, item => item.position());
			this.elapsed = 0;
			this.plotAreaRect = state._innerPlotAreaRect;
			this.lastRectangle = null;
			this.startTime = null;
			this.pointShapes = this.CollectPointShapes(this.plotView);
			this.checkAxisLabels = false;
		}

		public void _layout(ClickHandler callback, IRenderState state)
		{
			var rectangle = this.plotView._rectangle();
			if (!((this.lastRectangle != null) && (this.lastRectangle.equalsWith(rectangle))))
			{
				if (!((this.startTime != null)))
				{
					this.startTime = ScriptDate.CurrentTime();
				}

				this.lastRectangle = rectangle;
				// Starts the loop only while animationStarted is false, and Init does not clear
				// the flag. Without a scheduler or control, the loop runs directly through
				// RunLoop.
				if (!(this.animationStarted))
				{
					this.animationStarted = true;
					var chartView = this.plotView._getLayoutView()._getPlotAreaView().GetDvView();
					var control = ControlService._control(chartView);
					var scheduler = EmptyLabelFactory.Create(chartView);
					if (((scheduler == null) || (control == null)))
					{
						RunLoop();
					}

					else
					{
						scheduler.requestAnimationFrame(this, control);
					}

				}

			}

			var checkLabels = false;
			// One-shot flag: it is consumed here, so the axis-label intersection test runs only on
			// the pass after RequestAxisLabelCheck.
			if ((this.checkAxisLabels))
			{
				this.checkAxisLabels = false;
				checkLabels = true;
			}

			var plotArea = plotAreaRect;
			foreach (var label in labels)
			{
				label.hidden = false;
				if (!(label.visible))
				{
					label.hidden = true;
					continue;
				}

				// Labels without a shape stay shown. Others are hidden if their bounding box
				// crosses any plot-area edge, for example a box bottom of 410 against an area
				// bottom of 400.
				var shape = label.shape();
				if (((shape == null)))
				{
					continue;
				}

				var box = label.GetBoundingBox();
				var existOverFlow = false;
				if ((!(box.bottom <= plotArea.bottom)))
				{
					existOverFlow = true;
				}

				if ((!(box.Top >= plotArea.Top)))
				{
					existOverFlow = true;
				}

				if ((!(box.right <= plotArea.right)))
				{
					existOverFlow = true;
				}

				if ((!(box.Left >= plotArea.Left)))
				{
					existOverFlow = true;
				}

				if ((checkLabels))
				{
					var axisLabels = state._axisLabels;
					if ((!(axisLabels == null)))
					{
						foreach (var item in axisLabels)
						{
							if (GeometryUtils._whetherIntersect(item, shape))
							{
								existOverFlow = true;
								break;
							}

						}
					}

				}

				label.hidden = existOverFlow;
			}

			foreach (var item in labels)
			{
				item.update();
			}

			callback();
		}

		void RequestAxisLabelCheck()
		{
			this.checkAxisLabels = true;
		}

		bool IsCompleted()
		{
			return false;
		}

		/// <summary>
		/// Acts only when connectingLineType is 1. A label gets a connecting line when its current
		/// position differs from the one Init recorded at the same index, so items must keep the
		/// order of labels. A null position leaves the line off.
		/// </summary>
		void UpdateConnectingLines(System.Collections.Generic.List<LabelLayout3> items)
		{
			if (((int)(this.dataLabelLayout.connectingLineType) == 1))
			{
				for (var i = 0; (i < items.Count); i += 1)
				{
					items[i].label.showConnectingLine = false;
					var currentPosition = items[i].position();
					if (((currentPosition != null)))
					{
						if ((!(currentPosition.equalsWith(this.originalPositions[i]))))
						{
							items[i].label.showConnectingLine = true;
							continue;
						}

					}

					continue;
				}

			}

		}

		/// <summary>
		/// A label counts as settled when its velocity magnitude is below 5.
		/// </summary>
		bool IsStable(LabelLayout3 item)
		{
			return (item.velocity.moudule() < 5);
		}

		/// <summary>
		/// Position value 1 fixes the label; otherwise both xPlacement and yPlacement must be 1.
		/// </summary>
		bool IsFixedPosition(LabelLayout3 item)
		{
			if ((int)(item.label.option.position) == 1)
			{
				return true;
			}

			if (((int)(item.label.option.xPlacement) == 1))
			{
				return ((int)(item.label.option.yPlacement) == 1);
			}

			return false;
		}

		/// <summary>
		/// Returns eight points going round the rectangle, each corner followed by the midpoint of
		/// the next edge; lt (0,0) and rt (10,0) give (5,0).
		/// </summary>
		System.Collections.Generic.List<IPoint> GetOutlinePoints(RotatedShape shape)
		{
			var lt = shape.leftTop;
			var rt = shape.rightTop;
			var rb = shape.rightBottom;
			var lb = shape.leftBottom;
			return new System.Collections.Generic.List<IPoint>()
			{
				lt,
				(IPoint)new Point2D(((lt.X) + (rt.X))/2, ((lt.Y) + (rt.Y))/2),
				rt,
				(IPoint)new Point2D(((rt.X) + (rb.X))/2, ((rt.Y) + (rb.Y))/2),
				rb,
				(IPoint)new Point2D(((rb.X) + (lb.X))/2, ((rb.Y) + (lb.Y))/2),
				lb,
				(IPoint)new Point2D(((lt.X) + (lb.X))/2, ((lt.Y) + (lb.Y))/2),
			};
		}

		System.Collections.Generic.List<IShape> CollectPointShapes(IPlotViewBase view)
		{
			var shapes = new System.Collections.Generic.List<IShape>();
			// The local function adds the shape of every visible point view that has one, and null
			// is passed as the event state.
			view._traversePointView<IEventState>(new IViewVisitor<IChartPointView, IEventState>(CollectShape), null);
			return shapes;
			void CollectShape(IChartPointView pointView, IEventState eventState)
			{
				if (((pointView._isVisible())))
				{
					var shape = pointView._shape();
					if (((shape != null)))
					{
						ArrayExtensions.Push<IShape>(shapes, new IShape[] { shape });
					}

				}

			}
		}

		void RunLoop()
		{
			Loop();
		}
	}
}
