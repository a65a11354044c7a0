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
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region DAItemGroupArguments class

    /// <summary>
    /// Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.
    /// </summary>
    [Serializable, CLSCompliant(true), ComVisible(true),
     ClassInterface(ClassInterfaceType.None)]
    [Designable]
    [ComDefaultInterface(typeof(_DAItemGroupArguments))]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
    [Guid("9942854B-9730-4367-85F8-FA53300A4216")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemGroupArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof(_DAItemArguments))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class DAItemGroupArguments : DAItemArguments, _DAItemGroupArguments
    {
        /// <summary>
        /// COM-visible constructor.
        /// </summary>
        /// <remarks>
        /// Apparently needed by .NET - cannot be marked with Obsolete.
        /// If you mark with Obsolete, you get "Parameterless constructor required, but DAItemGroupArguments does not have one" exception
        /// at run-time, in System.Windows.Forms.PropertyGrid.SetObjectArray.
        /// </remarks>
        // No documentation needed.
        public DAItemGroupArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultGroupParameters, null)
        {
        }

        /// <summary>
        /// Default initializer constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="groupParameters">OPC group parameters for the operation.</param>
        /// <param name="state">State to be associated with the operation that will be performed using this object.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="serverDescriptor"/>, <paramref name="itemDescriptor"/> or
        /// <paramref name="groupParameters"/> parameter value is null.
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemGroupArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, state)
        {
            // The base constructor has already checked and assigned both descriptors; only the
            // group parameters are new here.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");

            // Set through the property so the null rule also covers the field.
            GroupParameters = groupParameters;
        }

        /// <summary>
        /// Very reduced initializer constructor.
        /// </summary>
        /// <param name="machineName">Machine name where the OPC server resides.</param>
        /// <param name="serverClass">Prog ID of the OPC server, or CLSID in the text format
        ///   of the DCOM server that holds the association.</param>
        /// <param name="itemId">ID of the item to be read.</param>
        /// <param name="dataType">Requested data type of the item.</param>
        /// <param name="requestedUpdateRate">Desired update rate of the OPC group, in milliseconds.</param>
        /// <param name="state">State to be associated with the operation that will be performed using this object.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="machineName"/>, <paramref name="serverClass"/>,
        /// <paramref name="itemId"/>, or <paramref name="dataType"/> parameter value is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The <paramref name="dataType"/> or <paramref name="requestedUpdateRate"/> parameter value is not in the valid range.</exception>
        public DAItemGroupArguments(
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, [CanBeNull] object state)
            : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0f, state)
        {
            // These checks run only after the chained constructor has completed.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            // The rate is checked after all data type checks, so a bad data type is reported first
            // when both are invalid.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> parameter value is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemGroupArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already restored both descriptors from info before this
            // line.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Uses the same key that GetObjectData writes; it does not clash with the base keys
            // ServerDescriptor and ItemDescriptor.
            GroupParameters = info.GetObjectNotNull<DAGroupParameters>("GroupParameters");
        }

        #region Equality and Comparison

        /// <summary>
        /// Implements the basic equality comparison operator for this type.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// True if the objects are equal.
        /// </returns>
        public static bool operator ==([CanBeNull] DAItemGroupArguments left, [CanBeNull] DAItemGroupArguments right)
        {
            // True for the same instance and for two nulls.
            if (ReferenceEquals(left, right))
                return true;

            // A single null after the reference check means unequal, so Equals never runs on null.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            // Dispatches to the virtual Equals, which also compares the descriptors through the
            // base class.
            return left.Equals(right);
        }

        /// <summary>
        /// Implements the basic inequality comparison operator for this type.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// True if the objects are not equal.
        /// </returns>
        public static bool operator !=([CanBeNull] DAItemGroupArguments left, [CanBeNull] DAItemGroupArguments right)
        {
            // Defined as the negation of ==, so the two operators stay consistent.
            return !(left == right);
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
            // The exact type check means a plain DAItemArguments never equals an instance of this
            // class.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (DAItemGroupArguments)obj;
            // The base check covers both descriptors; only the group parameters are compared here.
            return base.Equals(other) && other.GroupParameters == GroupParameters;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // Extends the base XOR hash with the group parameters hash, keeping it consistent with
            // Equals.
            return base.GetHashCode() ^ GroupParameters.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Gets the default OPC group parameters.
        /// </summary>
        /// <value>
        /// Default OPC group parameters.
        /// </value>
        [NotNull]
        public static DAGroupParameters DefaultGroupParameters
        {
            get
            {
                // Non-null is required because the default constructor passes this value to a
                // setter that rejects null.
                Contract.Ensures(Contract.Result<DAGroupParameters>() != null);

                // Returns the same source as DAHandleGroupArguments.DefaultGroupParameters, so
                // both classes share one default.
                return DAGroupParameters.Default;
            }
        }

        #region Public Properties

        /// <summary>
        /// OPC group parameters that are an argument to the operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">The property value is null.</exception>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAGroupParameters))]
        [PropertyBehavior(true)]
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        public DAGroupParameters GroupParameters
        {
            get
            {
                Contract.Ensures(Contract.Result<DAGroupParameters>() != null);

                return _groupParameters;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Code Contracts' Requires&lt;TException&gt; throws ArgumentNullException here
                // when runtime contract checking is enabled.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _groupParameters = value;
            }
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
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The base writes both descriptors first; the key GroupParameters must not be reused
            // by the base.
            base.GetObjectData(info, context);

            info.AddValue("GroupParameters", GroupParameters);
        }

        #endregion

        #region COM interface members

        /// <summary>
        /// Explicit implementation, so it is visible only through the COM interface.
        /// </summary>
        string _DAItemGroupArguments.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Exposes the runtime type to COM clients, which cannot call Object.GetType directly.
        /// </summary>
        Type _DAItemGroupArguments.GetType()
        {
            return GetType();
        }

        #endregion

        #region Designer support

        /// <summary>
        /// Found by name via reflection by the designer; it must keep the "Reset" plus property
        /// name pattern.
        /// </summary>
        private void ResetGroupParameters()
        {
            GroupParameters = DefaultGroupParameters;
        }

        private bool ShouldSerializeGroupParameters()
        {
            // Decides whether a designer persists the value, based on a comparison with the shared
            // default.
            return GroupParameters != DefaultGroupParameters;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Always non-null after any constructor completes, since every write goes through the
        /// setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private DAGroupParameters _groupParameters;

        #endregion
    }

    #endregion
}
