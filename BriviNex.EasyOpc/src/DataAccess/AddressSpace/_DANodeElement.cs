using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// Information about an OPC node, accessible to COM consumers.
    /// </summary>
    [ComVisible(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).")]
    [Guid("6417F9C2-4DCF-4D44-BF21-5B0959229784")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _DANodeElement
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// The object members are redeclared with "new" so that they appear on the COM interface;
        /// COM clients cannot reach System.Object members otherwise. Any class implementing this
        /// interface picks them up from System.Object without writing them.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        /// <summary>
        /// Equals is exposed so that scripting clients can compare two node elements. What counts
        /// as equal is decided by the implementing class, not here.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        /// <summary>
        /// If Equals is overridden in the implementing class, GetHashCode must agree with it,
        /// because keyed collections rely on that pairing.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        /// <summary>
        /// GetType is declared as a method rather than a property so that it matches the
        /// System.Object signature. The analyzer warning about that choice is suppressed on
        /// purpose.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        /// <summary>
        /// Returns the display string for the item element.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Gets or sets the browse path for the OPC node.
        /// </summary>
        [CanBeNull]
        BrowsePath BrowsePath { [Description("Specifies the browse path for the OPC node.")] get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the element has children and can be used for a
        /// subsequent browse.
        /// </summary>
        bool HasChildren { [Description("The element has children and can be used for a subsequent browse.")] get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node is a branch.
        /// </summary>
        bool IsBranch { [Description("The node is a branch (a \"folder\" the can contain other nodes).")] get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the element is a leaf.
        /// </summary>
        bool IsLeaf { [Description("The element is a leaf.")] get; set; }

        /// <summary>
        /// Returns true if this element describes a hint leaf.
        /// </summary>
        bool IsHint { [Description("This element is a “hint” leaf versus being a valid item.")] get; }

        /// <summary>
        /// Returns true is this element describes a valid item.
        /// </summary>
        bool IsItem { [Description("This element is an item, i.e. it is a leaf but not a hint.")] get; }

        /// <summary>
        /// Returns true if this element describes a root of the address space.
        /// </summary>
        bool IsRoot { [Description("Determines whether this element describes a root of the address space.")] get; }

        /// <summary>
        /// The unique identifier for the item.
        /// </summary>
        [CanBeNull]
        string ItemId { [Description("The unique identifier for this item.")] get; set; }

        /// <summary>
        /// Gets or sets the short user friendly portion of a fully qualified item id.
        /// </summary>
        [NotNull]
        string Name { [Description("Short user friendly portion of the namespace pointing to the element.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// This is used for OPC XML.
        /// In OPC XML, browsing is done by node paths, not element paths.
        /// Therefore the node path is needed besides the browse path for an OPC XML node.
        /// </summary>
        [CanBeNull]
        string NodePath { [Description("The node path for this node. Only used with OPC XML.")] get; set; }
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}
