/*
 * Declares the dual COM interface through which COM and scripting clients reach an anonymous token
 * info: the redeclared object members, a display string that acts as the default member, a
 * settable standard name, a read-only token profile and two state flags. Any .NET class that
 * implements it already satisfies ToString, Equals, GetHashCode and GetType through the members it
 * inherits from object, so an implementer only has to supply the properties. The leading
 * underscore in the name breaks CLS naming rules, which is why the interface is marked
 * CLSCompliant(false) and the naming warnings are suppressed.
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
    /// COM interface of an anonymous token info.
    /// </summary>
    [Description("An anonymous token info.")]
    [MembersFrom(typeof(_Parameters))]
    [Guid("46F3C283-8B4C-408E-8CC9-F2AFA1F20C5C")]
    #region Visual Studio IntelliSense
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    #endregion Visual Studio IntelliSense
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false)]
    public interface _AnonymousTokenInfo
    {
        /// <summary>
        /// Redeclared so that late-bound COM callers can reach the object's string form; an
        /// implementing class needs no code of its own for it.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch id zero makes this the default member, so a COM client that uses the object
        /// itself as a value gets this string.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The getter is marked never null while the setter accepts null, so a value written as
        /// null need not read back as null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string TokenProfile
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Unlike the other token info interfaces, this flag can be written by the client as well
        /// as read.
        /// </summary>
        bool IsConfigured
        {
            [Description("Determines whether the anonymous token is configured and can be used as user identity.")]
            get;
            set;
        }

        bool IsNull
        {
            [Description("Determines whether this anonymous token is a null token.")]
            get;
        }
    }
}
