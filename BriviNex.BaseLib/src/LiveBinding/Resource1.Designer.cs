namespace BriviNex.BaseLib.LiveBinding {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.LiveBinding.Resource1", typeof(Resource1).Assembly);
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
        
        internal static string AbstractBindingGroup_MakeLinks_OnlineBinder_Null {
            get {
                return ResourceManager.GetString("AbstractBindingGroup_MakeLinks_OnlineBinder_Null", resourceCulture);
            }
        }
        
        internal static string BinderBase_Unbind_InvalidBindingType {
            get {
                return ResourceManager.GetString("BinderBase_Unbind_InvalidBindingType", resourceCulture);
            }
        }
        
        internal static string BindingBagConverter_ConvertTo_NotABindingBag {
            get {
                return ResourceManager.GetString("BindingBagConverter_ConvertTo_NotABindingBag", resourceCulture);
            }
        }
        
        internal static string BindingBase_Attach_TargetComponent_Null {
            get {
                return ResourceManager.GetString("BindingBase_Attach_TargetComponent_Null", resourceCulture);
            }
        }
        
        internal static string BindingBase_CreateLinkingTarget_MemberLinkingException {
            get {
                return ResourceManager.GetString("BindingBase_CreateLinkingTarget_MemberLinkingException", resourceCulture);
            }
        }
        
        internal static string BindingBase_CreateLinkingTarget_NullTargetComponent {
            get {
                return ResourceManager.GetString("BindingBase_CreateLinkingTarget_NullTargetComponent", resourceCulture);
            }
        }
        
        internal static string BindingException_DefaultMessage {
            get {
                return ResourceManager.GetString("BindingException_DefaultMessage", resourceCulture);
            }
        }
        
        internal static string MappingBinding_NewLinkingTarget_ValueTarget_TargetComponent_Null {
            get {
                return ResourceManager.GetString("MappingBinding_NewLinkingTarget_ValueTarget_TargetComponent_Null", resourceCulture);
            }
        }
        
        internal static string PointBinder_Bind_InvalidBindingType {
            get {
                return ResourceManager.GetString("PointBinder_Bind_InvalidBindingType", resourceCulture);
            }
        }
        
        internal static string PointBinder_CreateBinding_InvalidBindingType {
            get {
                return ResourceManager.GetString("PointBinder_CreateBinding_InvalidBindingType", resourceCulture);
            }
        }
        
        internal static string PointBinder_Read_NotOnline {
            get {
                return ResourceManager.GetString("PointBinder_Read_NotOnline", resourceCulture);
            }
        }
        
        internal static string PointBinder_Read_ReadPointService_Null {
            get {
                return ResourceManager.GetString("PointBinder_Read_ReadPointService_Null", resourceCulture);
            }
        }
        
        internal static string PointBinder_Subscribe_NotOnline {
            get {
                return ResourceManager.GetString("PointBinder_Subscribe_NotOnline", resourceCulture);
            }
        }
        
        internal static string PointBinder_Subscribe_SubscribePointService_Null {
            get {
                return ResourceManager.GetString("PointBinder_Subscribe_SubscribePointService_Null", resourceCulture);
            }
        }
        
        internal static string PointBinder_Write_NotOnline {
            get {
                return ResourceManager.GetString("PointBinder_Write_NotOnline", resourceCulture);
            }
        }
        
        internal static string PointBinder_Write_WritePointService_Null {
            get {
                return ResourceManager.GetString("PointBinder_Write_WritePointService_Null", resourceCulture);
            }
        }
        
        internal static string PointBindingGroup_ExecuteRead_OnlineBinder_Null {
            get {
                return ResourceManager.GetString("PointBindingGroup_ExecuteRead_OnlineBinder_Null", resourceCulture);
            }
        }
        
        internal static string PointBindingGroup_ExecuteSubscribe_OnlineBinder_Null {
            get {
                return ResourceManager.GetString("PointBindingGroup_ExecuteSubscribe_OnlineBinder_Null", resourceCulture);
            }
        }
        
        internal static string PointBindingGroup_ExecuteWrite_OnlineBinder_Null {
            get {
                return ResourceManager.GetString("PointBindingGroup_ExecuteWrite_OnlineBinder_Null", resourceCulture);
            }
        }
        
        internal static string PointBinding_ExecuteRead_CurrentConnectivity_Null {
            get {
                return ResourceManager.GetString("PointBinding_ExecuteRead_CurrentConnectivity_Null", resourceCulture);
            }
        }
        
        internal static string PointBinding_ExecuteSubscribe_CurrentConnectivity_Null {
            get {
                return ResourceManager.GetString("PointBinding_ExecuteSubscribe_CurrentConnectivity_Null", resourceCulture);
            }
        }
        
        internal static string PointBinding_ExecuteWrite_CurrentConnectivity_Null {
            get {
                return ResourceManager.GetString("PointBinding_ExecuteWrite_CurrentConnectivity_Null", resourceCulture);
            }
        }
    }
}
