#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
#endregion

namespace BriviNex.BaseLib
{

// By making EndpointDescriptor non-sealed, we lose some polish in the generated interface name,
// but on the other hand, gain more derived types or wrappers that can inherit from it.

/// <summary>
/// Contains data defining an endpoint.
/// </summary>
///
[Serializable]
[Description("Contains data defining an endpoint.")]
[TypeConverter(typeof(EndpointDescriptorConverter))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_EndpointDescriptor))]
[ComVisible(true)]
[Designable]
[Guid("8B54D2DA-4023-46A1-B5F5-5B4C628E1681")]
[Testing.Instances("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Instances(typeof(EndpointDescriptor))] // #12
// NOTE: For EndpointDescriptor, [KnownType] is used since it contains a non-primitive
//   object property (NetworkSecurity) of type that can be inherited.
[KnownType(typeof(BriviNex.BaseLib.Security.NetworkSecurity))] // #159
[MembersFrom(typeof(_ResourceDescriptor))]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1429:ComInheritanceMembersFromAttribute", MessageId = "ManyInterfacesB")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EndpointDescriptor : ResourceDescriptor, _EndpointDescriptor
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EndpointDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
    [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EndpointDescriptor()
    {
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EndpointDescriptor"/> class.
    /// </summary>
    /// <param name="descriptorString">
    /// String containing a textual representation of the resource descriptor.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public EndpointDescriptor([NotNull] string descriptorString)
        : base(descriptorString)
    {
        Contract.Requires<ArgumentNullException>(descriptorString != null);
        // The resource part is already set by the base constructor; Construct only assigns the
        // default security settings.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EndpointDescriptor"/> class.
    /// </summary>
    /// <param name="uri">
    /// URL giving the information about the endpoint.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EndpointDescriptor([CanBeNull] Uri uri)
        : base(uri)
    {
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EndpointDescriptor"/> class.
    /// </summary>
    /// <param name="resourceDescriptor">
    /// Resource descriptor, defining the resource part of the endpoint descriptor.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
    public EndpointDescriptor([NotNull] ResourceDescriptor resourceDescriptor)
        : base(resourceDescriptor)
    {
        Contract.Requires<ArgumentNullException>(resourceDescriptor != null);
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EndpointDescriptor"/> class.
    /// </summary>
    /// <param name="resourceDescriptor">
    /// Resource descriptor, defining the resource part of the endpoint descriptor.
    /// </param>
    /// <param name="networkSecurity">
    /// Security settings used when connecting to the endpoint.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
    public EndpointDescriptor([NotNull] ResourceDescriptor resourceDescriptor,
        [NotNull] NetworkSecurity networkSecurity)
        : base(resourceDescriptor)
    {
        Contract.Requires<ArgumentNullException>(resourceDescriptor != null);
        Contract.Requires<ArgumentNullException>(networkSecurity != null);
        // The given security settings replace the default instead of being assigned after it, so
        // no intermediate default value is stored.
        Construct(networkSecurity);
    }

    /// <summary>
    /// Gets the default value of the <see cref="NetworkSecurity"/> property.
    /// </summary>
    /// 
    /// <value>
    /// The value of <see cref="BriviNex.BaseLib.Security.NetworkSecurity.NotConfigured"/> static property.
    /// </value>
    ///
    [NotNull]
    public static NetworkSecurity DefaultNetworkSecurity
    {
        // The default is shared, so comparisons against it with == rely on NetworkSecurity's
        // equality rather than on a copy.
        get { return NetworkSecurity.NotConfigured; }
    }

    /// <summary>
    /// Returns (a new instance of) a null description, i.e. a description where all properties are equal to default values.
    /// </summary>
    /// 
    /// <value>
    /// A new default instance of the <see cref="EndpointDescriptor"/> class.
    /// </value>
    ///
    [NotNull]
    public static EndpointDescriptor Null
    {
        // A new instance on every access, so callers can change the result without affecting other
        // users of Null.
        get { return new EndpointDescriptor(); }
    }

    /// <summary>
    /// Determines whether two given <see cref="EndpointDescriptor" /> objects are equal.
    /// </summary>
    /// <param name="left">
    /// The first <see cref="EndpointDescriptor" /> object to compare.
    /// </param>
    /// <param name="right">
    /// The second <see cref="EndpointDescriptor" /> object to compare.
    /// </param>
    /// <returns>
    /// <b>true</b> if the two given <see cref="EndpointDescriptor" /> objects are equal, or <b>false</b> otherwise.
    /// </returns>
    ///
    public static bool operator ==([CanBeNull] EndpointDescriptor left, [CanBeNull] EndpointDescriptor right)
    {
        // If both are identical or both are null, return true
        if (ReferenceEquals(left, right))
            return true;

        // If they represent two actual instances, compare their contents
        if (!ReferenceEquals(left, null) && !ReferenceEquals(right, null))
            return left.Equals(right);

        // Otherwise, they are different
        return false;
    }

    /// <summary>
    /// Determines whether two given <see cref="EndpointDescriptor" /> objects are not equal.
    /// </summary>
    /// <param name="left">
    /// The first <see cref="EndpointDescriptor" /> object to compare.
    /// </param>
    /// <param name="right">
    /// The second <see cref="EndpointDescriptor" /> object to compare.
    /// </param>
    /// <returns>
    /// <b>true</b> if the two given <see cref="EndpointDescriptor" /> objects are not equal, or <b>false</b> otherwise.
    /// </returns>
    ///
    public static bool operator !=([CanBeNull] EndpointDescriptor left, [CanBeNull] EndpointDescriptor right)
    {
        // Defined through == so both operators always agree, including for null operands.
        return !(left == right);
    }

    /// <summary>
    /// Defines an implicit conversion of a string descriptor to a <see cref="EndpointDescriptor" /> object.
    /// </summary>
    /// <param name="descriptorString">
    /// The string representation of BriviNex.BaseLib.EndpointDescriptor object.
    /// </param>
    ///
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
    [CanBeNull]
    public static implicit operator EndpointDescriptor([CanBeNull] string descriptorString)
    {
        // Null text converts to a null descriptor, not to Null; any other text goes through the
        // string constructor.
        return FromString(descriptorString);
    }

    // Static factory methods

    /// <summary>
    /// Initializes a new instance of the <see cref="EndpointDescriptor"/> class to a specified value.
    /// </summary>
    /// <param name="descriptorString">
    /// String containing a textual representation of the resource descriptor.
    /// </param>
    ///
    /// <returns>
    /// Corresponding <see cref="EndpointDescriptor"/> object. For <b>null</b> parameter, returns <b>null</b>.
    /// </returns>
    ///
    [CanBeNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")] // #52
    public static EndpointDescriptor FromString([CanBeNull] string descriptorString)
    {
        // Only null yields null; an empty or other string is handed to the constructor and its
        // parsing rules.
        if (descriptorString != null)
        {
            return new EndpointDescriptor(descriptorString);
        }
        return null;
    }

    // Constructors
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EndpointDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Contract.Requires<ArgumentNullException>(info != null);
        // The serialization constructor reads NetworkSecurity back under the same key that
        // GetObjectData writes; renaming either side breaks round-tripping of stored data.
        // Construct is not called here, so the field is set only from the stream, and
        // GetObjectNotNull is relied on to keep the property's non-null rule.
        NetworkSecurity = info.GetObjectNotNull<NetworkSecurity>("NetworkSecurity");
    }

    /// <summary>
    /// Gets or sets the security settings used when connecting to the endpoint.
    /// </summary>
    /// 
    /// <value>
    /// The <see cref="BriviNex.BaseLib.Security.NetworkSecurity"/> object.
    /// </value>
    ///
    /// <remarks>
    /// Endpoints indicated with <see cref="EndpointDescriptor"/> objects do not always have to explicitly
    /// use OPC or DCOM network security settings. They may use private connections.
    /// <para />
    /// If an endpoint explicitly uses OPC network security, it is indicated by the property in the endpoint object being set to
    /// an object of derived type <see cref="BriviNex.BaseLib.Security.OpcNetworkSecurity"/>.
    /// <para />
    /// If an endpoint explicitly uses DCOM network security, it is indicated by the property in the endpoint object being set to
    /// an object of derived type <see cref="BriviNex.BaseLib.Security.DcomNetworkSecurity"/>.
    /// <para />
    /// If an endpoint does not use secure network connections whatsoever, it is indicated by the property in the endpoint object being set to
    /// an <see cref="BriviNex.BaseLib.Security.NetworkSecurity"/> object itself.
    /// <para />
    /// The default value is given by <see cref="DefaultNetworkSecurity"/>.
    /// </remarks>
    ///
    [Testing.PropertyBehavior(true)]
    [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
    [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.ValidValues("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.ValidValues(typeof(NetworkSecurity))]
    [Description("Security settings used when connecting to the endpoint.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public NetworkSecurity NetworkSecurity
    {
        get { return networkSecurity; }
        set
        {
            // Null is rejected so every reader of the property, including equality, hashing and
            // serialization, can dereference it without checks.
            Contract.Requires<ArgumentNullException>(value != null);
            networkSecurity = value;
        }
    }

    /// <summary>
    /// Clones this object instance and returns the clone.
    /// </summary>
    ///
    /// <returns>
    /// Clone of the object.
    /// </returns>
    ///
    /// <remarks>
    /// The resulting object has the same properties as the original object,
    /// but it is actually a different instance in the object-oriented sense.
    /// <para />
    /// It is different from the implicit copy constructor which returns
    /// a newly allocated instance of the object with all properties
    /// copied from the original object, but they are shared of reference type.
    /// </remarks>
    ///
    [NotNull]
    public EndpointDescriptor Clone()
    {
        // The copy keeps the same NetworkSecurity instance, passed to the constructor that takes
        // it explicitly, so the clone does not fall back to DefaultNetworkSecurity; only the
        // resource part goes through the base copy.
        return new EndpointDescriptor(this, NetworkSecurity);
    }

    // EndpointDescriptor

    /// <summary>
    /// Determines whether the specified System.Object object is equal to this EndpointDescriptor object.
    /// </summary>
    /// <param name="obj">
    /// The System.Object object to compare with the current EndpointDescriptor object.
    /// </param>
    /// <returns>
    /// True if the specified System.Object object is equal to the current EndpointDescriptor object, otherwise False.
    /// </returns>
    ///
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        // Exact runtime type must match, so a derived descriptor never equals a plain
        // EndpointDescriptor even with identical data; this keeps Equals symmetric across
        // subclasses.
        if (GetType() != obj.GetType())
            return false;
        EndpointDescriptor typedObj = (EndpointDescriptor)obj;
        return Equals(typedObj);
    }

    /// <summary>
    /// Serves as a hash function for this EndpointDescriptor type object.
    /// </summary>
    /// <returns>
    /// A hash code for the current EndpointDescriptor object.
    /// </returns>
    ///
    public override int GetHashCode()
    {
        int hashCode = base.GetHashCode();
        // XOR of the base hash with the security hash; the property is never null after
        // construction, so this call does not fail on a constructed instance.
        hashCode = hashCode ^ this.NetworkSecurity.GetHashCode();
        return hashCode;
    }

    #region Implementation of ISerializable

    /// <summary>
    /// Populates a given <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// The object to populate with data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> object to populate with data.
    /// </param>
    ///
    /// <seealso cref="ISerializable.GetObjectData" />
    ///
    // ReSharper disable InvocationIsSkipped
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [System.Security.SecurityCritical] // #330
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Base data is written before NetworkSecurity, so the key set combines both levels in one
        // SerializationInfo.
        Contract.Requires(info != null);

        // Base class
        base.GetObjectData(info, context);

        // Since this method is not supposed to throw, no block of postconditions.

        info.AddValue("NetworkSecurity", NetworkSecurity);
    }
    // ReSharper restore InvocationIsSkipped

    #endregion // ISerializable

    string _EndpointDescriptor.DisplayString
    {
        // The COM display text is the same as ToString, so it follows any override of ToString.
        get { return ToString(); }
    }

    string _EndpointDescriptor.UrlString
    {
        get { return UrlString; }
        set { UrlString = value; }
    }

    #region Helpers

    // Useful also for double-dispatch optimizations
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    protected bool Equals([NotNull] EndpointDescriptor other)
    {
        Contract.Requires<ArgumentNullException>(other != null);
        // Two descriptors are equal only when the resource part and the security settings both
        // match; GetHashCode combines the same two parts so equal objects hash alike.
        bool result =
            base.Equals(other)
            && this.NetworkSecurity.Equals(other.NetworkSecurity)
            ;
        return result;
    }

    // Paired with ShouldSerializeNetworkSecurity by name so designers can offer a reset; it
    // restores the value that the parameterless constructor assigns.
    protected void ResetNetworkSecurity()
    {
        NetworkSecurity = DefaultNetworkSecurity;
    }

    // Returns false exactly when the value equals DefaultNetworkSecurity, so designer code omits a
    // property that a fresh instance would already hold.
    protected bool ShouldSerializeNetworkSecurity()
    {
        // This comparison uses NetworkSecurity's own != operator and equality, not reference
        // identity, so an equal settings object counts as default and is not serialized by the
        // designer.
        return NetworkSecurity != DefaultNetworkSecurity;
    }

    private void Construct()
    {
        Construct(DefaultNetworkSecurity);
    }

    private void Construct([NotNull] NetworkSecurity networkSecurity)
    {
        // Goes through the property setter so the non-null rule is checked during construction
        // too.
        NetworkSecurity = networkSecurity;
    }

    /// <summary>
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    /// 
    /// <returns>
    /// The <see cref="T:System.Type"/> instance that represents the exact runtime type of the current instance.
    /// </returns>
    ///
    Type _EndpointDescriptor.GetType()
    {
        // Exposes the runtime type to COM clients, which cannot reach Object.GetType through the
        // class interface.
        return GetType();
    }

    #endregion

    #region Fields

    private NetworkSecurity networkSecurity;

    #endregion

}
}
