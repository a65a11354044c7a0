/*
 * Declares the dual COM interface through which COM clients read and set a node descriptor's item
 * ID and compare descriptors. Object's methods are repeated because COM callers see only interface
 * members, and DisplayString carries dispatch ID 0 as the default member. The behaviour of every
 * member comes from the implementing class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Interface corresponding to the <see cref="DANodeDescriptor"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
    [Guid("49DDCB7E-6BC6-439F-BCF9-5C282E7611EB")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    public interface _DANodeDescriptor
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

        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Null and empty differ here: empty names the root node, while null means the item ID is
        /// not known.
        /// </summary>
        [CanBeNull]
        string ItemId { [Description("Contains OPC item identifier (empty string for the root, null reference if unknown).")] get; set; }

        /// <summary>
        /// Takes a plain object so COM callers can pass any descriptor; the argument is declared
        /// non-null, and the matching rules belong to the implementing class.
        /// </summary>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        bool Match([NotNull] object other);
    }
}
