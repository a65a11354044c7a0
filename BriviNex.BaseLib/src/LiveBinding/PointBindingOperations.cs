using System.ComponentModel;
using System.Drawing.Design;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Defines operation modes for point binding (bits combinable by bitwise-OR).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Flags]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(UITypeEditor))]
    [Designable]
    public enum PointBindingOperations
    {
        /// <summary>
        /// No operation.
        /// </summary>
        None = 0,

        /// <summary>
        /// Read from data point to target.
        /// </summary>
        Read = 0x01,

        /// <summary>
        /// Write from target to data point.
        /// </summary>
        Write = 0x02,

        /// <summary>
        /// Subscribe to change notifications.
        /// </summary>
        Subscribe = 0x04,

        /// <summary>
        /// Perform reads and writes.
        /// </summary>
        ReadAndWrite = Read | Write,

        /// <summary>
        /// Perform reads and subscribe to change notifications.
        /// </summary>
        ReadAndSubscribe = Read | Subscribe,

        /// <summary>
        /// Perform writes and subscribe to change notifications.
        /// </summary>
        WriteAndSubscribe = Write | Subscribe,

        /// <summary>
        /// Perform reads, writes and subscribe to change notifications.
        /// </summary>
        All = Read | Write | Subscribe,
    }
}
