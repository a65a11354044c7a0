using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Collections.ObjectModel;

namespace BriviNex.BaseLib.OperationModel
{
    #region COM Support

    /// <summary>
    /// A COM interface for the <see cref="ValueArrayResult"/> class.
    /// </summary>
    [ComVisible(true)]
    // ReSharper disable once InconsistentNaming
    public interface _ValueArrayResult
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [DispId((int)DispatchIdConstants.ToString)]
        string ToString();

        /// <summary>
        /// Gets a string displaying the operation result value
        /// in a reasonable (short) way.
        /// </summary>
        /// <remarks>
        /// Usable mainly for displaying and logging operation results.
        /// </remarks>
        [DispId((int)DispatchIdConstants.DynamicProperties + 0x0)]
        string DisplayString { get; }

        /// <summary>
        /// Sets generic array of Object values to be a successful result of the operation.
        /// </summary>
        /// <param name="valueArray">Generic array of Object values to be a successful result of the operation.</param>
        [DispId((int)DispatchIdConstants.DynamicProperties + 0x1)]
        void SetValueArray(ref object[] valueArray);

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [DispId((int)DispatchIdConstants.GetType)]
        Type GetType();
    }
    #endregion

    /// <summary>
    /// Holds result of an operation in form of an array of generic <see cref="Object"/> values.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ValueArrayResult))]
    [ComVisible(true)]
    [Description("Holds result of an operation in form of an array of generic Object values.")]
    [System.CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [MembersFrom(typeof (_OperationResult))]
    [Guid("C5599E14-8118-48A3-966C-B373FBFADD07")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.BaseLibFactory.OperationModel.ValueArrayResultInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ValueArrayResult : OperationResult, _ValueArrayResult
    {
        // ReSharper disable UnusedMember.Local
        /// <summary>
        /// Constructor.
        /// </summary>
        public ValueArrayResult()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// Object that was passed by the caller to an asynchronous operation, and is later
        /// returned back to the same caller in the result.
        /// </param>
        /// <param name="valueArray">
        /// Array of result values. Cannot be null.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArrayResult([CanBeNull] object state, [NotNull] object[] valueArray)
            : base(state)
        {
            // The array is stored as given, not copied, so later changes the caller makes to its
            // elements show through this result.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(valueArray != null, "valueArray != null");
            ValueArray = valueArray;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Creates an operation result whose <see cref="OperationResult.Succeeded"/> property is false.
        /// </remarks>
        /// <param name="state">
        /// Object that was passed by the caller to an asynchronous operation, and is later
        /// returned back to the same caller in the result.
        /// </param>
        /// <param name="exception">
        /// Exception object that represents the failure of the operation. Cannot be null.
        /// </param>
        /// <param name="errorCode">
        /// An implementation-specific error code if it can be represented as an <see cref="int"/>
        /// value, or zero if none (or if your implementation does not use error codes).
        /// </param>
        public ValueArrayResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // Failure results accept only zero or a negative error code, so any positive code is
            // rejected here even though an exception is present.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(exception != null, "exception != null");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(errorCode <= 0, "errorCode <= 0");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// Object that was passed by the caller to an asynchronous operation, and is later
        /// returned back to the same caller in the result.
        /// </param>
        /// <param name="exception">
        /// Exception object that represents the failure of the operation, or <c>null</c> if the operation is successful.
        /// </param>
        /// <param name="errorCode">
        /// An implementation-specific error code if it can be represented as an <see cref="int"/>
        /// value, or zero if not applicable, or a negative if no error code is available at the time this constructor
        /// is called.
        /// </param>
        /// <param name="valueArray">
        /// Array of result values.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArrayResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] object[] valueArray)
            : base(state, exception, errorCode)
        {
            // An exception may not be paired with a positive error code.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(! ((exception != null) && (errorCode > 0)), "(exception == null) || (errorCode <= 0)");
            // A successful result, one with no exception, may not have a negative error code.
            // Negative codes appear only together with an exception.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(! ((exception == null) && (errorCode < 0)), "(exception != null) || (errorCode >= 0)");
            // Unlike the success-only constructor, this one accepts a null array.
            ValueArray = valueArray;
        }
        // ReSharper restore UnusedMember.Local

        #region Operators

        /// <summary>
        /// Indicates whether two instances are considered equal.
        /// </summary>
        /// <param name="first">Object on one side of the relational operator. May be null.</param>
        /// <param name="second">Object on the other side of the relational operator. May be null.</param>
        /// <returns>
        /// <c>true</c> if instances are equal, <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This operator uses "reference and content equality" semantics
        /// (see the remarks of <see cref="object.Equals(object,object)"/> for explanation).
        /// </para>
        /// <para>
        /// This operator is equivalent to static method <see cref="object.Equals(object,object)"/> (inherited).
        /// </para>
        /// </remarks>
        public static bool operator ==([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
        {
            // Checking for the same reference first also makes two null operands compare equal
            // without calling Equals.
            if (ReferenceEquals(first, second))
                return true;
            // Exactly one operand is null at this point, so the pair cannot be equal.
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Indicates whether two instances are considered not equal.
        /// </summary>
        /// <param name="first">Object on one side of the relational operator. May be null.</param>
        /// <param name="second">Object on the other side of the relational operator. May be null.</param>
        /// <returns>
        /// <c>true</c> if instances are not equal, <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// This operator is equivalent to the expression "<c>! (first == second)</c>",
        /// using the <see cref="operator =="/> operator defined on this type.
        /// </remarks>
        public static bool operator !=([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
        {
            // Defining this operator through == keeps the two operators from ever disagreeing.
            return ! (first == second);
        }
        #endregion


        #region Properties

        /// <summary>
        /// Array of result values.
        /// </summary>
        [Description("Gets a generic array of Object values that is a successful result of the operation.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public object[] ValueArray { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <remarks>
        /// Overrides <see cref="object.GetHashCode"/>. 
        /// </remarks>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // An XOR of an in-place hash code: and each of the collection elements.
            // ReSharper disable once AssignNullToNotNullAttribute
            return base.GetHashCode() ^ (ValueArray == null ? 0 : ValueArray.HashCodeOfElements());
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The text from the base class always comes first. The array summary is added only for
            // successful results, so a failed result prints the base text alone.
            string baseString = base.ToString();
            if (! Succeeded)
                return baseString;
            // Only the length is shown, never the elements, so large arrays keep the display text
            // short. LongLength is used so the count cannot overflow an int.
            string valueArrayString = ValueArray != null ? string.Format(CultureInfo.CurrentCulture, "Array (length = {0})",
                ValueArray.LongLength) : "(null)";
            return baseString + "; " + valueArrayString;
        }
        #endregion

        #region Private
        #region COM Support
        string _ValueArrayResult.DisplayString
        {
            // COM clients get the same text as ToString, including the array length on success.
            get { return ToString(); }
        }

        void _ValueArrayResult.SetValueArray(ref object[] valueArray)
        {
            // This replaces the whole array reference, which may be null, without any contract
            // check.
            ValueArray = valueArray;
        }

        System.Type _ValueArrayResult.GetType()
        {
            return GetType();
        }
        #endregion
        #endregion

        #region Protected

        #region Other Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <remarks>
        /// Overrides <see cref="object.Equals(object)"/>.
        /// </remarks>
        /// <param name="obj">Object that will be compared with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object, <c>false</c> otherwise.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact runtime types must match, so a derived-type result never equals a
            // base-type result even when all its members match.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // The cast cannot fail because the types were just checked to be identical.
            return MembersEqual((ValueArrayResult) obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">
        /// Right-hand side member. Cannot be null.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object, <c>false</c> otherwise.
        /// </returns>
        protected bool Equals([NotNull] ValueArrayResult other)
        {
            // Unlike Equals(object), this overload does no type check, so an instance of a derived
            // type can compare equal through it.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(! ReferenceEquals(other, null), "other != null");
            return MembersEqual(other);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object, in terms of
        /// the members of <see cref="ValueArrayResult"/> (not of any derived classes).
        /// </summary>
        /// <param name="valueArrayResult">
        /// Object that will be compared with the current object. Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object, <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// The actual run-time type of <paramref name="valueArrayResult"/> is usually known in derived class
        /// where this method is overriden. This is why we require a parameter of the exact type of our class
        /// instead of a simple <see cref="object"/>.
        /// </remarks>
        /// <footnotes>
        /// You can call this method from an override of <see cref="object.Equals(object)"/> method, if you implement one.
        /// </footnotes>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")] [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] ValueArrayResult valueArrayResult)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(! ReferenceEquals(valueArrayResult, null), "valueArrayResult != null");
            // The arrays are compared with ValueEquals rather than by reference. This matches
            // GetHashCode, which combines the base hash with a hash over the elements.
            return base.MembersEqual(valueArrayResult) && ObjectUtilities.ValueEquals(valueArrayResult.ValueArray, ValueArray);
        }
        #endregion
        #endregion
    }
}
