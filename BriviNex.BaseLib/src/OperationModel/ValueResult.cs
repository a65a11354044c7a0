using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds result of an operation in form of a generic Object value.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B7F6D964-ABA2-4E36-9D96-0E3096F615D7")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_ValueResult))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [MembersFrom(typeof(_OperationResult))]
    [Instances("BriviNex.BaseLibFactory.OperationModel.ValueResultInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description(@"Holds result of an operation in form of a generic Object value.")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    public class ValueResult : OperationResult, _ValueResult
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        
        public ValueResult()
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// The state value that was passed by the caller to the operation's Start() or Execute() method (if any).
        /// </param>
        /// <param name="value">
        /// The value of the result.
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([CanBeNull] object state, [CanBeNull] object value) :
            base(state)
        {
            // Set after the base constructor has run, so an override of Value or CheckValue in a
            // derived class sees a fully built base.
            this.Value = value;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// The state value that was passed by the caller to the operation's Start() or Execute() method (if any).
        /// </param>
        /// <param name="exception">
        /// The exception describing an error (it must have initialized ErrorCode data member).
        /// </param>
        /// <param name="errorCode">
        /// The error code that is returned as the ErrorCode property.
        /// Value must be less or equal to zero.
        /// </param>

        public ValueResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode) :
            base(state, exception, errorCode)
        {
            // Contracts run after base(state, exception, errorCode), so the base has already
            // received the exception when a null one is rejected here.
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            // Zero is accepted alongside an exception, so this overload can build a failed result
            // whose code reads as success; the generic subclass narrows this to strictly negative.
            Contract.Requires<ArgumentException>(errorCode <= 0);
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// The state value that was passed by the caller to the operation's Start() or Execute() method (if any).
        /// </param>
        /// <param name="exception">
        /// The reason for the operation failure in form of an exception.
        /// </param>
        /// <param name="errorCode">
        /// The error code that is returned as the ErrorCode property.
        /// Value must be less or equal to zero.
        /// </param>
        /// <param name="value">
        /// The value of the result.
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] object value) :
            base(state, exception, errorCode)
        {
            // An exception carries a code of zero or below, the sign used for failure codes.
            Contract.Requires<ArgumentException>((exception == null) || (errorCode <= 0));

            // Without an exception the code must be zero or positive, so a negative code never
            // appears on a result that has no exception. Example: (null, 0) and (ex, -5) pass,
            // while (null, -5) and (ex, 3) fail.
            Contract.Requires<ArgumentException>((exception != null) || (errorCode >= 0));

            // Set even when an exception is present, so a failed result may still carry a partial
            // value.
            this.Value = value;
        }


        /// <summary>
        /// Copies another value result, as the typed results do when they are built from an untyped one.
        /// </summary>
        internal ValueResult([NotNull] ValueResult valueResult)
            : this(valueResult.State, valueResult.Exception, valueResult.ErrorCode, valueResult.Value)
        {
        }


        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="info">
        /// A System.Runtime.Serialization.SerializationInfo that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// A System.Runtime.Serialization.StreamingContext that contains the source of the serialized stream associated
        /// with the deserialized object.
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ValueResult([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // The base constructor has already read its own entries from info before this check
            // runs.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Read under the same "Value" key that GetObjectData writes; renaming either key
            // breaks round-tripping of stored data.
            this.Value = info.GetObject("Value");
        }


        /// <summary>
        /// Determines whether the specified <see cref="ValueResult"/> instances are considered equal.
        /// </summary>
        /// <param name="first">
        /// The first one of the two <see cref="ValueResult"/> instances to compare.
        /// </param>
        /// <param name="second">
        /// The second one of the two <see cref="ValueResult"/> instances to compare.
        /// </param>
        /// <returns>
        /// true if the <see cref="ValueResult"/> instances are considered equal, otherwise false.
        /// </returns>

        public static bool operator ==([CanBeNull] ValueResult first, [CanBeNull] ValueResult second)
        {
            // Covers both arguments being null as well as the same instance, so two nulls compare
            // equal.
            if (ReferenceEquals(first, second))
                return true;

            // Only one side can be null here, since the both-null case returned above.
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
                return false;

            // Dispatches to the virtual Equals(object), which also requires the exact runtime
            // types to match.
            return first.Equals(second);
        }


        /// <summary>
        /// Determines whether the specified <see cref="ValueResult"/> instances are not considered equal.
        /// </summary>
        /// <param name="first">
        /// The first one of the two <see cref="ValueResult"/> instances to compare.
        /// </param>
        /// <param name="second">
        /// The second one of the two <see cref="ValueResult"/> instances to compare.
        /// </param>
        /// <returns>
        /// true if the <see cref="ValueResult"/> instances are not considered equal, otherwise false.
        /// </returns>

        public static bool operator !=([CanBeNull] ValueResult first, [CanBeNull] ValueResult second)
        {
            // Defined through == so that the two operators can never disagree.
            return !(first == second);
        }


        /// <summary>
        /// Factory method that initializes a ValueResult from a VARIANT structure pointed to by <paramref name="nativeVariant"/>.
        /// </summary>
        /// <param name="state">
        /// State from the operation method.
        /// </param>
        /// <param name="nativeVariant">
        /// The address of the VARIANT structure.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="ValueResult"/>, containing the value or exception
        /// extracted from the VARIANT structure.
        /// </returns>

        [NotNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ValueResult FromNativeVariant([CanBeNull] object state, IntPtr nativeVariant)
        {
            // Both out values are filled by the helper; the following code expects at most one of
            // them to be meaningful.
            object value;
            Exception exception;
            MarshalUtilities.NativeVariantToValueOrException(nativeVariant, out value, out exception);
            // Stays 0 on success, which satisfies the constructor rule that a result without an
            // exception has a non-negative code.
            int errorCode = 0;
            // Failure HRESULTs have the high bit set, so they are negative as Int32. This matches
            // the rule that an exception goes with a code of zero or below.
            if (exception != null)
                errorCode = Marshal.GetHRForException(exception);
            // The four-argument overload is used because it accepts either a null exception or a
            // null value.
            return new ValueResult(state, exception, errorCode, value);
        }


        /// <summary>
        /// Gets a generic Object value that is a successful result of the operation.
        /// </summary>
        
        [PropertyBehavior(serializable: true)]
        [Description(@"Gets a generic Object value that is a successful result of the operation.")]
        [DefaultValue(null)]
        public object Value
        {
            // The setter calls CheckValue, so a derived class can check the value type on
            // assignment.
            get { return this.valueField; }
            set
            {
                CheckValue(value);
                this.valueField = value;
            }
        }


        /// <summary>
        /// Backing store of the Value property.
        /// </summary>

        private object valueField;


        /// <summary>
        /// Returns the type of the Value, or null if there is no value.
        /// </summary>
        
        [Description(@"Returns the type of the Value, or null if there is no value.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Type ValueType
        {
            get
            {
                // Null maps to a null type instead of throwing, so callers must handle a null
                // ValueType.
                return this.Value == null ? null : this.Value.GetType();
            }
        }


        /// <summary>
        /// Determines whether this instance and another specified <see cref="ValueResult"/> instance have the same value.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="ValueResult"/> instance to compare to this instance.
        /// </param>
        /// <returns>
        /// true if the value of the value parameter is the same as the value of this instance; otherwise, false.
        /// </returns>

        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match is required, so a ValueResult never equals a derived
            // ValueResult<T> holding the same data. This keeps equality symmetric across the
            // hierarchy.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // The cast is safe because the runtime type was checked above.
            return MembersEqual((ValueResult) obj);
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>

        public override int GetHashCode()
        {
            // Any field added to equality must also be mixed in here, or equal instances could
            // hash differently.
            return base.GetHashCode() ^ ObjectUtilities.GetHashCode(this.Value);
        }


        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this serialization.
        /// </param>

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Base data is written first; the "Value" key must not clash with any key the base
            // adds.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            base.GetObjectData(info, context);
            // The value must itself be serializable, or serializing this result will fail.
            info.AddValue("Value", this.Value);
        }


        /// <summary>
        /// Lets COM clients read the same text that ToString produces through the formatter.
        /// </summary>
        string _ValueResult.DisplayString
        {
            get { return ToString(); }
        }


        /// <summary>
        /// Formatter to use in ToString method.
        /// </summary>

        [NotNull]
        private static readonly ValueResultFormatter ValueResultFormatter = new ValueResultFormatter();


        /// <inheritdoc/>

        protected override OperationResultFormatter Formatter
        {
            // A single static formatter instance is shared by all instances, so it must not hold
            // per-instance state.
            get { return ValueResultFormatter; }
        }


        /// <summary>
        /// For use in derived classes.
        /// </summary>
        /// <param name="value">Value to check.</param>
       
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }


        /// <summary>
        /// Determines whether this instance and another <see cref="ValueResult"/> have the same value.
        /// </summary>
        /// <param name="other">
        /// The instance to compare to this instance.
        /// </param>

        protected bool Equals([NotNull] ValueResult other)
        {
            // Delegates to MembersEqual, so this method skips the exact-type check that
            // Equals(object) performs.
            Contract.Requires<ArgumentNullException>(other != null, "other");

            var result = MembersEqual(other);
            return result;
        }


        /// <summary>
        /// Returns a value indicating whether all members, except the base members, have the same value as the corresponding members in another instance.
        /// </summary>
        /// <param name="valueResult">
        /// A <see cref="ValueResult"/> containing values to compare.
        /// </param>
        /// <returns>
        /// true if all members have the same value as the corresponding member in value; otherwise, false.
        /// </returns>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] ValueResult valueResult)
        {
            // Subclasses that add fields should extend this method and call it, so that base and
            // value comparison are kept.
            Contract.Requires<ArgumentNullException>(valueResult != null, "valueResult");

            // The base members are compared first; the value comparison runs only if they match.
            var result =
                base.MembersEqual(valueResult) &&
                ObjectUtilities.ValueEquals(valueResult.Value, this.Value);
            return result;
        }


        /// <summary>
        /// Explicit implementation so that COM clients can get the runtime type through the
        /// interface.
        /// </summary>
        Type _ValueResult.GetType()
        {
            return GetType();
        }
    }
}
