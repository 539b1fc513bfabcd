namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The content of a multi-functional data label: its text in the option's styles, joined to its line at the edge
    // the option's position names.
    internal static class LabelContentBuilder
    {
        public static ChartItemBase _build(ITextHolder dataLabel, IMultiFunctionalDataLabelOption option)
        {
            var content = new ChartTextItem(dataLabel.Text);
            content.backgroundStyle = option.style;
            content.textStyle = option.textStyle;
            content.junctionLayouter = new MultiFunctionalLabelJunctionLayouter(option, content);
            return content;
        }
    }
}
