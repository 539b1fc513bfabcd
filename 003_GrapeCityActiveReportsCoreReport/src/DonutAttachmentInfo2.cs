/*
 * Carries the base donut attachment geometry plus one flag that tells junction layouters to search
 * along the reversed x direction.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class DonutAttachmentInfo2 : PointAttachmentInfo
	{
		private bool _xDirIsInside;
		public bool xDirIsInside
		{
			get { return _xDirIsInside; }
			set { _xDirIsInside = value; }
		}
		public DonutAttachmentInfo2(IPoint point, Vector2D2 radialStartArc, Vector2D2 radialCenterArc, Vector2D2 xDir, Vector2D2 yDir, bool xDirIsInside) : base(point, radialStartArc, radialCenterArc, xDir, yDir) { this.xDirIsInside = xDirIsInside; }
	}
}
