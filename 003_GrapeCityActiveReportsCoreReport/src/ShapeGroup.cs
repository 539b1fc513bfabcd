/*
 * Groups elements into a container of fixed width and height that has no parent, clipping or
 * transform of its own. The width and height setters reject negative values. draw sets the target
 * viewport to that size and then draws each child in list order.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ShapeGroup : ShapeBase2, ISizedContainer
	{
		private double _width;
		private double _height;
		private List<IElement> _children;

		/// <summary>
		/// children starts as an empty list and is filled by callers through the getter, since its
		/// setter is private.
		/// </summary>
		public ShapeGroup(double width, double height) : base(null, null, null)
		{
			this.width = width;
			this.children = new List<IElement>();
			this.height = height;
		}

		public double width
		{
			get
			{
				return this._width;
			}
			set
			{
				// A negative size such as -1 throws ChartFormatException with
				// ErrorCode.InvalidSize and the rejected value; zero is allowed.
				if (value < 0.0)
				{
					throw new ChartFormatException(GrapeCity.DataVisualization.Chart.ErrorCode.InvalidSize, new object[]
					{
						value
					});
				}
				this._width = value;
			}
		}

		public double height
		{
			get
			{
				return this._height;
			}
			set
			{
				if (value < 0.0)
				{
					throw new ChartFormatException(GrapeCity.DataVisualization.Chart.ErrorCode.InvalidSize, new object[]
					{
						value
					});
				}
				this._height = value;
			}
		}

		public List<IElement> children
		{
			get
			{
				return this._children;
			}
			private set
			{
				this._children = value;
			}
		}

		public override void draw(IRenderTarget target)
		{
			// Because the setters reject negatives, only an exact zero in either dimension skips
			// drawing, and then neither the viewport nor any child is touched.
			if (this.width == 0.0 || this.height == 0.0)
			{
				return;
			}
			target.setRenderViewportSize(this.width, this.height);
			// Children draw in list order, each with its own clipping and transform; the group
			// passes none of its own.
			foreach (IElement current in this.children)
			{
				current.draw(target);
			}
		}
	}
}
