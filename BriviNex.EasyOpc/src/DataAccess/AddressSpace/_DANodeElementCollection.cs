using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// A collection of DANodeElement objects, keyed by their names, accessible to COM consumers.
    /// </summary>
    [ComVisible(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DANodeElement")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false)]
    [Description("A collection of node elements (DANodeElement), keyed by their names.")]
    [Guid("D31E5208-EA12-40C5-A0BF-FC719EE76F48")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dispatch,
        AllowWiderInputs = true)]
    [BriviNex.BaseLib.Annotations.Collection(typeof(DANodeElement))]
    [BriviNex.BaseLib.Annotations.KeyedCollection(typeof(string), typeof(DANodeElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _DANodeElementCollection
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// Gets an DANodeElement instance with the specified key.
        /// </summary>
        [NotNull]
        DANodeElement this[[CanBeNull] string key] { [Description("Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        /// <summary>
        /// Returns the enumerator that iterates through a collection.
        /// </summary>
        [NotNull]
        [Description("Returns an enumerator that iterates through a collection.")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether the collection contains an element with the specified key.
        /// </summary>
        [Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}
