using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A reference line, reference band or trendline of a plot as it renders, with its evaluated settings.
    /// </summary>
    public interface IOverlay
    {
        Definition.OverlayType Type { get; }

        Definition.DisplayType Display { get; }

        Definition.AxisType Axis { get; }

        Definition.ReferenceLineAggregateType AggregateType { get; }

        Definition.DetailLevel DetailLevel { get; }

        string Field { get; }

        string LegendLabel { get; }

        object Value { get; }

        double? Start { get; }

        double? End { get; }

        int Period { get; }

        int Order { get; }

        double? Intercept { get; }

        double BackwardForecastPeriod { get; }

        double ForwardForecastPeriod { get; }

        IStyle Style { get; }
    }
}
