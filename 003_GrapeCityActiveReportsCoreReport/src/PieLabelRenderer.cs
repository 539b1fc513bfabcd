/*
 * Label layout for funnel point views; it adds nothing and passes every argument to its base.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PieLabelRenderer : LabelLayoutBase<IFunnelPointView>
    {
        public PieLabelRenderer(IFunnelPointView chartModel, ITextHolder theme, DataLabelOptions2 owner) : base(chartModel, theme, owner)
        {
        }
    }
}
