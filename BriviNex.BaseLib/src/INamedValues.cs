using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Named values interface.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface INamedValues
    {
        /// <summary>
        /// Finds the name of the value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        bool FindName([CanBeNull] object value, [CanBeNull] out string name);

        /// <summary>
        /// Finds the value designated by its name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        bool FindValue([NotNull] string name, [CanBeNull] out object value);
    }
}
