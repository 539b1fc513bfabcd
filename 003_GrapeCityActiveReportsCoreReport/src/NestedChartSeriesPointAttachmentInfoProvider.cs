/*
 * Gives annotation anchor information for a point of a nested, donut-like series.
 * pointAttachmentInfo looks up the IAnnotationPlacement for the data point and, when it finds one,
 * places the anchor on the ray through the middle of the slice's sweep. The annotation position
 * sets the radius on that ray. The returned directions are the radial unit vector and its
 * perpendicular.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class NestedChartSeriesPointAttachmentInfoProvider : PointAttachmentAgentBase
	{
		private readonly IPointView _donutView;

		protected IPointView _getDonutView()
		{
			return this._donutView;
		}

		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery _dataPoint)
		{
			IAnnotationPlacement annotationPlacement = this._queryInterface(_dataPoint, TextResources.DecodeText("", 59731)) as IAnnotationPlacement;

			PointAttachmentInfo result;
			if (annotationPlacement != null)
			{
				// Only the position is used here; the placement value is ignored.
				result = this._getDonutSeriesPointAttachmentInfo(this._getDonutView(), annotationPlacement.position);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public NestedChartSeriesPointAttachmentInfoProvider(IPointView _donutView)
		{
			this._donutView = _donutView;
		}

		protected PointAttachmentInfo _getDonutSeriesPointAttachmentInfo(IPointView _donutView, AnnotationPosition _position)
		{
			// Mid-angle of the slice, e.g. a start of 0 and a sweep of PI/2 give PI/4.
			double num = _donutView._getStartAngle() + _donutView._getSweep() / 2.0;
			double level;
			if (_position == AnnotationPosition.Center)
			{
				double innerRadius = _donutView._getInnerRadius();
				double radius = _donutView._getRadius();
				// Center puts the anchor halfway through the ring, e.g. inner radius 40 and outer
				// radius 100 give 40 + 60/2 = 70.
				level = innerRadius + (radius - innerRadius) / 2.0;
			}
			else
			{
				if (_position == AnnotationPosition.Inside)
				{
					level = _donutView._getInnerRadius();
				}
				else
				{
					// Any position other than Center or Inside uses the outer radius.
					level = _donutView._getRadius();
				}
			}

			Point2D point = new Point2D(_donutView._getCenter().X + MathHelper.cos(num) * level, _donutView._getCenter().Y + MathHelper.sin(num) * level);
			Vector2D2 point2 = new Vector2D2(MathHelper.cos(num), MathHelper.sin(num));
			Vector2D2 point3 = new Vector2D2(MathHelper.cos(num + MathHelper.PI / 2.0), MathHelper.sin(num + MathHelper.PI / 2.0));
			// The perpendicular vector is passed as both the first and third directions and the
			// radial vector as both the second and fourth, so the own and auto directions match.
			return new PointAttachmentInfo(point, point3, point2, point3, point2);
		}
	}
}
