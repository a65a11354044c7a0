using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// A collection of DAPropertyElement objects, keyed by their names, accessible to COM consumers.
    /// </summary>
    [ComVisible(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAPropertyElement")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false)]
    [Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
    [Guid("885CD305-2CF6-49B0-9CE5-4A1FE9794374")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dispatch,
        AllowWiderInputs = true)]
    [BriviNex.BaseLib.Annotations.Collection(typeof(DAPropertyElement))]
    [BriviNex.BaseLib.Annotations.KeyedCollection(typeof(DAPropertyDescriptor), typeof(DAPropertyElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _DAPropertyElementCollection
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// Gets an DAPropertyElement instance with the specified key.
        /// </summary>
        [NotNull]
        DAPropertyElement this[[NotNull] object key] { [Description("Gets the element with the specified key.")] get; }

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
        bool Contains([NotNull] object key);

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([NotNull] object key);
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}
