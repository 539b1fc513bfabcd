namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

// The other name the plot views read the plot's definition under.
internal abstract partial class PlotBase2<T0, T1, T2, T3>
{
    protected T1 ChartOptionsProvider => _plotDefinition_;
}
