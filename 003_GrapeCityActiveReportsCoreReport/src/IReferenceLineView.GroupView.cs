namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial interface IReferenceLineView
    {
        /// <summary>
        /// The cartesian group the item is drawn in (its overlay element's group view).
        /// </summary>
        ICartesianGroupView _getCartesianGroupView();
    }
}
