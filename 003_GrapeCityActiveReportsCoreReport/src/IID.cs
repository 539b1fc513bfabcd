namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names of the model interfaces views answer in queryInterface (tokens made from their own names).
    /// </summary>
    internal static class IID
    {
        public const string ICartesianSeriesModel = "IID.ICartesianSeriesModel";

        public const string ICartesianPointModel = "IID.ICartesianPointModel";
    }
}
