using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.OperationModel.Formatting;

namespace BriviNex.BaseLib.OperationModel.Generic
{
    /// <summary>
    /// Holds result of an operation in form of a generic value.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the <see cref="ValueResult{T}"/>.
    /// </typeparam>

    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    public class ValueResult<T> : ValueResult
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

        public ValueResult([CanBeNull] object state, [CanBeNull] T value) :
            base(state, value)
        {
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
        /// Value must be less than zero.
        /// </param>

        public ValueResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode) :
            base(state, exception, errorCode)
        {
            // Stricter than the non-generic rule: zero is rejected, so a failure built here always
            // has a strictly negative code.
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            // The base allows zero; this overload forbids it, so a generic result with an
            // exception never reads as a success code.
            Contract.Requires<ArgumentException>(errorCode < 0);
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
        /// Value must be less than zero.
        /// </param>
        /// <param name="value">
        /// The value of the result.
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] object value) :
            base(state, exception, errorCode, value)
        {
            // An exception requires a strictly negative code, which is tighter than the base rule
            // of zero or below.
            Contract.Requires<ArgumentException>((exception == null) || (errorCode < 0));

            // Without an exception the code must be zero or positive. The value parameter is typed
            // as object, so nothing here checks it against T.
            Contract.Requires<ArgumentException>((exception != null) || (errorCode >= 0));
        }


        /// <summary>
        /// Converts a non-generic result; its value must be null or a T.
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
        /// A System.Runtime.Serialization.StreamingContext that contains the source of the serialized stream
        /// associated with the deserialized object.
        /// </param>

        protected ValueResult([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Nothing extra is read here; the stored value is restored by the base under the
            // "Value" key.
            Contract.Requires<ArgumentNullException>(info != null, "info");
        }


        /// <summary>
        /// Gets or sets a value that is a successful result of the operation.
        /// </summary>
        
        [PropertyBehavior(serializable: true)]
        [Description(@"Gets or sets a value that is a successful result of the operation.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public new T Value
        {
            get
            {
                var valueObject = base.Value;
                // Null maps to default(T), so a value type reads as 0 or false rather than
                // throwing. A stored value of another type throws InvalidCastException here.
                return (valueObject == null) ? default(T) : (T) valueObject;
            }
            // Boxes value types, so writing and then reading back gives an equal value but not the
            // same reference.
            set { base.Value = value; }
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
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // No state beyond the base is added, so the stored data has the same shape as a
            // non-generic result.
            Contract.Requires<ArgumentNullException>(info != null, "info");

            base.GetObjectData(info, context);
        }


        /// <summary>
        /// For use in derived classes.
        /// </summary>
        /// <param name="value">Value to check.</param>

        protected override void CheckValue(object value)
        {
            // Runs the base check first, so any rule a base type adds still applies.
            base.CheckValue(value);
            // Null is always accepted, even when T is a value type, because the getter maps null
            // to default(T).
            if ((value != null) && (! (value is T)))
                throw new ArgumentException(Resource1.ValueResult_CheckValue_IncompatibleType, "value");
        }


        /// <summary>
        /// For use by serialization. Resets the property value to the property's default
        /// value.
        /// </summary>

        protected void ResetValue()
        {
            // For a reference T this stores null; for a value type it stores a boxed default,
            // which ShouldSerializeValue treats as default.
            Value = default(T);
        }


        /// <summary>
        /// For use by serialization.
        /// </summary>

        protected bool ShouldSerializeValue()
        {
            // Null with a reference T counts as default, so nothing is serialized. ReferenceEquals
            // on a default value type is false, so this branch is hit only when T is a reference
            // type or a nullable type.
            if (ReferenceEquals(Value, null))
                return (ReferenceEquals(default(T), null) == false);
            else
                return ! ((T) Value).Equals(default(T));
        }
    }
}
