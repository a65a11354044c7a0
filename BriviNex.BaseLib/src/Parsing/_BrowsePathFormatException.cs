using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Parsing
{
    #region Interface _BrowsePathFormatException

    /// <summary>
    /// Indicates an error in the string form of the browse path.
    /// </summary>
    [Description("Indicates an error in the string form of the browse path.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false), Guid("2695161C-8F68-4378-AD8A-E73D7828708C"), InterfaceKind(ComInterfaceKind.PureClassicCom)]
    [MembersFrom(typeof(_Exception))]
    // ReSharper disable once CheckNamespace
    public interface _BrowsePathFormatException
    {
        #region Class methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        // ReSharper disable once MemberHidesStaticFromOuterClass
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion

        #region Class properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>

        [CanBeNull]
        [DispId(PredefinedDispId.Value)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        #region _Exception interface implementation

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }

        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        [CanBeNull]
        string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        [CanBeNull]
        string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        /// <summary>
        /// Gets the Exception instance that caused the current exception.
        /// </summary>
        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }
        

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        [CanBeNull]
        System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        /// <summary>
        /// Returns the Exception that is the root cause of one or more subsequent exceptions.
        /// </summary>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Exception GetBaseException();

        /// <summary>
        /// Sets the SerializationInfo with information about the exception.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [Description("Sets the SerializationInfo with information about the exception.")]
        [VBScriptCompatible(false)]
        [SecurityCritical]
        void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context);
        #endregion

        /// <summary>
        /// The error cause.
        /// </summary>
        [NotNull]
        StringParsingError FormatError { [Description("The error cause.")] get; }
    }

    #endregion
}
