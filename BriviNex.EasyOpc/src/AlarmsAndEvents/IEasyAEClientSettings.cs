using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Provides an access to settings for IEasyAEClient objects.
    /// </summary>
    [ComVisible(false)]
    [Description("Provides access to settings for IEasyAEClient objects.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IEasyAEClient")]
    public interface IEasyAEClientSettings
    {
        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [NotNull]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyAEInstanceParameters InstanceParameters { get; set; }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [NotNull]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyAEAdaptableParameters IsolatedParameters { get; set; }

        /// <summary>
        /// Specifies that you wish that the object instance works with an "isolated" connection to the OPC server,
        /// i.e. one that is not shared with other instances.
        /// </summary>
        [Description("Specifies that you wish that the object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        bool Isolated { get; set; }
    }
}
