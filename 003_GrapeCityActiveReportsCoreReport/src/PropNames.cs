namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names of option properties as validators report them.
    /// </summary>
    internal static class PropNames
    {
        /// <summary>
        /// The path a validation message names for the given property of the option being set.
        /// </summary>
        public static string ConstructXPath(string propertyName)
        {
            return propertyName;
        }
    }
}
