using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.OperationModel
{
    #region _OperationEventArgs interface

    /// <summary>
    /// Provides data for the operation events.
    /// </summary>
    [Description("Provides data for the operation events.")]
    [Guid("0D1744A4-D97B-44F8-8C0F-C0526D0F4A89")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.ActiveXDual)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _OperationEventArgs
    {
        #region Methods

        #region Basic object methods

        /// <summary>
        /// Event data is exposed as a dual interface, so these Object members are redeclared for
        /// late-bound handlers. ToString may return null, while ErrorMessageBrief is declared never
        /// null.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality is reachable over COM only through this declaration. A null argument must be
        /// accepted and not thrown on.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <include file='doc.xml' path='doc/item[@name="GetHashCode"]/*' />
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The runtime type is exposed for script handlers. The annotation permits null, so
        /// handlers must check it.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion // Basic object methods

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
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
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
        /// Gets the numerical error code of the error.
        /// </summary>
        int ErrorCode { [Description("Gets the numerical error code of the error.")] get; set; }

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
        /// Gets the current exception. Contains null reference when no exception.
        /// </summary>
        [CanBeNull]
        Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        #endregion // Other properties
    }

    #endregion // _OperationEventArgs interface
}
