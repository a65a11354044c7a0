using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

#pragma warning disable 1591 // missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
// ========================================================================

/// <summary>
/// Holds an OPC server descriptor and event subscription parameters as parameters to a subscription operation.
/// </summary>
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Keeps the constructor list shorter.")]
[Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AEEventsSubscriptionArguments)),
 SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "Keeps the API simpler and more intuitive")]
[Guid("5C3A4D2E-CFBF-4BEE-8A3D-73D0F22F46BA")]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.AEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(true), CLSCompliant(true), Designable]
[Description("Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.")]
public partial class AEEventsSubscriptionArguments : OperationArguments, _AEEventsSubscriptionArguments
{
    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as parameters to a subscription operation.
    /// </summary>
    public AEEventsSubscriptionArguments()
        : this(DefaultServerDescriptor, DefaultSubscriptionParameters, DefaultRefreshWhenActive, null)
    {
    }

    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as parameters to a subscription operation.
    /// This is the copy-constructor.
    /// </summary>
    /// <param name="eventsSubscriptionArguments">Specifies the events subscription arguments which to copy.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Checked to be safe.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Contract requirement ensures this is safe.")]
    public AEEventsSubscriptionArguments([NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments)
        : base(eventsSubscriptionArguments?.State)
    {
        // The debug assertion stops a debug build at the caller before the contract check raises
        // ArgumentNullException.
        Debug.Assert(eventsSubscriptionArguments != null);
        Contract.Requires<ArgumentNullException>(eventsSubscriptionArguments != null, nameof(eventsSubscriptionArguments));
        // The source is assumed to already hold non-null values, so the assignments below can use
        // the setters without tripping their own null checks.
        Contract.Requires<ArgumentException>(eventsSubscriptionArguments.ServerDescriptor != null);
        Contract.Requires<ArgumentException>(eventsSubscriptionArguments.SubscriptionParameters != null);

        // The references are shared with the source rather than cloned, so changing the source's
        // descriptor or parameters afterwards also affects this instance.
        this.ServerDescriptor = eventsSubscriptionArguments.ServerDescriptor;
        this.SubscriptionParameters = eventsSubscriptionArguments.SubscriptionParameters;
        // The user state is not copied here because the base copy constructor above takes care of
        // it.
        this.RefreshWhenActive = eventsSubscriptionArguments.RefreshWhenActive;
    }

    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.
    /// </summary>
    /// <param name="serverDescriptor">Specifies the OPC server descriptor.</param>
    /// <param name="subscriptionParameters">Specifies the event subscription parameters.</param>
    /// <param name="refreshWhenActive">Specifies the value of the RefreshWhenActive property.</param>
    /// <param name="state">Specifies the user-defined state.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Checked to be safe.")]
    public AEEventsSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
        [CanBeNull] object state)
        : base(state)
    {
        // Both references must be non-null because the property getters promise a non-null result.
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
        Contract.Requires<ArgumentNullException>(subscriptionParameters != null, nameof(subscriptionParameters));

        this.ServerDescriptor = serverDescriptor;
        this.SubscriptionParameters = subscriptionParameters;
        this.RefreshWhenActive = refreshWhenActive;
    }

