using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.UnitTestLib.Testers;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// Point change event arguments with untyped point, parameters and arguments.
	/// </summary>
	[Tester(typeof(PropertyBehaviorTester))]
    [Tester(typeof(InvalidDataMemberTester))]
    [Tester(typeof(ValidDataMemberTester))]
    [Tester(typeof(EquivalenceTester))]
    [Tester(typeof(DataContractSerializationTester))]
    [Tester(typeof(XmlSerializationTester))]
    [Tester(typeof(BinarySerializationTester))]
#if !WindowsCE
    [ComVisible(false)]
#endif
	[CLSCompliant(true)]
	public class PointChangedEventArgs : PointChangedEventArgs<object, object, object>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PointChangedEventArgs" /> class.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="point">The point.</param>
		/// <param name="parameters">The parameters.</param>
		/// <param name="arguments">The arguments.</param>
		public PointChangedEventArgs([CanBeNull] object state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
			: base(state, point, parameters, arguments)
		{
			var contractValueOfPoint = point;
			if (contractValueOfPoint == null)
				throw new System.ArgumentNullException("point");
			var contractValueOfParameters = parameters;
			if (contractValueOfParameters == null)
				throw new System.ArgumentNullException("parameters");
			var contractValueOfArguments = arguments;
			if (contractValueOfArguments == null)
				throw new System.ArgumentNullException("arguments");
		}
	}
}
