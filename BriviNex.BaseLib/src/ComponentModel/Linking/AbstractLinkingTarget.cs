using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.LiveMapping;


namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// Abstract base class for linking targets.
    /// </summary>
    /// <remarks>
    /// This library provides several convenience implementations of this class. It is also possible to create new classes that
    /// inherit from this abstract base class and extend the library this way.
    /// </remarks>
    [Designable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractLinkingTarget
    {
        /// <summary>
        /// Returns an arbitrary value from a specific data type.
        /// </summary>
        /// <param name="dataType">
        /// The type of returned data. If this argument is <b>null</b> <see langword="Nothing"/>, the value is returned as <see cref="Type"/> <see cref="Object"/>.
        /// </param>
        [CanBeNull]
        public abstract object GetValue([NotNull] Type dataType);

        /// <summary>
        /// Sets an arbitrary value in a specific data type.
        /// </summary>
        /// <param name="dataType">
        /// The type of the set data. If this value is <b>null</b> <see langword="Nothing"/>,
        /// the value is passed as uninterpreted <see cref="Object"/>.
        /// </param>
        /// <param name="value">
        /// The data to set.
        /// </param>
        public abstract void SetValue([NotNull] Type dataType, [CanBeNull] object value);
    }
}
