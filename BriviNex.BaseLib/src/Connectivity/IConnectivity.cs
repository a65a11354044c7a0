using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// A connectivity: a provider of the services (such as point services) through which a data source is reached.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IConnectivity : IServiceProvider
    {
    }
}
