/*
 * Represents a straight marker line on an axis. Callers set its start point, end point and stroke
 * width, then read either a polyline shape for drawing or an axis-aligned bounding rectangle. Only
 * vertical or horizontal lines get a rectangle.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AxisLineMarker : ChartElement3<IAxisView>, ILinePointView, IView, IInterfaceQuery
	{
		private double width;

		private IPoint startPoint;

		private IPoint endPoint;

		/// <summary>
		/// Starts with no endpoints and a width taken from ChartDataLoader.GetDoubleValue(0), so
		/// _rectangle returns null until both points are set.
		/// </summary>
		public AxisLineMarker(IAxisView axis) : base(axis)
		{
			this.width = ChartDataLoader.GetDoubleValue(0);
			this._startPoint = null;
			this._endPoint = null;
		}

		public IRectangle _rectangle()
		{
			// 如果起始点为空或者终止点为空，则返回null
			if (this._startPoint == null || this._endPoint == null)
			{
				return null;
			}

			// A vertical line's box is offset left of x by the width times a loader-supplied
			// factor and spans the vertical distance from the upper point. For example, (10,5) to
			// (10,20) gives y 5 and height 15.
			if (this._startPoint.X == this._endPoint.X)
			{
				double x = this._startPoint.X - this._getWidth() * ChartDataLoader.GetDoubleValue(29);
				double y = MathHelper.smaller<double>(this._startPoint.Y, this._endPoint.Y);
				double width = this._getWidth();
				double height = MathHelper.abs(new double?(this._endPoint.Y - this._startPoint.Y));
				return new Rectangle(x, y, width, height);
			}

			// A horizontal line mirrors this with the axes swapped, and a sloped line falls
			// through to null.
			if (this._startPoint.Y == this._endPoint.Y)
			{
				double x = MathHelper.smaller<double>(this._startPoint.X, this._endPoint.X);
				double y = this._startPoint.Y - this._getWidth() * ChartDataLoader.GetDoubleValue(29);
				double length = MathHelper.abs(new double?(this._startPoint.X - this._endPoint.X));
				double width = this._getWidth();
				return new Rectangle(x, y, length, width);
			}

			return null;
		}

		/// <summary>
		/// Unlike _rectangle, this does not check the endpoints and passes them to the shape as
		/// they stand, with the current width.
		/// </summary>
		public IShape _shape()
		{
			return new PolylineShape(new List<IPoint>
			{
				this._startPoint,
				this._endPoint
			}, new double?(this._getWidth()));
		}

		public IPoint _startPoint
		{
			get
			{
				return this.startPoint;
			}
			set
			{
				this.startPoint = value;
			}
		}

		public IPoint _endPoint
		{
			get
			{
				return this.endPoint;
			}
			set
			{
				this.endPoint = value;
			}
		}

		public double _getWidth()
		{
			return this.width;
		}

		public void _setWidth(double value)
		{
			this.width = value;
		}

		/// <summary>
		/// Returns the axis given to the constructor, which the base element holds.
		/// </summary>
		protected IAxisView GetOwner()
		{
			return base.Owner;
		}
	}
}
