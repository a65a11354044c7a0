using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// Represents an empty connectivity.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class EmptyConnectivity : IConnectivity
    {
        /// <summary>
        /// Gets the object that provides a service.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>A service provider, or null if the service is not available.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // No implementation here
            return null;
        }
    }
}
