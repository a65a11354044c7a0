using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point
{

/// <summary>
/// Represents a service that is able to create points of no type.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EmptyCreatePointService : ICreatePointService
{
    /// <summary>
    /// Gets the types that are supported by the service.
    /// </summary>
    /// <value>
    /// Empty collection.
    /// </value>
    public System.Collections.Generic.IEnumerable<Type> Types
    {
        get
        {
            // An empty Types collection lets a compositor include this service without it ever
            // claiming a type.
            return Enumerable.Empty<Type>();
        }
    }

    /// <summary>
    /// Creates a point.
    /// </summary>
    /// <param name="type">Type of point.</param>
    /// <returns>A reference to the newly created point object.</returns>
    /// <exception cref="T:System.ArgumentException"><paramref name="type"/> is null or not supported.</exception>
    public object CreateObject(Type type)
    {
        // A null type fails here with ArgumentNullException, before the ArgumentException below.
        Contract.Requires<ArgumentNullException>(type != null, "type");

        // Every non-null type is rejected, since this service supports none. The type name is
        // formatted into the message using the current culture.
        throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Empty create point service cannot create a point of type \"{0}\".", type));
    }
}

}
