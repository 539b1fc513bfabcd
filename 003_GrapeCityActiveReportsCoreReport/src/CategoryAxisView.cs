/*
 * Category axis view that keeps an axis line and a title but returns null from the factories for
 * label nodes, group tick lines, grid lines and unit labels, and sets no label angle. Measuring
 * takes the base sizes but measures the title separately against the full available size. It then
 * shrinks the lines height by the base title width. Position is reduced to None or Far, and labels
 * report None only when the base does. A category value is held for callers that set and read it
 * through the accessor pair.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CategoryAxisView : AxisLabelLayout2<IAxisContainerView>, ICategoryAxisLineView, IAxisLabelMeasure, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder, ICategoryAxisView
	{
		/// <summary>
		/// Stays null until _setCategoryValue is called; _getCategoryValue returns it unchanged.
		/// </summary>
		private ICategoryValue m_categoryValue;

		public CategoryAxisView(IAxisContainerView owner, IAxisDefinition definition) : base(owner, definition)
		{
			this.m_categoryValue = null;
		}

		public override IAxisSizeView _measure(IRenderSurface context, ISize availableSize)
		{
			// The title gets its own size object built from the full available width and height.
			ISize titleAvailableSize = new RegionSize(availableSize.width, availableSize.height);

			IAxisSizeView measurements = base._measure(context, availableSize);
			ISize titleSize = MeasureTitleSize(context, titleAvailableSize);
			// Example: a lines height of 60 with a base title width of 20 leaves 40. The width,
			// not the height, of the base title size is subtracted.
			ISize linesSize = new RegionSize(measurements._linesSize.width, measurements._linesSize.height - measurements._titleSize.width);
			// The base title size is replaced by the separately measured titleSize; the other base
			// sizes are passed through.
			return new AxisLayoutSizes(measurements._size, linesSize, measurements._lablesSize, measurements._labelSize, titleSize);
		}
		protected override IAxisTitleView CreateTitleView()
		{
			// Title placement comes from AxisTitleLayout, which chooses the title's horizontal
			// position from where this axis sits among its siblings.
			return new AxisTitleLayout(this);
		}
		protected override IHierarchyNode CreateLabelNode(string primaryText, double textLength, List<AggregateValue> spansAll)
		{
			return null;
		}
		protected override IRotateLineProvider CreateGroupTickLine(double width, double height)
		{
			return null;
		}
		protected override IGridLineView CreateGridLine(double fontHeight, bool multiline, IPoint elementSize, IPoint maxLabelSize)
		{
			return null;
		}
		protected override IAxisOptionView CreateUnitLabelView()
		{
			return null;
		}
		protected override IRectangle CreateClipRect()
		{
			IRectangle baseRect = base.CreateClipRect();
			if (baseRect == null)
				return null;

			IAxisTitleView titleView = this._titleView();
			// The union makes the clip rectangle cover the title as well as the axis. A null base
			// rectangle still gives null.
			return titleView == null ? baseRect : RectangleUtil._unionOfRectangles(new IRectangle[] { baseRect, titleView._rectangle() });
		}

		public override GrapeCity.DataVisualization.Options.AxisPosition? _labels()
		{
			GrapeCity.DataVisualization.Options.AxisPosition? labels = base._labels();
			// Only a base value of None comes through; every other value, including null, becomes
			// null.
			return (labels == GrapeCity.DataVisualization.Options.AxisPosition.None) ? new GrapeCity.DataVisualization.Options.AxisPosition?(GrapeCity.DataVisualization.Options.AxisPosition.None) : null;
		}

		public override GrapeCity.DataVisualization.Options.AxisPosition _position()
		{
			// Every position other than None is reported as Far.
			return (base._position() == GrapeCity.DataVisualization.Options.AxisPosition.None) ? GrapeCity.DataVisualization.Options.AxisPosition.None : GrapeCity.DataVisualization.Options.AxisPosition.Far;
		}

		protected override double? GetLabelAngle()
		{
			return null;
		}

		public override bool _isVisible()
		{
			IRectangle rectangle = this._rectangle();
			// An axis with zero width or height can still count as visible if its title has
			// non-zero area; base visibility is checked in either case.
			if (rectangle.width == 0 || rectangle.height == 0)
			{
				IAxisTitleView value = this._titleView();
				if (value == null || value._rectangle().width == 0 || value._rectangle().height == 0)
				{
					return false;
				}
			}
			return base._isVisible();
		}

		public IRectangle _getAxisLineRectangle()
		{
			return this.axisLine._rectangle();
		}

		public ICategoryValue _getCategoryValue()
		{
			return this.m_categoryValue;
		}

		public void _setCategoryValue(ICategoryValue value)
		{
			this.m_categoryValue = value;
		}
	}
}
