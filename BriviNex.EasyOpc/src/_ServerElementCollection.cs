namespace BriviNex.EasyOpc
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Runtime.InteropServices.ComTypes;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using JetBrains.Annotations;

#pragma warning disable 1591

    /// <summary>
    /// The <c>_ServerElementCollection</c> interface represents the inbound interface of an <c>ServerElementCollection</c>
    /// COM object.
    /// </summary>
    /// <threadsafety static="true" instance="true">
    /// <para>
    /// The type is safe but not necessarily thread-affine. For example, the same instance of the class can be
    /// accessed from multiple threads (either concurrently or sequentially), and the caller is responsible
    /// for protecting the members that need to be protected.
    /// </para>
    /// </threadsafety>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ServerElement")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A collection of server elements (ServerElement), keyed by their URI strings.")]
    [Guid("BEA7BE6F-A4A4-47E5-B392-B05A98423763")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [Collection(typeof(ServerElement))]
    [KeyedCollection(typeof(string), typeof(ServerElement))]
    public interface _ServerElementCollection
    {
        // Methods

        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        /// <value>The element with the specified key.</value>
        [NotNull]
        ServerElement this[[CanBeNull] string key] { [Description("Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        /// <value>The number of elements actually contained in the collection.</value>
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the
        /// collection.
        /// </returns>
        [NotNull]
        [Description("Returns an enumerator that iterates through a collection.")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        /// <param name="item">The object to be added to the end of the collection.</param>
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
        /// <param name="key">The key to locate.</param>
        /// <returns>true if the collection contains an element with the key; otherwise, false.</returns>
        [Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        /// <param name="key">The key to remove.</param>
        /// <returns>true if the element is successfully removed; otherwise, false.</returns>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);
    }
}
