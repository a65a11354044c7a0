using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace
// ReSharper disable once InconsistentNaming
namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an error in string parsing.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    [Description("Represents an error in string parsing.")]
    [Guid("A4E75632-3697-4B2D-9E35-6D248EFF84FF")]
    [InterfaceKind(ComInterfaceKind.CollaborationObject)]
    [ComVisible(true)]
    [MembersFrom(typeof(_TextParsingError))]
    public interface _StringParsingError
    {
        // We need to repeat all the [Description] attributes from the class definition to provide the descriptions to VBScript users

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">
        /// The Object to compare with the current Object. May be null.
        /// </param>
        /// <returns>
        /// true if the specified Object is equal to the current Object; otherwise, false.
        ///
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "obj", Justification = "We need to define this method when Foo.Equals(Object) is defined.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current Object.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the <see cref="Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The <see cref="Type"/> instance that represents the exact runtime type of the current instance.
        /// </returns>
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType",
            Justification = "We need to define this method when Foo.GetType() is defined.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull] // only because if this is a "binding name" object, the return value is meaningless
        Type GetType();

        //
        // Properties
        // 

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Never null; a getter that would yield null throws ArgumentNullException instead. The
        /// value is an enum member boxed as Enum, so COM and script clients get one property
        /// whatever enumeration the error codes come from.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Enum Code { [Description("The code of the current error.")] get; }

        /// <summary>
        /// Never null. This names the enumeration that Code belongs to, so a caller can read the
        /// bare Enum value without knowing its type ahead of time.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Type CodeType { [Description("The type of the error code.")] get; }

        /// <summary>
        /// May be null when the error came from the parsing itself and not from an exception raised
        /// while parsing.
        /// </summary>
        [CanBeNull]
        Exception InnerException { [Description("The exception instance that caused the current error.")] get; }

        /// <summary>
        /// Never null; a null message counts as an invalid value and surfaces as
        /// ArgumentNullException. The Description text is repeated on the getter because script
        /// clients see only the attribute, not the XML summary.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Message { [Description("A message that describes the current error.")] get; }
    }
}
