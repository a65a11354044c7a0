/*
 * Declares the COM-visible dual interface through which COM clients use the quality state of an
 * item's data value. It exposes the Object members, a default display string, and a standard name
 * that can be both read and set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Interface corresponding to the <see cref="DAQuality"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Represents the quality state for an item's data value.")]
    [Guid("5C5530C5-6FB7-4ADE-9E29-264F94CD3F10")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    public interface _DAQuality
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId 0 marks DisplayString as the default member, which late-bound COM clients get
        /// when they read the object itself.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Per the annotations, null may be passed to the setter but the getter never returns null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }
    }
}
