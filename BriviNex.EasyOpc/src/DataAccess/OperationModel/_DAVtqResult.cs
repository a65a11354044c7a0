using System;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BaseLib = BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// <b>_DAVtqResult</b> interface holds result of an operation in form of a <b>DAVtq</b> (value, timestamp, and quality).
    /// </summary>
    // IDL:BriviNex/EasyOpc/DataAccess/OperationModel/_DAVtqResult:1.0
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores"), System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
    [System.ComponentModel.Description("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("D2C93581-1262-4FF7-AF91-C09C5E5412BC"), BaseLib.Annotations.MembersFrom(typeof(_OperationResult)), BaseLib.Annotations.InterfaceKind(BaseLib.Annotations.ComInterfaceKind.ComOnly)]
    public interface _DAVtqResult
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj"), System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), System.ComponentModel.Description("Gets the Type of the current instance."), CanBeNull]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        // DISPID: 0
        [System.Runtime.InteropServices.DispId(0), CanBeNull, System.ComponentModel.Description("The display string for the current object.")]
        string DisplayString { get; }

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        /// <value>
        /// An <b><see cref="BriviNex.BaseLib.ExceptionCollection"/></b> object.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly"), NotNull, InvalidValue(null, typeof(ArgumentNullException)), System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
        ExceptionCollection Diagnostics { get; set; }

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        /// <value>
        /// A <b>System.Int32</b> value.
        /// </value>
        [System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")]
        int DiagnosticsCount { get; }

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        /// <value>
        /// Textual summary of diagnostics information.
        /// </value>
        [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line."), NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        string DiagnosticsSummary { get; }

        /// <summary>
        /// Gets or sets the numerical error code of the error.
        /// </summary>
        /// <remarks>
        /// This is for the client application's use. It can be entered in a format defined by the client application or, perhaps, by a vendor of a server component the client application is using. It should not be confused with the error codes used in this library (i.e. the result of the <b>ErrorCode</b> property of the <b>Exception</b> object).
        /// </remarks>
        [System.ComponentModel.Description("Gets or sets the numerical error code of the error.")]
        int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <value>
        /// A message describing the exception, or <see langword="null"/> if not specified. There is no information about the inner exception (even if assigned).
        /// </value>
        [CanBeNull, System.ComponentModel.Description("Gets or sets a message that describes the current exception.")]
        string ErrorMessage { get; set; }

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        /// <value>
        /// The first line of the error message, or an empty string. .
        /// </value>
        [NotNull, System.ComponentModel.Description("The first line of the error message.")]
        string ErrorMessageBrief { get; }

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        /// <value>
        /// The <b>Exception</b> object describing the reason of the failure, or <see langword="null"/> if not specified.
        /// </value>
        [CanBeNull, System.ComponentModel.Description("Gets or sets the information about the reason of the failure of the operation.")]
        Exception Exception { get; set; }

        /// <summary>
        /// Gets or sets the arbitrary object associated with the operation.
        /// </summary>
        /// <value>
        /// The object, or <see langword="null"/> if there is no object associated with the operation.
        /// </value>
        /// <remarks>
        /// This object is retained for the duration of the operation and is typically not used by the method itself. It is merely a convenience for the client application to persist an arbitrary client object (such as some application-specific index or important properties of an object) for the duration of the method, to make it available on a callback. This member is not inspected or altered by the method itself.
        /// <para>
        /// It is recommended that the client application defines method inline, rather than referencing it. In .NET environments with garbage-collection, by doing this the delegate, and all captured context objects such as the <see cref="State"/>, have the same life time as the asynchronous method.
        /// </para>
        /// </remarks>
        [CanBeNull, System.ComponentModel.Description("Gets or sets the arbitrary object associated with the operation.")]
        object State { get; set; }

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the operation has succeeded, <see langword="false"/> if not.
        /// </value>
        /// <remarks>
        /// It is expected that the <see cref="ErrorCode"/> is zero if and only if the <c>Succeeded</c> property is <see langword="true"/>.
        /// </remarks>
        [System.ComponentModel.Description("Gets indication whether the operation has succeeded.")]
        bool Succeeded { get; }

        /// <summary>
        /// Throws <see cref="OperationFailedException"/> if it is not a null reference.
        /// </summary>
        /// <exception cref="OperationFailedException">
        /// <see cref="ErrorCode"/> is not a null reference and <see cref="Exception"/> is not a null reference.
        /// </exception>
        /// <remarks>
        /// 	<para>
        /// The <b>Exception</b> object assigned to the <b>Exception</b> property will be thrown in such case instead of an <b><see cref="OperationFailedException"/></b> object.
        /// </para>
        /// </remarks>
        [System.ComponentModel.Description("Throws Exception if it is not a null reference.")]
        void ThrowIfFailed();

        /// <summary>
        /// Status information.
        /// </summary>
        [System.ComponentModel.Description("Status information.")]
        StatusInfo StatusInfo { get; }

        /// <summary>
        /// Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.
        /// </summary>
        /// <value>
        /// A <b>BriviNex.EasyOpc.DataAccess.OperationModel.DAVtq</b> object with valid value, timestamp and quality assigned.
        /// </value>
        [System.ComponentModel.Description("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation."), CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        DAVtq Vtq { get; set; }
    }
}