    /// <summary>
    /// The overloads that take a machine name and server class all forward to a wider overload and
    /// only restate its preconditions here.
    /// </summary>
    public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
        [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory, bool active)
        : this(machineName, serverClass, notificationRate, state, filter, returnedAttributesByCategory, active, true)
    {
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        // The notification rate must pass AEUtilities.IsValidNotificationRate; anything else is
        // rejected with ArgumentOutOfRangeException.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
        Contract.Requires<ArgumentNullException>(filter != null, nameof(filter));
        Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, nameof(returnedAttributesByCategory));
    }

    /// <summary>
    /// This passes true for the trailing flag, so a subscription built this way starts active.
    /// </summary>
    public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
        [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        : this(machineName, serverClass, notificationRate, state, filter, returnedAttributesByCategory, true)
    {
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
        Contract.Requires<ArgumentNullException>(filter != null, nameof(filter));
        Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, nameof(returnedAttributesByCategory));
    }

    /// <summary>
    /// Without a state argument, the user state is null.
    /// </summary>
    public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate)
        : this(machineName, serverClass, notificationRate, null)
    {
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
    }

    /// <summary>
    /// Constructor, used by deserialization.
    /// </summary>
    /// <param name="info">Specifies the information with which to populate the instance.</param>
    /// <param name="context">Specifies the streaming context for the instance.</param>
    // Do not make private, as some serializers still need to call it via reflection.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Checked to be safe.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Contract requirement ensures this is safe.")]
    protected AEEventsSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The keys read here must match the names written in GetObjectData; renaming a property
        // changes its key and breaks reading of streams that were already saved.
        Contract.Requires<ArgumentNullException>(info != null, nameof(info));
        // GetObjectNotNull keeps the non-null rule of these properties when an instance is rebuilt
        // from a stream.
        this.ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>(nameof(ServerDescriptor));
        this.SubscriptionParameters = info.GetObjectNotNull<AESubscriptionParameters>(nameof(SubscriptionParameters));
        this.RefreshWhenActive = info.GetBoolean(nameof(RefreshWhenActive));
    }

#region Public Static Properties

    /// <summary>
    /// Gets a new <see cref="ServerDescriptor"/> object with default settings.
    /// </summary>
    /// <remarks>
    /// This indicates the default <see cref="BriviNex.EasyOpc.ServerDescriptor.MachineName"/> and <see cref="BriviNex.EasyOpc.ServerDescriptor.ServerId"/>.
    /// </remarks>
    [NotNull]
    public static ServerDescriptor DefaultServerDescriptor
    {
        // The getter returns ServerDescriptor.Null. Reset and ShouldSerialize below compare
        // against this value to decide what counts as default.
        get
        {
            Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

            return ServerDescriptor.Null;
        }
    }

    /// <summary>
    /// Gets a new <see cref="AESubscriptionParameters"/> object with default settings.
    /// </summary>
    /// <remarks>
    /// This indicates the default <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionParameters.SubscriptionType"/>,
    /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionParameters.RequestedBufferTime"/>,
    /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionParameters.RequestedMaximumResponseTime"/>,
    /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionParameters.RevisedBufferTime"/>, and
    /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionParameters.RevisedMaximumResponseTime"/> properties.
    /// </remarks>
    [NotNull]
    public static AESubscriptionParameters DefaultSubscriptionParameters
    {
        // The getter returns AESubscriptionParameters.Default, which is the baseline used by
        // ResetSubscriptionParameters and ShouldSerializeSubscriptionParameters.
        get
        {
            Contract.Ensures(Contract.Result<AESubscriptionParameters>() != null);

            return AESubscriptionParameters.Default;
        }
    }

#endregion

