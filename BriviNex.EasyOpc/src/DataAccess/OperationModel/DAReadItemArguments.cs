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
using BriviNex.EasyOpc.DataAccess.Factories;

// ReSharper disable PartialMethodWithSinglePart
// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.
    /// </summary>
    [MembersFrom(typeof(_DAItemArguments))]
    [DesignableAttribute]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAReadItemArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("B5DACA52-2B85-4278-81BD-CA4F3386B4FF")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [ComDefaultInterface(typeof(_DAReadItemArguments))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.CLSCompliant(true)]
// ReSharper disable once InconsistentNaming
    public partial class DAReadItemArguments : DAItemArguments, _DAReadItemArguments
    {
        #region Private fields

        /// <summary>
        /// Set only through the ReadParameters setter, which rejects null, so every constructor,
        /// including deserialization, leaves this field non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAReadParameters _readParameters;

        #endregion

        #region Constructors, destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments" /> class with default values.
        /// </summary>
        public DAReadItemArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultReadParameters, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments" /> class with a OPC server and item
        /// descriptors.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="readParameters">Read parameters.</param>
        public DAReadItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters)
            : this(serverDescriptor, itemDescriptor, readParameters, null)
        {
            // These checks run only after the chained constructor has already run and validated
            // the same arguments; they restate the preconditions on this overload's own signature.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments" /> class with a OPC server and item
        /// descriptors and a state object.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="readParameters">Read parameters.</param>
        /// <param name="state">State object provided by the client.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAReadItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters, [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, state)
        {
            // The base constructor runs before these checks, so a null descriptor reaches the base
            // class first; only the read parameters are unique to this class.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");
            // Assigning through the property rather than the field keeps the null check in one
            // place; the property is not virtual, so this call runs only this class's setter.
            ReadParameters = readParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments" /> class with read parameters.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="dataType">Desired data type.</param>
        /// <param name="valueAge">The maximum age, in milliseconds, of acceptable value.</param>
        public DAReadItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int valueAge)
            : this(machineName, serverClass, itemId, dataType, valueAge, null)
        {
            // Each rule appears twice: the generic form throws the named exception at run time,
            // and the plain form states the same condition for static checking.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            // Data type and value age are range-checked here but not in the descriptor-based
            // overloads, which take already-built descriptor and parameter objects.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType),
                "dataType");
            Contract.Requires(DAUtilities.IsValidDataType(dataType));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge),
                "valueAge");
            Contract.Requires(DAUtilities.IsValidValueAge(valueAge));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments" /> class during deserialization.
        /// </summary>
        /// <param name="info">An object that holds the serialization data.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAReadItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class restores the server and item descriptors and the state before this
            // line, so only the read parameters are read here, under the same key that
            // GetObjectData writes.
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // GetObjectNotNull keeps a stream that lacks or nulls this entry from leaving the
            // non-null field empty.
            ReadParameters = info.GetObjectNotNull<DAReadParameters>("ReadParameters");
        }

        #endregion

        #region Static methods and properties

        /// <summary>
        /// Gets the default read parameters.
        /// </summary>
        [NotNull]
        public static DAReadParameters DefaultReadParameters
        {
            // Equality against this value decides ShouldSerializeReadParameters, so changing what
            // Default returns changes which instances the designer treats as non-default.
            get { return DAReadParameters.Default; }
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Tests whether the specified object is a <see cref="DAReadItemArguments" /> and is equivalent to this object.
        /// </summary>
        /// <param name="itemArguments1">First item arguments object.</param>
        /// <param name="itemArguments2">Second item arguments object.</param>
        public static bool operator ==([CanBeNull] DAReadItemArguments itemArguments1, [CanBeNull] DAReadItemArguments itemArguments2)
        {
            // This also covers two null references, which count as equal.
            if (ReferenceEquals(itemArguments1, itemArguments2))
                return true;

            // Only one side can be null here; returning false avoids calling Equals on a null
            // reference.
            if (ReferenceEquals(itemArguments1, null) || ReferenceEquals(itemArguments2, null))
                return false;

            // Equals checks the exact runtime type, so two objects of different derived types
            // compare unequal even when all shared values match.
            return itemArguments1.Equals(itemArguments2);
        }

        /// <summary>
        /// Tests whether the specified object is a <see cref="DAReadItemArguments" /> and is not equivalent to
        /// this object.
        /// </summary>
        /// <param name="itemArguments1">First item arguments object.</param>
        /// <param name="itemArguments2">Second item arguments object.</param>
        public static bool operator !=([CanBeNull] DAReadItemArguments itemArguments1, [CanBeNull] DAReadItemArguments itemArguments2)
        {
            // Defined as the negation of == so that the two operators can never disagree.
            return !(itemArguments1 == itemArguments2);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains parameters for OPC read operations, such as the data source or value age.
        /// </summary>
        [Description("Contains parameters for OPC read operations, such as the data source or value age.")]
        [ValidValues(typeof(DAGroupParameters))]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DAReadParameters ReadParameters
        {
            get { return _readParameters; }
            set
            {
                // Null is rejected because Equals, GetHashCode and serialization all use this
                // value without a null check.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _readParameters = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Tests whether the specified object is a <see cref="DAReadItemArguments" /> and is equivalent to this object.
        /// </summary>
        /// <param name="obj">Object to test this object against.</param>
        /// <returns>A Boolean value indicating the result.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match, not an "is" test, keeps equality symmetric when a subclass adds
            // fields of its own.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            var c = (DAReadItemArguments) obj;
            // The == here is resolved on DAReadParameters, so the comparison is by value only if
            // that type overloads it; otherwise it compares references.
            return base.Equals(c) && c.ReadParameters == ReadParameters;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // XOR of the two parts keeps equal objects hashing equal, as long as DAReadParameters
            // hashes consistently with how it is compared on the line above.
            return base.GetHashCode() ^
                   ReadParameters.GetHashCode();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination <see cref="StreamingContext" /> for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // The base class writes its own entries first; the key added next must match the one
            // read in the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("ReadParameters", ReadParameters);
        }

        #endregion

        #region Internal interfaces

        /// <summary>
        /// Retrieves a user-friendly string that can be used to describe the object.
        /// </summary>
        string _DAReadItemArguments.DisplayString
        {
            // The COM interface exposes ToString under this name, because clients through that
            // interface cannot call it directly.
            get { return ToString(); }
        }


        /// <summary>
        /// Resets the value of the <see cref="ReadParameters" /> property to its default value.
        /// </summary>
        private void ResetReadParameters()
        {
            // Found by the component model through its naming pattern and not called here; it goes
            // through the setter, so the value stays non-null.
            ReadParameters = DefaultReadParameters;
        }


        /// <summary>
        /// Determines whether the value of the <see cref="ReadParameters" /> property should be serialized.
        /// </summary>
        /// <returns>True if the value of the "ReadParameters" property should be serialized; False otherwise.</returns>
        private bool ShouldSerializeReadParameters()
        {
            // Uses the same comparison as Equals, so an instance holding values equal to the
            // default is not persisted.
            return ReadParameters != DefaultReadParameters;
        }


        /// <summary>
        /// Gets the value of the <see cref="Type" /> property.
        /// </summary>
        [NotNull]
        Type _DAReadItemArguments.GetType()
        {
            // Implemented explicitly so COM clients get the runtime type; base.GetType resolves to
            // Object.GetType, not to this interface method.
            return base.GetType();
        }

        #endregion
    }
}
