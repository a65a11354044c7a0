using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Compositor that combines multiple subscribe point services.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#if !WindowsCE
    [ComVisible(false)]
#endif
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class SubscribePointServiceCompositor : OperatePointServiceCompositor<ISubscribePointService>, ISubscribePointService
    {
        /// <summary>
        /// Creates a point subscriber.
        /// </summary>
        public IPointSubscriber CreateSubscriber()
        {
            var singleInterface = SingleInterface;
            if (singleInterface == null)
                return new CompositePointSubscriber(this);
            return singleInterface.CreateSubscriber();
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
