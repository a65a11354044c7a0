/*
 * Declares the dual COM interface for a user name token info, which combines the common token info
 * members with settable UserName and Password strings. Both strings follow the StandardName
 * pattern: the getter is marked never null while the setter accepts null. IsConfigured, IsNull and
 * TokenProfile are read-only, so a client shapes this token only through the user name, the
 * password and the standard name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// COM interface of a user name token info (with optional password).
    /// </summary>
    [Description("A user name token info (with optional password).")]
    [MembersFrom(typeof(_Parameters))]
    [Guid("1EF84C5C-9F88-4A8D-A1C4-8FEED34A6A78")]
    #region Visual Studio IntelliSense
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    #endregion Visual Studio IntelliSense
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _UserNameTokenInfo
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// GetType stays a method despite the rule that prefers properties, and keeps a name that
        /// is a keyword in another language, because it has to match the method inherited from
        /// object.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        [CanBeNull]
        [DispId(0)]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Only a getter is declared, so the profile is set by the implementing class and cannot be
        /// written over COM.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string TokenProfile
        {
            [Description("The display string for the current object.")]
            get;
        }

        bool IsConfigured
        {
            [Description("Determines whether the user token is (sufficiently) configured.")]
            get;
        }

        bool IsNull
        {
            [Description("Determines whether this user name token is a null token.")]
            get;
        }

        /// <summary>
        /// Marked never null on read but nullable on write, so a password written as null is not
        /// guaranteed to read back as null.
        /// </summary>
        [NotNull]
        string Password
        {
            [Description("Gets or sets the password.")]
            get;
            [CanBeNull]
            set;
        }

        [NotNull]
        string UserName
        {
            [Description("Gets or sets the user name.")]
            get;
            [CanBeNull]
            set;
        }
    }
}
