namespace BriviNex.EasyOpc
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Runtime.InteropServices.ComTypes;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Browsing;
    using JetBrains.Annotations;

    /// <summary>
    /// The <c>_NodeDescriptor</c> interface describes the inbound interface for the <see cref="NodeDescriptor"/> COM
    /// object in EasyOPC backend library.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Guid("275C63F2-402F-4723-B232-5845517DD66A")]
    [InterfaceKind(ComInterfaceKind.IDispatch3)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _NodeDescriptor
    {
        // Properties

        /// <summary>
        /// Contains node identifier (empty string for the root, null reference if unknown).
        /// </summary>
        [CanBeNull]
        string NodeId { [Description("Contains node identifier (empty string for the root, null reference if unknown).")] get; }

        /// <summary>
        /// Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.
        /// </summary>
        [CanBeNull]
        string NodePath { [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")] get; set; }

        /// <summary>
        /// Gets the <see cref="BrowsePath">BrowsePath</see> property.
        /// </summary>
        [CanBeNull]
        BrowsePath BrowsePath { [Description("Specifies the browse path for the OPC node.")] get; set; }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
        /// </summary>
        bool IsNull { [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")] get; }

        /// <summary>
        /// Determines whether this object describes a root of the address space.
        /// </summary>
        bool IsRoot { [Description("Determines whether this object describes a root of the address space.")] get; }

        /// <summary>
        /// Node descriptor in a form of an argument string, i.e. a key=value pairs separated by semicolons.
        /// </summary>
        [NotNull]
        string ArgumentString { [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")] get; }

        // Methods

        /// <summary>
        /// Converts the value of this instance to a display string.
        /// </summary>
        /// <returns>User-readable representation of the node descriptor.</returns>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Determines whether the node descriptor matches another node descriptor.
        /// </summary>
        /// <param name="other">The other descriptor to examine for equivalence.</param>
        /// <returns>True if the descriptors are equivalent; false otherwise.</returns>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        bool Match([NotNull] object other);

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"></see>.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"></see> containing a fully qualified type name.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Returns user-readable representation of the current object.
        /// </summary>
        /// <returns>A String, representing the current object.</returns>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();
    }
}
