using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.DataAccess.AddressSpace;


namespace BriviNex.EasyOpc.DataAccess
{
    #region interface _DAItemDescriptor

    /// <summary>
    /// A COM wrapper interface, exposing the features of <see cref="DAItemDescriptor"/> to COM classes.
    /// </summary>
    /// <remarks>
    /// This interface documentation is a bit terse. For more information on specific type or its members,
    /// see the documentation of the corresponding .NET class.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [ComVisible(true), CLSCompliant(false)]
    [Guid("1902B77F-2F7E-4A60-B0AB-AEEABD5CAA06")]
    public interface _DAItemDescriptor : _DANodeDescriptor
    {
        // Properties

        [DispId(1000)]
        [PropertyBehavior(emitDirection: EmitDirection.Out)]
        string DisplayString
        {
            get;
        }

        /// <summary>
        /// The dispatch identifiers are part of the COM contract, and existing late-bound clients
        /// depend on them staying unchanged.
        /// </summary>
        [DispId(201)]
        [PropertyBehavior(emitDirection: EmitDirection.InOut)]
        [NotNull]
        string AccessPath
        {
            get; set;
        }

        [DispId(202)]
        [PropertyBehavior(emitDirection: EmitDirection.InOut)]
        [NotNull]
        VarType RequestedDataType
        {
            get; set;
        }

        // Methods

        [DispId(1031)]
        [NotNull]
        [return: MarshalAs(UnmanagedType.Bool)]
        bool Match([MarshalAs(UnmanagedType.Interface)] [NotNull] object other);

        Type GetType();

    }

    #endregion interface _DAItemDescriptor