#region Public Operators

    /// <summary>
    /// Indicates whether the specified instances are identical.
    /// </summary>
    /// <remarks>
    /// The comparison procedure takes field types into consideration.
    /// </remarks>
    /// <param name="left">Specifies the left operand to the equality test.</param>
    /// <param name="right">Specifies the right operand to the equality test.</param>
    /// <returns>
    /// True if the specified instances are identical, false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] AEEventsSubscriptionArguments left, [CanBeNull] AEEventsSubscriptionArguments right)
    {
        // Object.ReferenceEquals is okay here, because we want to know whether the object references are the same.
        // ReSharper disable once PossibleNullReferenceException

        if (ReferenceEquals(left, right))
            return true;
        // The case where both are null is already handled by the reference check above, so this
        // only catches the case where exactly one side is null.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            return false;

        // This is a virtual call, so an operand of a derived type is compared with that type's
        // Equals, which includes its extra fields.
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether the specified instances are different.
    /// </summary>
    /// <remarks>
    /// The comparison procedure takes field types into consideration.
    /// </remarks>
    /// <param name="left">Specifies the left operand to the inequality test.</param>
    /// <param name="right">Specifies the right operand to the inequality test.</param>
    /// <returns>
    /// True if the specified instances are NOT identical, false otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] AEEventsSubscriptionArguments left, [CanBeNull] AEEventsSubscriptionArguments right)
    {
        // Defining this through == keeps the two operators consistent, including when null is
        // involved.
        return !(left == right);
    }

#endregion

    /// <summary>
    /// Gets or sets the OPC server descriptor that is an argument to the operation.
    /// </summary>
    [PropertyBehavior(true)]
    // .NET type design patterns: Cannot be set to null.
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(ServerDescriptor))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
    public ServerDescriptor ServerDescriptor
    {
        get
        {
            Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

            return this._serverDescriptor;
        }
        set
        {
            // Null is refused here and in the constructors, so the getter's non-null guarantee
            // holds for the whole lifetime of the object.
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));

            this._serverDescriptor = value;
        }
    }

    /// <summary>
    /// Subscription parameters to be used when the subscription is created.
    /// </summary>
    [PropertyBehavior(true)]
    // .NET type design patterns: Cannot be set to null.
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(AESubscriptionParameters))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Subscription parameters to be used when the subscription is created.")]
    public AESubscriptionParameters SubscriptionParameters
    {
        get
        {
            Contract.Ensures(Contract.Result<AESubscriptionParameters>() != null);

            return this._subscriptionParameters;
        }
        set
        {
            // Null is refused on the same terms as ServerDescriptor.
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));

            this._subscriptionParameters = value;
        }
    }

    /// <summary>
    /// When set, the subscription will automatically perform a Refresh after each successful connection to the server.
    /// </summary>
    [PropertyBehavior(true)]
    [DefaultValue(DefaultRefreshWhenActive)]
    [ValidValue(true)]
    [ValidValue(false)]
    [Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")]
    public bool RefreshWhenActive { get; set; }

#region Public Methods

    /// <summary>
    /// Equality compares field values, not references.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        // The exact runtime types must match. An AEEventsSubscriptionArguments is therefore never
        // equal to an EasyAEEventsSubscriptionArguments, even when every shared field agrees, and
        // the result stays symmetric.
        if (this.GetType() != obj.GetType())
            return false;

        // ReSharper disable once PossibleNullReferenceException
        AEEventsSubscriptionArguments that = (AEEventsSubscriptionArguments)obj;
        // The descriptor and parameters are compared with == as defined for their own types. The
        // base comparison runs first, so fields held by OperationArguments also take part.
        return
            base.Equals(that) &&
            that.ServerDescriptor == this.ServerDescriptor &&
            that.SubscriptionParameters == this.SubscriptionParameters &&
            that.RefreshWhenActive == this.RefreshWhenActive;
    }

    /// <summary>
    /// The hash must use the same fields as Equals, so that equal instances always produce equal
    /// hashes. For example, two instances that differ only in RefreshWhenActive mix in
    /// true.GetHashCode() (1) versus false.GetHashCode() (0), which gives hashes that differ in the
    /// lowest bit.
    /// </summary>
    public override int GetHashCode()
    {
        // Mixing with XOR is order-independent, so two component hashes that happen to be equal
        // cancel each other out. Equality is still decided by Equals.
        return
            base.GetHashCode() ^
            this.ServerDescriptor.GetHashCode() ^
            this.SubscriptionParameters.GetHashCode() ^
            this.RefreshWhenActive.GetHashCode();
    }

