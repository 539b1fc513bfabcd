/*
 * Reads the Excel rendering extension's localized messages from a resource set embedded in this
 * assembly, creating the resource manager on first use and looking each message up in Culture.
 */
using System.Globalization;
using System.Resources;

namespace GrapeCity.ActiveReports.Export.Excel.Page.ExcelRe
{
    /// <summary>
    /// The messages of the Excel rendering extension, read from ExcelREResources.resx.
    /// </summary>
    internal static class ExcelREResources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused by every message lookup after
        /// it.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("GrapeCity.ActiveReports.Export.Excel.Page.ExcelRe.ExcelREResources", typeof(ExcelREResources).Assembly));

        /// <summary>
        /// While left null, GetString looks the messages up in the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string ForbiddenSheetNameCharactersMessage => ResourceManager.GetString("ForbiddenSheetNameCharactersMessage", Culture);

        internal static string LongSheetNameMessage => ResourceManager.GetString("LongSheetNameMessage", Culture);

        internal static string EmptyPropertyValueMessage => ResourceManager.GetString("EmptyPropertyValueMessage", Culture);

        internal static string SheetNameStartsWithQuoteMessage => ResourceManager.GetString("SheetNameStartsWithQuoteMessage", Culture);
    }
}
