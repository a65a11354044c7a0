using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A collection of exceptions.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ExceptionCollection))]
    [ComVisible(true)]
    [Guid("BFB4FF98-E9B3-4FFC-92D7-16C262781262")]
    [Description("A collection of exceptions.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // rationale: COM requires a concrete class, while .NET wants to derive from collection types
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    // rationale: 3rd party attribute-based code
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    public class ExceptionCollection : Collection<Exception>, _ExceptionCollection
    {
        #region Construction

        /// <summary>
        /// Constructs a default (empty) <see cref="ExceptionCollection"/> instance.
        /// </summary>
        public ExceptionCollection()
        {
        }

        /// <summary>
        /// Constructs a <see cref="ExceptionCollection"/> instance with a specified set of exceptions.
        /// </summary>
        /// <param name="list">
        /// An <see cref="IList{T}"/> object containing a set of exceptions to be referenced by the <see cref="ExceptionCollection"/>.
        /// </param>
        public ExceptionCollection([NotNull] IList<Exception> list)
            : base(list)
        {
            // This check runs after base(list), so the base constructor sees a null first.
            if (list == null)
                throw new ArgumentNullException(nameof(list));
        }

        #endregion
        // implementation of _ExceptionCollection methods

        #region _ExceptionCollection methods

        // rationale: interface members and method parameter types cannot be aliased
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        System.Collections.IEnumerator _ExceptionCollection.GetEnumerator()
        {
            // The COM-facing members take object and cast to Exception. Passing a value of another
            // type throws InvalidCastException.
            return GetEnumerator();
        }

        void _ExceptionCollection.Add(object item)
        {
            Add((Exception)item);
        }

        bool _ExceptionCollection.Contains(object item)
        {
            return Contains((Exception)item);
        }

        int _ExceptionCollection.IndexOf(object item)
        {
            return IndexOf((Exception)item);
        }

        void _ExceptionCollection.Insert(int index, object item)
        {
            Insert(index, (Exception)item);
        }

        bool _ExceptionCollection.Remove(object item)
        {
            return Remove((Exception)item);
        }

        #endregion
    }
}
