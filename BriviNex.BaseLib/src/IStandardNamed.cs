using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Symbolic-and-numeric value interface.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IStandardNamed
    {
        /// <summary>
        /// A symbolic name of the current value if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string StandardName
        {
            [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
            get;
            // Setting null is declared to raise ArgumentNullException; assign an empty string when
            // the value has no standard name.
            set;
        }
    }
}