    /// <summary>
    /// Contains information necessary to identify an OPC item, such as its Item Id.
    /// </summary>
    [TypeConverter(typeof(DAItemDescriptorConverter))]
    [ComVisible(true), CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAItemDescriptor))]
    [Description("Contains information necessary to identify an OPC item, such as its Item Id.")]
    [Guid("523E5903-C1E5-4637-AE1F-9F0A3A5328AD")]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DAItemDescriptorEditor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Designable]
    [Instances(typeof(DAItemDescriptor))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [MembersFrom(typeof(_DANodeDescriptor))]
    [SuppressMessage("BriviNex.Design", "CX1004:MembersFromMustBePresent", MessageId = "BriviNex.EasyOpc.DataAccess._DANodeDescriptor.Clone")]
    [Serializable]
    public partial class DAItemDescriptor : DANodeDescriptor, _DAItemDescriptor
    {
        // Default values are here because they are not scattered around instance variable and property declarations.
        public const string DefaultAccessPath = "";
        /// <summary>
        /// Empty means the server's canonical data type is used. ShouldSerializeRequestedDataType
        /// and MakeArgumentString both compare against this value.
        /// </summary>
        public const VarTypes DefaultRequestedDataType = VarTypes.Empty;

        /// <summary>
        /// Never null; every path that writes it goes through the setter's precondition or the COM
        /// mapping of null to empty.
        /// </summary>
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _accessPath;
        /// <summary>
        /// Never null; it always holds a VarType created inside this class.
        /// </summary>
        [NotNull]
        private VarType _requestedDataType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemId">Item Id. If the NULL value is specified, it will be converted to empty string.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <param name="accessPath">OPC item Access Path. Data Access servers are required to accept NULL or empty string, but many of them are known not to do so, and require at least an empty string.</param>
        /// <remarks>
        /// Consider the <see cref="DAItemDescriptor(string, BrowsePath, VarType, string)"/> constructor instead, that combines both
        /// the Id and Name.
        /// </remarks>
        public DAItemDescriptor([NotNull] string itemId, [NotNull] VarType requestedDataType, [NotNull] string accessPath)
            : this(itemId, null, requestedDataType, accessPath)
        {
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
            Contract.Requires<ArgumentNullException>(accessPath != null, "accessPath");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemId">Item Id. If the NULL value is specified, it will be converted to empty string.</param>
        /// <param name="browsePath">Browse path.  If a NULL reference or an empty browse path is specified, it will be converted to a browse path array with an empty string as its only element.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <param name="accessPath">OPC item Access Path. Data Access servers are required to accept NULL or empty string, but many of them are known not to do so, and require at least an empty string.</param>
        /// <remarks>
        /// Consider the <see cref="DAItemDescriptor(string, string, BrowsePath, VarType, string)"/> constructor instead, that determines the type of the identifier.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDescriptor([CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath, [NotNull] VarType requestedDataType, [NotNull] string accessPath)
            : this(null, itemId, browsePath, requestedDataType, accessPath)
        {
            Contract.Requires<ArgumentNullException>(accessPath != null, "accessPath");
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
            Contract.Requires<ArgumentNullException>(accessPath != null, "accessPath");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodePath"><see cref="DANodeDescriptor.NodePath"/>.</param>
        /// <param name="itemId"><see cref="DANodeDescriptor.ItemId"/>.</param>
        /// <param name="browsePath"><see cref="DANodeDescriptor.BrowsePath"/>.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <param name="accessPath">OPC item Access Path. Data Access servers are required to accept NULL or empty string, but many of them are known not to do so, and require at least an empty string.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDescriptor([CanBeNull] string nodePath, [CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath, [NotNull] VarType requestedDataType, [NotNull] string accessPath)
            : base(nodePath, itemId, browsePath)
        {
            Contract.Requires<ArgumentNullException>(accessPath != null, "accessPath");
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
            Contract.Requires<ArgumentNullException>(accessPath != null, "accessPath");

            // A new VarType is built from the argument, so this descriptor holds its own object
            // rather than the caller's reference. Later changes made through the caller's
            // reference therefore do not reach this instance.
            RequestedDataType = new VarType(requestedDataType);
            // This goes through the property setter, so the non-null rule and the change
            // notification apply here as well.
            AccessPath = accessPath;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemId">Item Id. If the NULL value is specified, it will be converted to empty string.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <remarks>
        /// Consider the <see cref="DAItemDescriptor(string, BrowsePath, VarType)"/> constructor instead, that combines both
        /// the Id and Name.
        /// </remarks>
        public DAItemDescriptor([NotNull] string itemId, [NotNull] VarType requestedDataType)
            : this(itemId, null, requestedDataType, DefaultAccessPath)
        {
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemId">Item Id. If the NULL value is specified, it will be converted to empty string.</param>
        /// <param name="browsePath">Browse path.  If a NULL reference or an empty browse path is specified, it will be converted to a browse path array with an empty string as its only element.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <remarks>
        /// Consider the <see cref="DAItemDescriptor(string, string, BrowsePath, VarType)"/> constructor instead, that determines the type of the identifier.
        /// </remarks>
        public DAItemDescriptor([CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath, [NotNull] VarType requestedDataType)
            : this(itemId, browsePath, requestedDataType, DefaultAccessPath)
        {
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemId">Item Id. If the NULL value is specified, it will be converted to empty string.</param>
        /// <param name="browsePath">Browse path.  If a NULL reference or an empty browse path is specified, it will be converted to a browse path array with an empty string as its only element.</param>
        public DAItemDescriptor([CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath)
            : this(itemId, browsePath, DefaultRequestedDataType, DefaultAccessPath)
        {
        }

        /// <summary>
        /// Constructor to create empty instance.
        /// </summary>
        public DAItemDescriptor()
            : this(null, null, DefaultRequestedDataType, DefaultAccessPath)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeElement">Node element to use as the source of node descriptor's address space-related properties.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor([NotNull] DANodeElement nodeElement, [NotNull] VarType requestedDataType)
            : this(nodeElement, requestedDataType, DefaultAccessPath)
        {
            Contract.Requires<ArgumentNullException>(nodeElement != null, "nodeElement");
            Contract.Requires<ArgumentNullException>(nodeElement != null, "nodeElement");
            // Only leaf elements can describe an item, so branch elements are refused before any
            // state is built.
            Contract.Requires<ArgumentException>(nodeElement.IsLeaf, Resource1.DAItemDescriptor_NodeElementIsNotleaf);
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor to use as source of node descriptor's address space-related properties.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        public DAItemDescriptor([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] VarType requestedDataType)
            : this(nodeDescriptor, requestedDataType, DefaultAccessPath)
        {
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(requestedDataType != null, "requestedDataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(requestedDataType), "requestedDataType");
            Contract.Requires(DAUtilities.IsValidDataType(requestedDataType));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Serialization info parameter.</param>
        /// <param name="context">Serialization context parameter.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        protected DAItemDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // These key names must match the ones written in GetObjectData. Renaming either side
            // breaks round-tripping of serialized instances.
            AccessPath = info.GetStringNotNull("AccessPath");
            // Both values are assigned through the setters, so a deserialized descriptor is
            // subject to the same non-null and valid-type rules as a constructed one.
            RequestedDataType = info.GetObjectNotNull<VarType>("RequestedDataType");
        }

        /// <summary>
        /// Overloaded equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        public static bool operator ==([CanBeNull] DAItemDescriptor left, [CanBeNull] DAItemDescriptor right)
        {
            // Identical references.
            if (ReferenceEquals(left, right))
                return true;

            // Reaching this line means the references differ, so a single null operand makes the
            // result false. Two nulls were already reported as equal above.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            // This delegates to the virtual Equals, so the exact-type check applies to the
            // operator too.
            return left.Equals(right);
        }

        /// <summary>
        /// Overloaded non-equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        public static bool operator !=([CanBeNull] DAItemDescriptor left, [CanBeNull] DAItemDescriptor right)
        {
            // Defined through == so that the two operators can never disagree.
            return (!(left == right));
        }

        /// <summary>
        /// Converts a generic string into <see cref="DAItemDescriptor"/>.
        /// </summary>
        [CanBeNull]
        public static implicit operator DAItemDescriptor([CanBeNull] string itemId)
        {
            // A null string converts to a null reference, not to Null.
            return FromString(itemId);
        }

        /// <summary>
        /// Converts <see cref="DANodeElement"/> into <see cref="DAItemDescriptor"/>.
        /// </summary>
        [CanBeNull]
        public static implicit operator DAItemDescriptor([CanBeNull] DANodeElement nodeElement)
        {
            return FromDANodeElement(nodeElement);
        }

        /// <summary>
        /// Converts <see cref="DANodeDescriptor"/> into <see cref="DAItemDescriptor"/>.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAItemDescriptor FromDANodeDescriptor([CanBeNull] DANodeDescriptor nodeDescriptor)
        {
            // Casting to object makes this a plain reference test and avoids any overloaded
            // equality operator on the descriptor types.
            if ((object)nodeDescriptor != null)
                return new DAItemDescriptor(nodeDescriptor);
            else
                return null;
        }

        /// <summary>
        /// Converts <see cref="DANodeElement"/> into <see cref="DAItemDescriptor"/>.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAItemDescriptor FromDANodeElement([CanBeNull] DANodeElement nodeElement)
        {
            // A null element yields null rather than an empty descriptor, so the implicit
            // conversion from a null DANodeElement also returns null.
            if (nodeElement != null)
                return new DAItemDescriptor(nodeElement);
            else
                return null;
        }

        /// <summary>
        /// Converts a <see cref="string"/> into <see cref="DAItemDescriptor"/>.
        /// The Name component of the browse path will be empty.
        /// </summary>
        /// <param name="itemId">String containing the Item Id.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAItemDescriptor FromString([CanBeNull] string itemId)
        {
            // A null string yields null, while an empty string yields a descriptor with an empty
            // item id.
            if (itemId != null)
                return new DAItemDescriptor(itemId);
            else
                return null;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        private static void AllowLeafOnly([NotNull] DANodeElement nodeElement)
        {
            // As a contract abbreviator, this method lets constructors state the leaf-only rule in
            // one call. Its body is only the precondition.
            Contract.Requires<ArgumentException>(nodeElement.IsLeaf, Resource1.DAItemDescriptor_NodeElementIsNotleaf);
        }

        #region Static properties

        /// <summary>
        /// The Null value of the <see cref="DAItemDescriptor"/> type; i.e. instance with all
        /// properties set to default values.
        /// </summary>
        [NotNull]
        public static DAItemDescriptor Null
        {
            // Every access returns a fresh instance, so changing the returned object never affects
            // a later use of Null.
            get { return new DAItemDescriptor(); }
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Access path for the OPC item.
        /// </summary>
        [Description("Specifies the access path for the OPC item (rarely used).")]
        [DefaultValue(DefaultAccessPath)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [NotNull]
        public string AccessPath
        {
            get
            {
                return _accessPath;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // The old value is captured before the assignment so the comparison below can
                // decide whether to raise the notification.
                string oldValue = _accessPath;
                _accessPath = value;
                // String equality here is by value, so assigning an equal string raises no
                // PropertyChanged event. Designers refresh only on a real change.
                if (AccessPath != oldValue)
                    OnPropertyChanged("AccessPath");
            }
        }

        /// <summary>
        /// The data type to be requested.
        /// </summary>
        /// <remarks>
        /// Setting the <see cref="RequestedDataType"/> to <see cref="VarTypes.Empty"/> causes the server's canonical data type to be used.
        /// </remarks>
        [Description("Specifies the data type requested (use Empty for server's canonical data type).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public VarType RequestedDataType
        {
            get
            {
                return _requestedDataType;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Only data types accepted by DAUtilities.IsValidDataType may be stored. This rule
                // also holds for values arriving from the constructors, the deserialization
                // constructor and the designer reset.
                Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(value), "value");
                Contract.Requires(DAUtilities.IsValidDataType(value));
                var oldValue = _requestedDataType;
                // The new VarType is built from the incoming value, so the stored object is never
                // the caller's reference. The comparison after the assignment means a change
                // notification is raised only when the stored type actually differs from the
                // previous one.
                _requestedDataType = new VarType(value);
                if (_requestedDataType != oldValue)
                    OnPropertyChanged("RequestedDataType");
            }
        }
        #endregion Instance properties

        /// <summary>
        /// Returns a deep clone of this instance.
        /// </summary>
        [NotNull]
        public new DAItemDescriptor Clone()
        {
            // Cloning goes through the node-descriptor constructor. The clone is a separate
            // instance that compares equal to this one while its properties remain unchanged.
            return new DAItemDescriptor(this);
        }

        /// <summary>
        /// Determines whether a specified object is equal to this instance.
        /// </summary>
        /// <returns>
        /// <b>True</b> if specified object is equal to this instance, otherwise <b>false</b>.
        /// </returns>
        /// <param name="obj">The object to compare.</param>
        public override bool Equals([CanBeNull] object obj)
        {
            // A NULL reference can never be equal to anything.
            if (obj == null)
                return false;

            // Different types?
            if (GetType() != obj.GetType())
                return false;

            // The cast cannot fail because the runtime types were found identical above. A
            // subclass instance is never equal to a plain DAItemDescriptor.
            return MembersEqual((DAItemDescriptor) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 4-byte signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash combines the base hash with both members compared in MembersEqual.
            // Descriptors that are equal under Equals therefore always produce equal hash codes.
            int hashCode = base.GetHashCode() ^
                AccessPath.GetHashCode() ^ RequestedDataType.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Returns a <see cref="string"/> containing code-literal representation of the currently selected values of this instance's properties.
        /// </summary>
        [NotNull]
        public override string MakeArgumentString(bool informativeOnly)
        {
            string result = base.MakeArgumentString(informativeOnly);

            // The requested type appears only when it differs from Empty, the value that lets the
            // server choose. For example, with a base result of "ItemId=X" and a non-default type,
            // the output is "ItemId=X,RequestedDataType=…".
            if (RequestedDataType != DefaultRequestedDataType)
            {
                // The comma is added only between parts, so an empty base result never starts with
                // a separator.
                if (!result.IsEmpty())
                    result += ",";
                // Invariant culture keeps the text identical on every machine locale.
                result += String.Format(CultureInfo.InvariantCulture, "RequestedDataType={0}", RequestedDataType);
            }

            // Access path is left out of informative output and whenever it is empty. For example,
            // "ItemId=X" plus path P gives "ItemId=X,AccessPath=P" only when informativeOnly is
            // false.
            if (!AccessPath.IsEmpty() && !informativeOnly)
            {
                if (!result.IsEmpty())
                    result += ",";
                result += String.Format(CultureInfo.InvariantCulture, "AccessPath={0}", AccessPath);
            }

            return result;
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about this object.
        /// </summary>
        /// <param name="info">Serialization info parameter.</param>
        /// <param name="context">Serialization context parameter.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The keys written here are read back by the protected serialization constructor and
            // must stay identical.
            info.AddValue("AccessPath", AccessPath);
            info.AddValue("RequestedDataType", RequestedDataType);
        }

        #region _DAItemDescriptor Members

        string _DAItemDescriptor.DisplayString
        {
            // COM clients get the same text as the .NET ToString.
            get { return ToString(); }
        }

        string _DAItemDescriptor.AccessPath
        {
            get { return AccessPath; }
            // COM clients may pass a null string, but the .NET setter rejects null. Null is mapped
            // to an empty string, which equals DefaultAccessPath.
            set { AccessPath = (value != null) ? value : String.Empty; }
        }

        bool _DAItemDescriptor.Match(object other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // The cast throws InvalidCastException when a COM caller passes an object that is not
            // a DAItemDescriptor. Null is rejected by the precondition above.
            bool result = Match((DAItemDescriptor)other);
            return result;
        }

        #endregion

        /// <summary>
        /// Used internally to compare cloned datatypes.
        /// </summary>
        /// <param name="itemDescriptor">Item descriptor to compare this instance to.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] DAItemDescriptor itemDescriptor)
        {
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");

            // Equality needs the base node members plus both item members to match. Access path
            // comparison is ordinal and case-sensitive, so "a" and "A" differ.
            bool result = base.MembersEqual(itemDescriptor) &&
                (itemDescriptor.AccessPath == AccessPath) && (itemDescriptor.RequestedDataType == RequestedDataType);
            return result;
        }

        // Reset methods to support VisualBasic designers.
        // ReSharper disable UnusedMember.Local

        /// <summary>
        /// Resets the value of the <see cref="RequestedDataType"/> property to its default value.
        /// </summary>
        protected void ResetRequestedDataType()
        {
            // This goes through the setter, so resetting raises PropertyChanged only when the type
            // was not already Empty.
            RequestedDataType = DefaultRequestedDataType;
        }

        // ReSharper restore UnusedMember.Local

        /// <summary>
        /// Determines whether the value of the <see cref="RequestedDataType"/>
        /// property is different from its default value, and therefore needs to be serialized.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the value of the <see cref="RequestedDataType"/> property is different
        /// from its default value, <b>false</b> otherwise.
        /// </returns>
        // This method is accessed via reflection.
        protected bool ShouldSerializeRequestedDataType()
        {
            // Designers persist the requested type only when it differs from Empty. This must stay
            // consistent with ResetRequestedDataType.
            return RequestedDataType != DefaultRequestedDataType;
        }


        Type _DAItemDescriptor.GetType()
        {
            // This exposes the runtime type through the COM interface, so a derived class reports
            // its own type.
            return GetType();
        }
    }
}
