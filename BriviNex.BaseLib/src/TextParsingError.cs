using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an error in text parsing.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>TextParsingError</b> is a class that represents a specific <see cref="GenericError"/>,
    /// namely an error related to parsing text.
    /// </para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("9ABC282A-1FE5-4C9B-B09B-F77A037678EA")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_TextParsingError))]
    [ComVisible(true)]
    [Description("Represents an error in text parsing.")]
    [MembersFrom(typeof(_GenericError))]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]  // Turned off because code contracts are used only in .NET Framework configurations using BriviNex.BaseLibExtensions assembly
    public class TextParsingError : GenericError, _TextParsingError, ITextParsingError
    {

        //===========================================================================
        /// <summary>
        /// Initializes a new instance of the <b>TextParsingError</b> class using an error code.
        /// </summary>
        /// <remarks>
        /// This instance of the class is, most of the time, an instance that denotes no error.
        /// </remarks>
        // Yes, we want this ctor to be public.
        public TextParsingError()
            : this(NullEnum, MakeDefaultMessage(NullEnum))
        {
        }

        //===========================================================================
        /// <exclude/>
        /// <summary>
        /// Initializes a new instance of the <b>TextParsingError</b> class using an error code and a message.
        /// </summary>
        /// <param name="code">
        /// An <b>Enum</b> object denoting the error code.
        /// </param>
        /// <param name="message">
        /// A string denoting the error message.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para>
        /// <i>code</i> is a null reference.
        /// </para>
        /// <para>
        /// -or-
        /// </para>
        /// <para>
        /// <i>message</i> is a null reference.
        /// </para>
        /// </exception>
        public TextParsingError([NotNull] Enum code, [NotNull] string message)
            : this(code, message, null)
        {
            // The chained constructors already validate both arguments. These checks restate the
            // precondition for this overload's contract.
            Contract.Requires<ArgumentNullException>(code != null, "code");
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        //===========================================================================
        /// <exclude/>
        /// <summary>
        /// Initializes a new instance of the <b>TextParsingError</b> class using an error code, a message, and an inner exception.
        /// </summary>
        /// <param name="code">
        /// An <b>Enum</b> object denoting the error code.
        /// </param>
        /// <param name="message">
        /// A string denoting the error message.
        /// </param>
        /// <param name="innerException">
        /// An <b>Exception</b> object denoting an inner exception (or null reference).
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para>
        /// <i>code</i> is a null reference.
        /// </para>
        /// <para>
        /// -or-
        /// </para>
        /// <para>
        /// <i>message</i> is a null reference.
        /// </para>
        /// </exception>
        public TextParsingError([NotNull] Enum code, [NotNull] string message, [CanBeNull] Exception innerException)
            : base(code, message, innerException)
        {
            // The base constructor performs the same null checks. They are repeated so the
            // precondition appears on this type's contract.
            Contract.Requires<ArgumentNullException>(code != null, "code");
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        //===========================================================================
        /// <summary>
        /// Compares two instances of the <b>TextParsingError</b> class for equality of value.
        /// </summary>
        /// <param name="left">
        /// First instance to compare.
        /// </param>
        /// <param name="right">
        /// Second instance to compare.
        /// </param>
        /// <returns>
        /// <b>True</b> if the instances are equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] TextParsingError left, [CanBeNull] TextParsingError right)
        {
            // Object.Equals dispatches to the virtual Equals(object), so the exact-type rule below
            // also applies when the operands are typed as GenericError.
            return Object.Equals(left, right);
        }

        //===========================================================================
        /// <summary>
        /// Compares two instances of the <b>TextParsingError</b> class for inequality.
        /// </summary>
        /// <param name="left">
        /// First instance to compare.
        /// </param>
        /// <param name="right">
        /// Second instance to compare.
        /// </param>
        /// <returns>
        /// <b>True</b> if the instances are not equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] TextParsingError left, [CanBeNull] TextParsingError right)
        {
            // Kept as the exact negation of ==.
            return !Object.Equals(left, right);
        }

        #region Overridden Methods

        //===========================================================================
        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">
        /// The other object to compare.
        /// </param>
        /// <returns>
        /// True if <b>obj</b> and this instance are the same type and represent the same value;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The same exact-type rule as the base class. A TextParsingError only ever equals
            // another TextParsingError of the same runtime type.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((TextParsingError)obj);
        }

        //===========================================================================
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash is the same as the base class's, because equality here adds no fields
                // beyond the base comparison. If a field is added to Equals, it may also be added
                // here.
                int hashCode = base.GetHashCode();
                return hashCode;
            }
        }

        #endregion


        #region _TextParsingError Members

        /// <summary>
        /// Explicit so that the COM interface gets the same text as ToString.
        /// </summary>
        string _TextParsingError.DisplayString
        {
            get { return ToString(); }
        }

        #endregion

        #region Private Methods

        //===========================================================================
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] TextParsingError other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // The caller has already checked the exact type, so the base comparison of code and
            // inner exception type is all that remains.
            bool result = base.Equals(other);
            return result;
        }

        #endregion

        #region _TextParsingError Members

        /// <summary>
        /// The COM interface declares its own GetType, so it is forwarded to Object.GetType.
        /// </summary>
        Type _TextParsingError.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
