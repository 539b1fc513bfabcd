namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LabelShapeOption
    {
        // The label of a stacked cluster in the plot: the given text, drawn with the label option's connecting line.
        public LabelShapeOption(IPlotViewBase plotView, string text, IDataLabelLayout option)
            : base(plotView, () => text, option.connectingLineStyle)
        {
            _plotView = plotView;
            _option = option;
        }
    }
}
