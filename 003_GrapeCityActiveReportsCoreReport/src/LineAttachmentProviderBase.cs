/*
 * Abstract base for line annotation agents. It fixes the agent type key, accepts every query and
 * does nothing on attach, so subclasses only supply lineAttachmentInfo.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class LineAttachmentProviderBase : AttachmentAgent
	{
		public abstract ILineEndpoints lineAttachmentInfo(IInterfaceQuery query);

		public override string _type()
		{
			return "wdwjTScbA8BL5xQVh3wj5V1xA/s";
		}

		public override bool _filter(IInterfaceQuery query)
		{
			return true;
		}

		public override void _onAttached(IOverlayView2 view)
		{
		}
	}
}
