using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.OperationModel
{
    #region _ValueResult interface

    /// <summary>
    /// Holds result of an operation in form of a generic Object value.
    /// </summary>
    [Description("Holds result of an operation in form of a generic Object value.")]
    [Guid("AD960B5D-7726-4CD5-9099-D66E300F9BC0")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.ActiveXDual)]
    [MembersFrom(typeof(_OperationResult))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _ValueResult
    {
        #region Methods

        #region Basic object methods

        /// <summary>
        /// This interface repeats the _OperationResult members and adds a single Value with its
        /// ValueType. ValueType is null when there is no value. ToString may also be null.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality is redeclared so COM clients can compare results. The argument may be null.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <include file='doc.xml' path='doc/item[@name="GetHashCode"]/*' />
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// This is the type of the result object itself, not of Value; use ValueType for that. It
        /// may be null.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion // Basic object methods

        #region Other methods

        /// <summary>
        /// Throws Exception if it is not a null reference.
        /// </summary>
        [Description("Throws Exception if it is not a null reference.")]
        void ThrowIfFailed();

        #endregion // Other methods
        #endregion // Methods

        #region Basic object properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion // Basic object properties

        #region Other properties

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

        /// <summary>
        /// Gets or sets the numerical error code of the error.
        /// </summary>
        int ErrorCode { [Description("Gets or sets the numerical error code of the error.")] get; set; }

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        [NotNull]
        string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        [CanBeNull]
        Exception Exception { [Description("Gets or sets the information about the reason of the failure of the operation.")] get; set; }

        /// <summary>
        /// Gets or sets the arbitrary object associated with the operation.
        /// </summary>
        [CanBeNull]
        object State { [Description("Gets or sets the arbitrary object associated with the operation.")] get; set; }

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        /// <summary>
        /// Gets a generic Object value that is a successful result of the operation.
        /// </summary>
        [CanBeNull]
        object Value { [Description("Gets a generic Object value that is a successful result of the operation.")] get; set; }

        /// <summary>
        /// Returns the type of the Value, or null if there is no value.
        /// </summary>
        [CanBeNull]
        Type ValueType { [Description("Returns the type of the Value, or null if there is no value.")] get; }

        #endregion // Other properties
    }

    #endregion // _ValueResult interface
}
