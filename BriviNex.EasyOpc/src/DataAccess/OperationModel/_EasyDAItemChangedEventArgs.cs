using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// The interface is exposed to COM as an automation dual interface, so its Guid must stay fixed
    /// once published. Reordering or removing members changes the dispatch layout existing COM
    /// clients rely on.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ItemChanged")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Provides data for the EasyDAClient.ItemChanged event.")]
    [CLSCompliant(false)]
	[Guid("A506D7B7-0886-4A2F-AD95-7078D666F812")]
	[ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.AutomationDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[MembersFrom(typeof(_OperationEventArgs))]
	public interface _EasyDAItemChangedEventArgs
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[CanBeNull]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId 0 makes this the default member, so automation clients that print the object
			// itself read this string.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[NotNull]
		ExceptionCollection Diagnostics
		{
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			get;
			// The setter rejects null with ArgumentNullException, as the InvalidValue attribute
			// declares. This keeps the getter's NotNull promise.
			set;
		}

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount
		{
			// The count is read-only, so automation clients can get the number without handling
			// the collection type.
			[Description("Count of diagnostic information elements assembled during the operation.")]
			get;
		}

		/// <summary>
		/// Textual summary of diagnostics information, one message per line.
		/// </summary>
		[NotNull]
		string DiagnosticsSummary
		{
			// The summary is never null. With no diagnostics it is expected to be empty rather
			// than missing.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int ErrorCode
		{
			[Description("Gets the numerical error code of the error.")]
			get;
			// The error code is settable here, though on the exception interface it is read-only.
			set;
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string ErrorMessage
		{
			[Description("Gets or sets a message that describes the current exception.")]
			get;
			set;
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[NotNull]
		string ErrorMessageBrief
		{
			// The brief message is NotNull even when ErrorMessage is null. Callers can show it
			// without a null check.
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		[CanBeNull]
		Exception Exception
		{
			[Description("Gets the current exception. Contains null reference when no exception.")]
			get;
			// Exception being null is what separates a data notification from an error
			// notification. Succeeded and Vtq both follow from it.
			set;
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded
		{
			[Description("Gets indication whether the operation has succeeded.")]
			get;
		}

		/// <summary>
		/// Provides the OPCDA item subscription arguments.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		EasyDAItemSubscriptionArguments Arguments
		{
			[Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")]
			get;
			// Null is rejected with ArgumentNullException, so every notification carries the
			// subscription it belongs to.
			set;
		}
		
		/// <summary>
		/// Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item.
		/// Null reference when Exception is not null.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
		[CanBeNull]
		DAVtq Vtq
		{
			[Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
			get;
			// Vtq is null whenever Exception is set. Check Exception or Succeeded before reading
			// Vtq.
			set;
		}

		/// <summary>
		/// Provides status information corresponding to the contents of the event arguments.
		/// </summary>
		StatusInfo StatusInfo
		{
			// This is derived from the other members and has no setter.
			[Description("Status information corresponding to the contents of the event arguments.")]
			get;
		}
	}
}
