using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
/// <summary>
/// Specifies how various operations are performed on OPC Alarms&Events servers.
/// </summary>
[ComVisible(true)]
[Guid("4F957EAA-DDE4-470F-9E1C-F2640E5A387A")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AEClientMode))]
[Description(@"Specifies how various operations are performed on OPC Alarms&Events servers.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(AEClientMode))]
[Serializable]
[MembersFrom(typeof(_Parameters))]
[Designable]
[CLSCompliant(true)]
public class AEClientMode : Parameters, _AEClientMode
{

 #region Construction and destruction

  /// <summary>
  /// Default constructor - creates an object with default properties.
  /// </summary>
  [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
  [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
  [SecuritySafeCritical]
  public AEClientMode()
  {
  }


  /// <summary>
  /// Copy constructor - creates an object with properties copied from another instance.
  /// </summary>
  /// <param name="mode">
  /// Instance to get the properties from.
  /// </param>
  [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
  [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
  public AEClientMode([NotNull] AEClientMode mode)
  : this()
  {
    // The type declares no settings, so after the null check the new instance already equals the
    // source under Equals.
    if (mode == null)
      throw new ArgumentNullException(nameof(mode), "value != null");
  }

 #endregion


 #region Public methods

  /// <summary>
  /// Returns a new instance of this type, in the default state.
  /// </summary>
  /// <returns>
  /// A new instance of this type, in the default state.
  /// </returns>
  [NotNull]
  public static AEClientMode Default => new AEClientMode();


  /// <summary>
  /// Compares two instances of this type, and returns a Boolean value indicating whether they are equal.
  /// </summary>
  /// <param name="clientMode1">
  /// First instance to compare.
  /// </param>
  /// <param name="clientMode2">
  /// Second instance to compare.
  /// </param>
  /// <returns>
  /// True if the instance is the same, false otherwise.
  /// </returns>
  public static bool operator == ([CanBeNull] AEClientMode clientMode1, [CanBeNull] AEClientMode clientMode2)
  {
    // This also covers two nulls, which count as equal.
    if (ReferenceEquals(clientMode1, clientMode2))
      return true;
    // At this point exactly one side is null.
    if (ReferenceEquals(clientMode1, null) || ReferenceEquals(clientMode2, null))
      return false;
    return clientMode1.Equals(clientMode2);
  }


  /// <summary>
  /// Compares two instances of this type, and returns a Boolean value indicating whether they are different.
  /// </summary>
  /// <param name="clientMode1">
  /// First instance to compare.
  /// </param>
  /// <param name="clientMode2">
  /// Second instance to compare.
  /// </param>
  /// <returns>
  /// True if the instance is different, false otherwise.
  /// </returns>
  public static bool operator != ([CanBeNull] AEClientMode clientMode1, [CanBeNull] AEClientMode clientMode2)
  {
    // This is defined through == so the two operators can never disagree.
    return !(clientMode1 == clientMode2);
  }


  [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
  public void CopyTo([NotNull] AEClientMode target)
  {
    if (target == null)
      throw new ArgumentNullException(nameof(target), "value != null");
  }


  /// <summary>
  /// This method overrides <c>Object.Equals</c>, and is typically used when multiple instances
  /// of a reference type need to be compared for equality.
  /// </summary>
  /// <param name="obj">
  /// Object to compare the instance with.
  /// </param>
  /// <returns>
  /// true if the <paramref name="obj"/> is equal to the current instance; otherwise, false.
  /// </returns>
  /// <seealso cref="MembersEqual"/>
  public override bool Equals(object obj)
  {
    // This requires an exact runtime type match rather than "is", so an instance of a derived type
    // never equals a base instance and Equals stays symmetric.
    if (obj == null || GetType() != obj.GetType())
      return false;

    return MembersEqual((AEClientMode) obj);
  }


  /// <summary>
  /// The method overrides <see cref="M:Object.GetHashCode"/>.
  /// </summary>
  /// <returns>
  /// Hash code that is suitable for use in hashing algorithms and data structures such as a hash table.
  /// </returns>
  public override int GetHashCode()
  {
    // Any two instances of this type compare equal because MembersEqual has nothing to check, so
    // one constant hash keeps equal objects hashing alike.
    return 0;
  }


  /// <summary>
  /// Occurs when a property value changes.
  /// </summary>
  [Description(@"Occurs when a property value changes.")]
  public event PropertyChangedEventHandler PropertyChanged
  {
    // Subscribing is lock-free. The handler list is rebuilt with Delegate.Combine and stored only
    // if the field still holds the list it was built from. If another subscriber races in, the
    // exchange fails and the loop retries on the latest list, so no handler is lost.
    add
    {
      PropertyChangedEventHandler handler = this.PropertyChangedEventHandler;
      PropertyChangedEventHandler comparand;
      do
      {
        comparand = handler;
        PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
        // CompareExchange returns the value the field held before the call, which equals the
        // comparand only when this update took effect.
        handler = Interlocked.CompareExchange(ref this.PropertyChangedEventHandler, value2, comparand);
      }
      while (ReferenceEquals(handler, comparand) == false);
    }
    // Unsubscribing uses the same retry loop. Removing a handler that is not subscribed leaves the
    // list unchanged, and removing the last one leaves the field null.
    remove
    {
      PropertyChangedEventHandler handler = this.PropertyChangedEventHandler;
      PropertyChangedEventHandler comparand;
      do
      {
        comparand = handler;
        PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
        handler = Interlocked.CompareExchange(ref this.PropertyChangedEventHandler, value2, comparand);
      }
      while (ReferenceEquals(handler, comparand) == false);
    }
  }


  // COM clients get the ToString text through this explicit member.
  string _AEClientMode.DisplayString => ToString();


  /// <summary>
  /// The standard name of the instance.
  /// </summary>
  /// <remarks>
  /// This property typically generates constant results during the lifetime of the object.
  /// The value is commonly used in compliance with the standard conventions such as COM or .NET.
  /// </remarks>
  string _AEClientMode.StandardName
  {
    // This forwards to the _Parameters implementation so both interfaces see the same value.
    get { return ((_Parameters)this).StandardName; }
    set { ((_Parameters)this).StandardName = value; }
  }

 #endregion


 #region Protected methods

  /// <summary>
  /// This method forms a part of the <see cref="overload:Equals"/> implementation that deals with the elements
  /// declared by the current type. This method shall return true if the elements match.
  /// </summary>
  /// <param name="clientMode">
  /// Reference to the instance that is to be compared with.
  /// </param>
  /// <returns>
  /// True if the elements match, false otherwise.
  /// </returns>
  [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
  [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
  protected bool MembersEqual([NotNull] AEClientMode clientMode)
  {
    if (clientMode == null)
      throw new ArgumentNullException(nameof(clientMode), "value != null");
    // Any property declared on this type must be compared here and also copied in CopyTo and the
    // copy constructor, or equality and copying fall out of step.
    var result = true;
    return result;
  }


  /// <summary>
  /// Reports a change to a property.
  /// </summary>
  /// <param name="propertyName">
  /// A name of the property that has changed.
  /// </param>
  [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
  protected virtual void OnPropertyChanged([CanBeNull(), CallerMemberName] string propertyName = null)
  {
    // The field is read once into a local so that an unsubscribe between the null test and the
    // call cannot make the call go through null.
    PropertyChangedEventHandler copy = this.PropertyChangedEventHandler;
    if (copy != null)
      copy(this, new PropertyChangedEventArgs(propertyName));
  }

 #endregion


  // This explicit implementation lets COM clients obtain the runtime type of the object through
  // _AEClientMode.
  Type _AEClientMode.GetType()
  {
    return base.GetType();
  }

 #region Private fields

  // Subscribers are left out of binary serialization, so a deserialized instance starts with no
  // handlers and subscriber objects are not dragged into the stream.
  [NonSerialized]
  private PropertyChangedEventHandler PropertyChangedEventHandler;

 #endregion

}

}
