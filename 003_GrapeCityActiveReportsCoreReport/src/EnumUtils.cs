namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Text of a localizable enum value. No localized resources ship with the part, so the text is the value's name.
    /// </summary>
    internal static class EnumUtils
    {
        public static string ToLocalizableString(System.Enum value, System.Type enumType)
        {
            return System.Enum.GetName(enumType, value);
        }
    }
}
