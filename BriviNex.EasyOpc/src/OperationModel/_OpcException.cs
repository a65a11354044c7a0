using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.OperationModel
{
    /// <summary>
    /// This interface explicitly sets a dual interface type in addition to its automation kind. Its
    /// members mirror System.Exception so that COM clients can inspect errors.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Exceptions arising from OPC operations.")]
    [CLSCompliant(false)]
	[Guid("91B32D57-6F70-442B-9C14-94D534BC6D1A")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[InterfaceKind(ComInterfaceKind.AutomationDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[MembersFrom(typeof(_OperationException))]
	public interface _OpcException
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
			// DispId 0 exposes the display string as the default member.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string Message
		{
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			// HelpLink and Source are the only writable members here besides the fields set
			// through serialization.
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			// Follow InnerException, or call GetBaseException, to reach the underlying cause.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			// TargetSite returns reflection metadata, which script clients may not be able to use.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CanBeNull]
		Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[SecurityCritical]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
		[VBScriptCompatible(false)]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		/// The code of the error, if available.
		/// </summary>
		int ErrorCode
		{
			// Read-only. It holds the code only when one is available, so the value may be zero or
			// otherwise unset.
			[Description("The code of the error, if available.")]
			get;
		}
	}
}
