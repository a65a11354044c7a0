/*
 * Declares a COM-visible dual interface for an argument object that carries an integer Handle and
 * an arbitrary State object. It repeats the members of _OperationArguments, which the MembersFrom
 * attribute names, instead of deriving from it, so a client holding only this interface can reach
 * all of them. It also adds ToString and Handle. DisplayString has DispId 0, which makes it the
 * default member that automation clients read when they use the object as a plain value.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.OperationModel
{
    #region _HandleArguments interface

    /// <summary>
    /// Holds an integer handle as an argument to some operation.
    /// </summary>
    [Description("Holds an integer handle as an argument to some operation.")]
    [Guid("AB3E2956-96E8-402F-9042-1612269C93C4")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.ActiveXDual)]
    [MembersFrom(typeof(_OperationArguments))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _HandleArguments
    {
        #region Methods

        #region Basic object methods

        /// <summary>
        /// Redeclaring the System.Object methods puts them on the COM interface itself. The
        /// CanBeNull annotation means callers must allow a null string here.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The annotation allows null as the argument, so implementations must handle it rather
        /// than fail.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <include file='doc.xml' path='doc/item[@name="GetHashCode"]/*' />
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Marked CanBeNull, so COM-side callers should check the result, even though
        /// System.Object.GetType itself returns a non-null Type.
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
        /// An arbitrary object associated with the Handle.
        /// </summary>
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the Handle.")] get; set; }

        /// <summary>
        /// Gets or sets the integer handle that is an argument to the operation.
        /// </summary>
        int Handle { [Description("Gets or sets the integer handle that is an argument to the operation.")] get; set; }

        #endregion // Other properties
    }

    #endregion // _HandleArguments interface
}
