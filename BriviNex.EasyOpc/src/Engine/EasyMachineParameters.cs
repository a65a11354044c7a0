namespace BriviNex.EasyOpc.Engine
{
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#endregion


/// <summary>
/// Contains parameters related to operations that target a specific computer but not a specific OPC server,
/// such as browsing for OPC servers using various methods.
/// </summary>
[InstancesType(typeof(EasyMachineParameters))]
[Instances("BriviNex.EasyOpcClassicFactory.Engine.EasyMachineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_EasyMachineParameters))]
[ComVisible(true)]
[Guid("0A13EC70-7D4B-4155-9AD7-C0401DD3DDC1")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
[MembersFrom(typeof(_Parameters))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString)]
[Designable]
// ReSharper disable once RedundantExtendsListEntry
public class EasyMachineParameters : Parameters, _EasyMachineParameters, INotifyPropertyChanged, IXmlSerializable
{
    #region Default constructor
    /// <summary>
    /// Initializes a new instance of this class using default parameter values.
    /// </summary>
    public EasyMachineParameters()
    {
    }
    #endregion


    #region Copy constructor
    /// <summary>
    /// Initializes a new instance of this class by copying the specified instance.
    /// </summary>
    /// <param name="machineParameters">An instance of <see cref="EasyMachineParameters"/>.</param>
    /// <exception cref="ArgumentNullException"><i>machineParameters</i> is <b>null</b>.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyMachineParameters([NotNull] EasyMachineParameters machineParameters)
    {
        Contract.Requires<ArgumentNullException>(machineParameters != null, nameof(machineParameters));

        // Fields are assigned directly, so the values are not validated again and no
        // PropertyChanged event is raised. This is safe because the source's properties already
        // hold validated values.
        _browseFromRegistry = machineParameters.BrowseFromRegistry;
        _browseViaCategories = machineParameters.BrowseViaCategories;
        _executionContext = machineParameters.ExecutionContext;
        _machineReconnectDelay = machineParameters.MachineReconnectDelay;
        _turnOffActivationSecurity = machineParameters.TurnOffActivationSecurity;
        _turnOffCallSecurity = machineParameters.TurnOffCallSecurity;
        _useCustomSecurity = machineParameters.UseCustomSecurity;
    }
    #endregion


    #region Default
    /// <summary>
    /// The default value for the object.
    /// </summary>
    [NotNull]
    public static EasyMachineParameters Default
    {
        // A new instance is returned on every access, so a caller that modifies it cannot alter
        // the default seen by others.
        get { return new EasyMachineParameters(); }
    }
    #endregion


    #region Equals operator
    /// <summary>
    /// Indicates whether two instances of this class are equal.
    /// </summary>
    /// <param name="machineParameters1">An instance of <see cref="EasyMachineParameters"/>,
    /// or <b>null</b>.</param>
    /// <param name="machineParameters2">An instance of <see cref="EasyMachineParameters"/>,
    /// or <b>null</b>.</param>
    /// <returns>
    /// <b>true</b> if <i>machineParameters1</i> and <i>machineParameters2</i> are equal to each other;
    /// otherwise <b>false</b>.
    /// </returns>
    public static bool operator ==([CanBeNull] EasyMachineParameters machineParameters1,
        [CanBeNull] EasyMachineParameters machineParameters2)
    {
        // ReferenceEquals is used instead of == to avoid recursing into this operator. Two nulls
        // compare equal, and exactly one null compares unequal.
        if (ReferenceEquals(machineParameters1, machineParameters2))
            return true;

        if (ReferenceEquals(machineParameters1, null) || ReferenceEquals(machineParameters2, null))
            return false;

        return machineParameters1.Equals(machineParameters2);
    }
    #endregion


    #region Not-equals operator
    /// <summary>
    /// Indicates whether two instances of this class are not equal.
    /// </summary>
    /// <param name="machineParameters1">An instance of <see cref="EasyMachineParameters"/>,
    /// or <b>null</b>.</param>
    /// <param name="machineParameters2">An instance of <see cref="EasyMachineParameters"/>,
    /// or <b>null</b>.</param>
    /// <returns>
    /// <b>true</b> if <i>machineParameters1</i> and <i>machineParameters2</i> are not equal to each other;
    /// otherwise <b>false</b>.
    /// </returns>
    public static bool operator !=([CanBeNull] EasyMachineParameters machineParameters1,
        [CanBeNull] EasyMachineParameters machineParameters2)
    {
        // Defined through == so that null handling stays identical for both operators.
        return !(machineParameters1 == machineParameters2);
    }
    #endregion


    #region Defaults

    /// <summary>Default value of the <see cref="BrowseFromRegistry"/> property.</summary>
    public const bool DefaultBrowseFromRegistry = true;

    /// <summary>Default value of the <see cref="BrowseViaCategories"/> property.</summary>
    public const bool DefaultBrowseViaCategories = true;

    /// <summary>Default value of the <see cref="ExecutionContext"/> property.</summary>
    public const int DefaultExecutionContext = 20;

    /// <summary>Default value of the <see cref="MachineReconnectDelay"/> property.</summary>
    public const int DefaultMachineReconnectDelay = 5000;

    /// <summary>Default value of the <see cref="TurnOffActivationSecurity"/> property.</summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    public const bool DefaultTurnOffActivationSecurity = false;

    /// <summary>Default value of the <see cref="TurnOffCallSecurity"/> property.</summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    public const bool DefaultTurnOffCallSecurity = false;

    /// <summary>Default value of the <see cref="UseCustomSecurity"/> property.</summary>
    public const bool DefaultUseCustomSecurity = true;

    #endregion


    #region Fields

    // Subscribers are not carried through binary serialization. A deserialized instance starts
    // with no handlers, which OnPropertyChanged tolerates because it checks for null.
    [NonSerialized]
    private PropertyChangedEventHandler _propertyChanged;

    // This field and _turnOffCallSecurity have no initializer and rely on bool defaulting to
    // false. That matches their Default constants only while those constants stay false.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _turnOffActivationSecurity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _turnOffCallSecurity;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _browseFromRegistry = DefaultBrowseFromRegistry;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _browseViaCategories = DefaultBrowseViaCategories;
    // Stored as long even though the range is unsigned 32-bit. The default of 20 is the same value
    // as the 0x14 given in the property remarks.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _executionContext = DefaultExecutionContext;
    private int _machineReconnectDelay = DefaultMachineReconnectDelay;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useCustomSecurity = DefaultUseCustomSecurity;

    #endregion


    #region Properties

    #region ExecutionContext
    /// <summary>
    /// Indicates execution contexts in which the OPCEnum object is to be run.
    /// </summary>
    /// <remarks>
    /// Default value is 0x14.
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException">The value being assigned is out of range.</exception>
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_OPCEnum")]
    [DefaultValue(DefaultExecutionContext)]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(4294967295L)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(4294967296, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-9223372036854775808, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(9223372036854775807, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    public long ExecutionContext
    {
        get { return _executionContext; }
        set
        {
            // The long backing field holds the whole uint range, so 0 through 4294967295 are
            // accepted. Negative values and anything from 4294967296 up throw
            // ArgumentOutOfRangeException before the field changes.
            Contract.Requires<ArgumentOutOfRangeException>((0 <= value) && (value <= uint.MaxValue));

            // Returning early on an equal value means PropertyChanged fires only on a real change.
            // Assigning the current value again raises no event.
            if (value == _executionContext)
                return;
            _executionContext = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region MachineReconnectDelay
    /// <summary>
    /// Machine reconnect delay. Number of milliseconds.
    /// </summary>
    /// <remarks>
    /// The default value is 5000 milliseconds.
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException">The value being assigned is out of range.</exception>
    [Description("Machine reconnect delay. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=" + AssemblyInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + AssemblyInformation.MainAssemblyPublicKeyTokenString, typeof(UITypeEditor))]
    [DefaultValue(DefaultMachineReconnectDelay)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(0)]
    [ValidValue(33333333)]
    [ValidValue(Int32.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    public int MachineReconnectDelay
    {
        get { return _machineReconnectDelay; }
        set
        {
            // Zero is accepted, and the upper bound is int.MaxValue milliseconds. Only negative
            // values throw.
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _machineReconnectDelay)
                return;
            _machineReconnectDelay = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region TurnOffActivationSecurity
    /// <summary>
    /// Indicates that activation security should be turned off when the OPCEnum object is created.
    /// </summary>
    /// <remarks>
    /// Default value is <b>false</b>.
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Description("Indicates that activation security should be turned off when the OPCEnum object is created.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_OPCEnum")]
    [DefaultValue(DefaultTurnOffActivationSecurity)]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool TurnOffActivationSecurity
    {
        get { return _turnOffActivationSecurity; }
        set
        {
            if (value == _turnOffActivationSecurity)
                return;
            _turnOffActivationSecurity = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region TurnOffCallSecurity
    /// <summary>
    /// Sets the authentication level for COM object access to None.
    /// </summary>
    /// <remarks>
    /// Default value is <b>false</b>.
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Description("Sets the authentication level for COM object access to None.")]
    [DefaultValue(DefaultTurnOffCallSecurity)]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool TurnOffCallSecurity
    {
        get { return _turnOffCallSecurity; }
        set
        {
            if (value == _turnOffCallSecurity)
                return;
            _turnOffCallSecurity = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region UseCustomSecurity
    /// <summary>
    /// Indicates that custom security settings should be used for COM object access.
    /// </summary>
    /// <remarks>
    /// Default value is <b>true</b>.
    /// </remarks>
    [Description("Indicates that custom security settings should be used for COM object access.")]
    [DefaultValue(DefaultUseCustomSecurity)]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool UseCustomSecurity
    {
        get { return _useCustomSecurity; }
        set
        {
            if (value == _useCustomSecurity)
                return;
            _useCustomSecurity = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region BrowseFromRegistry
    /// <summary>
    /// Allows direct registry access (local or remote) when browsing for OPC servers.
    /// </summary>
    /// <remarks>
    /// Default value is <b>true</b>.
    /// </remarks>
    [Description("Allows direct registry access (local or remote) when browsing for OPC servers.")]
    [DefaultValue(DefaultBrowseFromRegistry)]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool BrowseFromRegistry
    {
        get { return _browseFromRegistry; }
        set
        {
            if (value == _browseFromRegistry)
                return;
            _browseFromRegistry = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region BrowseViaCategories
    /// <summary>
    /// Allows use of OPCEnum object (local or remote) when browsing for OPC servers.
    /// </summary>
    /// <remarks>
    /// Default value is <b>true</b>.
    /// </remarks>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
    [Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
    [DefaultValue(DefaultBrowseViaCategories)]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool BrowseViaCategories
    {
        get { return _browseViaCategories; }
        set
        {
            if (value == _browseViaCategories)
                return;
            _browseViaCategories = value;
            OnPropertyChanged();
        }
    }
    #endregion

    #endregion


    #region Public methods

    #region CopyTo
    /// <summary>
    /// Copies the <see cref="EasyMachineParameters"/> object to the <see cref="EasyMachineParameters"/> object.
    /// </summary>
    /// <param name="target">The <see cref="EasyMachineParameters"/> object.</param>
    /// <exception cref="ArgumentNullException"><i>target</i> is <b>null</b>.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyMachineParameters target)
    {
        Contract.Requires<ArgumentNullException>(target != null, nameof(target));

        // Each assignment goes through the target's setter, so the target raises one
        // PropertyChanged per value that differs. A listener on the target may observe the copy
        // half done. The target's own subscribers are kept.
        target.BrowseFromRegistry = this.BrowseFromRegistry;
        target.BrowseViaCategories = this.BrowseViaCategories;
        target.ExecutionContext = this.ExecutionContext;
        target.MachineReconnectDelay = this.MachineReconnectDelay;
        target.TurnOffActivationSecurity = this.TurnOffActivationSecurity;
        target.TurnOffCallSecurity = this.TurnOffCallSecurity;
        target.UseCustomSecurity = this.UseCustomSecurity;
    }
    #endregion


    #endregion



    #region Overridden implementations of Object methods


    #region Equals
    /// <summary>Overrides <see cref="Object.Equals(object)"/>.</summary>
    /// <param name="obj">An object to compare it to this instance.</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        // Comparing exact runtime types keeps Equals symmetric: a derived instance never equals a
        // base instance, even when all seven values match. It also makes the cast below succeed.
        if (GetType() != obj.GetType())
            return false;

        return MembersEqual((EasyMachineParameters) obj);
    }
    #endregion


    #region GetHashCode
    /// <summary>Overrides <see cref="Object.GetHashCode()"/>.</summary>
    public override int GetHashCode()
    {
        // This must cover the same members as MembersEqual so that equal instances hash alike.
        // Each bool hashes to 1 or 0, so two flags that swap values cancel out in the XOR and give
        // the same hash. The hash follows the mutable properties, so an instance used as a
        // dictionary key or set member must not be changed while stored there.
        return BrowseFromRegistry.GetHashCode() ^
            BrowseViaCategories.GetHashCode() ^
            ExecutionContext.GetHashCode() ^
            MachineReconnectDelay.GetHashCode() ^
            TurnOffActivationSecurity.GetHashCode() ^
            TurnOffCallSecurity.GetHashCode() ^
            UseCustomSecurity.GetHashCode();
    }
    #endregion


    #endregion


    #region INotifyPropertyChanged
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    /// <remarks>
    /// This event is implemented explicitly to make it thread-safe.
    /// </remarks>
    [Description("Occurs when a property value changes.")]
    public event PropertyChangedEventHandler PropertyChanged
    {
        add
        {
            // From the MSDN Library article 'How to: Implement Custom Events'
            PropertyChangedEventHandler original, assumed;
            do
            {
                original = _propertyChanged;
                PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                // The new list is stored only if no other thread replaced the field since it was
                // read. Otherwise the loop rereads and combines again, so concurrent subscriptions
                // are never lost and no lock is held.
                assumed = Interlocked.CompareExchange(ref _propertyChanged, combined, original);
            } while (assumed != original);
        }
        remove
        {
            // From the MSDN Library article 'How to: Implement Custom Events'
            PropertyChangedEventHandler original, assumed;
            do
            {
                original = _propertyChanged;
                PropertyChangedEventHandler removed = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                // Same compare-and-retry as in add. Removing a handler that was never added leaves
                // the list unchanged and the loop still ends after one pass.
                assumed = Interlocked.CompareExchange(ref _propertyChanged, removed, original);
            } while (assumed != original);
        }
    }
    #endregion



    #region _EasyMachineParameters Members

    string _EasyMachineParameters.DisplayString
    {
        // COM clients get the same text as ToString.
        get { return ToString(); }
    }


    string _EasyMachineParameters.StandardName
    {
        // This forwards to the _Parameters implementation through an interface cast, because an
        // explicit interface member cannot be called by name on this.
        get { return ((_Parameters)this).StandardName; }
        set { ((_Parameters)this).StandardName = value; }
    }

    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
    [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
    int _EasyMachineParameters.ExecutionContext
    {
        // The COM interface exposes this value as a 32-bit int, while the stored value is a long
        // in the range 0 to uint.MaxValue. The unchecked cast keeps the low 32 bits, so values
        // above int.MaxValue come out negative. For example, 4294967295 reads as -1 and 2147483648
        // reads as -2147483648.
        get { return unchecked((int) ExecutionContext); }
        // Casting to uint first reinterprets a negative int as its unsigned bit pattern, and the
        // result then widens to long. For example, -1 becomes 4294967295, so every int a COM
        // client passes lands inside the range the setter accepts, and a value read through the
        // getter above writes back unchanged.
        set { this.ExecutionContext = unchecked((uint) value); }
    }

    // Object.GetType is not virtual, so this returns the actual runtime type, including a derived
    // class.
    Type _EasyMachineParameters.GetType()
    {
        return base.GetType();
    }


#endregion



    #region IXmlSerializable Members

    /// <summary>Returns <b>null</b>; no schema is provided.</summary>
    public XmlSchema GetSchema()
    {
        // Returning null from GetSchema is what the IXmlSerializable contract expects when no
        // schema is supplied.
        return null;
    }


    /// <summary>Reads this object from its XML representation.</summary>
    /// <param name="reader"><see cref="XmlReader"/> to read from.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public void ReadXml(XmlReader reader)
    {
        // MoveToContent skips a declaration, comments and whitespace so that ReadStartElement
        // consumes the wrapper element. WriteXml writes no wrapper, because the serializer writes
        // the outer element itself.
        reader.MoveToContent();
        reader.ReadStartElement();
        this.ReadXmlElement(reader);
        reader.ReadEndElement();
    }


    /// <summary>Writes this object into its XML representation.</summary>
    /// <param name="writer"><see cref="XmlWriter"/> to write to.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public void WriteXml(XmlWriter writer)
    {
        WriteXmlElement(writer);
    }


#endregion


    #region Predefined constants

    /// <summary>XML namespace.</summary>
    private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.Engine";

    #endregion


    #region Protected methods

    #region MembersEqual
    /// <summary>
    /// Indicates whether member by member equality exists between this instance and <i>machineParameters</i>.
    /// </summary>
    /// <param name="machineParameters">An instance of <see cref="EasyMachineParameters"/>.</param>
    /// <returns>
    /// <b>true</b> if <i>machineParameters</i> is member-by-member equal to this instance;
    /// otherwise <b>false</b>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    protected bool MembersEqual([NotNull] EasyMachineParameters machineParameters)
    {
        // A null argument throws ArgumentNullException. Equals never passes null, since it has
        // already rejected null and other types.
        Contract.Requires<ArgumentNullException>(machineParameters != null, nameof(machineParameters));

        return
            (machineParameters.BrowseFromRegistry == this.BrowseFromRegistry) &&
            (machineParameters.BrowseViaCategories == this.BrowseViaCategories) &&
            (machineParameters.ExecutionContext == this.ExecutionContext) &&
            (machineParameters.MachineReconnectDelay == this.MachineReconnectDelay) &&
            (machineParameters.TurnOffActivationSecurity == this.TurnOffActivationSecurity) &&
            (machineParameters.TurnOffCallSecurity == this.TurnOffCallSecurity) &&
            (machineParameters.UseCustomSecurity == this.UseCustomSecurity);
    }
    #endregion


    #region OnPropertyChanged
    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected virtual void OnPropertyChanged([CanBeNull, CallerMemberName] string propertyName = null)
    {
        // Copying the field to a local first means a handler removed on another thread between the
        // null check and the call cannot cause a NullReferenceException. A handler removed at that
        // moment may still receive this one notification.
        PropertyChangedEventHandler handler = _propertyChanged;
        handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion


    #region ReadXmlElement
    /// <summary>
    /// Reads this object from a XML stream. The <b>ReadStartElement</b> and the <b>ReadEndElement</b>
    /// method calls are the responsibility of the code that calls this method.
    /// </summary>
    /// <param name="reader"><see cref="XmlReader"/> to read from.</param>
    /// <exception cref="ArgumentNullException"><i>reader</i> is <b>null</b>.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual void ReadXmlElement([NotNull] XmlReader reader)
    {
        Contract.Requires<ArgumentNullException>(reader != null, nameof(reader));

        // Elements are read strictly in the order WriteXmlElement writes them. Reordering either
        // method, or giving it input in a different order, makes ReadElementContentAs* throw
        // XmlException. Each value goes through its property setter, so an out-of-range
        // ExecutionContext or a negative MachineReconnectDelay throws, and every changed value
        // raises PropertyChanged.
        this.BrowseFromRegistry = reader.ReadElementContentAsBoolean("BrowseFromRegistry", XmlNs);
        this.BrowseViaCategories = reader.ReadElementContentAsBoolean("BrowseViaCategories", XmlNs);
        this.ExecutionContext = reader.ReadElementContentAsLong("ExecutionContext", XmlNs);
        this.MachineReconnectDelay = reader.ReadElementContentAsInt("MachineReconnectDelay", XmlNs);
        this.TurnOffActivationSecurity = reader.ReadElementContentAsBoolean("TurnOffActivationSecurity", XmlNs);
        this.TurnOffCallSecurity = reader.ReadElementContentAsBoolean("TurnOffCallSecurity", XmlNs);
        this.UseCustomSecurity = reader.ReadElementContentAsBoolean("UseCustomSecurity", XmlNs);
    }
    #endregion


    #region WriteXmlElement
    /// <summary>
    /// Writes the contents of this object to a XML stream. No other XML items may be written to
    /// <see cref="XmlWriter"/> and no start or end elements need to be written.
    /// </summary>
    /// <param name="writer"><see cref="XmlWriter"/> to write to.</param>
    /// <exception cref="ArgumentNullException"><i>writer</i> is <b>null</b>.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Contract.Requires<ArgumentNullException>(writer != null, nameof(writer));

        // Element names, order and namespace here must stay in step with ReadXmlElement, or stored
        // XML will no longer read back.
        writer.WriteElementStringAsBoolean("BrowseFromRegistry", XmlNs, this.BrowseFromRegistry);
        writer.WriteElementStringAsBoolean("BrowseViaCategories", XmlNs, this.BrowseViaCategories);
        writer.WriteElementStringAsLong("ExecutionContext", XmlNs, this.ExecutionContext);
        writer.WriteElementStringAsInt("MachineReconnectDelay", XmlNs, this.MachineReconnectDelay);
        writer.WriteElementStringAsBoolean("TurnOffActivationSecurity", XmlNs, this.TurnOffActivationSecurity);
        writer.WriteElementStringAsBoolean("TurnOffCallSecurity", XmlNs, this.TurnOffCallSecurity);
        writer.WriteElementStringAsBoolean("UseCustomSecurity", XmlNs, this.UseCustomSecurity);
    }
    #endregion


    #endregion



}

}
