using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Determines the method (synchronous or asynchronous) used for OPC reads and writes.
    /// </summary>
    [CLSCompliant(true)]
    [Description(
        "Determines the method (synchronous or asynchronous) used for OPC reads and writes.")]
    [Guid("44F447DA-4C1E-4951-A1FF-6691D503FB8B")]
    [BriviNex.BaseLib.Annotations.Designable]
    [ComVisible(true)]
    public enum DAReadWriteMethod
    {
        /// <summary>
        /// Use synchronous OPC read or write.
        /// </summary>
        [Description("Use synchronous OPC read or write.")]
        Synchronous,

        /// <summary>
        /// Use asynchronous OPC read or write.
        /// </summary>
        [Description("Use asynchronous OPC read or write.")]
        Asynchronous
    }
}
