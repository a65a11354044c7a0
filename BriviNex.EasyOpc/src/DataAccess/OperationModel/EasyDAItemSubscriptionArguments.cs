using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.Factories;

// ReSharper disable PartialMethodWithSinglePart
// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments
    /// to subscription operation.
    /// </summary>
    [MembersFrom(typeof(_DAItemGroupArguments))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAItemSubscriptionArguments))]
    [DesignableAttribute]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.")]
    [Guid("161ECAC9-5FE5-411B-92B6-C5A3F2AA2FC4")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyDAItemSubscriptionArguments))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.CLSCompliant(true)]
// ReSharper disable once InconsistentNaming
    public partial class EasyDAItemSubscriptionArguments : DAItemGroupArguments, _EasyDAItemSubscriptionArguments
    {
        #region Constructors, destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with default values.
        /// </summary>
        public EasyDAItemSubscriptionArguments()
            : this(ServerDescriptor.Null, DAItemDescriptor.Null, DAGroupParameters.Default, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with a OPC server and
        /// item descriptors and a state object.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="callback">The callback method of the object creating the subscription.</param>
        /// <param name="state">State object provided by the caller.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, groupParameters, state)
        {
            // These checks run after the base constructor has consumed the arguments, so they add
            // no earlier rejection.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");
            // Null is allowed and means no callback; the value takes part in equality and hashing
            // but is not written by GetObjectData.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with a OPC server and
        /// item descriptors and a state object.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="state">State object provided by the caller.</param>
        public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
            : this(serverDescriptor, itemDescriptor, groupParameters, (EasyDAItemChangedEventHandler) null, state)
        {
            // The cast on the chained call picks the overload with the callback parameter, because
            // a bare null would match more than one five-argument overload.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with values of some
        /// properties of the subscription monitored item.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="dataType">Data type of the monitored items created in the subscription.</param>
        /// <param name="requestedUpdateRate">Requested update rate, in milliseconds.</param>
        /// <param name="percentDeadband">Percent deadband, default is 0.</param>
        /// <param name="state">State object provided by the caller.</param>
        public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, float percentDeadband, [CanBeNull] object state)
            : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, percentDeadband, null, state)
        {
            // The chained overload with the callback parameter is not shown; these checks state
            // the ranges allowed for this overload's own signature.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType),
                "dataType");
            Contract.Requires(DAUtilities.IsValidDataType(dataType));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");
            Contract.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate));
            // Only this overload takes a deadband, so only it checks the deadband; the callback
            // overloads pass zero.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidPercentDeadband(percentDeadband),
                "percentDeadband");
            Contract.Requires(DAUtilities.IsValidPercentDeadband(percentDeadband));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with values of some
        /// properties of the subscription monitored item.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="dataType">Data type of the monitored items created in the subscription.</param>
        /// <param name="requestedUpdateRate">Requested update rate, in milliseconds.</param>
        /// <param name="callback">The callback method of the object creating the subscription.</param>
        /// <param name="state">State object provided by the caller.</param>
        public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0f, callback, state)
        {
            // The deadband is fixed at 0f on this path, so no deadband check is needed here.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType),
                "dataType");
            Contract.Requires(DAUtilities.IsValidDataType(dataType));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");
            Contract.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with values of some
        /// properties of the subscription monitored item.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="dataType">Data type of the monitored items created in the subscription.</param>
        /// <param name="requestedUpdateRate">Requested update rate, in milliseconds.</param>
        /// <param name="state">State object provided by the caller.</param>
        public EasyDAItemSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, [CanBeNull] object state)
            : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0f, state)
        {
            // Passes 0f with a state object, so this chains to the deadband overload above with a
            // null callback.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType),
                "dataType");
            Contract.Requires(DAUtilities.IsValidDataType(dataType));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");
            Contract.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments" /> class with values of some
        /// properties of the subscription monitored item contained in a <see cref="DAItemGroupArguments" /> object and a
        /// callback method.
        /// </summary>
        /// <param name="args">DAItemGroupArguments object from which the property values are extracted.</param>
        /// <param name="callback">The callback method of the object creating the subscription.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args, [CanBeNull] EasyDAItemChangedEventHandler callback)
            : this(args)
        {
            // Chains to a constructor that copies the values from args; the callback is set
            // afterwards because the copied values do not carry one.
            Contract.Requires<ArgumentNullException>(args != null, "args");
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAItemSubscriptionArguments"/> class during deserialization.
        /// </summary>
        /// <param name="info">An object that holds the serialization data.</param>
        /// <param name="context">Streaming context.</param>
        protected EasyDAItemSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Callback is not in the stream, so a deserialized instance always has a null callback
            // even if the original had one.
            Contract.Requires<ArgumentNullException>(info != null, "info");
        }

        #endregion

        #region Static methods and properties

        /// <summary>
        /// Gets the default value of this class.
        /// </summary>
        [NotNull]
        public static EasyDAItemSubscriptionArguments Default
        {
            // A new instance on each access, so a caller that changes the returned object never
            // affects later defaults.
            get { return new EasyDAItemSubscriptionArguments(); }
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Tests whether the specified object is a <see cref="EasyDAItemSubscriptionArguments"/> and is
        /// equivalent to this object.
        /// </summary>
        /// <param name="itemSubscriptionArguments1">First item subscription arguments object.</param>
        /// <param name="itemSubscriptionArguments2">Second item subscription arguments object.</param>
        public static bool operator ==([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1, [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
        {
            // Two null references also land here and count as equal.
            if (ReferenceEquals(itemSubscriptionArguments1, itemSubscriptionArguments2))
                return true;

            // At most one side is null at this point, so Equals is never called on null.
            if (ReferenceEquals(itemSubscriptionArguments1, null) || ReferenceEquals(itemSubscriptionArguments2, null))
                return false;

            return itemSubscriptionArguments1.Equals(itemSubscriptionArguments2);
        }

        /// <summary>
        /// Tests whether the specified object is a <see cref="EasyDAItemSubscriptionArguments"/> and is not equivalent to
        /// this object.
        /// </summary>
        /// <param name="itemSubscriptionArguments1">First item subscription arguments object.</param>
        /// <param name="itemSubscriptionArguments2">Second item subscription arguments object.</param>
        public static bool operator !=([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1, [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
        {
            return !(itemSubscriptionArguments1 == itemSubscriptionArguments2);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// A callback method to be invoked for each significant monitored item change.
        /// </summary>
        [DefaultValue(null)]
        [CanBeNull]
        [Description("A callback method to be invoked for each significant monitored item change.")]
        [XmlIgnore]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        public EasyDAItemChangedEventHandler Callback { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Tests whether the specified object is a <see cref="EasyDAItemSubscriptionArguments"/> and is
        /// equivalent to this object.
        /// </summary>
        /// <param name="obj">Object to test this object against.</param>
        /// <returns>A Boolean value indicating the result.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match keeps equality symmetric across derived types.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            var c = (EasyDAItemSubscriptionArguments) obj;
            // Delegate == compares by value: two delegates are equal when they target the same
            // method on the same instance, with invocation lists equal in order.
            return base.Equals(c) && c.Callback == Callback;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Callback may be null, so ObjectUtilities.GetHashCode is used in place of a direct
            // call on the delegate.
            return base.GetHashCode() ^
                ObjectUtilities.GetHashCode(Callback);
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination <see cref="StreamingContext"/> for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Callback is not added here, matching its exclusion from XML serialization; delegates
            // are left out of the stream, and only the base entries are written.
            Contract.Requires<ArgumentNullException>(info != null, "info");
            base.GetObjectData(info, context);
        }

        #endregion

        #region Internal interfaces

        /// <summary>
        /// Retrieves a user-friendly string that can be used to describe the object.
        /// </summary>
        string _EasyDAItemSubscriptionArguments.DisplayString
        {
            // Exposes ToString to COM clients under the interface's name.
            get { return ToString(); }
        }


        /// <summary>
        /// Gets the value of the <see cref="Type" /> property.
        /// </summary>
        [NotNull]
        Type _EasyDAItemSubscriptionArguments.GetType()
        {
            // Explicit implementation so COM callers see the runtime type; base.GetType is
            // Object.GetType, so this does not call itself.
            return base.GetType();
        }

        #endregion
    }
}
