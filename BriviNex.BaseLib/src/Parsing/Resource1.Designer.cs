namespace BriviNex.BaseLib.Parsing {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.Parsing.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_BadlyFormedEscape {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_BadlyFormedEscape", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_EmptyElement {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_EmptyElement", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_InvalidBrowseName {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_InvalidBrowseName", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_InvalidReference {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_InvalidReference", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_NotRelative {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_NotRelative", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_ReferenceTooDeep {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_ReferenceTooDeep", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_RelativeWithNoBase {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_RelativeWithNoBase", resourceCulture);
            }
        }
        
        internal static string BrowsePath_FormatErrorMessage_UnknownReference {
            get {
                return ResourceManager.GetString("BrowsePath_FormatErrorMessage_UnknownReference", resourceCulture);
            }
        }
    }
}
