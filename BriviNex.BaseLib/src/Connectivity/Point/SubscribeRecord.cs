using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point
{

/// <summary>
/// Represents a single subscribe to a point.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class SubscribeRecord : ActRecord
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="state">Application-specific state that is passed back in the
    /// notification, via second argument "StateFromSubscribe" of PointChanged event.
    /// The don't-care value is null.</param>
    /// <param name="point">Point object.</param>
    /// <param name="parameters">Entity that determines the object related to the point.</param>
    /// <param name="arguments">Operation arguments.</param>
    public SubscribeRecord([CanBeNull] object state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        : base(point, parameters, arguments)
    {
        // These checks repeat the base constructor's checks as contracts on this constructor.
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
        Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

        // State may be null, which stands for "don't care". It is the only value this record adds
        // to ActRecord.
        State = state;
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Gets the value of the <see cref="State" /> property.
    /// </summary>
    /// <returns>
    /// Application-specific state that is passed back in the
    /// notification, via second argument "StateFromSubscribe" of PointChanged event.
    /// </returns>
    [CanBeNull]
    public object State
    {
        get;
        private set;
    }

    #endregion
}

}
