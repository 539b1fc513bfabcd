namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Interface names that views are asked for through queryInterface.
    /// </summary>
    internal static class QueryInterfaces
    {
        public const string IOverlayShapeView = "IOverlayShapeView";
        public const string I2dElementStyleProvider = "I2dElementStyleProvider";
    }
}
