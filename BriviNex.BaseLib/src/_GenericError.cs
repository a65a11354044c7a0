using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#if BRIVINEX_DOTNET45 || BRIVINEX_DOTNETBEYOND45
using BriviNex.BaseLib.Threading;
#endif

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents a generic error.
    /// </summary>
    [Guid("20842DED-34A1-47E9-95AC-AF81445FD242")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.Default)]
    [Description("Represents a generic error.")]
    [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    public interface _GenericError
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Enum Code { [Description("The code of the current error.")] get; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Type CodeType { [Description("The type of the error code.")] get; }

        [CanBeNull]
        Exception InnerException { [Description("The exception instance that caused the current error.")] get; }

        [LocalizationRequired]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Message { [Description("A message that describes the current error.")] get; }
    }
}
