namespace GrapeCity.ActiveReports.AR {
    using System.Globalization;
    using System.Resources;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using System.CodeDom.Compiler;


    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    [CompilerGeneratedAttribute()]
    internal class CommonResources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal CommonResources() {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("GrapeCity.ActiveReports.AR.CommonResources", typeof(CommonResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ERROR_INVALID_CULTURE {
            get {
                return ResourceManager.GetString("ERROR_INVALID_CULTURE", resourceCulture);
            }
        }
        
        internal static string EvaluationNotice {
            get {
                return ResourceManager.GetString("EvaluationNotice", resourceCulture);
            }
        }
        
        internal static string EvaluationNoticePro {
            get {
                return ResourceManager.GetString("EvaluationNoticePro", resourceCulture);
            }
        }
        
        internal static string FormatString {
            get {
                return ResourceManager.GetString("FormatString", resourceCulture);
            }
        }
        
        internal static string InputFieldMaxLengthError {
            get {
                return ResourceManager.GetString("InputFieldMaxLengthError", resourceCulture);
            }
        }
    }
}
