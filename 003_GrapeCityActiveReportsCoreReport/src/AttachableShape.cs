/*
 * Places a resizable chart shape next to a point supplied by a point attachment agent, and can
 * draw a connecting line from that point to the shape's border. The layout step copies width and
 * height into the box. Placement then takes a rotation angle and an optional mirror from the
 * attachment directions, picks a junction point on the box, and stores MatrixSource, which
 * combines a shift from that junction to the connection point with scaling and rotation.
 * Pre-render, the bounding rectangle and `_toShape` all rebuild MatrixSource from the current box
 * state and then use it.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rendering;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AttachableShape : ResizableElement, IBoundingRectProvider, IInterfaceQuery
	{
		/// <summary>
		/// Backing flag for showConnectingLine. Its first value comes from the loader in the
		/// constructor, and IsConnectingLineVisible reads it.
		/// </summary>
		private bool connectingLineShown;
		/// <summary>
		/// Start of the connecting line, taken from the attachment info during placement.
		/// </summary>
		protected IPoint connectionPoint;
		/// <summary>
		/// Where the connecting line last met the transformed border. It is set only when a line is
		/// drawn.
		/// </summary>
		protected IPoint intersectionPoint;
		public bool showConnectingLine
		{
			get
			{
				return connectingLineShown;
			}
			set
			{
				connectingLineShown = value;
			}
		}
		public AttachableShape(double? width = default(double?), double? height = default(double?), double? rotate = default(double?)) : base(width, height, rotate)
		{
			connectingLineShown = ChartDataLoader.GetIntValue(0) != 0;
		}
		/// <summary>
		/// Builds four candidate junctions on the untransformed box, one on each of the top, left,
		/// right and bottom edges. Each is offset along its edge by the box size divided by a
		/// loader-supplied divisor.
		/// </summary>
		protected List<IPoint> GetEdgeMidpoints()
		{
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			double boxWidth = box._getWidth();
			double boxHeight = box._getHeight();
			double left = box._getLeft();
			double top = box._getTop();
			return new List<IPoint>
			{
				new Point2D(left + boxWidth / ChartDataLoader.GetDoubleValue(16), top),
				new Point2D(left, top + boxHeight / ChartDataLoader.GetDoubleValue(16)),
				new Point2D(left + boxWidth, top + boxHeight / ChartDataLoader.GetDoubleValue(16)),
				new Point2D(left + boxWidth / ChartDataLoader.GetDoubleValue(16), top + boxHeight)
			};
		}
		protected virtual IPoint FindAttachmentPoint(PointAttachmentInfo info, IMatrix matrix)
		{
			// The candidates are first scaled and rotated by matrix. The one farthest along
			// info.yDir becomes the junction.
			return Vector2D2.farthestPoint(PointTransforms._transformPoints(matrix, GetEdgeMidpoints()), info.yDir).point();
		}
		/// <summary>
		/// Only a returned agent is bound. A null factory, or a factory that returns no agent,
		/// gives null and binds nothing.
		/// </summary>
		public override IAttachmentAgent Bind(IAttachmentAgentFactory factory)
		{
			if (factory != null)
			{
				IAttachmentAgent agent = factory._queryAttachmentAgent(TextResources.DecodeText("", 62072), this);
				if (agent != null)
				{
					_bindAttachmentAgent(agent);
					return agent;
				}
			}
			return null;
		}
		protected override void OnLayout(IRenderSurface surface, IRenderState state)
		{
			base.OnLayout(surface, state);
			// Copies width and height into the box, which placement, drawing and bounds all read.
			ApplySize(surface);
		}
		protected override void OnLayoutAttached(IRenderSurface surface, IAttachmentAgent agent, IRenderState state)
		{
			// Only point attachment agents position this shape. Any other agent, or a null info,
			// leaves the earlier placement as it is.
			if (agent is PointAttachmentAgentBase)
			{
				PointAttachmentInfo info = (agent as PointAttachmentAgentBase).pointAttachmentInfo(this);
				if (info != null)
				{
					ComputeConnectionPlacement(info);
				}
			}
		}
		protected virtual void ApplySize(IRenderSurface surface)
		{
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			box._setWidth(width);
			box._setHeight(height);
		}
		/// <summary>
		/// When the flag is set, the line shows only if the squared distance from the box's
		/// connection point to connectionPoint exceeds a loader threshold. Comparing squares avoids
		/// a square root.
		/// </summary>
		protected virtual bool IsConnectingLineVisible()
		{
			if (connectingLineShown)
			{
				return GeometryUtils.DisPointToPointSquare((_getMatrixTransformInfo() as IShapeBox)._getConnectionPoint(), connectionPoint) > ChartDataLoader.GetDoubleValue(28);
			}
			return ChartDataLoader.GetIntValue(0) != 0;
		}
		/// <summary>
		/// Every `as IShapeBox` cast in this class relies on this being the object that holds the
		/// box state.
		/// </summary>
		protected override IRotatable CreateMatrixTransformInfo()
		{
			return new ConnectorShape();
		}
		/// <summary>
		/// Returns early, changing nothing, when info is null or no end point resolves. Otherwise
		/// it sets the connection point, rotation, optional mirroring, junction and MatrixSource,
		/// in that order.
		/// </summary>
		protected void ComputeConnectionPlacement(PointAttachmentInfo info)
		{
			if (info == null)
			{
				return;
			}
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			IPoint endPoint = ResolveEndPoint(info.point, info.xOffsetDir, info.yOffsetDir);
			if (endPoint == null)
			{
				return;
			}
			box._setConnectionPoint(endPoint.X, endPoint.Y);
			bool mirrored = ChartDataLoader.GetIntValue(0) != 0;
			// The angle starts as the angle of xDir from the horizontal, plus relativeRotate if it
			// has one. A non-null rotate replaces that sum entirely.
			double angle = Vector2D2.angle(info.xDir, Vector2D2.horizon());
			double? rotation = relativeRotate;
			if (rotation != null)
			{
				angle += relativeRotate.Value;
			}
			rotation = rotate;
			angle = ((rotation == null) ? angle : rotation.Value);
			// A cross product of yDir with xDir below the loader threshold means the axes are
			// flipped. In that case the mirror flag comes from the loader and the angle is reduced
			// by PI.
			if (info.yDir.cross(info.xDir) < ChartDataLoader.GetDoubleValue(0))
			{
				mirrored = (ChartDataLoader.GetIntValue(1) != 0);
				angle -= MathHelper.PI;
			}
			box._setRotation(angle);
			if (mirrored)
			{
				// Mirroring multiplies the box's horizontal scale by a loader factor, so the
				// matrix below picks up the change.
				box._setScaleX(box._getScaleX() * ChartDataLoader.GetDoubleValue(26));
			}
			// Scales, then rotates around the pivot (left + width / d, top + height / d), where d
			// is the loader divisor.
			Matrix matrix = new Matrix(null);
			matrix.scale(box._getScaleX(), new double?(box._getScaleY()));
			matrix.rotate(box._getRotation(), new Point2D(box._getLeft() + box._getWidth() / ChartDataLoader.GetDoubleValue(16), box._getTop() + box._getHeight() / ChartDataLoader.GetDoubleValue(16)));
			connectionPoint = info.point.clone();
			IPoint junction = FindAttachmentPoint(info, matrix);
			// The junction is chosen using the scaled and rotated candidates, so it depends on the
			// angle and mirroring set above.
			box._setJunctionPoint(junction.X, junction.Y);
			// Combines a shift by connection minus junction with the scale and rotation matrix.
			// For example, connection (100,50) and junction (20,10) give a shift of (80,40).
			MatrixSource = new Matrix(null);
			MatrixSource.translate(box._getConnectionPoint().X - box._getJunctionPoint().X, new double?(box._getConnectionPoint().Y - box._getJunctionPoint().Y));
			MatrixSource.transform(matrix);
		}
		/// <summary>
		/// Rebuilds the same matrix from the current box state, reusing MatrixSource through reset.
		/// It does nothing when the box has no connection point yet.
		/// </summary>
		protected void BuildTransformMatrix(IRotatable shape)
		{
			IShapeBox box = shape as IShapeBox;
			IPoint connection = box._getConnectionPoint();
			if (connection != null)
			{
				Matrix matrix = new Matrix(null);
				matrix.scale(shape._getScaleX(), new double?(shape._getScaleY()));
				matrix.rotate(box._getRotation(), new Point2D(box._getLeft() + box._getWidth() / ChartDataLoader.GetDoubleValue(16), box._getTop() + box._getHeight() / ChartDataLoader.GetDoubleValue(16)));
				IPoint junction = box._getJunctionPoint();
				MatrixSource.reset();
				MatrixSource.translate(connection.X - junction.X, new double?(connection.Y - junction.Y));
				MatrixSource.transform(matrix);
			}
		}
		protected override void OnPreRender(IRenderSurface surface, IRenderState state)
		{
			base.OnPreRender(surface, state);
			// The matrix is rebuilt first so the line is measured against the latest box size and
			// rotation.
			BuildTransformMatrix(_getMatrixTransformInfo());
			DrawConnectingLine(surface, state);
		}
		private void DrawConnectingLine(IRenderSurface surface, IRenderState state)
		{
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			if (box._getConnectionPoint() == null)
			{
				return;
			}
			if (!IsConnectingLineVisible())
			{
				return;
			}
			IPoint intersection = null;
			double boxWidth = box._getWidth();
			double boxHeight = box._getHeight();
			double left = box._getLeft();
			double top = box._getTop();
			// The corners are listed in order, so each pair of neighbours, with the last wrapping
			// round to the first, forms one border edge.
			List<IPoint> corners = new List<IPoint>
			{
				new Point2D(left, top),
				new Point2D(left + boxWidth, top),
				new Point2D(left + boxWidth, top + boxHeight),
				new Point2D(left, top + boxHeight)
			};
			corners = PointTransforms._transformPoints(MatrixSource, corners);
			IPoint center = PointTransforms._transformPoint(MatrixSource, new Point2D(left + boxWidth / ChartDataLoader.GetDoubleValue(16), top + boxHeight / ChartDataLoader.GetDoubleValue(16)), null);
			// Tests each edge against the segment from connectionPoint to the transformed pivot,
			// and the first edge that crosses it wins. If no edge crosses, nothing is drawn.
			for (int i = ChartDataLoader.GetIntValue(0); i < corners.Count; i += ChartDataLoader.GetIntValue(1))
			{
				double next = (i + ChartDataLoader.GetIntValue(1)) % corners.Count;
				intersection = GeometryUtils.getSegmentsIntersection(ArrayExtensions.Get(corners, i), ArrayExtensions.Get(corners, next), connectionPoint, center);
				if (intersection != null)
				{
					break;
				}
			}
			if (intersection == null)
			{
				return;
			}
			intersectionPoint = intersection;
			surface.beginTransform();
			surface.drawLine(connectionPoint.X, connectionPoint.Y, intersectionPoint.X, intersectionPoint.Y, null, null);
			StyleBuilder._applyStyle(surface, CreateStrokeStyle());
			surface.restoreTransform();
		}
		/// <summary>
		/// This base shape draws no overlay.
		/// </summary>
		protected override void OnRenderOverlay(IRenderSurface surface, IRenderState state)
		{
		}
		protected virtual IStyle2 CreateStrokeStyle()
		{
			return StyleBuilder._buildStrokeStyle(null, TextResources.DecodeText("", 61542), new double?(ChartDataLoader.GetIntValue(27)), null, null);
		}
		/// <summary>
		/// Returns null until placement has created MatrixSource.
		/// </summary>
		public IRectangle _getBoundingRectangle()
		{
			if (MatrixSource == null)
			{
				return null;
			}
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			BuildTransformMatrix(box);
			double boxWidth = box._getWidth();
			double boxHeight = box._getHeight();
			double left = box._getLeft();
			double top = box._getTop();
			// A zero width or zero height collapses both to zero, so the rectangle shrinks to the
			// single transformed point (left, top).
			if (boxWidth == ChartDataLoader.GetDoubleValue(0) || boxHeight == ChartDataLoader.GetDoubleValue(0))
			{
				boxWidth = (boxHeight = ChartDataLoader.GetDoubleValue(0));
			}
			// Transforms the four corners. The result is their axis-aligned extent, found from the
			// minimum and maximum x and y.
			IPointSeries curve = PointTransforms._transformCurve(MatrixSource, new List<double>
			{
				left,
				left + boxWidth,
				left,
				left + boxWidth
			}, new List<double>
			{
				top,
				top,
				top + boxHeight,
				top + boxHeight
			});
			double x = MathHelper.min(ArrayExtensions.toArray<double>(curve.Xs));
			double y = MathHelper.min(ArrayExtensions.toArray<double>(curve.Ys));
			double rectWidth = MathHelper.max(ArrayExtensions.toArray<double>(curve.Xs)) - x;
			double rectHeight = MathHelper.max(ArrayExtensions.toArray<double>(curve.Ys)) - y;
			return new Rectangle(x, y, rectWidth, rectHeight);
		}
		/// <summary>
		/// Returns null before placement. Otherwise it gives the transformed pivot with the
		/// untransformed size and the box rotation.
		/// </summary>
		public RotatedShape _toShape()
		{
			if (MatrixSource == null)
			{
				return null;
			}
			IShapeBox box = _getMatrixTransformInfo() as IShapeBox;
			BuildTransformMatrix(box);
			double boxWidth = box._getWidth();
			double boxHeight = box._getHeight();
			double left = box._getLeft();
			double top = box._getTop();
			if (boxWidth == ChartDataLoader.GetDoubleValue(0) || boxHeight == ChartDataLoader.GetDoubleValue(0))
			{
				boxWidth = (boxHeight = ChartDataLoader.GetDoubleValue(0));
			}
			IPoint center = PointTransforms._transformPoint(MatrixSource, new Point2D(left + boxWidth / ChartDataLoader.GetDoubleValue(16), top + boxHeight / ChartDataLoader.GetDoubleValue(16)), null);
			return new RotatedShape(center.X, center.Y, boxWidth, boxHeight, _getMatrixTransformInfo()._getRotation());
		}
		/// <summary>
		/// A query matching the encoded name returns this shape wrapped by BoundedItem. Anything
		/// else goes to the base class.
		/// </summary>
		public override IInterfaceQuery queryInterface(string a)
		{
			if (a == TextResources.DecodeText("", 60123))
			{
				return BoundedItem.Pack(this);
			}
			return base.queryInterface(a);
		}
	}
}