#endregion

    /// <summary>
    /// GetObjectData is marked SecurityCritical to match the critical ISerializable.GetObjectData
    /// it overrides.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Usual pattern for handling serialization. http://getcodecontracts.com/forums/support/serializable-objects-incorrectly-invalidates-postconditions-when-using-contracts-invariants/4067")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Contract requirement ensures this is safe.")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Contract.Requires<ArgumentNullException>(info != null, nameof(info));

        // Base data is written first so that the deserialization constructor, which also starts
        // with the base, finds it under the base's keys.
        base.GetObjectData(info, context);
        // The names written here are the keys the deserialization constructor reads, so both
        // places have to change together.
        info.AddValue(nameof(ServerDescriptor), this.ServerDescriptor);
        info.AddValue(nameof(SubscriptionParameters), this.SubscriptionParameters);
        info.AddValue(nameof(RefreshWhenActive), this.RefreshWhenActive);
    }
#region _AEEventsSubscriptionArguments Members

    /// <summary>
    /// This is exposed only through the COM interface and mirrors ToString.
    /// </summary>
    string _AEEventsSubscriptionArguments.DisplayString
    {
        get
        {
            return this.ToString();
        }
    }

#region Private Methods

    /// <summary>
    /// The designer finds Reset and ShouldSerialize methods by their name pattern, so renaming the
    /// property also means renaming these.
    /// </summary>
    private void ResetServerDescriptor()
    {
        this.ServerDescriptor = DefaultServerDescriptor;
    }

    private bool ShouldSerializeServerDescriptor()
    {
        // A value equal to the default is left out of designer serialization.
        return this.ServerDescriptor != DefaultServerDescriptor;
    }

    private void ResetSubscriptionParameters()
    {
        this.SubscriptionParameters = DefaultSubscriptionParameters;
    }

    private bool ShouldSerializeSubscriptionParameters()
    {
        // This uses the equality defined for AESubscriptionParameters.
        return this.SubscriptionParameters != DefaultSubscriptionParameters;
    }


#endregion

#region _AEEventsSubscriptionArguments Members
    // Methods

    Type _AEEventsSubscriptionArguments.GetType()
    {
        // This makes the runtime type reachable through the COM interface.
        return base.GetType();
    }

#endregion
#endregion


#region Private Fields

    /// <summary>
    /// These fields are hidden in the debugger because the public properties already show the same
    /// values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ServerDescriptor _serverDescriptor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AESubscriptionParameters _subscriptionParameters;

    /// <summary>
    /// This is a const, so its value is compiled into callers and into the DefaultValue attribute;
    /// changing it requires those callers to be recompiled.
    /// </summary>
    public const bool DefaultRefreshWhenActive = false;

#endregion
}


// ========================================================================

/// <summary>
/// Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as parameters to a subscription operation.
/// </summary>
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Keeps the constructor list shorter.")]
[Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_EasyAEEventsSubscriptionArguments)),
 SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "Keeps the API simpler and more intuitive")]
[Guid("5F7F0F43-DD9F-4F74-A0F7-90057400D531")]
[Instances(typeof(EasyAEEventsSubscriptionArguments))]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[MembersFrom(typeof(_AEEventsSubscriptionArguments))]
[ComVisible(true), CLSCompliant(true), Designable]
[Description("Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.")]
public partial class EasyAEEventsSubscriptionArguments : AEEventsSubscriptionArguments, _EasyAEEventsSubscriptionArguments
{
#region Constructors

    /// <summary>
    /// Constructs an instance at its default state.
    /// </summary>
    public EasyAEEventsSubscriptionArguments()
        : this(ServerDescriptor.Null, AESubscriptionParameters.Default, true, null, null)
    {
    }

