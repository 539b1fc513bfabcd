/*
 * Draws one arm of an error bar as a straight segment of length barLen in local coordinates, with
 * an optional perpendicular cap at its free end. _renderRefresh rebuilds both paths from the
 * current barLen and the orientation flags, and must run before Draw or hit testing see anything.
 * _junction reports the opposite, fixed end, where the arm meets its data point, and GetBox sizes
 * the arm as barLen along its axis and the marker length across it.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal sealed class ErrorBarShape : HitTestableShape, IDetectable, IShapeGeometry
	{
		private readonly bool _isVertical;
		private readonly bool _isPositive;
		private readonly bool _showCap;
		private double _barLen;
		private IPath _path;
		private IPath _capPath;
		/// <summary>
		/// The cap length and the box thickness come from a loaded constant, not from any setting
		/// on this shape.
		/// </summary>
		private double _markerLen()
		{
			return ChartDataLoader.GetDoubleValue(55);
		}

		public double barLen
		{
			get
			{
				return _barLen;
			}
			set
			{
				// NaN and negative lengths are ignored and the previous length is kept, so setting
				// -3 after 10 leaves 10.
				if (!(double.IsNaN(value)) && value >= 0)
				{
					_barLen = value;
				}
			}
		}

		public override IRectangle GetBox()
		{
			if (!_isVertical)
			{
				return new Rectangle(0, 0, barLen, _markerLen());
			}

			return new Rectangle(0, 0, _markerLen(), barLen);
		}

		/// <summary>
		/// Returns the fixed end of the arm, transformed by the matrix: (0,0) for positive
		/// horizontal, (0,barLen) for positive vertical, (barLen,0) for negative horizontal and
		/// (0,0) for negative vertical; the cap goes at the other end.
		/// </summary>
		public override IPoint _junction(IMatrix a, PointAttachmentInfo b)
		{
			if (_isPositive)
			{
				if (!_isVertical)
				{
					return PointTransforms._transformPoint(a, new Point2D(0, 0), null);
				}

				return PointTransforms._transformPoint(a, new Point2D(0, barLen), null);
			}

			if (!_isVertical)
			{
				return PointTransforms._transformPoint(a, new Point2D(barLen, 0.0), null);
			}

			return PointTransforms._transformPoint(a, new Point2D(0, 0), null);
		}

		public ErrorBarShape(bool isVertical, bool isPositive, bool showCap)
		{
			_barLen = 0;
			_isVertical = isVertical;
			_isPositive = isPositive;
			_showCap = showCap;
		}

		/// <summary>
		/// Stays empty until _renderRefresh has built the paths.
		/// </summary>
		protected override List<IPath> GetHitPoints()
		{
			var ret = new List<IPath>();
			if (_path != null)
			{
				ret.Push(_path);
			}

			if (_capPath != null)
			{
				ret.Push(_capPath);
			}

			return ret;
		}

		public override void _renderRefresh(IRenderSurface a)
		{
			double x;
			double y;
			var builder = PathCommandBuilder._defaultPathCommandBuilder;
			var commands = new List<IPathCommand>();
			var capCommands = new List<IPathCommand>();
			// Each branch leaves x and y at the free end of the arm, which is where the cap is
			// placed next; for a positive horizontal arm with barLen 10, that point is (10,0).
			if (_isPositive)
			{
				if (!_isVertical)
				{
					x = barLen;
					y = 0.0;
					commands.Push(builder._buildMoveToPathCommand(0, 0));
					commands.Push(builder._buildLineToPathCommand(x, y));
				}
				else
				{
					x = 0;
					y = 0;
					commands.Push(builder._buildMoveToPathCommand(0, barLen));
					commands.Push(builder._buildLineToPathCommand(0.0, 0));
				}
			}
			else
			{
				if (!_isVertical)
				{
					x = 0;
					y = 0.0;
					commands.Push(builder._buildMoveToPathCommand(barLen, 0));
					commands.Push(builder._buildLineToPathCommand(0, 0));
				}
				else
				{
					x = 0;
					y = barLen;
					commands.Push(builder._buildMoveToPathCommand(0, 0));
					commands.Push(builder._buildLineToPathCommand(x, y));
				}
			}

			_path = ChartPathBuilder._defaultPathBuilder._buildPath(commands);
			var markerLen = _markerLen();
			// The cap runs perpendicular to the arm with length markerLen, and starts markerLen
			// divided by a loaded constant before the free end.
			if (!_isVertical)
			{
				y -= markerLen / ChartDataLoader.GetDoubleValue(16);
				capCommands.Push(builder._buildMoveToPathCommand(x, y));
				capCommands.Push(builder._buildLineToPathCommand(x, y + markerLen));
				_capPath = ChartPathBuilder._defaultPathBuilder._buildPath(capCommands);
			}
			else
			{
				x -= markerLen / ChartDataLoader.GetDoubleValue(16);
				capCommands.Push(builder._buildMoveToPathCommand(x, y));
				capCommands.Push(builder._buildLineToPathCommand(x + markerLen, y));
				_capPath = ChartPathBuilder._defaultPathBuilder._buildPath(capCommands);
			}

			strokeWidth = a.strokeWidth.Value;
		}

		public override void _refresh(IRenderSurface a)
		{
		}

		public override void Draw(IRenderSurface a)
		{
			if (_path != null)
			{
				a.drawPath(_path, PathFillType.FillNonZero, default(LineCap), default(LineJoin));
			}

			// The cap is drawn from _capPath, which only exists after _renderRefresh has run.
			if (_showCap)
			{
				a.drawPath(_capPath, PathFillType.FillNonZero, default(LineCap), default(LineJoin));
			}
		}

		public override bool _contain(IPoint a)
		{
			return _containStroke(a);
		}
	}
}
