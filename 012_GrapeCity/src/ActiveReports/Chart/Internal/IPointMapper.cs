/*
 * Contract that maps one PointF to another PointF.
 */
using System.Drawing;

namespace ActiveReports.Chart.Internal
{
	internal interface IPointMapper
	{
		PointF MapPoint(PointF point);
	}
}