    /// <summary>
    /// Constructs an instance that is a copy of the specified instance, with the specified callback.
    /// </summary>
    /// <param name="eventsSubscriptionArguments">Specifies the events subscription arguments which to copy.</param>
    /// <param name="callback">Specifies the callback method or closure.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Contract requirement ensures this is safe.")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Checked to be safe.")]
    public EasyAEEventsSubscriptionArguments([NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments, [CanBeNull] EasyAENotificationEventHandler callback)
        : base(eventsSubscriptionArguments)
    {
        // The assertion and contract guard the copy; the base copy constructor has its own
        // non-null requirements for the source's descriptor and parameters.
        Debug.Assert(eventsSubscriptionArguments != null);
        Contract.Requires<ArgumentNullException>(eventsSubscriptionArguments != null, nameof(eventsSubscriptionArguments));

        // The callback is taken from the argument and never from the source, because the source's
        // type has no callback.
        this.Callback = callback;
    }

    /// <summary>
    /// Constructs an instance with specified server descriptor, subscription parameters, refresh-when-active flag,
    /// callback, and state.
    /// </summary>
    /// <param name="serverDescriptor">Specifies the OPC server descriptor.</param>
    /// <param name="subscriptionParameters">Specifies the event subscription parameters.</param>
    /// <param name="refreshWhenActive">Specifies the value of the RefreshWhenActive property.</param>
    /// <param name="callback">The callback.</param>
    /// <param name="state">Specifies the user-defined state.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Checked to be safe.")]
    public EasyAEEventsSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
        [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state)
        : base(serverDescriptor, subscriptionParameters, refreshWhenActive, state)
    {
        // These preconditions repeat the base constructor's non-null requirements for this
        // overload.
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
        Contract.Requires<ArgumentNullException>(subscriptionParameters != null, nameof(subscriptionParameters));

        this.Callback = callback;
    }

    /// <summary>
    /// Constructs an instance with specified server descriptor, subscription parameters, refresh-when-active flag,
    /// and state.
    /// </summary>
    /// <param name="serverDescriptor">Specifies the OPC server descriptor.</param>
    /// <param name="subscriptionParameters">Specifies the event subscription parameters.</param>
    /// <param name="refreshWhenActive">Specifies the value of the RefreshWhenActive property.</param>
    /// <param name="state">Specifies the user-defined state.</param>
    public EasyAEEventsSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
        [CanBeNull] object state)
        : this(serverDescriptor, subscriptionParameters, refreshWhenActive, null, state)
    {
        // The chained constructor has already set these three properties with the same values.
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
        Contract.Requires<ArgumentNullException>(subscriptionParameters != null, nameof(subscriptionParameters));
        this.ServerDescriptor = serverDescriptor;
        this.SubscriptionParameters = subscriptionParameters;
        // Callback remains null in this overload.
        this.RefreshWhenActive = refreshWhenActive;
    }

