/*
 * Holds four serializer flags that are fixed at construction and exposes each one through its own
 * getter for the IJsonSerializerSettings contract.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// What a serializer writes: fields, null values, read-only fields and properties.
    /// </summary>
    internal class SerializerOptions : IJsonSerializerSettings
    {
        private readonly bool includeFields;
        private readonly bool ignoreNullValues;
        private readonly bool ignoreReadOnlyFields;
        private readonly bool ignoreReadOnlyProperties;

        /// <summary>
        /// Each argument is stored as it is, with nothing derived or checked, so the flags can be
        /// combined in any way, for example includeFields false with ignoreReadOnlyFields true.
        /// </summary>
        public SerializerOptions(bool includeFields, bool ignoreNullValues, bool ignoreReadOnlyFields, bool ignoreReadOnlyProperties)
        {
            this.includeFields = includeFields;
            this.ignoreNullValues = ignoreNullValues;
            this.ignoreReadOnlyFields = ignoreReadOnlyFields;
            this.ignoreReadOnlyProperties = ignoreReadOnlyProperties;
        }

        public bool _getIgnoreNullValues() => ignoreNullValues;

        public bool _getIgnoreReadOnlyFields() => ignoreReadOnlyFields;

        public bool _getIgnoreReadOnlyProperties() => ignoreReadOnlyProperties;

        public bool _getIncludeFields() => includeFields;
    }
}
