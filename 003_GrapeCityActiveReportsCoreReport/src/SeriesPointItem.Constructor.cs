namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class SeriesPointItem<T0>
    {
        // A label element of a data point, drawn with the given style; its text is the point's data label text.
        public SeriesPointItem(IChartPointView point, BackgroundStyle style)
            : base(point, new LabelTextHolder { pointView = point }.GetLabelText, style)
        {
            pointView = point;
        }
    }
}
