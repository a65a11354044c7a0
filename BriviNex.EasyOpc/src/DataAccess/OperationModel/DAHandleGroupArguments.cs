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
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region DAHandleGroupArguments class

    /// <summary>
    /// Holds an integer handle, and OPC group parameters, as arguments to some operation.
    /// </summary>
    [Serializable, CLSCompliant(true), ComVisible(true),
     ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAHandleGroupArguments))]
    [Description("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Guid("6F5E62C6-3C77-4229-AF01-B27E90F88688")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAHandleGroupArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public partial class DAHandleGroupArguments : HandleArguments, _DAHandleGroupArguments
    {
        /// <summary>
        /// COM-visible constructor.
        /// </summary>
        /// <remarks>
        /// Apparently needed by .NET - cannot be marked with Obsolete.
        /// If you mark with Obsolete, you get "Parameterless constructor required, but DAHandleGroupArguments does not have one" exception
        /// at run-time, in System.Windows.Forms.PropertyGrid.SetObjectArray.
        /// </remarks>
        // No documentation needed.
        public DAHandleGroupArguments()
            : this(-1, DefaultGroupParameters, null)
        {
        }

        /// <summary>
        /// Default initializer constructor.
        /// </summary>
        /// <param name="handle">Client-side handle of the OPC group.</param>
        /// <param name="groupParameters">OPC group parameters for the operation.</param>
        /// <param name="state">State to be associated with the operation that will be performed using this object.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="groupParameters"/> parameter value is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
            : base(handle, state)
        {
            // Checked here as well as in the setter so that a null fails with the parameter name
            // of the constructor rather than "value".
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");

            // Assigned through the property so that the setter's non-null rule also holds for the
            // field from construction on.
            GroupParameters = groupParameters;
        }

        /// <summary>
        /// Reduced initializer constructor.
        /// </summary>
        /// <param name="handle">Client-side handle of the OPC group.</param>
        /// <param name="groupParameters">OPC group parameters for the operation.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="groupParameters"/> parameter value is null.</exception>
        // No documentation needed.
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters)
            : this(handle, groupParameters, null)
        {
            // Repeats the check of the constructor it chains to, so that Code Contracts tooling
            // sees the precondition on this overload too.
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");
        }

        /// <summary>
        /// Very reduced initializer constructor.
        /// </summary>
        /// <param name="handle">Client-side handle of the OPC group.</param>
        /// <param name="requestedUpdateRate">Desired update rate of the OPC group, in milliseconds.</param>
        /// <exception cref="ArgumentOutOfRangeException">The <paramref name="requestedUpdateRate"/> parameter value is not in the valid range.</exception>
        public DAHandleGroupArguments(int handle, int requestedUpdateRate)
            : this(handle, requestedUpdateRate, 0f)
        {
            // Runs only after the chained constructor has completed, so an out-of-range rate is
            // rejected after construction rather than before it.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> parameter value is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAHandleGroupArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor reads from info first; this check documents the precondition
            // for contract tooling.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The key must match the one written in GetObjectData; a stream lacking it fails here
            // instead of leaving the field null.
            GroupParameters = info.GetObjectNotNull<DAGroupParameters>("GroupParameters");
        }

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
                // Every default constructor depends on this being non-null, because the
                // GroupParameters setter rejects null.
                Contract.Ensures(Contract.Result<DAGroupParameters>() != null);

                return DAGroupParameters.Default;
            }
        }

        #region Equality and Comparison

        /// <summary>
        /// Implements the basic equality comparison operator for this type.
        /// </summary>
        /// <param name="args1">Left operand.</param>
        /// <param name="args2">Right operand.</param>
        /// <returns>
        /// True if the objects are equal.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
        {
            // Covers the case where both sides are null, as well as the case where both are the
            // same instance.
            if (ReferenceEquals(args1, args2))
                return true;

            // Only one side can be null at this point, so the pair is unequal and Equals is never
            // called on a null operand.
            if (ReferenceEquals(args1, null) || ReferenceEquals(args2, null))
                return false;

            return args1.Equals(args2);
        }

        /// <summary>
        /// Implements the basic inequality comparison operator for this type.
        /// </summary>
        /// <param name="args1">Left operand.</param>
        /// <param name="args2">Right operand.</param>
        /// <returns>
        /// True if the objects are not equal.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
        {
            // Defined through == so the two operators can never disagree.
            return !(args1 == args2);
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
            // Exact type match, not "is": a subclass instance never equals a base instance, which
            // keeps Equals symmetric across the hierarchy.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (DAHandleGroupArguments)obj;
            // Uses the == of DAGroupParameters, which is reference equality unless that type
            // overloads it.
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
            // XOR combine: equal objects give equal hashes, but swapped equal parts cancel; for
            // example, values 5 and 5 give 0.
            return base.GetHashCode() ^ GroupParameters.GetHashCode();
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
            // The base writes its own entries first; the key names must not collide with any the
            // base uses.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            base.GetObjectData(info, context);

            // Read back by the deserialization constructor under the same key name.
            info.AddValue("GroupParameters", GroupParameters);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// OPC group parameters that are an argument to the operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Property value is null.
        /// </exception>
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAGroupParameters))]
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAGroupParameters GroupParameters
        {
            get
            {
                // Holds because every path that sets the field goes through the null-checking
                // setter.
                Contract.Ensures(Contract.Result<DAGroupParameters>() != null);

                return this._groupParameters;
            }
            set
            {
                // Code Contracts' Requires&lt;TException&gt; throws ArgumentNullException here
                // when runtime contract checking is enabled.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this._groupParameters = value;
            }
        }

        #endregion

        #region COM interface members

        /// <summary>
        /// Explicit implementation, so this member is reachable only through the COM interface and
        /// not from .NET callers of the class.
        /// </summary>
        string _DAHandleGroupArguments.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Lets COM clients read the runtime type, since Object.GetType is not exposed on the COM
        /// default interface.
        /// </summary>
        Type _DAHandleGroupArguments.GetType()
        {
            return GetType();
        }

        #endregion

        #region Designer support

        /// <summary>
        /// Resets the <see cref="GroupParameters"/> property to its default value.
        /// </summary>
        protected void ResetGroupParameters()
        {
            // Found by name by the property grid and designer; renaming it breaks "Reset" on this
            // property.
            GroupParameters = DefaultGroupParameters;
        }

        /// <summary>
        /// Determines whether the <see cref="GroupParameters"/> property differs from its default value.
        /// </summary>
        /// <returns>
        /// True if the property value should be serialized.
        /// </returns>
        protected bool ShouldSerializeGroupParameters()
        {
            // A comparison against the shared default decides whether a designer persists the
            // value.
            return GroupParameters != DefaultGroupParameters;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Never null once construction finishes; hidden from debugger views in favor of the
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private DAGroupParameters _groupParameters;

        #endregion
    }

    #endregion
}
