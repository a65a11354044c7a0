using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#pragma warning disable 0618

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an error in string parsing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_StringParsingError))]
    [CLSCompliant(true)]
    [Description("Represents an error in string parsing.")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [MembersFrom(typeof(_TextParsingError))]
    [Guid("C71A621B-BDC2-4631-921F-77D3E489BDD6")]
    [ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class StringParsingError : TextParsingError, _StringParsingError
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Creates an empty string parsing error that has <see cref="IGenericError.Code"/>
        /// set to <see cref="GenericError.Null"/>.
        /// </para>
        /// </remarks>
        public StringParsingError()
            : this(GenericError.NullEnum)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="code">
        /// <see cref="IGenericError.Code"/>.
        /// </param>
        /// <param name="message">
        /// <see cref="IGenericError.Message"/>.
        /// </param>
        /// <remarks>
        /// <para>
        /// No inner exception is on input.
        /// </para>
        /// </remarks>
        public StringParsingError([NotNull] Enum code, [NotNull] string message)
            : this(code, message, null)
        {
            // The inner exception is always null here; the chained constructor repeats these same
            // checks.
            Contract.Requires<ArgumentNullException>(code != null, "code");
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Creates an string parsing error that contains specified error code 
        /// and localized message describing the error condition.
        /// </para>
        /// <para>
        /// If innerException is not a null reference, the current exception is raised in a catch block that
        /// handles the inner exception.
        /// </para>
        /// </remarks>
        /// <param name="code">
        /// <see cref="IGenericError.Code"/>.
        /// </param>
        /// <param name="message">
        /// <see cref="IGenericError.Message"/>.
        /// </param>
        /// <param name="innerException">
        /// The InnerException property is initialized to the value of the innerException parameter.
        /// If innerException is a null reference, the InnerException property is initialized to a null reference.
        /// </param>
        public StringParsingError([NotNull] Enum code, [NotNull] string message, [CanBeNull] Exception innerException)
            : base(code, message, innerException)
        {
            Contract.Requires<ArgumentNullException>(code != null, "code");
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if left is equal to right, false othewise.
        /// </returns>
        public static bool operator ==([CanBeNull] StringParsingError left, [CanBeNull] StringParsingError right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal.
            // Otherwise it calls the virtual Equals(object) override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Non-equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if the operands are not equal, false othewise.
        /// </returns>
        public static bool operator !=([CanBeNull] StringParsingError left, [CanBeNull] StringParsingError right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specific object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            // A cheap identity shortcut that is taken before any member comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring the exact runtime type keeps equality symmetric. A derived error never
            // equals a plain StringParsingError, even with the same code and message.
            if (obj.GetType() != GetType())
                return false;
            return Equals((StringParsingError)obj);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="TextParsingError" /> .
        ///   </returns>
        public override int GetHashCode()
        {
            // This type adds no state of its own, so it reuses the base hash. That stays
            // consistent with Equals, which also defers entirely to the base.
            return base.GetHashCode();
        }

        #endregion

        #region _StringParsingError interface implementation

        /// <summary>
        /// <see cref="TextParsingError.DisplayString"/>
        /// </summary>
        string _StringParsingError.DisplayString
        {
            // COM clients read their display text from ToString, so both views show the same text.
            get { return ToString(); }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] StringParsingError other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Equality is whatever TextParsingError decides, because this class has no fields to
            // compare.
            bool result = base.Equals(other);
            return result;
        }

        #endregion

        #region _StringParsingError interface implementation

        /// <summary></summary>
        Type _StringParsingError.GetType()
        {
#pragma warning disable 759
            // Exposes the runtime type through the COM default interface.
            return GetType();
#pragma warning restore 759
        }

        #endregion
    }
}
