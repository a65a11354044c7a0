using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Compositor that combines multiple write point services.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
#if !WindowsCE
    [ComVisible(false)]
#endif
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class WritePointServiceCompositor : OperatePointServiceCompositor<IWritePointService>, IWritePointService
    {
        /// <summary>
        /// Creates a point writer.
        /// </summary>
        public IPointWriter CreateWriter()
        {
            var singleInterface = SingleInterface;
            if (singleInterface == null)
                return new CompositePointWriter(this);
            return singleInterface.CreateWriter();
        }

        /// <summary>
        /// Determines whether a call returning the specified arguments succeeded.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="arguments">The arguments for which to make the determination.</param>
        public bool Succeeded(object point, object arguments)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");
            var contractValueOfArguments = arguments;
            if (contractValueOfArguments == null) throw new ArgumentNullException("arguments");

            bool result = GetInterface(point).Succeeded(point, arguments);
            return result;
        }

        /// <summary>
        /// Gets the type of the arguments that the instance works with for the given point.
        /// </summary>
        /// <param name="point">The point.</param>
        public Type GetArgumentsType(object point)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");

            Type result = GetInterface(point).GetArgumentsType(point);
            return result;
        }

        /// <summary>
        /// Gets the type of the parameter structure for the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Type of the parameter structure for the specified point.</returns>
        public Type GetParametersType(object point)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");

            Type result = GetInterface(point).GetParametersType(point);
            return result;
        }
    }
}
