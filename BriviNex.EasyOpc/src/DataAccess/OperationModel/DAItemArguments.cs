using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region DAItemArguments class

    /// <summary>
    /// Holds an OPC server and item descriptor, as arguments to some operation.
    /// </summary>
    [Serializable, CLSCompliant(true), ComVisible(true),
     ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Holds an OPC server and item descriptor, as arguments to some operation.")]
    [ComDefaultInterface(typeof(_DAItemArguments))]
    [Guid("248DDD9E-AAF6-4C38-9554-A5CD1B9CF8BE")]
    [Designable]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof(_OperationArguments))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public partial class DAItemArguments : OperationArguments, _DAItemArguments
    {
        /// <summary>
        /// COM-visible constructor.
        /// </summary>
        /// <remarks>
        /// Apparently needed by .NET - cannot be marked with Obsolete.
        /// If you mark with Obsolete, you get "Parameterless constructor required, but DAItemArguments does not have one" exception
        /// at run-time, in System.Windows.Forms.PropertyGrid.SetObjectArray.
        /// </remarks>
        // No documentation needed.
        public DAItemArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, null)
        {
        }

        /// <summary>
        /// Default initializer constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="state">State to be associated with the operation that will be performed using this object.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="serverDescriptor"/> or <paramref name="itemDescriptor"/> parameter value is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [CanBeNull] object state)
            : base(state)
        {
            // Both checks run before either assignment, so a failing call never leaves one
            // descriptor set and the other unset.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");

            // The property setters repeat the null rule, so the fields always satisfy their
            // NotNull annotation.
            ServerDescriptor = serverDescriptor;
            ItemDescriptor = itemDescriptor;
        }

        /// <summary>
        /// Reduced initializer constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="serverDescriptor"/> or <paramref name="itemDescriptor"/> parameter value is null.</exception>
        // No documentation needed.
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
            : this(serverDescriptor, itemDescriptor, null)
        {
            // Duplicates the chained constructor's checks only so that this overload carries its
            // own contract for static analysis.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
        }

        /// <summary>
        /// Very reduced initializer constructor.
        /// </summary>
        /// <param name="machineName">Machine name where the OPC server resides.</param>
        /// <param name="serverClass">Prog ID of the OPC server, or CLSID in the text format
        ///   of the DCOM server that holds the association.</param>
        /// <param name="itemId">ID of the item to be read.</param>
        /// <param name="dataType">Requested data type of the item.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="machineName"/>, <paramref name="serverClass"/>,
        /// <paramref name="itemId"/>, or <paramref name="dataType"/> parameter value is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The <paramref name="dataType"/> parameter value is not in the valid range.</exception>
        public DAItemArguments(
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType)
            : this(machineName, serverClass, itemId, dataType, null)
        {
            // These preconditions describe this overload's contract; the chained constructor runs
            // before they are evaluated.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            // A data type that is non-null but unsupported is rejected with
            // ArgumentOutOfRangeException instead of ArgumentNullException.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> parameter value is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already consumed its own entries from info before this line
            // runs.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Key names must match those written in GetObjectData exactly; renaming one breaks
            // reading previously serialized data.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
            // A missing or null entry raises an error instead of silently breaking the non-null
            // invariant.
            ItemDescriptor = info.GetObjectNotNull<DAItemDescriptor>("ItemDescriptor");
        }

        /// <summary>
        /// Gets the default server descriptor.
        /// </summary>
        /// <value>
        /// Default server descriptor, specified in <see cref="EasyOpc.ServerDescriptor.Null" />.
        /// </value>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                // The parameterless constructor relies on this being non-null, because the setter
                // rejects null.
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

                // Fully qualified because the property named ServerDescriptor would otherwise hide
                // the type name inside this class.
                return EasyOpc.ServerDescriptor.Null;
            }
        }

        /// <summary>
        /// Gets the default item descriptor.
        /// </summary>
        /// <value>
        /// Default item descriptor, specified in <see cref="DAItemDescriptor.Null" />.
        /// </value>
        [NotNull]
        public static DAItemDescriptor DefaultItemDescriptor
        {
            get
            {
                // Non-null is required here for the same reason as the server default.
                Contract.Ensures(Contract.Result<DAItemDescriptor>() != null);

                // Returns a shared instance, so ShouldSerializeItemDescriptor can detect the
                // default by comparison.
                return DAItemDescriptor.Null;
            }
        }

        #region Equality and Comparison

        /// <summary>
        /// Implements the basic equality comparison operator for this type.
        /// </summary>
        /// <param name="itemArguments1">Left operand.</param>
        /// <param name="itemArguments2">Right operand.</param>
        /// <returns>
        /// True if the objects are equal.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] DAItemArguments itemArguments1, [CanBeNull] DAItemArguments itemArguments2)
        {
            // True both for the same instance and for two nulls.
            if (ReferenceEquals(itemArguments1, itemArguments2))
                return true;

            // After the reference check, a single null means unequal, and Equals is never invoked
            // on null.
            if (ReferenceEquals(itemArguments1, null) || ReferenceEquals(itemArguments2, null))
                return false;

            return itemArguments1.Equals(itemArguments2);
        }

        /// <summary>
        /// Implements the basic inequality comparison operator for this type.
        /// </summary>
        /// <param name="itemArguments1">Left operand.</param>
        /// <param name="itemArguments2">Right operand.</param>
        /// <returns>
        /// True if the objects are not equal.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] DAItemArguments itemArguments1, [CanBeNull] DAItemArguments itemArguments2)
        {
            // Always the exact negation of ==.
            return !(itemArguments1 == itemArguments2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the specified object is equal to the current object.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Requires identical runtime types, so a DAItemGroupArguments never equals a plain
            // DAItemArguments with the same descriptors.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (DAItemArguments)obj;
            // Each descriptor is compared with its own == operator; the base part is checked first
            // so it can short-circuit.
            return base.Equals(other) && other.ServerDescriptor == ServerDescriptor && other.ItemDescriptor == ItemDescriptor;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes combine by XOR, so two equal descriptor hashes cancel each other and leave
            // only the base hash.
            return base.GetHashCode() ^ ServerDescriptor.GetHashCode() ^ ItemDescriptor.GetHashCode();
        }

        #endregion

        #region ISerializable methods

        /// <summary>
        /// Returns an extended serialization information with data about the exception.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> parameter value is null.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The contract runs before the base writes anything, so a null info fails with nothing
            // written.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The base entries are written first and the subclass entries after; the key names
            // must stay unique across the hierarchy.
            base.GetObjectData(info, context);

            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("ItemDescriptor", ItemDescriptor);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// OPC server descriptor that is an argument to the operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Property value is null.
        /// </exception>
        [ValidValues(typeof(ServerDescriptor))]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                // Guaranteed by the setter, which is the only writer of the field.
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

                return this._serverDescriptor;
            }
            set
            {
                // Both constructors and deserialization assign through here, so this is the single
                // place where null is rejected.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// OPC item descriptor that is an argument to the operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Property value is null.
        /// </exception>
        [ValidValues(typeof(DAItemDescriptor))]
        [Description("Gets or sets the OPC item descriptor that is an argument to the operation.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DAItemDescriptor ItemDescriptor
        {
            get
            {
                // Guaranteed by the setter, which is the only writer of the field.
                Contract.Ensures(Contract.Result<DAItemDescriptor>() != null);

                return _itemDescriptor;
            }
            set
            {
                // Code Contracts' Requires&lt;TException&gt; throws ArgumentNullException here
                // when runtime contract checking is enabled.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                _itemDescriptor = value;
            }
        }

        #endregion

        #region COM interface members

        /// <summary>
        /// Explicit implementation, so it is exposed only through the COM interface.
        /// </summary>
        string _DAItemArguments.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Exposes the runtime type to COM clients, which cannot call Object.GetType directly.
        /// </summary>
        Type _DAItemArguments.GetType()
        {
            return GetType();
        }

        #endregion

        #region Designer support

        /// <summary>
        /// Private, yet the designer finds it by its name pattern via reflection; the name must
        /// stay "Reset" plus the property name.
        /// </summary>
        private void ResetItemDescriptor()
        {
            ItemDescriptor = DefaultItemDescriptor;
        }

        private bool ShouldSerializeItemDescriptor()
        {
            // Uses the == of the descriptor type, so equality follows however that type defines
            // it.
            return ItemDescriptor != DefaultItemDescriptor;
        }

        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        private bool ShouldSerializeServerDescriptor()
        {
            // Returns false only when the value compares equal to the shared null descriptor.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Always non-null after construction or deserialization, since every write goes through
        /// the property setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Always non-null after construction or deserialization, since every write goes through
        /// the property setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private DAItemDescriptor _itemDescriptor;

        #endregion
    }

    #endregion
}
