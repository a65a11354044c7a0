/*
 * Declares a read-only error contract made of an enum code, its type, a message and an optional
 * causing exception. Code, CodeType and Message list null as an invalid value that raises
 * ArgumentNullException, and InnerException alone may be null.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents a generic error.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IGenericError
    {
        /// <summary>
        /// Typed as the base Enum, so a value of any enum type can serve as the code.
        /// </summary>
        [Description("The code of the current error.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Enum Code { get; }

        [Description("The type of the error code.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Type CodeType { get; }

        /// <summary>
        /// The exception instance that caused the current error.
        /// </summary>
        [Description("The exception instance that caused the current error.")]
        [CanBeNull]
        Exception InnerException { get; }

        [Description("A message that describes the current error.")]
        [LocalizationRequired]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Message { get; }
    }
}
