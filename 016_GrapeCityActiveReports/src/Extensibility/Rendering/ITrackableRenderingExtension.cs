using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using System;
using System.Collections.Specialized;
using System.Threading;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;

namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// A rendering extension that can be cancelled and reports its progress.
    /// </summary>
    public interface ITrackableRenderingExtension : IRenderingExtension
    {
        void Render(IReport report, StreamProvider streams, NameValueCollection settings, CancellationToken cancel, IProgress<ProgressInfo> progress);
    }
}
