namespace BriviNex.BaseLib.OperationModel.Generic
{
    /// <namespacedoc>
    /// <summary>
    /// Classes and interfaces that provide a general facility to hold results of operations, along with functions
    /// to manage these results. That is, they are applicable to operations in general (including internal operations
    /// inside an operation).
    /// </summary>
    /// <remarks>
    /// These mechanisms are especially useful in the following scenarios.
    /// Where an operation can fail, <see cref="IOperationResult">operation results</see>
    /// are returned instead of exceptions (except in cases of severe programming errors). As a result,
    /// the surrounding logic where the operation is invoked does not need an exception handling which distracts
    /// from the main purpose of the code and lowers its readability.
    /// </remarks>
    /// </namespacedoc>
    class NamespaceDoc {}
}

namespace BriviNex.BaseLib.OperationModel.Generic
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the resource strings of this namespace.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created lazily on first use; a race may create two, but both look
                // up the same resources, so either one serves.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.OperationModel.Generic.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // A null culture makes lookups use the current UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static string ValueResult_CheckValue_IncompatibleType {
            get {
                // Looked up on every call, so a change to Culture takes effect at once.
                return ResourceManager.GetString("ValueResult_CheckValue_IncompatibleType", resourceCulture);
            }
        }
    }
}
