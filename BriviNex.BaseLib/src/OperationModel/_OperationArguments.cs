/*
 * Declares the COM-visible dual interface for an operation's arguments. It offers a read-only
 * DisplayString, which DispId 0 makes the default member, and a settable State object that callers
 * may leave null. It also redeclares Equals, GetHashCode and GetType so COM clients can call them
 * through this interface.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds arguments of an operation.
    /// </summary>
    [Description("Holds arguments of an operation.")]
    [Guid("EEE67FFB-A7B3-43C3-8BD9-47F2805C529A")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.ActiveXDual)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _OperationArguments
    {
        #region Methods

        #region Basic object methods

        /// <summary>
        /// Null is an allowed argument under the annotation. Implementations should report it as
        /// not equal rather than throw, as the System.Object contract requires.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <include file='doc.xml' path='doc/item[@name="GetHashCode"]/*' />
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The CanBeNull mark widens the System.Object contract. COM-side code should therefore not
        /// assume that a Type is always returned.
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
        /// An arbitrary object associated with the operation.
        /// </summary>
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the operation.")] get; set; }

        #endregion // Other properties
    }
}
