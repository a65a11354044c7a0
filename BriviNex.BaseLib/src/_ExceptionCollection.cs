using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#if BRIVINEX_DOTNET45 || BRIVINEX_DOTNETBEYOND45
using BriviNex.BaseLib.Threading;
#endif

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A collection of exceptions. (COM objects compatible.)
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [Guid("0D999297-1513-4251-87A6-9349DDBCC427")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.DualPlusEnumeratorBased, AllowWiderInputs = true)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [Collection(typeof(Exception))]
    [Description("A collection of exceptions.")]
    public interface _ExceptionCollection
    {
        [NotNull]
        [Description("Returns an enumerator that iterates through a collection.")]
        IEnumerator GetEnumerator();

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Exception this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);
    }
}
