/*
 * Declares a COM-visible dual interface that lets COM clients reach an operation exception: its
 * System.Object methods, the members of System.Exception and an integer ErrorCode.
 * InterfaceType(InterfaceIsDual) makes each member callable both through the vtable and late-bound
 * through IDispatch. The System.Exception block repeats the members of the framework's _Exception
 * COM interface, which MembersFrom names, so a client sees the same names as on a managed
 * exception. ErrorCode can only be read here, while the result and event-argument interfaces also
 * let callers set it. CLSCompliant(false) keeps the interface outside the assembly's CLS contract.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Exceptions arising from performing operations.
    /// </summary>
    [Description("Exceptions arising from performing operations.")]
    [Guid("33B3C6E9-784C-41DA-BDCF-A05A45CA274E")]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [InterfaceKind(ComInterfaceKind.ActiveXDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(System.Runtime.InteropServices._Exception))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _OperationException
    {
        #region Methods

        #region Basic object methods

        /// <summary>
        /// Redeclared so that the managed exception's text form reaches COM clients. Callers must
        /// still allow a null result, as the CanBeNull annotation states, and can read
        /// DisplayString when they want the default member instead.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality is whatever the implementing object defines. For a System.Exception subclass
        /// that does not override Equals this is reference identity, so two separate exceptions
        /// with the same message and ErrorCode compare as not equal.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <include file='doc.xml' path='doc/item[@name="GetHashCode"]/*' />
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Returns the implementing object's runtime type, which lets a COM client tell exception
        /// classes apart without a managed cast. The CanBeNull mark means a null result has to be
        /// tolerated.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion // Basic object methods

        #region Other methods
        #region From System.Exception

        /// <include file='doc.xml' path='doc/item[@name="Exception.GetBaseException"]/*' />
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Exception GetBaseException();

        /// <include file='doc.xml' path='doc/item[@name="Exception.GetObjectData"]/*' />
        [Description("Sets the SerializationInfo with information about the exception.")]
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

        #endregion // From System.Exception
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
        #region From System.Exception

        /// <include file='doc.xml' path='doc/item[@name="Exception.Message"]/*' />
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }

        /// <include file='doc.xml' path='doc/item[@name="Exception.StackTrace"]/*' />
        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        /// <include file='doc.xml' path='doc/item[@name="Exception.HelpLink"]/*' />
        [CanBeNull]
        string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

        /// <include file='doc.xml' path='doc/item[@name="Exception.Source"]/*' />
        [CanBeNull]
        string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        /// <include file='doc.xml' path='doc/item[@name="Exception.InnerException"]/*' />
        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

        /// <include file='doc.xml' path='doc/item[@name="Exception.TargetSite"]/*' />
        [CanBeNull]
        System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        #endregion // From System.Exception
        #region From BriviNex.BaseLib.OperationModel.OperationException

        /// <summary>
        /// The code of the error, if available.
        /// </summary>
        int ErrorCode { [Description("The code of the error, if available.")] get; }

        #endregion // From BriviNex.BaseLib.OperationModel.OperationException
        #endregion // Other properties
    }
}
