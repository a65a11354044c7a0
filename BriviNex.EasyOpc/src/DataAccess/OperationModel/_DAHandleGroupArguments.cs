using System;
using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds an integer handle, and OPC group parameters, as arguments to some operation.
    /// </summary>
    // IDL:BriviNex/EasyOpc/DataAccess/OperationModel/_DAHandleGroupArguments:1.0
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.ComponentModel.Description("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("B995E390-8614-4BE8-A4C1-134609EA4A50"), BaseLib.Annotations.MembersFrom(typeof(_HandleArguments)), BaseLib.Annotations.InterfaceKind(BaseLib.Annotations.ComInterfaceKind.ComOnly)]
    public interface _DAHandleGroupArguments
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
        [CanBeNull, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), System.ComponentModel.Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        // DISPID: 0
        [System.Runtime.InteropServices.DispId(0), CanBeNull, System.ComponentModel.Description("The display string for the current object.")]
        string DisplayString { get; }

        /// <summary>
        /// An arbitrary object associated with the <see cref="Handle"/>.
        /// </summary>
        /// <value>
        /// The object, or <see langword="null"/> if there is no object associated with the <see cref="Handle"/>.
        /// </value>
        /// <remarks>
        /// This object is retained for the duration of the operation and is typically not used by the method itself. It is merely a convenience for the client application to persist an arbitrary client object (such as some application-specific index or important properties of an object) for the duration of the method, to make it available on a callback. This member is not inspected or altered by the method itself.
        /// <para>
        /// It is recommended that the client application defines method inline, rather than referencing it. In .NET environments with garbage-collection, by doing this the delegate, and all captured context objects such as the <see cref="State"/>, have the same life time as the asynchronous method.
        /// </para>
        /// </remarks>
        [CanBeNull, System.ComponentModel.Description("An arbitrary object associated with the Handle.")]
        object State { get; set; }

        /// <summary>
        /// Integer handle that is an argument to the operation.
        /// </summary>
        /// <value>
        /// Interger handle that is an argument to the operation.
        /// </value>
        /// <remarks>
        /// Handles are given by client and must be unique for the session.
        /// </remarks>
        [System.ComponentModel.Description("Gets or sets the integer handle that is an argument to the operation.")]
        int Handle { get; set; }

        /// <summary>
        /// OPC group parameters that are an argument to the operation.
        /// </summary>
        /// <value>
        /// An <b>BriviNex.EasyOpc.DataAccess.OperationModel.DAGroupParameters</b> object, or its derivative.
        /// </value>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException)), System.ComponentModel.Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        DAGroupParameters GroupParameters { get; set; }
    }
}
