using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Provides data for the operation events.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OperationEventArgs))]
    [CLSCompliant(true)]
    [Description("Provides data for the operation events.")]
    [Guid("E67A1551-97FC-4977-AE62-6BE38AFBB97B")]
    [ComVisible(true)]
    [Serializable]
	[Designable]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.OperationModel.OperationEventArgsInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
public class OperationEventArgs : EventArgs, _OperationEventArgs
    {
        #region Private fields

        // Never null. The constructor assigns it through the Diagnostics setter, which rejects
        // null, so DiagnosticsCount and DiagnosticsSummary need no null check.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExceptionCollection _diagnostics;

        // The sign of the code carries meaning. Negative is a failure and always comes with an
        // exception. Positive is a warning and never comes with one. Zero is plain success or a
        // failure without a code.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _errorCode;

        // Null means the operation succeeded; Succeeded reads only this field.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Exception _exception;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OperationEventArgs()
            : this(null, 0, new ExceptionCollection())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exception">Cause of the problem if any, or a null reference if everything is OK.</param>
        /// <param name="errorCode">Numerical error code identifying the problem, or zero when everything is OK.</param>
        /// <param name="diagnostics">Diagnostics information assembled during the operation.</param>
        /// <remarks>
        ///		<para>
        ///			<b>OperationEventArgs</b> constructor allows the caller to specify the two most
        ///			important properties directly.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OperationEventArgs(
            [CanBeNull] Exception exception,
            int errorCode,
            [NotNull] ExceptionCollection diagnostics)
        {
            // The fields are written directly, bypassing the setters that keep code and exception
            // in step. The callers' arguments must therefore already be consistent. The default
            // constructor passes null and 0, which are.
            _exception = exception;
            _errorCode = errorCode;
            // Set through the property so a null collection is rejected.
            Diagnostics = diagnostics;
        }

        /// <summary>
        /// Constructor that copies an existing instance.
        /// </summary>
        /// <param name="eventArgs">The instance to copy. The copy gets its own diagnostics collection.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OperationEventArgs([NotNull] OperationEventArgs eventArgs)
            : this(eventArgs.Exception, eventArgs.ErrorCode, new ExceptionCollection(eventArgs.Diagnostics.ToList()))
        {
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        ///		True if left is equal to right, false othewise.
        /// </returns>
        public static bool operator ==([CanBeNull] OperationEventArgs left, [CanBeNull] OperationEventArgs right)
        {
            // This routes to the Equals(object) override, and two null operands compare equal.
            return Equals(left, right);
        }

        /// <summary>
        /// Non-equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        ///		True if the operands are not equal, false othewise.
        /// </returns>
        public static bool operator !=([CanBeNull] OperationEventArgs left, [CanBeNull] OperationEventArgs right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Description("Diagnostics information (such as warnings) assembled during the operation.")]
        [XmlIgnore]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ExceptionCollection Diagnostics
        {
            get { return _diagnostics; }
            set
            {
                // A null collection is refused, which keeps the field's non-null rule.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _diagnostics = value;
            }
        }

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        [Description("Count of diagnostic information elements assembled during the operation.")]
        [DefaultValue(0)]
        public int DiagnosticsCount
        {
            get { return Diagnostics.Count; }
        }

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        [Description("Textual summary of diagnostics information, one message per line.")]
        [DefaultValue("")]
        public string DiagnosticsSummary
        {
            get
            {
                // An empty string rather than null when there are no diagnostics, matching the
                // declared default.
                if (DiagnosticsCount == 0)
                    return "";

                StringBuilder result = new StringBuilder();
                // MakeSingleLine keeps each diagnostic on one line, so the line count equals
                // DiagnosticsCount. AppendLine also leaves a newline after the last message.
                foreach (Exception item in Diagnostics)
                    result.AppendLine(item.Message.MakeSingleLine());

                return result.ToString();
            }
        }

        /// <summary>
        /// Gets the numerical error code of the error.
        /// </summary>
        /// <value>
        /// Operation error code.
        /// </value>
        [Description("Gets the numerical error code of the error.")]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(int))]
        [ValidValue(0)]
        public int ErrorCode
        {
            get
            {
                // This restates the sign rule. If an exception is present the code is zero or
                // negative; if none is present the code is zero or positive.
                Contract.Ensures( (Exception == null) || (_errorCode <= 0), "Inconsistent internal implementation."); // Should not occur
                Contract.Ensures( (Exception != null) || (_errorCode >= 0), "Inconsistent internal implementation."); // Should not occur
                return _errorCode;
            }
            [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
            set
            {
                // Reassigning the same value is a no-op, so an existing exception is never
                // replaced or cleared by it.
                if (value == _errorCode)
                    return;
                _errorCode = value;

                // A negative code keeps any exception already set and only creates a generic one
                // when none exists. For example, setting -5 on a success creates an exception
                // reading "A generic failure with error code -5 occurred.", and Succeeded becomes
                // false. Setting 0 leaves the exception untouched.
                if (_errorCode < 0)
                {
                    // The error code is negative, so there has to be a corresponding exception.
                    if (_exception == null)
                        Exception = new Exception(
                            String.Format(CultureInfo.CurrentCulture, "A generic failure with error code {0} occurred.", _errorCode));
                }
                else if (_errorCode > 0)
                {
                    // It is a warning, therefore there cannot be an exception, because warnings
                    // are not exceptions.
                    Exception = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <value>
        /// Localized, human-readable text describing the condition of occurred error.
        /// </value>
        /// <remarks>
        /// <para>
        /// A null reference indicates there is no error at all.
        /// </para>
        /// </remarks>
        [Description("Gets or sets a message that describes the current exception.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(string))]
        public string ErrorMessage
        {
            get
            {
                // The message is not stored separately; it always comes from the current
                // exception.
                if (Exception != null)
                    return Exception.Message;

                return null;
            }
            [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
            set
            {
                // An equal message returns early, which keeps the existing exception with its type
                // and inner exception. Otherwise it would be replaced by a plain Exception
                // carrying the same text.
                if (value == ErrorMessage)
                    return;
                // This goes through the Exception setter. Setting a message resets a positive code
                // to 0, and clearing it resets a negative code to 0.
                Exception = value == null ? null : new Exception(value);
            }

        }

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        [Description("The first line of the error message.")]
        [DefaultValue(null)]
        public string ErrorMessageBrief
        {
            get
            {
                // Only the first line of the message is kept. With no error the result is an empty
                // string, not null.
                if (ErrorMessage != null)
                    return ErrorMessage.FirstLine();
                else
                    return "";
            }
        }

        /// <summary>
        /// Gets the current exception. Contains null reference when no exception.
        /// </summary>
        /// <value>
        ///		A description of the error if any occurred, or null reference if there was no error.
        /// </value>
        [Description("Gets the current exception. Contains null reference when no exception.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public Exception Exception
        {
            get { return _exception; }
            set
            {
                // The same instance changes nothing, including the error code.
                if (ReferenceEquals(value, _exception))
                    return;
                if (value == null)
                {
                    // Clearing the exception turns a failure code into 0. A positive warning code
                    // survives, because warnings need no exception.
                    if (_errorCode < 0)
                        _errorCode = 0;
                    _exception = null;
                }
                else
                {
                    // Attaching an exception drops a warning code to 0 but keeps a negative code,
                    // so the sign rule still holds.
                    if (_errorCode > 0)
                        _errorCode = 0;
                    _exception = value;
                }
            }
        }

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        /// <value>
        /// True if the operation succeeded, false otherwise.
        /// </value>
        [Description("Gets indication whether the operation has succeeded.")]
        [DefaultValue(true)]
        [XmlIgnore]
        public bool Succeeded
        {
            // Success depends on the exception alone, so a positive warning code still counts as
            // success.
            get { return Exception == null; }
        }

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
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((OperationEventArgs) obj);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only ErrorCode and ErrorMessage, the same members MembersEqual
            // compares. Diagnostics and the exception instance are left out, so equal objects hash
            // alike. Unchecked lets the multiply by 397 wrap instead of throwing.
            unchecked
            {
                int result = 0;
                // Starting from 0, this step leaves just ErrorCode. The next step mixes in the
                // message as code * 397 XOR the message hash.
                result = (result * 397) ^ ErrorCode;
                result = (result * 397) ^ ObjectUtilities.GetHashCode(ErrorMessage);
                return result;
            }
        }

        /// <summary>
        /// Representation of this object in a form of a string useful for displaying.
        /// </summary>
        /// <returns>
        /// Returns a string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            if (Succeeded)
            {
                // A nonzero code here is a warning. A code of 5 prints as "Success 5
                // (0x00000005)".
                if (ErrorCode != 0)
                    return String.Format(CultureInfo.CurrentCulture, "Success {0} (0x{0:X8})", ErrorCode);
                else if (DiagnosticsCount != 0)
                    return String.Format(CultureInfo.CurrentCulture, "Success ({0} diagnostics)", DiagnosticsCount);
                else
                    return "Success";
            }
            else
            {
                // X8 formats a negative int as its 32-bit two's complement, so -1 with message
                // "Timeout" gives "*** Failure -1 (0xFFFFFFFF): Timeout". A failure with code 0
                // omits the number. Only the first line of the message is shown.
                return String.Format(CultureInfo.CurrentCulture,
                    ErrorCode == 0 ? "*** Failure: {1}" : "*** Failure {0} (0x{0:X8}): {1}", ErrorCode, ErrorMessageBrief);
            }
        }

        #endregion // Public methods

        #region _OperationEventArgs interface implementation

        /// <summary>
        /// <see cref="ToString"/>
        /// </summary>
        string _OperationEventArgs.DisplayString
        {
            get { return ToString(); }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        ///     <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] OperationEventArgs other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            bool result = MembersEqual(other);
            return result;
        }

        /// <summary>
        /// Determines whether the members of the specified object is equal to the appropriate members of the current object.
        /// </summary>
        /// <param name="operationEventArgs">The object whose members are to be compared with the current object.</param>
        /// <returns>
        /// True if the members of the two objects are equal, false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] OperationEventArgs operationEventArgs)
        {
            Contract.Requires<ArgumentNullException>(operationEventArgs != null, "operationEventArgs");

            // Exceptions are compared only by message text, so two different exception types with
            // the same message are equal. Diagnostics are not compared at all.
            bool result =
                operationEventArgs.ErrorCode == ErrorCode &&
                    ObjectUtilities.VirtualEquals(operationEventArgs.ErrorMessage, ErrorMessage);
            return result;
        }

        /// <summary>
        /// Resets the <see cref="Diagnostics"/> property to its initial, empty value.
        /// </summary>
        protected void ResetDiagnostics()
        {
            // The collection is emptied in place, so anyone else holding a reference to it sees it
            // empty too.
            Diagnostics.Clear();
        }

        /// <summary>
        /// Determines whether the Diagnostics property should be serialized.
        /// </summary>
        /// <returns>
        ///     Returns <b>true</b> if the Diagnostics contains any items, or <b>false</b>
        ///     if the collection is empty.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method suppresses the serialization of the <see cref="Diagnostics"/> property
        /// during Visual Studio's Properties window enumeration if the collection is empty.
        /// </para>
        /// </remarks>
        protected bool ShouldSerializeDiagnostics()
        {
            // ComponentModel finds this method by the ShouldSerialize plus property name pattern.
            // Renaming the property or the method breaks that link.
            return DiagnosticsCount != 0;
        }

        #endregion // Protected methods

        #region _OperationEventArgs interface implementation

        /// <summary></summary>
        Type _OperationEventArgs.GetType()
        {
            #pragma warning disable 759
            return GetType();
            #pragma warning restore 759
        }
        #endregion
    }
}
