namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // A data label of a pie or donut slice, as the pie label layout places it.
    internal class PieLabel
    {
        private readonly IRadialLabelView _labelView;

        public PieLabel(IRadialLabelView labelView)
        {
            _labelView = labelView;
        }

        public IRadialLabelView _dataLabelView() => _labelView;
    }
}
