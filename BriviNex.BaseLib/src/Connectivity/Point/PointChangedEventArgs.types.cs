using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// Point change event arguments with untyped point, parameters and arguments.
	/// </summary>
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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
