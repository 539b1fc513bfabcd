namespace GrapeCity.ActiveReports.ReportsCore.AssemblyResources {
    using System.Globalization;
    using System.Resources;
    using System.ComponentModel;

    /// <summary>
    /// Common texts of the library, read from CommonResources.resx.
    /// </summary>
    internal class CommonResources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("GrapeCity.ActiveReports.ReportsCore.AssemblyResources.CommonResources", typeof(CommonResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static string CreatedBy {
            get {
                return ResourceManager.GetString("CreatedBy", resourceCulture);
            }
        }
    }
}
