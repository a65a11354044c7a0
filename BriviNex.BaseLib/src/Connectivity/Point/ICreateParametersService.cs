using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// A service that creates parameter objects of the types it lists.
    /// </summary>
    [InterfaceCompositor(typeof(CreateParametersServiceCompositor))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface ICreateParametersService : IObjectFactoryService
    {
    }
}
