/*
 * Looks up localized message strings from the assembly's embedded resources. A ResourceManager is
 * created on first use and serves every string property; each property passes its own key and the
 * optional Culture override, and a null Culture makes the lookup use the thread's current UI
 * culture.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings of the BriviNex.EasyOpc namespace.
    /// </summary>
    [DebuggerNonUserCode]
    internal static class Resource1
    {
        /// <summary>
        /// Starts null and is filled on the first ResourceManager access, then reused for every
        /// later lookup.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of the embedded BriviNex.EasyOpc.Resource1 resources.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // ReferenceEquals makes this a plain reference test for null, with no equality
                // operator involved.
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new ResourceManager("BriviNex.EasyOpc.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current UI culture of the thread for lookups; null for no override.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property reads the resource on every access instead of caching it, so a change to
        /// Culture applies to the next read; GetString returns null when no resource has this key.
        /// </summary>
        internal static string CommonMappingContext_ApplyMemberMappingDefinition_CannotCombineMachineNameOrServerClassWithUrlStringInServerAttribute =>
            ResourceManager.GetString("CommonMappingContext_ApplyMemberMappingDefinition_CannotCombineMachineNameOrServerClassWithUrlStringInServerAttribute", Culture);

        internal static string DAPropertyMapping_SetResult_ValueResult_LinkingTarget_Null =>
            ResourceManager.GetString("DAPropertyMapping_SetResult_ValueResult_LinkingTarget_Null", Culture);

        internal static string MappingContext_ApplyMemberMappingDefinition_ServerAttributeMissingServerClass =>
            ResourceManager.GetString("MappingContext_ApplyMemberMappingDefinition_ServerAttributeMissingServerClass", Culture);

        internal static string ServerDescriptorConverter_ConvertTo_NotAServerDescriptor =>
            ResourceManager.GetString("ServerDescriptorConverter_ConvertTo_NotAServerDescriptor", Culture);

        internal static string opcOperationFailureFormat =>
            ResourceManager.GetString("opcOperationFailureFormat", Culture);
    }
}
