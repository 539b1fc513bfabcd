/*
 * Places annotations whose cartesian placement is Inside relative to a symbol point. _filter and
 * pointAttachmentInfo read the same CARTESIAN_ANNO placement from the series, and only when it is
 * Inside does BuildPointAttachment turn the point's bounding rectangle and axis directions into an
 * anchor point with direction vectors. Overlays attached through _onAttached are appended to the
 * point view's overlay list.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class ChartPointAgent : PointAttachmentAgentBase
	{
		private readonly ISymbolPointView _pointView;

		protected ISymbolPointView GetItemView()
		{
			return _pointView;
		}

		public ChartPointAgent(ISymbolPointView pointView)
		{
			_pointView = pointView;
		}

		/// <summary>
		/// Returns null for polygonal or radial axis modes and for points without a bounding
		/// rectangle; otherwise anchors at the rectangle center, moved to an edge for visible
		/// points with a non-Center position.
		/// </summary>
		protected PointAttachmentInfo BuildPointAttachment(ICartesianPointView column, AnnotationPosition position)
		{
			PointAttachmentInfo pointPositionGroup = new PointAttachmentInfo(
					null,
					Vector2D2.horizon(),
					Vector2D2.vertical(),
					Vector2D2.horizon(),
					Vector2D2.vertical()
			);

			AxisMode axisMode = column._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
			if (axisMode == AxisMode.Polygonal || axisMode == AxisMode.Radial)
			{
				return null;
			}

			AxisDirections directions = ChartGeometryHelpers._getXYDirection(column._getCartesianSeriesView()._getCartesianGroupView(), null);

			pointPositionGroup.xDir = directions.xDir;
			pointPositionGroup.xOffsetDir = directions.xDir;
			pointPositionGroup.yDir = directions.yDir;
			pointPositionGroup.yOffsetDir = directions.yDir;

			// For a non-positive point yDir is reversed, so the edge choice below mirrors for
			// values on the other side of the axis.
			if (!column._isPositive())
			{
				pointPositionGroup.yDir = directions.yDir.reverse();
			}

			// A negative cross product flips xDir, so the x/y pair keeps one orientation whether
			// or not yDir was reversed.
			if (pointPositionGroup.yDir.cross(
				pointPositionGroup.xDir) < 0)
			{
				pointPositionGroup.xDir = pointPositionGroup.xDir.reverse();
			}

			IRectangle rectangle = column._getBoundingRectangle();

			if ( rectangle == null )
			{
				return null;
			}

			// The anchor starts from center.clone() rather than the rectangle's own center object,
			// and below only one coordinate of it is replaced.
			pointPositionGroup.point = rectangle.center.clone();

			if ( column._isVisible() && position != AnnotationPosition.Center ) {
				
				// A zero Y component means yDir runs horizontally, so the edge is picked on X;
				// otherwise on Y. Bottom picks one end and every other position the opposite one,
				// and the pair swaps with the sign of yDir. From pointAttachmentInfo the position
				// is always Inside, so the non-Bottom edge is used.
				if (pointPositionGroup.yDir.Y == 0)//Horizontal
				{
					if (pointPositionGroup.yDir.X > 0)
					{
						if (position == AnnotationPosition.Bottom)
						{
							pointPositionGroup.point.X = rectangle.Left;
						}
						else
						{
							pointPositionGroup.point.X = rectangle.right;
						}
					}
					else
					{
						if (position == AnnotationPosition.Bottom)
						{
							pointPositionGroup.point.X = rectangle.right;
						}
						else
						{
							pointPositionGroup.point.X = rectangle.Left;
						}
					}
				}
				else//Vertical
				{
					if (pointPositionGroup.yDir.Y > 0)
					{
						if ( position == AnnotationPosition.Bottom )
						{
							pointPositionGroup.point.Y = rectangle.Top;
						}
						else
						{
							pointPositionGroup.point.Y = rectangle.bottom;
						}
					}
					else
					{
						if (position == AnnotationPosition.Bottom)
						{
							pointPositionGroup.point.Y = rectangle.bottom;
						}
						else
						{
							pointPositionGroup.point.Y = rectangle.Top;
						}
					}
				}
			}
			return pointPositionGroup;
		}

		private bool _isAvailableToAttach( IAnnotationPlacement attchement )
		{
			return ( attchement != null && attchement.position == AnnotationPosition.Inside );
		}

		public override bool _filter(IInterfaceQuery series)
		{
			var attachement = _queryInterface(series, "CARTESIAN_ANNO") as IAnnotationPlacement;
			return   _isAvailableToAttach(attachement);
		}

		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery series)
		{
			IAnnotationPlacement attachment = _queryInterface(series, "CARTESIAN_ANNO") as IAnnotationPlacement;

			if ( _isAvailableToAttach(attachment) )
			{
				return BuildPointAttachment(GetItemView(), attachment.position);
			}

			return null;
		}

		public override void _onAttached(IOverlayView2 item)
		{
			ArrayExtensions.Push(GetItemView()._overlayItemViews(), new[] { item });
		}
	}
}
