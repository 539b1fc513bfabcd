/*
 * Gives the style sheets' default font family and font size as strings looked up by key in the
 * assembly's embedded resources, through one ResourceManager created on first use.
 */
namespace GrapeCity.ActiveReports.AR.CSS {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The defaults of the style sheets, read from CSSResources.resx.
    /// </summary>
    internal class CSSResources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal static ResourceManager ResourceManager {
            get {
                // Created lazily on the first read of any property, without a lock.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("GrapeCity.ActiveReports.AR.CSS.CSSResources", typeof(CSSResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string Default_FontFamily {
            get {
                // resourceCulture is not assigned in this class, so it stays null and the lookup
                // uses the current UI culture.
                return ResourceManager.GetString("Default_FontFamily", resourceCulture);
            }
        }
        
        internal static string Default_FontSize {
            get {
                return ResourceManager.GetString("Default_FontSize", resourceCulture);
            }
        }
    }
}
