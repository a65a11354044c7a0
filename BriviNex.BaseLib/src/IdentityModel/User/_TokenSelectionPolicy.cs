/*
 * Declares the COM interface of the token selection policy, which offers only comparison, hashing,
 * type, a default display string and a standard name, and no member that picks a token by itself.
 * Unlike the token info interfaces, it declares no ToString and no explicit InterfaceType, so the
 * runtime's default interface kind applies and COM clients get the object's text through
 * DisplayString.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// COM interface of the policy that determines how the client chooses the user identity for communication with the server.
    /// </summary>
    [Description("Determines how the client chooses the user identity for communication with the server.")]
    [ComVisible(true)]
    [Guid("BDE1B622-5CB3-4FC9-8BB2-E08D7D69DA1A")]
    #region Visual Studio IntelliSense
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    #endregion Visual Studio IntelliSense
    [MembersFrom(typeof(_Parameters))]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _TokenSelectionPolicy
    {
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch id zero makes DisplayString the default member, and it is the only way this
        /// interface exposes the object as text, since ToString is not declared here.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Read back as never null even though null may be assigned, so a client should not compare
        /// what it wrote with what it reads.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }
    }
}
