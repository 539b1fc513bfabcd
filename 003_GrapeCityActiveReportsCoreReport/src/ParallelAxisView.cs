/*
 * Axis view for parallel plots that keeps the base label layout but returns null for label nodes,
 * group tick lines, grid lines and the unit label, and uses AxisTitleView2 for its title.
 * Measuring takes the base title height out of the line size and measures the title against the
 * full available size. Clipping and visibility both take the title rectangle into account. It also
 * holds a category value that is set from outside through _setCategoryValue.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelAxisView : AxisLabelLayout<IAxisContainerView>, ICategoryAxisLineView, IAxisLabelMeasure, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder, ICategoryAxisView
	{
		private ICategoryValue categoryValue;
		public ParallelAxisView(IAxisContainerView container, IAxisDefinition definition)
			: base(container, definition)
		{
			categoryValue = null;
		}
		public override IAxisSizeView _measure(IRenderSurface surface, ISize size)
		{
			ISize availableSize = new RegionSize(size.width, size.height);
			IAxisSizeView baseSizes = base._measure(surface, size);
			RegionSize linesSize = new RegionSize(baseSizes._linesSize.width, baseSizes._linesSize.height - baseSizes._titleSize.height);
			ISize titleSize = MeasureTitleSize(surface, availableSize);
			return new AxisLayoutSizes(baseSizes._size, linesSize, baseSizes._lablesSize, baseSizes._labelSize, titleSize);
		}
		protected override IAxisTitleView CreateTitleView()
		{
			return new AxisTitleView2(this);
		}
		protected override IHierarchyNode CreateLabelNode(string text, double value, List<AggregateValue> values)
		{
			return null;
		}
		protected override IRotateLineProvider CreateGroupTickLine(double start, double end)
		{
			return null;
		}
		protected override IGridLineView CreateGridLine(double value, bool isMajor, IPoint start, IPoint end)
		{
			return null;
		}
		protected override IAxisOptionView CreateUnitLabelView()
		{
			return null;
		}
		protected override IRectangle CreateClipRect()
		{
			IRectangle clipRect = base.CreateClipRect();
			if (clipRect == null)
			{
				return null;
			}
			IAxisTitleView titleView = _titleView();
			if (titleView == null)
			{
				return clipRect;
			}
			// The base clip rectangle and the title rectangle are placed in the array and unioned,
			// so clipping does not cut off the title.
			IRectangle[] rectangles = new IRectangle[ChartDataLoader.GetIntValue(3)];
			rectangles[ChartDataLoader.GetIntValue(0)] = clipRect;
			rectangles[ChartDataLoader.GetIntValue(1)] = titleView._rectangle();
			return RectangleUtil._unionOfRectangles(rectangles);
		}
		public override GrapeCity.DataVisualization.Options.AxisPosition? _labels()
		{
			GrapeCity.DataVisualization.Options.AxisPosition? labels = base._labels();
			GrapeCity.DataVisualization.Options.AxisPosition expected = (GrapeCity.DataVisualization.Options.AxisPosition)ChartDataLoader.GetIntValue(0);
			// Labels keep a position only when the base position equals the loader-given expected
			// value; any other position, or none, returns null.
			if (labels == expected)
			{
				return (GrapeCity.DataVisualization.Options.AxisPosition)ChartDataLoader.GetIntValue(0);
			}
			return null;
		}
		/// <summary>
		/// Collapses the base position into one of two loader-given values depending on whether it
		/// is 0.
		/// </summary>
		public override GrapeCity.DataVisualization.Options.AxisPosition _position()
		{
			if ((int)base._position() == 0)
			{
				return (GrapeCity.DataVisualization.Options.AxisPosition)ChartDataLoader.GetIntValue(0);
			}
			return (GrapeCity.DataVisualization.Options.AxisPosition)ChartDataLoader.GetIntValue(1);
		}
		protected override double? GetLabelAngle()
		{
			return null;
		}
		public override bool _isVisible()
		{
			IRectangle rectangle = _rectangle();
			// An axis with a zero width or height takes its result from the loader only when the
			// title is also missing or zero-sized; otherwise the base visibility decides.
			if (rectangle.width == ChartDataLoader.GetDoubleValue(0) || rectangle.height == ChartDataLoader.GetDoubleValue(0))
			{
				IAxisTitleView titleView = _titleView();
				if (titleView == null || titleView._rectangle().width == ChartDataLoader.GetDoubleValue(0) || titleView._rectangle().height == ChartDataLoader.GetDoubleValue(0))
				{
					return ChartDataLoader.GetIntValue(0) != 0;
				}
			}
			return base._isVisible();
		}
		public IRectangle _getAxisLineRectangle()
		{
			return axisLine._rectangle();
		}
		public ICategoryValue _getCategoryValue()
		{
			return categoryValue;
		}
		public void _setCategoryValue(ICategoryValue value)
		{
			categoryValue = value;
		}
	}
}
