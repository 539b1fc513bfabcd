/*
 * Serves the library's common texts by key from the embedded CommonResources resources through one
 * shared ResourceManager. Each property passes its own key and the shared culture to GetString, so
 * every read goes through the lazily created manager; the class keeps no other state.
 */
namespace GrapeCity.ActiveReports.ReportsCore.AssemblyResources {
    using System.Globalization;
    using System.Resources;
    using System.ComponentModel;

    /// <summary>
    /// Common texts of the library, read from CommonResources.resx.
    /// </summary>
    internal class CommonResources {
        
        /// <summary>
        /// Created on the first read of ResourceManager and then reused by every text property.
        /// </summary>
        private static ResourceManager resourceMan;
        
        /// <summary>
        /// Passed to every GetString; while it is null, the ResourceManager looks texts up for the
        /// current thread's UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;
        
        /// <summary>
        /// Hides the property from ordinary IntelliSense listings only; it stays callable.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                // Only a read that finds the field null builds the manager; later reads return the
                // stored one.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded resources: the
                    // namespace followed by the resx file name without its extension. Otherwise
                    // the first GetString throws MissingManifestResourceException.
                    ResourceManager temp = new ResourceManager("GrapeCity.ActiveReports.ReportsCore.AssemblyResources.CommonResources", typeof(CommonResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static string CreatedBy {
            get {
                // GetString returns null when none of the culture's resource sets has the key, so
                // callers can receive null here.
                return ResourceManager.GetString("CreatedBy", resourceCulture);
            }
        }
        
        internal static string CsvDataProviderCaption {
            get {
                return ResourceManager.GetString("CsvDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string DatasetDataProviderCaption {
            get {
                return ResourceManager.GetString("DatasetDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string ErrBarcodeFit {
            get {
                return ResourceManager.GetString("ErrBarcodeFit", resourceCulture);
            }
        }
        
        internal static string ExcelDataProviderCaption {
            get {
                return ResourceManager.GetString("ExcelDataProviderCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Follows the same pattern as every other text property: the key string equals the
        /// property name.
        /// </summary>
        internal static string HtmlBodyNodeNotFound {
            get {
                return ResourceManager.GetString("HtmlBodyNodeNotFound", resourceCulture);
            }
        }
        
        internal static string JsonDataProviderCaption {
            get {
                return ResourceManager.GetString("JsonDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string MapLicenseBanner {
            get {
                return ResourceManager.GetString("MapLicenseBanner", resourceCulture);
            }
        }
        
        internal static string MySqlDataProviderCaption {
            get {
                return ResourceManager.GetString("MySqlDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string ObjectDataProviderCaption {
            get {
                return ResourceManager.GetString("ObjectDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string OdbcDataProviderCaption {
            get {
                return ResourceManager.GetString("OdbcDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string OleDbDataProviderCaption {
            get {
                return ResourceManager.GetString("OleDbDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string PgDataProviderCaption {
            get {
                return ResourceManager.GetString("PgDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string SqlDataProviderCaption {
            get {
                return ResourceManager.GetString("SqlDataProviderCaption", resourceCulture);
            }
        }
        
        internal static string SqliteDataProviderCaption {
            get {
                return ResourceManager.GetString("SqliteDataProviderCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The compiler does not check the key string, so a key renamed in the resx must also be
        /// renamed in its property.
        /// </summary>
        internal static string TocLicenseBanner {
            get {
                return ResourceManager.GetString("TocLicenseBanner", resourceCulture);
            }
        }
        
        internal static string XmlDataProviderCaption {
            get {
                // Adding a text means a new entry in the resx and a property of this same shape.
                return ResourceManager.GetString("XmlDataProviderCaption", resourceCulture);
            }
        }
    }
}
