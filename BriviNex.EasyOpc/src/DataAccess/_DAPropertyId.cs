/*
 * Declares the COM-visible dual interface through which COM clients use a DA property identifier.
 * It exposes the Object members, a default display string, a settable standard name and numerical
 * value, and lookups of the property's name and data type for one server or for any server.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Interface corresponding to the <see cref="DAPropertyId"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A publicly exposable identification of a particular DA server property as enumerated by a DA server.")]
    [Guid("A8092682-FE8A-4825-BC8D-7C1A223DD691")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    public interface _DAPropertyId
    {
        /// <summary>
        /// Object's ToString, Equals, GetHashCode and GetType are declared again so that they
        /// become members of the COM interface and COM clients can call them through it.
        /// </summary>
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
        /// DispId 0 makes DisplayString the default member of the interface, so a late-bound COM
        /// client that reads the object itself gets this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Per the annotations, the getter never returns null, while the setter may be given null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        int NumericalValue
        {
            [Description("Value of the internal part of the property Id represented as an integer.")]
            get;
            set;
        }

        [Description("Gets the name of the property, for the given server CLSID string or, if null, for any server.")]
        [NotNull]
        string GetName([CanBeNull] string serverClsidString);

        /// <summary>
        /// Like GetName, the result is annotated as never null, so a caller gets a Type even when
        /// passing null for the server.
        /// </summary>
        [Description("Gets the data type of the property, for the given server CLSID string or, if null, for any server.")]
        [NotNull]
        Type GetPropertyType([CanBeNull] string serverClsidString);
    }
}
