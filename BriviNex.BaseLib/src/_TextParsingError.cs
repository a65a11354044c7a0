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
    /// Represents an error in text parsing.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    [Description("Represents an error in text parsing.")]
    [Guid("9FDFF667-7C96-4839-9C50-B1F8C19D3198")]
    [InterfaceKind(ComInterfaceKind.CollaborationObject)]
    [MembersFrom(typeof(_GenericError))] // Will bring in properties and methods from _GenericError
    [ComVisible(true)]
    public interface _TextParsingError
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
        /// Never null; a null code is an invalid value tied to ArgumentNullException. Code is typed
        /// as the base Enum so that any error enumeration fits behind this one COM-visible
        /// interface.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Enum Code { [Description("The code of the current error.")] get; }

        /// <summary>
        /// Never null. Together with Code it lets a caller tell codes apart that share a numeric
        /// value but come from different enumerations.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Type CodeType { [Description("The type of the error code.")] get; }

        /// <summary>
        /// Null when no exception caused the error; callers have to check before walking the chain.
        /// </summary>
        [CanBeNull]
        Exception InnerException { [Description("The exception instance that caused the current error.")] get; }

        /// <summary>
        /// Never null; a null message is invalid and maps to ArgumentNullException. Keep the
        /// getter's Description in step with the summary, since scripting clients read only the
        /// attribute.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Message { [Description("A message that describes the current error.")] get; }
    }
}
