using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point
{

/// <summary>
/// Represents a single act of a point.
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
public class ActRecord
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="point">Point object.</param>
    /// <param name="parameters">Entity that determines the object related to the point.</param>
    /// <param name="arguments">Operation arguments.</param>
    public ActRecord([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
    {
        // All three values are required, and the properties have private setters, so a record is
        // immutable after construction and never holds null.
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
        Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

        // The values are stored by reference, so later changes to these objects by the caller are
        // seen by whoever performs the record.
        this.Point = point;
        this.Parameters = parameters;
        Arguments = arguments;
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Operation arguments that were the input to the creation of the point.
    /// </summary>
    [NotNull]
    public object Arguments { get; private set; }

    /// <summary>
    /// Entity that determines the object related to the point.
    /// </summary>
    [NotNull]
    public object Parameters { get; private set; }

    /// <summary>
    /// Point object.
    /// </summary>
    [NotNull]
    public object Point { get; private set; }

    #endregion

}

}
