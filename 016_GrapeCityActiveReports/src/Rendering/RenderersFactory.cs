using System;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering
{
    /// <summary>
    /// Hands out the renderer of a report item for the renderer contract asked for: the item itself
    /// when it is such a renderer, else the one the item gives as a service; null when it has none.
    /// </summary>
    public class RenderersFactory
    {
        public static RenderersFactory Instance { get; } = new RenderersFactory();

        public T GetRenderer<T>(IReportItem reportItem) where T : class =>
            reportItem as T ?? (reportItem as IServiceProvider)?.GetService(typeof(T)) as T;
    }
}
