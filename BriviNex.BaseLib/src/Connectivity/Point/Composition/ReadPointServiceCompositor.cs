#define CODE_ANALYSIS
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Allows the caller to read points from multiple sources defined by individual <see cref="IReadPointService"/>
    /// implementations.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.Connectivity.Point.EasyDAClient.PointComposition"/>
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once RedundantExtendsListEntry
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "This is like an extension method.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Name is correct.")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    public class ReadPointServiceCompositor :
        OperatePointServiceCompositor<IReadPointService>,
        IReadPointService
    {
        /// <summary>
        /// Creates the reader object through which the read operations are conducted.
        /// </summary>
        public IPointReader CreateReader()
        {
            // SingleInterface comes from the base compositor; when it yields a service, that
            // service's own reader is used directly, and otherwise a composite reader routes each
            // point to its owning service.
            IReadPointService singleInterface = SingleInterface;

            // A composite reader is built on this compositor and so sees whatever services are
            // registered when its reads happen, not a snapshot taken here.
            return singleInterface == null
                ? new CompositePointReader(this)
                : singleInterface.CreateReader();
        }

        /// <summary>
        /// Checks whether the read attempt has succeeded.
        /// </summary>
        /// <param name="point">Point.</param>
        /// <param name="arguments">Read attempt arguments.</param>
        /// <returns>Returns true if the read has succeeded, false otherwise.</returns>
        public bool Succeeded([NotNull] object point, [NotNull] object arguments)
        {
            // Both arguments must be non-null before the point is routed, because the owning
            // service receives the same pair unchanged.
            Contract.Requires<ArgumentNullException>(point != null, nameof(point));
            Contract.Requires<ArgumentNullException>(arguments != null, nameof(arguments));

            // The answer comes only from the service that owns the point; other registered
            // services are never asked.
            var result = GetInterface(point).Succeeded(point, arguments);

            return result;
        }

        /// <summary>
        /// Returns the type of arguments corresponding to the point.
        /// </summary>
        /// <param name="point">Point.</param>
        /// <returns>A read attempt initialized arguments object of the specified type.</returns>
        public Type GetArgumentsType([NotNull] object point)
        {
            // The point alone selects the service, so two points owned by different services can
            // report different argument types.
            Contract.Requires<ArgumentNullException>(point != null, nameof(point));

            // GetInterface picks the owning service, which then reports the arguments type for
            // this point.
            var result = GetInterface(point).GetArgumentsType(point);
            return result;
        }

        /// <summary>
        /// Returns the type of read parameters corresponding to the point.
        /// </summary>
        /// <param name="point">Point.</param>
        /// <returns>A read parameters object of the specified type.</returns>
        public Type GetParametersType([NotNull] object point)
        {
            // Parameter types are chosen per point in the same way as argument types, through the
            // owning service.
            Contract.Requires<ArgumentNullException>(point != null, nameof(point));

            var result = GetInterface(point).GetParametersType(point);
            return result;
        }
    }
}
