namespace GrapeCity.ActiveReports.Export.Pdf
{
    /// <summary>
    /// An additional metadata entry of the exported PDF document.
    /// </summary>
    public sealed class AdditionalMetadataInfo
    {
        /// <summary>
        /// Only the three defined namespaces are accepted when the settings are written.
        /// </summary>
        public AdditionalMetadataNamespace Namespace { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
