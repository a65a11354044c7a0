namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.BaseLib.Licensing.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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

        internal static string CommonLicensing_CallerNotAllowed
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_CallerNotAllowed", resourceCulture);
            }
        }

        internal static string CommonLicensing_LicenseNoLongerValid
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_LicenseNoLongerValid", resourceCulture);
            }
        }

        internal static string CommonLicensing_LicenseNotValid
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_LicenseNotValid", resourceCulture);
            }
        }

        internal static string CommonLicensing_NotAllowedToRun
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_NotAllowedToRun", resourceCulture);
            }
        }

        internal static string CommonLicensing_OptionNotAllowed
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_OptionNotAllowed", resourceCulture);
            }
        }

        internal static string CommonLicensing_PlatformNotAllowed
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_PlatformNotAllowed", resourceCulture);
            }
        }

        internal static string CommonLicensing_RunTimeIsOverLimit
        {
            get
            {
                return ResourceManager.GetString("CommonLicensing_RunTimeIsOverLimit", resourceCulture);
            }
        }
    }
}
