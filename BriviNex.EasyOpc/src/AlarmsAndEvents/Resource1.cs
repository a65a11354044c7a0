using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings of the BriviNex.EasyOpc.AlarmsAndEvents namespace.
    /// </summary>
    [DebuggerNonUserCode]
    internal static class Resource1
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of the embedded BriviNex.EasyOpc.AlarmsAndEvents.Resource1 resources.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new ResourceManager("BriviNex.EasyOpc.AlarmsAndEvents.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current UI culture of the thread for lookups; null for no override.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        internal static string ExceptionMessage_UnknownEventCategoryId =>
            ResourceManager.GetString("ExceptionMessage_UnknownEventCategoryId", Culture);
    }
}