    /// <summary>
    /// Constructs an instance with specified machine name, server class, notification rate, callback, state, and additional
    /// subscription parameters.
    /// </summary>
    /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
    /// <param name="serverClass">Specifies the class of the server.</param>
    /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
    /// <param name="callback">The callback.</param>
    /// <param name="state">Specifies the user-defined state.</param>
    /// <param name="filter">Specifies the event filter which defines the notification behaviors of the client subscription.</param>
    /// <param name="returnedAttributesByCategory">Specifies the set of all attributes on a condition-related event that the
    /// client would like delivered to him whenever an event occurs on an area for which the client has requested event notification.
    /// Condition-related events also return simple event attributes. If no condition-related event occurs during the lifetime
    /// of the subscription, the client will receive no attributes.</param>
    /// <param name="active">Indicates whether the <see cref="EasyAESubscription"/> object should initially be in the Active state.</param>
    public EasyAEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
        [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory, bool active)
        : this(machineName, serverClass, notificationRate, callback, state, filter, returnedAttributesByCategory, active, true)
    {
        // This forwards to a wider overload with a trailing true, and the preconditions are
        // restated so that callers see them.
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
        Contract.Requires<ArgumentNullException>(filter != null, nameof(filter));
        Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, nameof(returnedAttributesByCategory));
    }

    /// <summary>
    /// Constructs an instance with specified machine name, server class, notification rate, state, and additional
    /// subscription parameters.
    /// </summary>
    /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
    /// <param name="serverClass">Specifies the class of the server.</param>
    /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
    /// <param name="state">Specifies the user-defined state.</param>
    /// <param name="filter">Specifies the event filter which defines the notification behaviors of the client subscription.</param>
    /// <param name="returnedAttributesByCategory">Specifies the set of all attributes on a condition-related event that the
    /// client would like delivered to him whenever an event occurs on an area for which the client has requested event notification.
    /// Condition-related events also return simple event attributes. If no condition-related event occurs during the lifetime
    /// of the subscription, the client will receive no attributes.</param>
    /// <param name="active">Indicates whether the <see cref="EasyAESubscription"/> object should initially be in the Active state.</param>
    public EasyAEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
        [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory, bool active)
        : this(machineName, serverClass, notificationRate, null, state, filter, returnedAttributesByCategory, active, true)
    {
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
        Contract.Requires<ArgumentNullException>(filter != null, nameof(filter));
        Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, nameof(returnedAttributesByCategory));
    }

    /// <summary>
    /// Constructs an instance with specified machine name, server class, notification rate, callback, state, and additional
    /// subscription parameters.
    /// </summary>
    /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
    /// <param name="serverClass">Specifies the class of the server.</param>
    /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
    /// <param name="callback">The callback.</param>
    /// <param name="state">Specifies the user-defined state.</param>
    /// <param name="filter">Specifies the event filter which defines the notification behaviors of the client subscription.</param>
    /// <param name="returnedAttributesByCategory">Specifies the set of all attributes on a condition-related event that the
    /// client would like delivered to him whenever an event occurs on an area for which the client has requested event notification.
    /// Condition-related events also return simple event attributes. If no condition-related event occurs during the lifetime
    /// of the subscription, the client will receive no attributes.</param>
    public EasyAEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback,
        [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        : this(machineName, serverClass, notificationRate, callback, state, filter, returnedAttributesByCategory, true)
    {
        // Without the active argument, the chained overload is given true for it.
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
        Contract.Requires<ArgumentNullException>(filter != null, nameof(filter));
        Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, nameof(returnedAttributesByCategory));
    }

    /// <summary>
    /// Constructs an instance with specified machine name, server class, notification rate, state, and additional
    /// subscription parameters.
    /// </summary>
    /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
    /// <param name="serverClass">Specifies the class of the server.</param>
    /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
    /// <param name="state">Specifies the user-defined state.</param>
    /// <param name="filter">Specifies the event filter which defines the notification behaviors of the client subscription.</param>
    /// <param name="returnedAttributesByCategory">Specifies the set of all attributes on a condition-related event that the
    /// client would like delivered to him whenever an event occurs on an area for which the client has requested event notification.
    /// Condition-related events also return simple event attributes. If no condition-related event occurs during the lifetime
    /// of the subscription, the client will receive no attributes.</param>
    public EasyAEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
        [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        : this(machineName, serverClass, notificationRate, null, state, filter, returnedAttributesByCategory, true)
    {
        Contract.Requires<ArgumentNullException>(machineName != null, nameof(machineName));
        Contract.Requires<ArgumentNullException>(serverClass != null, nameof(serverClass));
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), nameof(notificationRate));
        Contract.Requires<ArgumentNullException>(filter != null, nameof(filter));
        Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, nameof(returnedAttributesByCategory));
    }

    /// <summary>
    /// Constructor, used by deserialization.
    /// </summary>
    /// <param name="info">Specifies the information with which to populate the instance.</param>
    /// <param name="context">Specifies the streaming context for the instance.</param>
    protected EasyAEEventsSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Callback is not part of the serialized data, so an instance rebuilt here always has a
        // null callback.
        Contract.Requires<ArgumentNullException>(info != null, nameof(info));
    }

#endregion

