using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.OperationModel
{
    #region _OperationResult interface

    /// <summary>
    /// Holds result of an operation.
    /// </summary>
    [Description("Holds result of an operation.")]
    [Guid("A15E78B9-8D21-46F5-9194-CC1284911C7B")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.ActiveXDual)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _OperationResult
    {
        #region Methods

        #region Basic object methods

        /// <summary>
        /// Result objects are passed to COM clients as this dual interface, so the Object members
        /// are redeclared here. ToString may yield null, while ErrorMessageBrief and
        /// DiagnosticsSummary are declared never null.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality over COM goes through this member. A null argument is permitted.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <include file='doc.xml' path='doc/item[@name="GetHashCode"]/*' />
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The runtime type exposed to late-bound callers. It may be null.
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

        #endregion // Other properties
    }

    #endregion // _OperationResult interface
}
