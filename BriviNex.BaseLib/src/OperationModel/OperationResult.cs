using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds result of an operation.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_OperationResult))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8708B3B9-7BA4-4E9B-A2A7-4AC5CA7CE1AE")]
    [Description("Holds result of an operation.")]
    [System.CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.BaseLibFactory.OperationModel.OperationResultInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Annotations.Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public partial class OperationResult : _OperationResult, IFormattable
    {
        // The same namespace is used for reading and writing XML, so documents written by
        // WriteXmlElement can be read back by ReadXmlElement.
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib.OperationModel";

        [NotNull]
        private static readonly OperationResultFormatter OperationResultFormatter = new OperationResultFormatter();

        // Shared by ReadXmlElement and WriteXmlElement; this constructor overload is not cached by the framework.
        [NotNull]
        private static readonly XmlSerializer StateXmlSerializer = new XmlSerializer(typeof(object), null, null, new XmlRootAttribute("State"), XmlNs);

        /// <summary>
        /// Initializes operation result with default values.
        /// </summary>
        public OperationResult()
            : this(null, null, 0)
        {
        }

        /// <summary>
        /// Initializes operation result with specified state.
        /// </summary>
        /// <param name="state">State object.</param>
        public OperationResult([CanBeNull] object state)
            : this(state, null, 0)
        {
        }

        /// <summary>
        /// Initializes operation result with specified state and exception, and no diagnostics.
        /// </summary>
        /// <param name="state">State object.</param>
        /// <param name="exception">Exception, or null when there is no error.</param>
        /// <param name="errorCode">Numerical error code.</param>
        public OperationResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
            : this(state, exception, errorCode, new ExceptionCollection())
        {
        }

        /// <summary>
        /// Initializes operation result with specified state and exception.
        /// </summary>
        /// <param name="state">State object.</param>
        /// <param name="exception">Exception, or null when there is no error.</param>
        /// <param name="errorCode">Numerical error code.</param>
        /// <param name="diagnostics">Diagnostics information assembled during the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OperationResult(
            [CanBeNull] object state,
            [CanBeNull] Exception exception,
            int errorCode,
            [NotNull] ExceptionCollection diagnostics)
        {
            // The invariant is: a negative code only with an exception, a positive code only
            // without one, and zero in both cases.
            if (exception != null && errorCode > 0)
                throw new ArgumentException("An error code of an operation result must not be positive when there is an exception.");

            if (exception == null && errorCode < 0)
                throw new ArgumentException("An error code of an operation result must not be negative when there is no exception.");

            if (diagnostics == null)
                throw new ArgumentNullException("diagnostics");

            // Properties are assigned after the checks, so the setters' own adjustments of the
            // code never run against an invalid pair.
            State = state;
            Exception = exception;
            ErrorCode = errorCode;
            Diagnostics = diagnostics;
        }

        /// <summary>
        /// Initializes operation result with specified state and exception.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
         SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        protected OperationResult([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // Chains to the default constructor first so that Diagnostics holds a collection even
            // if reading the stored data fails.
            if (info == null)
                throw new ArgumentNullException("info");

            State = info.GetObject("State");
            // The code and the exception are read before either is assigned, so the pair can be
            // checked as a whole before the setters change it.
            int errorCode = info.GetInt32("ErrorCode");
            Exception exception = info.GetObject<Exception>("Exception");

            // Stored data breaking the code and exception invariant is rejected instead of being
            // repaired quietly.
            if (exception == null && errorCode < 0)
                throw new SerializationException("An error code of the operation result must not be negative when there is no exception.");

            if (exception != null && errorCode > 0)
                throw new SerializationException("An error code of the operation result must not be positive when there is an exception.");

            // ErrorCode goes first: a negative code with no exception yet would make its setter
            // invent a generic exception, which the next line then replaces with the stored one.
            ErrorCode = errorCode;
            Exception = exception;
            Diagnostics = info.GetObjectNotNull<ExceptionCollection>("Diagnostics");
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <remarks>
        /// Uses value-type semantics, i.e., compares object contents rather than references.
        /// </remarks>
        public static bool operator ==([CanBeNull] OperationResult operationResult1, [CanBeNull] OperationResult operationResult2)
        {
            // Also covers both arguments being null.
            if (ReferenceEquals(operationResult1, operationResult2))
                return true;
            if (ReferenceEquals(operationResult1, null) || ReferenceEquals(operationResult2, null))
                return false;

            return operationResult1.Equals(operationResult2);
        }

        /// <summary>
        /// Determines whether two object instances are different.
        /// </summary>
        /// <remarks>
        /// Uses value-type semantics, i.e., compares object contents rather than references.
        /// </remarks>
        public static bool operator !=([CanBeNull] OperationResult operationResult1, [CanBeNull] OperationResult operationResult2)
        {
            return !(operationResult1 == operationResult2);
        }

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        /// <value>
        /// The exception, or <c>null</c> if there was no error.
        /// </value>
        [XmlIgnore]
        [DefaultValue(null)]
        [Description("Gets or sets the information about the reason of the failure of the operation.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Exception Exception
        {
            get { return _exception; }
            set
            {
                // Compared by reference; setting the same exception again leaves the code
                // untouched.
                if (value == _exception)
                    return;

                if (value == null)
                {
                    // Clearing the exception also clears a negative code, so no failure code is
                    // left without a reason.
                    if (_errorCode < 0)
                        _errorCode = 0;
                    this._exception = null;
                }
                else
                {
                    // Setting an exception drops a positive (success) code to zero; a negative
                    // code is kept.
                    if (_errorCode > 0)
                        _errorCode = 0;
                    this._exception = value;
                }
            }
        }
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Exception _exception;

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <value>
        /// Message string, or <c>null</c> if there was no error.
        /// </value>
        [DefaultValue(null)]
        [Description("Gets or sets a message that describes the current exception.")]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string ErrorMessage
        {
            // The message is not stored; it always comes from the current exception.
            get { return (Exception != null) ? Exception.Message : null; }
            [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
            set
            {
                // Setting a message equal to the current one keeps the existing exception, and
                // with it its type and stack trace.
                if (value == this.ErrorMessage)
                    return;
                // Any new message replaces the exception with a plain Exception, so the original
                // exception type is lost.
                Exception = (value == null) ? null : new Exception(value);
            }
        }

        /// <summary>
        /// Gets or sets the numerical error code of the error.
        /// </summary>
        /// <value>
        /// Numerical error code, or <c>0</c> if there was no error.
        /// </value>
        [DefaultValue(0)]
        [Description("Gets or sets the numerical error code of the error.")]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValues(typeof(int))]
        public int ErrorCode
        {
            get { return _errorCode; }
            [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
            set
            {
                if (value == _errorCode)
                    return;
                _errorCode = value;
                // Example: setting -5 with no exception creates one with the message "A generic
                // failure with error code -5 occurred."; setting 7 clears any exception.
                if (_errorCode < 0)
                {
                    if (_exception == null)
                    {
                        // No exception brought about the error code, just define one anonymously
                        string errorMessage = String.Format(CultureInfo.CurrentCulture,
                            "A generic failure with error code {0} occurred.", _errorCode);
                        // Goes through the Exception setter; a negative code is kept there, so the
                        // code set above survives.
                        Exception = new Exception(errorMessage);
                    }
                }
                else if (_errorCode > 0)
                    Exception = null;   // On success, get rid of an exception
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _errorCode;

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        /// <value>
        /// <c>true</c> when the operation has succeeded, <c>false</c> when it has failed.
        /// </value>
        [DefaultValue(true)]
        [XmlIgnore]
        [Description("Gets indication whether the operation has succeeded.")]
        public bool Succeeded
        {
            // Success depends only on the exception; a zero code means success only when no
            // exception is set.
            get { return Exception == null; }
        }

        /// <summary>
        /// Gets or sets the arbitrary object associated with the operation.
        /// </summary>
        /// <value>
        /// Arbitrary object associated with the operation.
        /// </value>
        [DefaultValue(null)]
        [Description("Gets or sets the arbitrary object associated with the operation.")]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(null)]
        public object State { get; set; }

        /// <summary>
        /// Gets or sets the diagnostics information assembled during the operation.
        /// </summary>
        /// <value>
        /// Collection of objects implementing <see cref="IExceptionCollection"/>; never null.
        /// </value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [XmlIgnore]
        [Description("Diagnostics information (such as warnings) assembled during the operation.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public ExceptionCollection Diagnostics
        {
            get { return _diagnostics; }
            set
            {
                // A null collection is refused, so DiagnosticsCount and DiagnosticsSummary can use
                // it without a check.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>(value == null || Contract.ForAll(value, exception => exception != null));
                this._diagnostics = value;
            }
        }
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ExceptionCollection _diagnostics;

        /// <summary>
        /// Gets a count of diagnostic information elements assembled during the operation.
        /// </summary>
        /// <value>The count of diagnostic information elements, as <see cref="int"/>.</value>
        [DefaultValue(0)]
        [Description("Count of diagnostic information elements assembled during the operation.")]
        public int DiagnosticsCount
        {
            get { return Diagnostics.Count; }
        }

        /// <summary>
        /// Gets textual summary of diagnostics information.
        /// </summary>
        /// <value>
        /// Textual summary of diagnostics information, as <see cref="string"/>.
        /// </value>
        [DefaultValue("")]
        [Description("Textual summary of diagnostics information, one message per line.")]
        public string DiagnosticsSummary
        {
            get
            {
                // No diagnostics gives an empty string, not null.
                if (DiagnosticsCount == 0)
                    return "";

                // Accumulate the values
                var stringBuilder = new StringBuilder();
                // Each message is reduced to one line, so the result has exactly one line per
                // diagnostic.
                foreach (Exception exception in Diagnostics)
                    stringBuilder.AppendLine(exception.Message.MakeSingleLine());
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets a brief version of the value returned by <see cref="ErrorMessage"/>.
        /// </summary>
        [DefaultValue(null)]
        [Description("The first line of the error message.")]
        public string ErrorMessageBrief
        {
            // With no error this gives an empty string, while ErrorMessage gives null.
            get { return (ErrorMessage != null) ? ErrorMessage.FirstLine() : ""; }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <remarks>
        /// Uses value-type semantics, i.e., compares object contents rather than references.
        /// </remarks>
        /// <param name="obj">Object to be compared with this instance.</param>
        /// <returns><c>true</c> when the argument is equal to this instance; <c>false</c> otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Compares exact runtime types, so a derived result never equals a base one even with
            // the same members.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return MembersEqual((OperationResult) obj);
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        /// <returns>Hash code value.</returns>
        public override int GetHashCode()
        {
            // Uses the same three members as MembersEqual, so equal results hash alike;
            // Diagnostics is left out of both.
            return ObjectUtilities.GetHashCode(State) ^
                ErrorCode.GetHashCode() ^
                ObjectUtilities.GetHashCode(ErrorMessage);
        }

        /// <summary>
        /// If the operation has failed, throws an exception; does not do anything when operation succeeded.
        /// </summary>
        public void ThrowIfFailed()
        {
            // Throws the stored instance itself, so a thrown exception keeps whatever stack trace
            // it already had.
            if (Exception != null)
                throw Exception;
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>
        /// A string that represents this instance.
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
            MessageId = "BriviNex.BaseLib.OperationModel.OperationResult.ToString(System.String)")]
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Returns a string that represents the current object, using given format string.
        /// </summary>
        /// <remarks>
        /// Compliant with <see cref="FormattableEx"/>.
        /// </remarks>
        /// <param name="format">Format string.</param>
        /// <returns></returns>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Returns a string that represents the current object, using given format string and format provider.
        /// </summary>
        /// <remarks>
        /// Compliant with <see cref="FormattableEx"/>.
        /// </remarks>
        /// <param name="format">Format string.</param>
        /// <param name="formatProvider">An object that supplies format information about the object.</param>
        /// <returns></returns>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // Formatting goes through the virtual Formatter, so a derived class can change the
            // text without overriding ToString.
            return Formatter.Format(format, this, formatProvider);
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
         SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // The keys must match those read by the serialization constructor.
            info.AddValue("State", State);
            info.AddValue("ErrorCode", ErrorCode);
            info.AddValue("Exception", Exception);
            info.AddValue("Diagnostics", Diagnostics);
        }

        string _OperationResult.DisplayString
        {
            get { return ToString(); }
        }

        [NotNull]
        protected virtual OperationResultFormatter Formatter
        {
            get { return OperationResultFormatter; }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <remarks>
        /// This method uses (public) property getters to access data. An overriding method should call this method,
        /// so that getters are properly used if any are overridden, or customized getters are wanted.
        /// </remarks>
        /// <param name="other">Object to be compared with this instance.</param>
        /// <returns><c>true</c> when the argument is equal to this instance; <c>false</c> otherwise.</returns>
        protected bool Equals([NotNull] OperationResult other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            return
                MembersEqual(other);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="operationResult">Object to be compared with this instance.</param>
        /// <returns><c>true</c> when the argument is equal to this instance; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] OperationResult operationResult)
        {
            if (operationResult == null)
                throw new ArgumentNullException("operationResult");
            // Exceptions are compared only by message, so two failures of different exception
            // types but equal text count as equal.
            return
                ObjectUtilities.ValueEquals(operationResult.State, State) &&
                operationResult.ErrorCode == ErrorCode &&
                ObjectUtilities.VirtualEquals(operationResult.ErrorMessage, ErrorMessage);
        }

        /// <summary>
        /// Deserializes content of a non-empty element from an object implementing <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">Xml reader positioned at the element with content.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void ReadXmlElement([NotNull] XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // ErrorCode
            ErrorCode = reader.ReadElementContentAsInt("ErrorCode", XmlNs);
            // ErrorMessage
            if (reader.IsStartElement("ErrorMessage", XmlNs))
                ErrorMessage = reader.ReadElementContentAsString("ErrorMessage", XmlNs);
            // State
            if (reader.IsStartElement("State", XmlNs))
            {
                // The element name and namespace must match those used in WriteXmlElement.
                State = StateXmlSerializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Serializes content of the element into an object implementing <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">Xml writer positioned within the element whose content to write.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // ErrorCode
            writer.WriteElementStringAsInt("ErrorCode", XmlNs, ErrorCode);
            // ErrorMessage
            if (ErrorMessage != null)
                writer.WriteElementString("ErrorMessage", XmlNs, ErrorMessage);
            // State
            if (State != null)
            {
                StateXmlSerializer.Serialize(writer, State);
            }
        }

        protected void ResetDiagnostics()
        {
            Diagnostics.Clear();
        }

        // Lets designer tools skip an empty Diagnostics collection.
        protected bool ShouldSerializeDiagnostics()
        {
            return DiagnosticsCount != 0;
        }

        // [ClassInterface(ClassInterfaceType.None)] does not work for inherited subclasses, so we had to create an explicit interface.
        Type _OperationResult.GetType()
        {
            // Goes through the COM interface, so COM clients get the runtime type of a derived
            // class too.
            return base.GetType();
        }
    }
}
