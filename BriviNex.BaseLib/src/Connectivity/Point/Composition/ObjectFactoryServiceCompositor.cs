/*
 * Presents the services in the inherited Interfaces collection as a single object factory. Types
 * joins the type lists of all members in collection order. CreateObject hands each request to the
 * first member whose type list contains the type. Duplicates are kept: a type offered by two
 * members appears twice in Types, but CreateObject only ever uses the earlier member. When no
 * member lists the type, CreateObject throws ArgumentException rather than returning null.
 */
namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;

    using BriviNex.BaseLib.Composition;
    using BriviNex.BaseLib.Testing;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Composes multiple object factory services into one.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ObjectFactoryServiceCompositor<TInterface> : DisposableInterfaceCompositorBase<TInterface>,
        IObjectFactoryService
            where TInterface : IObjectFactoryService
    {
        #region Properties

        /// <summary>
        /// Types (of the objects which can be created).
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        public IEnumerable<Type> Types
        {
            get
            {
                // No arguments

                Contract.Ensures(Contract.Result<IEnumerable<Type>>() != null);
                ReadOnlyCollection<TInterface> interfaces = this.Interfaces;
                IEnumerable<Type> emptyTypes = Enumerable.Empty<Type>();
                // Aggregate reads each member's Types while it runs but only chains Concat calls
                // onto the empty seed, so the members' sequences are enumerated when the caller
                // walks the result. With no members the result is empty. Example: members offering
                // [A, B] and [B, C] yield A, B, B, C.
                IEnumerable<Type> result = interfaces.Aggregate(emptyTypes, (types, service) => types.Concat(service.Types));
                return result;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a connectivity parameters object of type <paramref name="type"/>.
        /// </summary>
        /// <param name="type">Object type to create.</param>
        public object CreateObject(Type type)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(type != null, nameof(type));
            Contract.Ensures(Contract.Result<object>() != null);

            // Implementation
            foreach (TInterface @interface in this.Interfaces)
            {
                // Each call enumerates the members' type lists again and matches by equality,
                // checking members in collection order. The first member that lists the type
                // creates the object and no later member is tried.
                if (@interface.Types.Contains(type))
                    return @interface.CreateObject(type);
            }

            // Throw an exception
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture,
                    "Object factory service compositor cannot create an object of type \"{0}\".", type));
        }

        #endregion
    }
}
