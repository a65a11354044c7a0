namespace BriviNex.BaseLib.LiveMapping {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.LiveMapping.Resource1", typeof(Resource1).Assembly);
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
        
        internal static string AbstractMapper_RegisterOperation_NoMappingSource {
            get {
                return ResourceManager.GetString("AbstractMapper_RegisterOperation_NoMappingSource", resourceCulture);
            }
        }
        
        internal static string AbstractMappingProvider_CannotDetermineMemberDataType {
            get {
                return ResourceManager.GetString("AbstractMappingProvider_CannotDetermineMemberDataType", resourceCulture);
            }
        }
        
        internal static string AbstractMappingProvider_CannotObtainTypeMappingDefinition {
            get {
                return ResourceManager.GetString("AbstractMappingProvider_CannotObtainTypeMappingDefinition", resourceCulture);
            }
        }
        
        internal static string AbstractMappingProvider_GetMetaValue_UnrecognizedMetaName {
            get {
                return ResourceManager.GetString("AbstractMappingProvider_GetMetaValue_UnrecognizedMetaName", resourceCulture);
            }
        }
        
        internal static string AbstractMappingProvider_MemberNotFound {
            get {
                return ResourceManager.GetString("AbstractMappingProvider_MemberNotFound", resourceCulture);
            }
        }
        
        internal static string AbstractMappingSource_AddMapping_AlreadyAssociated {
            get {
                return ResourceManager.GetString("AbstractMappingSource_AddMapping_AlreadyAssociated", resourceCulture);
            }
        }
        
        internal static string AbstractMappingSource_RemoveMapping_NotAssociated {
            get {
                return ResourceManager.GetString("AbstractMappingSource_RemoveMapping_NotAssociated", resourceCulture);
            }
        }
        
        internal static string AbstractMapping_GetTargetValue_NullLinkingTarget {
            get {
                return ResourceManager.GetString("AbstractMapping_GetTargetValue_NullLinkingTarget", resourceCulture);
            }
        }
        
        internal static string AbstractMapping_SetTargetValue_NullLinkingTarget {
            get {
                return ResourceManager.GetString("AbstractMapping_SetTargetValue_NullLinkingTarget", resourceCulture);
            }
        }
        
        internal static string ExecutionException_DefaultMessage {
            get {
                return ResourceManager.GetString("ExecutionException_DefaultMessage", resourceCulture);
            }
        }
        
        internal static string MappingException_DefaultMessage {
            get {
                return ResourceManager.GetString("MappingException_DefaultMessage", resourceCulture);
            }
        }
    }
}
