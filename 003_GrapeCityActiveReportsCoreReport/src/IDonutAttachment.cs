/*
 * A base for donut agents: it reports the "donut" type for manager lookups, accepts every proxy
 * and does nothing on attach unless overridden.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class IDonutAttachment : AttachmentAgent
    {
        public abstract DonutAttachmentInfo donutAttachmentInfo(IInterfaceQuery proxy);
        public override string _type() => "donut";
        public override bool _filter(IInterfaceQuery proxy) => true;
        public override void _onAttached(IOverlayView2 overlayItemView) { }
    }
}
