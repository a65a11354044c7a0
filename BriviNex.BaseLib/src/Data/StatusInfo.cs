using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Data
{
    /// <summary>
    /// An enumeration of four mutually exclusive status codes (Unknown, Normal, Warning, Error).
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Basic technology-independent status information. An enumeration of four mutually exclusive status codes (Unknown, Normal, Warning, Error).")]
    [Designable]
    #region Visual Studio IntelliSense
    [Guid("822B1CDC-5E60-4D8F-A4E9-DB7C794F9243")]
    #endregion Visual Studio IntelliSense
    public enum StatusInfo
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        [Description("Unknown status.")]
        Unknown = 0,

        /// <summary>
        /// Normal status.
        /// </summary>
        [Description("Normal status.")]
        Normal = 1,

        /// <summary>
        /// Warning status.
        /// </summary>
        [Description("Warning status.")]
        Warning = 2,

        /// <summary>
        /// Error status.
        /// </summary>
        [Description("Error status.")]
        Error = 3,

        // The OPC-style status names, each joined to the code of the same meaning.

        /// <summary>Good status (Normal).</summary>
        Good = Normal,

        /// <summary>Uncertain status (Warning).</summary>
        Uncertain = Warning,

        /// <summary>Bad status (Error).</summary>
        Bad = Error,

        /// <summary>Undetermined status (Unknown).</summary>
        Undetermined = Unknown,

        /// <summary>On: the operation succeeded (Normal).</summary>
        On = Normal,

        /// <summary>Off: the operation failed (Error).</summary>
        Off = Error,
    }
}
