namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

// The names the plot views read the plot's definition and data model under.
internal abstract partial class PlotBase2<T0, T1, T2, T3>
{
    protected T1 ojw => _plotDefinition_;

    protected T1 ChartOptionsProvider => _plotDefinition_;

    protected T2 ojx => _plotDataModel_;
}
