using System;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// What a layout engine needs: the report, the device it lays out for, the text measurer, and
    /// a callback told of each state; the callback returns false to stop the layout.
    /// </summary>
    public sealed class LayoutInfo
    {
        public LayoutInfo(IReport report, TargetDevice targetDevice, ITextMetricsProvider metricsProvider, Func<LayoutState, bool> notify)
        {
            Report = report;
            TargetDevice = targetDevice;
            MetricsProvider = metricsProvider;
            Notify = notify;
        }

        public IReport Report { get; }

        public TargetDevice TargetDevice { get; }

        public ITextMetricsProvider MetricsProvider { get; }

        public Func<LayoutState, bool> Notify { get; }
    }
}
