using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using System.Collections.Specialized;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;

namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// Renders a report into the streams of a stream provider.
    /// </summary>
    public interface IRenderingExtension
    {
        void Render(IReport report, StreamProvider streams, NameValueCollection settings);
    }
}
