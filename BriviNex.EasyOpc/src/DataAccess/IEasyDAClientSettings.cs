using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface description

    /// <summary>
    /// Provides access to settings for <see cref="IEasyDAClient"/> objects.
    /// </summary>
    /// <seealso cref="IEasyDAClient"/>
    [ComVisible(false)]
    [Description("Provides access to settings for IEasyDAClient objects.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IEasyDAClient")]
    public interface IEasyDAClientSettings
    {
        #region Category: Threading

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        /// <remarks>
        /// <b>Note:</b> Setting or getting this property does not add or delete references.
        /// </remarks>
        /// <seealso href="master_library_thread_safety.html">Library Thread Safety</seealso>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        EasyDAInstanceParameters InstanceParameters
        {
            // Null is rejected with ArgumentNullException, as the InvalidValue attribute declares,
            // so readers may rely on a non-null value. Assigning does not add or release
            // references, so the caller keeps ownership of the object it passes in.
            get;
            set;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        /// <remarks>
        /// <b>Note:</b> Setting or getting this property does not add or delete references.
        /// </remarks>
        /// <seealso href="master_library_thread_safety.html">Library Thread Safety</seealso>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        EasyDAAdaptableParameters IsolatedParameters
        {
            // These parameters only take effect while Isolated is true; a shared connection
            // ignores them. Null is rejected with ArgumentNullException, and assigning transfers
            // no reference ownership.
            get;
            set;
        }

        /// <summary>
        /// Specifies that you wish that the object instance works with an "isolated" connection
        /// to the OPC server, i.e. one that is not shared with other instances.
        /// </summary>
        /// <remarks>
        /// <b>Note:</b> Setting or getting this property does not add or delete references.
        /// </remarks>
        /// <seealso href="master_library_thread_safety.html">Library Thread Safety</seealso>
        [Description("Specifies that you wish that the object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        bool Isolated
        {
            // When true, this instance uses its own connection and IsolatedParameters, instead of
            // a connection shared with other instances. Flipping it after connections exist may
            // change which connection later calls use.
            get;
            set;
        }

        #endregion
    }

    #endregion
}
