namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Components
{
    /// <summary>
    /// Names of the part's localizable strings (EnumUtils.ToLocalizableString gives their text).
    /// </summary>
    internal enum Strings
    {
        BuildInCoordinateSystemDefinitionBuilders
    }
}