#region Public Static Properties

    /// <summary>
    /// Gets a new <see cref="EasyAEEventsSubscriptionArguments"/> object with default settings.
    /// </summary>
    [NotNull]
    public static EasyAEEventsSubscriptionArguments Default
    {
        // Each read builds a new instance, so a caller changing the result cannot affect later
        // reads.
        get
        {
            Contract.Ensures(Contract.Result<EasyAEEventsSubscriptionArguments>() != null);

            // The parameterless constructor passes true for refreshWhenActive, unlike the base
            // parameterless constructor, which uses DefaultRefreshWhenActive.
            return new EasyAEEventsSubscriptionArguments();
        }
    }

#endregion

#region Public Operators

    /// <summary>
    /// Indicates whether the specified instances are identical.
    /// </summary>
    /// <remarks>
    /// The comparison procedure takes field types into consideration.
    /// </remarks>
    /// <param name="left">Specifies the left operand to the equality test.</param>
    /// <param name="right">Specifies the right operand to the equality test.</param>
    /// <returns>
    /// True if the specified instances are identical, false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] EasyAEEventsSubscriptionArguments left, [CanBeNull] EasyAEEventsSubscriptionArguments right)
    {
        // Object.ReferenceEquals is okay here, because we want to know whether the object references are the same.
        // ReSharper disable once PossibleNullReferenceException

        if (ReferenceEquals(left, right))
            return true;
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            return false;

        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether the specified instances are different.
    /// </summary>
    /// <remarks>
    /// The comparison procedure takes field types into consideration.
    /// </remarks>
    /// <param name="left">Specifies the left operand to the inequality test.</param>
    /// <param name="right">Specifies the right operand to the inequality test.</param>
    /// <returns>
    /// True if the specified instances are NOT identical, false otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] EasyAEEventsSubscriptionArguments left, [CanBeNull] EasyAEEventsSubscriptionArguments right)
    {
        // This is defined through == so the two operators always agree.
        return !(left == right);
    }

#endregion

    /// <summary>
    /// Holds a callback method to be invoked for each significant monitored item change.
    /// </summary>
    [CanBeNull]
    [XmlIgnore]
    [DefaultValue(null)]
    [Description("A callback method to be invoked for each significant monitored item change.")]
    [PropertyBehavior(true)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "The value cannot be serialized, so reasonable designers will not show it.")]
    public EasyAENotificationEventHandler Callback { get; set; }

#region Public Methods

    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        // The exact runtime type must match, so this never equals a plain
        // AEEventsSubscriptionArguments.
        if (this.GetType() != obj.GetType())
            return false;

        // ReSharper disable once PossibleNullReferenceException
        EasyAEEventsSubscriptionArguments that = (EasyAEEventsSubscriptionArguments)obj;
        // Delegate == compares the invocation lists, meaning target and method, so two separately
        // created delegates for the same method on the same target compare equal.
        return
            base.Equals(that) &&
            // ReSharper disable once PossibleNullReferenceException
            that.Callback == this.Callback;
    }

    /// <summary>
    /// The callback is mixed into the hash the same way Equals includes it. The ObjectUtilities
    /// helper is used for it because Callback can be null.
    /// </summary>
    public override int GetHashCode()
    {
        return
            base.GetHashCode() ^
            ObjectUtilities.GetHashCode(this.Callback);
    }

#endregion

    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Usual pattern for handling serialization. http://getcodecontracts.com/forums/support/serializable-objects-incorrectly-invalidates-postconditions-when-using-contracts-invariants/4067")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Contract.Requires<ArgumentNullException>(info != null, nameof(info));

        // Only base data is written. Callback is marked XmlIgnore and is left out here as well, so
        // it never survives serialization.
        base.GetObjectData(info, context);
    }

#region _EasyAEEventsSubscriptionArguments Members

    string _EasyAEEventsSubscriptionArguments.DisplayString
    {
        get
        {
            return this.ToString();
        }
    }

#region _EasyAEEventsSubscriptionArguments Members
    // Methods

    Type _EasyAEEventsSubscriptionArguments.GetType()
    {
        // This makes the runtime type reachable through the COM interface.
        return base.GetType();
    }

#endregion
#endregion
}


// ========================================================================
} // namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
