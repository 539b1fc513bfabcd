using System.Collections;
using GrapeCity.ActiveReports.Rendering.Components;

namespace GrapeCity.ActiveReports.Configuration
{
    /// <summary>
    /// Provides custom report items types support for rendering.
    /// </summary>
    /// <remarks>
    /// Do not use the <b>ReportItemsConfigurationDictionary</b> directly. Standard report class 
    /// <see cref="GrapeCity.ActiveReports.SectionReport"/> and custom <c>Report Element Factory</c>
    /// implementation use the dictionary when they are called for rendering a report in specific format.
    /// </remarks>
    public sealed class ReportItemsConfigurationDictionary
    {
        /// <summary>
        /// Two maps are kept so lookups work in both directions; both use Hashtable, so keys are
        /// case-sensitive and a missing key yields null.
        /// </summary>
        private readonly IDictionary m_typeNameToReportItemType = new Hashtable();
        private readonly IDictionary m_reportItemTypeToTypeName = new Hashtable();

        internal ReportItemsConfigurationDictionary(string[] typeNames, System.Type[] reportItemTypes)
        {
            // Built-in types are registered first, so configured entries with the same name or
            // type overwrite them.
            foreach (var kp in RenderReportItemFactory.GetBuildInCustomReportItemTypes())
            {
                AddEntry(kp.Key, kp.Value);
            }

            // Null or empty arrays leave only the built-in entries.
            if (typeNames == null || typeNames.Length == 0 || reportItemTypes == null ||
                reportItemTypes.Length == 0)
                return;

            // Pairs are matched by index, and extra items in the longer array are ignored; for
            // example 3 names and 2 types register 2 entries.
            var length = System.Math.Min(typeNames.Length, reportItemTypes.Length);

            for (int i = 0; i < length; i++)
            {
                AddEntry(typeNames[i], reportItemTypes[i]);
            }
        }

        /// <summary>
        /// Indexer assignment overwrites, so the last registration wins. If one type is registered
        /// under two names, the reverse map keeps only the later name while both names still map
        /// forward to it.
        /// </summary>
        private void AddEntry(string customReportItemTypeName, System.Type customReportItemType)
        {
            m_typeNameToReportItemType[customReportItemTypeName] = customReportItemType;
            m_reportItemTypeToTypeName[customReportItemType] = customReportItemTypeName;
        }

        /// <summary>
        /// Returns the report item type for a custom type name.
        /// </summary>
        /// <param name="customReportItemTypeName">The type name to search for.</param>
        /// <returns>A <see cref="System.Type"/> instance for the given type name.</returns>
        public System.Type GetReportItemForCustomTypeName(string customReportItemTypeName)
        {
            // Returns null when the name is not registered.
            return m_typeNameToReportItemType[customReportItemTypeName] as System.Type;
        }

        /// <summary>
        /// Returns report item's type name for custom report item.
        /// </summary>
        /// <param name="reportItemType">The report item type to search for.</param>
        /// <returns>Name of report item type.</returns>
        public string GetCustomTypeNameForReportItem(System.Type reportItemType)
        {
            return m_reportItemTypeToTypeName[reportItemType] as string;
        }
    }
}
