using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// The subscription arguments are COM-visible under a fixed Guid. Members are merged from the
    /// group arguments type, as the MembersFrom attribute declares, so renaming them there also
    /// changes this surface.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.")]
    [CLSCompliant(false)]
	[Guid("9745195E-AA4E-4810-9025-2105D6F45DCA")]
	[ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.AutomationDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[MembersFrom(typeof(_DAItemGroupArguments))]
	public interface _EasyDAItemSubscriptionArguments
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
			// DispId 0 is the default member for automation clients.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			[Description("An arbitrary object associated with the operation.")]
			get;
			// State is not interpreted by the shown members. It is carried with the subscription
			// so a caller can match notifications to its own context.
			set;
		}

		/// <summary>
		/// Gets or sets the OPC server descriptor that is an argument to the operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		ServerDescriptor ServerDescriptor
		{
			[Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
			get;
			// The server descriptor is required. Assigning null throws ArgumentNullException
			// rather than leaving the arguments incomplete.
			set;
		}

		/// <summary>
		/// Gets or sets the OPC item descriptor that is an argument to the operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		DAItemDescriptor ItemDescriptor
		{
			[Description("Gets or sets the OPC item descriptor that is an argument to the operation.")]
			get;
			// The item descriptor is required. Null is rejected with ArgumentNullException.
			set;
		}

        /// <summary>
        /// Gets or sets the OPC group parameters that are to be used if the OPC group needs to be
        /// created or customized.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        DAGroupParameters GroupParameters
        {
            [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
            get;
            // The group parameters are required, even when an existing group could be reused. Null
            // throws ArgumentNullException.
            set;
        }
    }
}
