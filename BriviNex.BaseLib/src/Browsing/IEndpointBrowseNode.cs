using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Endpoint node that can be browsed.
    /// </summary>
    /// <remarks>
    /// <para>Thread safety: Conditionally safe for multi-threaded read operations.</para>
    /// </remarks>
    [ComVisible(false)]
    public interface IEndpointBrowseNode
    {
        /// <summary>
        /// Endpoint descriptor.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))] 
        EndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        /// Friendly name of the application at the endpoint.
        /// </summary>
        /// <remarks>
        /// <para>Some endpoints cannot provide an application name, in which case this
        /// returns null.</para>
        /// </remarks>
        [CanBeNull]
        string ApplicationName { get; }
    }
}
