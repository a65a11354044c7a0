/*
 * Looks up localized message strings from the embedded resource set named after this class's full
 * name, in the assembly that contains the class. The first read of ResourceManager creates one
 * manager and caches it in a static field, and every later lookup reuses it. Each string property
 * asks that manager for one fixed key and passes the culture held by Culture. While Culture is
 * null, the manager picks the calling thread's current UI culture. A key missing from the
 * resources makes GetString return null, so a property can yield null instead of text.
 */
using System.ComponentModel;
using System.Resources;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Resource1 class (internal)

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [DebuggerNonUserCode, global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resource1 // Do not use TypeNameMatchesNamespace even if you get warning CA1724. 
    {
        /// <summary>
        /// Cached manager: null until ResourceManager is first read, then reused for the life of
        /// the application domain.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Culture override passed to every lookup; null by default, which leaves the choice of
        /// culture to the ResourceManager.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Instances carry no state; every member of the class is static.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation without a lock: two threads reading at once may each build a
                // manager, the last write is kept, and both read the same resource set.
                if (ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the name of the embedded .resources file, namespace
                    // included; if the class or namespace is renamed without renaming the
                    // resource, lookups throw MissingManifestResourceException instead of
                    // returning text.
                    ResourceManager temp = new ResourceManager("BriviNex.EasyOpc.DataAccess.Resource1", typeof(Resource1).Assembly);
                    // The manager is built in a local first, so the field only ever receives a
                    // fully constructed object.
                    resourceMan = temp;
                }
                // Returns the cached instance on every call after the first, so all string
                // properties share one manager.
                return resourceMan;
            }
        }

        /// <summary>
        /// Static, so a value set here changes the language of every later lookup in the
        /// application domain; strings already returned keep their old language.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Assigning null restores the default, where the thread's current UI culture
                // decides.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each property below follows one pattern: the key passed to GetString is spelled exactly
        /// like the property name, and a key that differs in spelling or case yields null.
        /// </summary>
        internal static string CompositeEasyDAClient_Add_HandleRangeOverlap
        {
            get
            {
                // Read on every access with no caching of the string itself, so a change to
                // Culture takes effect on the next read.
                return ResourceManager.GetString("CompositeEasyDAClient_Add_HandleRangeOverlap", resourceCulture);
            }
        }

        internal static string DAAccessRightConverter_ConvertTo_NotADAAccessRight
        {
            get
            {
                return ResourceManager.GetString("DAAccessRightConverter_ConvertTo_NotADAAccessRight", resourceCulture);
            }
        }

        internal static string DAItemDescriptor_NodeElementIsNotleaf
        {
            get
            {
                return ResourceManager.GetString("DAItemDescriptor_NodeElementIsNotleaf", resourceCulture);
            }
        }

        internal static string DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor
        {
            get
            {
                return ResourceManager.GetString("DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor", resourceCulture);
            }
        }

        internal static string DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor
        {
            get
            {
                return ResourceManager.GetString("DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor", resourceCulture);
            }
        }

        internal static string DAPropertyIdConverter_ConvertTo_NotADAPropertyId
        {
            get
            {
                return ResourceManager.GetString("DAPropertyIdConverter_ConvertTo_NotADAPropertyId", resourceCulture);
            }
        }

        /// <summary>
        /// This and the next property differ only in the key; one carries DAVtqResult and the other
        /// OperationResult in its name.
        /// </summary>
        internal static string DAItemMapping_SetResult_DAVtqResult_LinkingTarget_Null
        {
            get
            {
                return ResourceManager.GetString("DAItemMapping_SetResult_DAVtqResult_LinkingTarget_Null", resourceCulture);
            }
        }

        internal static string DAItemMapping_SetResult_OperationResult_LinkingTarget_Null
        {
            get
            {
                return ResourceManager.GetString("DAItemMapping_SetResult_OperationResult_LinkingTarget_Null", resourceCulture);
            }
        }

        internal static string DAMapper_DeferredMapNode_NotConfigured
        {
            get
            {
                return ResourceManager.GetString("DAMapper_DeferredMapNode_NotConfigured", resourceCulture);
            }
        }

        /// <summary>
        /// The three ObtainItemVtq keys that follow differ only in their last part: QualityIsNull,
        /// TimestampIsNull and TimestampLocalIsNull.
        /// </summary>
        internal static string DAMapper_ObtainItemVtq_QualityIsNull
        {
            get
            {
                return ResourceManager.GetString("DAMapper_ObtainItemVtq_QualityIsNull", resourceCulture);
            }
        }

        internal static string DAMapper_ObtainItemVtq_TimestampIsNull
        {
            get
            {
                return ResourceManager.GetString("DAMapper_ObtainItemVtq_TimestampIsNull", resourceCulture);
            }
        }

        internal static string DAMapper_ObtainItemVtq_TimestampLocalIsNull
        {
            get
            {
                return ResourceManager.GetString("DAMapper_ObtainItemVtq_TimestampLocalIsNull", resourceCulture);
            }
        }

        internal static string DAMapper_ObtainVtq_VtqIsNull
        {
            get
            {
                return ResourceManager.GetString("DAMapper_ObtainVtq_VtqIsNull", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the message text only; nothing in this class fills in format placeholders the
        /// text might contain.
        /// </summary>
        internal static string DAMappingContext_ExpandNodeTemplate_Errors
        {
            get
            {
                return ResourceManager.GetString("DAMappingContext_ExpandNodeTemplate_Errors", resourceCulture);
            }
        }

        /// <summary>
        /// The Precludes keys name two attributes in a fixed order, first then second; for example
        /// DAFolderAttribute_Precludes_DAItemAttribute is a different key from a
        /// DAItemAttribute-first one.
        /// </summary>
        internal static string DAMappingProvider_DAFolderAttribute_Precludes_MetaMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAFolderAttribute_Precludes_DAPropertyAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_DAPropertyAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAFolderAttribute_Precludes_DAMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAFolderAttribute_Precludes_DAItemAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_DAItemAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAItemAttribute_Precludes_MetaMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAItemAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAItemAttribute_Precludes_DAPropertyAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAItemAttribute_Precludes_DAPropertyAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAItemAttribute_Precludes_DAMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAItemAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAPropertyAttribute_Precludes_MetaMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAPropertyAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DAPropertyAttribute_Precludes_DAMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAPropertyAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// The DANodeAttribute entries cover only MetaMemberAttribute and DAMemberAttribute.
        /// </summary>
        internal static string DAMappingProvider_DANodeAttribute_Precludes_MetaMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DANodeAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        internal static string DAMappingProvider_DANodeAttribute_Precludes_DAMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DANodeAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// Last key in the class; a new message needs both an entry in the resource file and a
        /// property here with the matching key.
        /// </summary>
        internal static string DAMappingProvider_DAMemberAttribute_Precludes_MetaMemberAttribute
        {
            get
            {
                return ResourceManager.GetString("DAMappingProvider_DAMemberAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }
    }

    #endregion
}
