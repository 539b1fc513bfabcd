/*
 * Gives typed access to string resources. Each static property looks up one key in the embedded
 * table through a single ResourceManager, created on first use, and passes resourceCulture as the
 * culture. Every property returns text, including the defaults for section height, print width,
 * margins, gutter and mirror margins, so callers must convert them. A key absent from the table
 * yields null rather than an exception, while a missing embedded resource set makes the lookup
 * throw MissingManifestResourceException.
 */
namespace GrapeCity.ActiveReports.Internal {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The texts and default values of the section reports, read from Resources.resx.
    /// </summary>
    internal class Resources {
        
        /// <summary>
        /// Created lazily by ResourceManager and then kept for the rest of the process; no member
        /// here resets it.
        /// </summary>
        private static ResourceManager resourceMan;
        
        /// <summary>
        /// No member here assigns it, so it stays null, and a null culture makes GetString use the
        /// current UI culture of the calling thread.
        /// </summary>
        private static CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so no instance is needed; being internal, it cannot be
        /// constructed from other assemblies.
        /// </summary>
        internal Resources() {
        }
        
        internal static ResourceManager ResourceManager {
            get {
                // Compares by reference, so no overloaded equality on ResourceManager can affect
                // the test.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources,
                    // namespace included. Renaming the namespace or the resx without updating this
                    // string makes every property below throw MissingManifestResourceException on
                    // its first read.
                    resourceMan = new ResourceManager("GrapeCity.ActiveReports.Internal.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// The key must match the resx entry exactly. The property name plays no part in the
        /// lookup, so renaming the property leaves the key unchanged.
        /// </summary>
        internal static string ARException1 {
            get {
                // Reads through ResourceManager on each call; the manager caches the resource set
                // after the first load, so repeated reads do not reload it.
                return ResourceManager.GetString("ARException1", resourceCulture);
            }
        }
        
        internal static string ARException2 {
            get {
                return ResourceManager.GetString("ARException2", resourceCulture);
            }
        }
        
        internal static string ARException4 {
            get {
                return ResourceManager.GetString("ARException4", resourceCulture);
            }
        }
        
        internal static string ARException5 {
            get {
                return ResourceManager.GetString("ARException5", resourceCulture);
            }
        }
        
        internal static string ARException7 {
            get {
                return ResourceManager.GetString("ARException7", resourceCulture);
            }
        }
        
        internal static string ARException8 {
            get {
                return ResourceManager.GetString("ARException8", resourceCulture);
            }
        }
        
        internal static string ARException9 {
            get {
                return ResourceManager.GetString("ARException9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The prefix differs from the AR entries above, but the lookup is identical; prefixes only
        /// group the names.
        /// </summary>
        internal static string CSSException_InvalidFontUnits {
            get {
                return ResourceManager.GetString("CSSException_InvalidFontUnits", resourceCulture);
            }
        }
        
        internal static string DataFieldExecutionError {
            get {
                return ResourceManager.GetString("DataFieldExecutionError", resourceCulture);
            }
        }
        
        internal static string DataLayerException1 {
            get {
                return ResourceManager.GetString("DataLayerException1", resourceCulture);
            }
        }
        
        internal static string DataSourceException {
            get {
                return ResourceManager.GetString("DataSourceException", resourceCulture);
            }
        }
        
        internal static string DefaultCredentialsPrompt {
            get {
                return ResourceManager.GetString("DefaultCredentialsPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Comes back as text. Whatever number it holds is parsed by the caller, and null reaches
        /// the caller if the key is absent.
        /// </summary>
        internal static string DefaultSectionHeight {
            get {
                return ResourceManager.GetString("DefaultSectionHeight", resourceCulture);
            }
        }
        
        internal static string DefaultSectionReportDocumentName {
            get {
                return ResourceManager.GetString("DefaultSectionReportDocumentName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like DefaultSectionHeight, this is text the caller must convert.
        /// </summary>
        internal static string DefaultSectionReportPrintWidth {
            get {
                return ResourceManager.GetString("DefaultSectionReportPrintWidth", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read as text like the other defaults; which values it may hold is set by the resx, not
        /// here.
        /// </summary>
        internal static string DefaultSectionReportScriptLanguage {
            get {
                return ResourceManager.GetString("DefaultSectionReportScriptLanguage", resourceCulture);
            }
        }
        
        internal static string Desc_ActiveReport_LoadStyleError {
            get {
                return ResourceManager.GetString("Desc_ActiveReport_LoadStyleError", resourceCulture);
            }
        }
        
        internal static string Desc_ActiveReport_StreamIsNull {
            get {
                return ResourceManager.GetString("Desc_ActiveReport_StreamIsNull", resourceCulture);
            }
        }
        
        internal static string Desc_ActiveReport_WriteIsNull {
            get {
                return ResourceManager.GetString("Desc_ActiveReport_WriteIsNull", resourceCulture);
            }
        }
        
        internal static string Desc_Section_CurrentLocation_ErrorMessage {
            get {
                return ResourceManager.GetString("Desc_Section_CurrentLocation_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string DuplicateComponentNameException {
            get {
                return ResourceManager.GetString("DuplicateComponentNameException", resourceCulture);
            }
        }
        
        /// <summary>
        /// When a satellite assembly for the current UI culture holds this key, its text replaces
        /// the neutral one; otherwise the neutral entry is returned.
        /// </summary>
        internal static string ERROR_INVALID_CULTURE {
            get {
                return ResourceManager.GetString("ERROR_INVALID_CULTURE", resourceCulture);
            }
        }
        
        internal static string MasterReportException {
            get {
                return ResourceManager.GetString("MasterReportException", resourceCulture);
            }
        }
        
        internal static string PageSettingsException1 {
            get {
                return ResourceManager.GetString("PageSettingsException1", resourceCulture);
            }
        }
        
        internal static string PageSettingsException2 {
            get {
                return ResourceManager.GetString("PageSettingsException2", resourceCulture);
            }
        }
        
        internal static string PageSettingsException3 {
            get {
                return ResourceManager.GetString("PageSettingsException3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The page-setting defaults are six separate keys (bottom, gutter, left, mirror, right,
        /// top), each read on its own. A satellite may therefore override some of them and fall
        /// back to the neutral values for the rest.
        /// </summary>
        internal static string PageSettings_DefaultBottomMargin {
            get {
                return ResourceManager.GetString("PageSettings_DefaultBottomMargin", resourceCulture);
            }
        }
        
        internal static string PageSettings_DefaultGutter {
            get {
                return ResourceManager.GetString("PageSettings_DefaultGutter", resourceCulture);
            }
        }
        
        internal static string PageSettings_DefaultLeftMargin {
            get {
                return ResourceManager.GetString("PageSettings_DefaultLeftMargin", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is text as well, not a bool; the caller decides how to read it.
        /// </summary>
        internal static string PageSettings_DefaultMirrorMargins {
            get {
                return ResourceManager.GetString("PageSettings_DefaultMirrorMargins", resourceCulture);
            }
        }
        
        internal static string PageSettings_DefaultRightMargin {
            get {
                return ResourceManager.GetString("PageSettings_DefaultRightMargin", resourceCulture);
            }
        }
        
        internal static string PageSettings_DefaultTopMargin {
            get {
                return ResourceManager.GetString("PageSettings_DefaultTopMargin", resourceCulture);
            }
        }
        
        internal static string ProcessReportException1 {
            get {
                return ResourceManager.GetString("ProcessReportException1", resourceCulture);
            }
        }
        
        internal static string ProcessReportException2 {
            get {
                return ResourceManager.GetString("ProcessReportException2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four RepeatToFill entries are separate keys read the same way; nothing here links
        /// them.
        /// </summary>
        internal static string RepeatToFill_EnabledPageBreak {
            get {
                return ResourceManager.GetString("RepeatToFill_EnabledPageBreak", resourceCulture);
            }
        }
        
        internal static string RepeatToFill_NewColumn {
            get {
                return ResourceManager.GetString("RepeatToFill_NewColumn", resourceCulture);
            }
        }
        
        internal static string RepeatToFill_Newpage {
            get {
                return ResourceManager.GetString("RepeatToFill_Newpage", resourceCulture);
            }
        }
        
        internal static string RepeatToFill_SubReport {
            get {
                return ResourceManager.GetString("RepeatToFill_SubReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// When this text is used as a pattern for string.Format, the arguments the caller passes
        /// must fit the placeholders in the resx text, and this property does not check that.
        /// </summary>
        internal static string ReportScriptCompileErrorDetailedFormat {
            get {
                return ResourceManager.GetString("ReportScriptCompileErrorDetailedFormat", resourceCulture);
            }
        }
        
        internal static string ReportScriptCompileErrorFormat {
            get {
                return ResourceManager.GetString("ReportScriptCompileErrorFormat", resourceCulture);
            }
        }
        
        internal static string ScriptCompileErrorInAddedItemFormat {
            get {
                return ResourceManager.GetString("ScriptCompileErrorInAddedItemFormat", resourceCulture);
            }
        }
        
        internal static string ScriptCompileErrorInControlExpressionFormat {
            get {
                return ResourceManager.GetString("ScriptCompileErrorInControlExpressionFormat", resourceCulture);
            }
        }
        
        internal static string SectionException2 {
            get {
                return ResourceManager.GetString("SectionException2", resourceCulture);
            }
        }
        
        internal static string SectionException3 {
            get {
                return ResourceManager.GetString("SectionException3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Kept separate from DefaultSectionHeight; each key resolves independently.
        /// </summary>
        internal static string SectionHeightException {
            get {
                return ResourceManager.GetString("SectionHeightException", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, it is read-only and computed on each call; nothing stores the
        /// returned string.
        /// </summary>
        internal static string SectionReportNameIsNotValidFormat {
            get {
                return ResourceManager.GetString("SectionReportNameIsNotValidFormat", resourceCulture);
            }
        }
    }
}
