namespace BriviNex.EasyOpc.DataAccess.Generic
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("BriviNex.EasyOpc.DataAccess.Generic.Resource1", typeof(Resource1).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string DAVtq_CheckValue_IncompatibleType
        {
            get
            {
                return ResourceManager.GetString("DAVtq_CheckValue_IncompatibleType", resourceCulture);
            }
        }

        internal static string DAVtqResult_CheckVtq_IncompatibleType
        {
            get
            {
                return ResourceManager.GetString("DAVtqResult_CheckVtq_IncompatibleType", resourceCulture);
            }
        }
    }
}
