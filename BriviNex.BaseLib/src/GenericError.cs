using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using System.ComponentModel;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents a generic error.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>GenericError</b> is a generic class that represents an error with a strongly-typed code (an <see cref="Enum"/> object),
    /// a message (a string) and an optional inner exception.
    /// It exposes various properties and exposes value equality semantics. The class is immutable.
    /// </para>
    /// <para>
    /// Instances of the class are used primarily by components that deal with OPC for better-typed error exchange.
    /// By exposing value equality semantics,
    /// they used directly by unit tests to compare expected and actual errors.
    /// </para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("A4EF2286-061D-448D-90BE-A1CA919837BB")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_GenericError))]
    [ComVisible(true)]
    [Description("Represents a generic error.")]
    public class GenericError : _GenericError, IGenericError
    {
        //===========================================================================
        /// <summary>
        /// Initializes a new instance of the <b>GenericError</b> class using an error code.
        /// </summary>
        /// <remarks>
        /// This instance of the class is, most of the time, an instance that denotes no error.
        /// </remarks>
        // Yes, we want this ctor to be public.
        public GenericError()
            : this(NullEnum, MakeDefaultMessage(NullEnum))
        {
        }

        //===========================================================================
        /// <exclude/>
        /// <summary>
        /// Initializes a new instance of the <b>GenericError</b> class using an error code and a message.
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
        public GenericError([NotNull] Enum code, [NotNull] [LocalizationRequired] string message)
            : this(code, message, null)
        {
            // The chained constructor has already checked both arguments. These checks restate the
            // precondition so that it is part of this overload's own contract.
            Contract.Requires<ArgumentNullException>(code != null, "code");
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        //===========================================================================
        /// <exclude/>
        /// <summary>
        /// Initializes a new instance of the <b>GenericError</b> class using an error code, a message, and an inner exception.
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
        public GenericError([NotNull] Enum code, [NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
        {
            // Code must never be null: CodeType, GetHashCode and Equals all call members on it
            // without a null check.
            Contract.Requires<ArgumentNullException>(code != null, "code");
            Contract.Requires<ArgumentNullException>(message != null, "message");

            // The setters are private and are assigned only here, which keeps the instance
            // immutable and its hash code stable for its whole lifetime.
            Code = code;
            Message = message;
            InnerException = innerException;
        }

        //===========================================================================
        /// <summary>
        /// Compares two instances of the <b>GenericError</b> class for equality of value.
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
        public static bool operator ==([CanBeNull] GenericError left, [CanBeNull] GenericError right)
        {
            // Object.Equals returns true when both are null and false when only one is. Otherwise
            // it calls the virtual Equals(object), so a derived runtime type applies its own
            // comparison.
            return Object.Equals(left, right);
        }

        //===========================================================================
        /// <summary>
        /// Compares two instances of the <b>GenericError</b> class for inequality.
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
        public static bool operator !=([CanBeNull] GenericError left, [CanBeNull] GenericError right)
        {
            // Kept as the exact negation of ==, so both operators always agree.
            return !Object.Equals(left, right);
        }

        //===========================================================================
        /// <summary>
        /// Gets a null <see cref="Enum"/> object.
        /// </summary>
        [NotNull]
        protected static Enum NullEnum
        {
            get
            {
                // Enum.Parse accepts a numeric string, so this yields the zero value of
                // EmptyEnumeration. Each call returns a new boxed value, but Enum.Equals compares
                // type and value, so two default-constructed errors still compare equal.
                var result = (EmptyEnumeration)Enum.Parse(typeof(EmptyEnumeration), "0");
                return result;
            }
        }

        //===========================================================================
        /// <exclude/>
        /// <summary>
        /// Makes a default message for the specified error code.
        /// </summary>
        /// <param name="code">
        /// An <b>Enum</b> object denoting the error code.
        /// </param>
        [NotNull]
        [LocalizationRequired]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static string MakeDefaultMessage([NotNull] Enum code)
        {
            Contract.Requires<ArgumentNullException>(code != null, "code");

            // The current culture is used because the result is a display message. The code and
            // its runtime type are passed as the first and second format arguments.
            var result = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Resource1.GenericError_DefaultMessage_Format, code, code.GetType());
            return result;
        }

        //===========================================================================
        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>
        /// An <b>Enum</b> object denoting the error code.
        /// </value>
        public Enum Code { get; private set; }

        //===========================================================================
        /// <summary>
        /// Gets the type of the code.
        /// </summary>
        /// <value>
        /// A <see cref="Type"/> object denoting the type of the code.
        /// </value>
        public Type CodeType
        {
            // No null check is needed because the constructor rejects a null code.
            get { return Code.GetType(); }
        }

        //===========================================================================
        /// <summary>
        /// Gets the inner exception associated with this error, if any.
        /// </summary>
        /// <value>
        /// An <b>Exception</b> object denoting an inner exception, or a null reference
        /// if there was no inner exception associated with this error.
        /// </value>
        public Exception InnerException { get; private set; }

        //===========================================================================
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// A string denoting the message associated with the error.
        /// </value>
        public string Message { get; private set; }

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
            // The exact-type test keeps Equals symmetric. A GenericError is never equal to a
            // TextParsingError, even when the code and inner exception type match.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GenericError)obj);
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
            // Unchecked, so the multiplication wraps on overflow instead of throwing.
            unchecked
            {
                // ReSharper disable NonReadonlyFieldInGetHashCode
                return Code.GetHashCode() * 397;
                // ReSharper restore NonReadonlyFieldInGetHashCode
            }
        }

        //===========================================================================
        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        [ComVisible(false)]
        public override string ToString()
        {
            // The message is the display text for both .NET callers and the COM DisplayString
            // member.
            return Message;
        }

        #region _GenericError Members

        /// <summary>
        /// Implemented explicitly so that COM clients get the display text without ToString, which
        /// is hidden from COM.
        /// </summary>
        string _GenericError.DisplayString
        {
            get { return ToString(); }
        }

        #endregion

        #region Private Methods

        //===========================================================================
        /// <exclude/>
        /// <summary>
        /// Indicates whether the current instance and another <b>GenericError</b> are equal.
        /// </summary>
        /// <param name="other">
        /// <b>GenericError</b> to compare with the current instance.
        /// </param>
        /// <returns>
        /// <b>True</b> if the current instance and <i>other</i> are equal; <b>false</b> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] GenericError other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Inner exceptions are compared only by runtime type, with null matching only null.
            // Their messages and stack traces are ignored.
            Type exceptionType = (InnerException == null) ? null : InnerException.GetType();
            Type otherExceptionType = (other.InnerException == null) ? null : other.InnerException.GetType();
            // Message does not take part in equality. For example, two errors with the same code,
            // messages "a" and "b", and no inner exception are equal. This lets tests compare
            // codes without depending on localized text.
            bool result = ((Code.Equals(other.Code))
                && (Equals(exceptionType, otherExceptionType))
                );
            return result;
        }

        #endregion

        #region _GenericError Members

        /// <summary>
        /// The COM interface declares its own GetType, so it is forwarded explicitly to
        /// Object.GetType.
        /// </summary>
        Type _GenericError.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
