/*
 * Static checks that turn an element view into an overlay model, an overlay view or an overlay
 * item model. Each returns null both when the element does not answer the named interface query
 * and when it answers but is not of the target type.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayModelFactory
    {
        public static IOverlayOptionHolder _toOverlayModel(IElementView coreSymbol)
        {
            return (coreSymbol.queryInterface("OverlayModel") != null) ? (coreSymbol as IOverlayOptionHolder) : null;
        }
        public static IOverlayViewBase _toOverlayView(IElementView coreSymbol)
        {
            return (coreSymbol.queryInterface("OverlayView") != null) ? (coreSymbol as IOverlayViewBase) : null;
        }
        public static IOverlayItem _toOverlayItemModel(IElementView coreSymbol)
        {
            return (coreSymbol.queryInterface("OverlayItemModel") != null) ? (coreSymbol as IOverlayItem) : null;
        }
    }
}
