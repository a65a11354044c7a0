using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;

using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedParameter.Global
// ReSharper disable UnusedMember.Global

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    // === INTERFACES ===

    /// <summary>
    /// Contains information gathered about an OPC node (area or source in OPC event server's area space).
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("E0E7FA5B-2DAE-47B1-8053-08E2D2544EE1")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [Description(@"Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AENodeElement
    {
        #region Object methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull]
        [Description(@"Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description(@"Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description(@"Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        [Description(@"Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        #endregion

        #region Properties

        /// <summary>
        /// Specifies the browse path for the OPC node.
        /// </summary>
        [CanBeNull]
        BrowsePath BrowsePath { [Description(@"Specifies the browse path for the OPC node.")] get; set; }

        /// <summary>
        /// The element has children and can be used for a subsequent browse.
        /// </summary>
        bool HasChildren { [Description(@"The element has children and can be used for a subsequent browse.")] get; set; }

        /// <summary>
        /// The node is an event area (a "folder" the can contain other nodes).
        /// </summary>
        bool IsArea { [Description(@"The node is an event area (a ""folder"" the can contain other nodes).")] get; set; }

        /// <summary>
        /// Determines whether this element describes a root of the address space.
        /// </summary>
        bool IsRoot { [Description(@"Determines whether this element describes a root of the address space.")] get; }

        /// <summary>
        /// The node is an event source that can provide OPC events.
        /// </summary>
        bool IsSource { [Description(@"The node is an event source that can provide OPC events.")] get; set; }

        /// <summary>
        /// Short user friendly portion of the namespace pointing to the element.
        /// </summary>
        [NotNull]
        string Name { [Description(@"Short user friendly portion of the namespace pointing to the element.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The fully qualified name for this area or source.
        /// </summary>
        [CanBeNull]
        string QualifiedName { [Description(@"The fully qualified name for this area or source.")] get; set; }

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description(@"The display string for the current object.")] get; }

        #endregion
    }

    /// <summary>
    /// A collection of node elements (AENodeElement), keyed by their names.
    /// </summary>
    [Collection(typeof(AENodeElement))]
    [KeyedCollection(typeof(string), typeof(AENodeElement))]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("D7C65220-B9C9-4737-8935-A8071C2186EA")]
    [InterfaceKind(ComInterfaceKind.Mapped, AllowWiderInputs = true)]
    [Description(@"A collection of node elements (AENodeElement), keyed by their names.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AENodeElement")]
    public interface _AENodeElementCollection
    {
        #region Methods

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        [Description(@"Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description(@"Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether the collection contains an element with the specified key.
        /// </summary>
        [Description(@"Determines whether the collection contains an element with the specified key.")]
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        [Description(@"Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        [Description(@"Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        [NotNull]
        AENodeElement this[[CanBeNull] string key] { [Description(@"Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description(@"Gets the number of elements actually contained in the collection.")] get; }

        #endregion
    }
}
