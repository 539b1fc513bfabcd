/*
 * Holds the two plot-space endpoints of a line attachment, which LineAttachmentProvider creates,
 * fills and returns through its ILineEndpoints interface.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LineAttachmentInfo : ILineEndpoints
	{
		private IPoint startPoint;

		private IPoint endPoint;

		public IPoint start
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

		public IPoint EndPoint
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
	}
}
