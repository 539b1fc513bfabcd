/*
 * Static helpers that fetch host services for a chart view: each asks the view's queryInterface
 * for a named key, casts the result to IChartControlHost and returns one of its members, giving
 * null when the query returns null or a non-host object. _render chains from the control through
 * its graphics render to the default surface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ControlService
    {
        public static IChartControl? _control(IChartView context)
        {
            return (context.queryInterface("__control") as IChartControlHost)?._control;
        }

        public static IZoomButtonFactory? _domManager(IChartView context)
        {
            return (context.queryInterface("__domManager") as IChartControlHost)?._domElementManager;
        }

        public static IElementEventBridge? _elementEventHandlerProxy(IChartView context)
        {
            return (context.queryInterface("__elementEventHandlerProxy") as IChartControlHost)?._elementEventHandlerProxy;
        }

        public static IHostElementProxy? _elementProxy(IChartView context)
        {
            return (context.queryInterface("__elementProxy") as IChartControlHost)?._hostElementProxy;
        }

        public static IRenderSurface? _render(IChartView context)
        {
            // A missing control or graphics render ends in null rather than an exception.
            var control = _control(context);
            if (control == null)
                return null;
            var graphicsRender = control._graphicsRender();
            if (graphicsRender == null)
                return null;
            return graphicsRender.defaultSurfaceRender()._render();
        }
    }
}
