/*
 * Declares the dual COM interface of a user identity, which groups four token infos, anonymous,
 * Kerberos, user name and X.509 certificate, as properties next to the usual object members,
 * default display string and standard name. Each token info property is typed as a class rather
 * than as the matching underscore interface. Each is also annotated as never null and marked to
 * reject null on assignment, so callers expect an identity to hold one object of every kind, and a
 * client changes a token by assigning another instance.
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
    /// COM interface of user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.
    /// </summary>
    [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
    [MembersFrom(typeof(_Parameters))]
    [ComVisible(true)]
    [Guid("540EFA45-46A8-4731-BB08-77012A0BE794")]
    #region Visual Studio IntelliSense
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    #endregion Visual Studio IntelliSense
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _UserIdentity
    {
        /// <summary>
        /// Redeclared from object so late-bound COM callers can call it; implementing classes get
        /// it from object without extra code.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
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
        /// Null is recorded as an invalid value tied to ArgumentNullException, so the setter is
        /// expected to throw rather than leave the identity without an anonymous token info.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        AnonymousTokenInfo AnonymousTokenInfo
        {
            [Description("An anonymous token info.")]
            get;
            set;
        }

        /// <summary>
        /// The same null rule holds as for the anonymous token info: assigning null is expected to
        /// throw, and the getter is not expected to return null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        KerberosTokenInfo KerberosTokenInfo
        {
            [Description("A Kerberos (issued) token info.")]
            get;
            set;
        }

        /// <summary>
        /// Same null rule again; a client that does not use a user name still keeps an instance
        /// here.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UserNameTokenInfo UserNameTokenInfo
        {
            [Description("A user name token info (with optional password).")]
            get;
            set;
        }

        /// <summary>
        /// Same null rule as the other three token info properties.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        X509CertificateTokenInfo X509CertificateTokenInfo
        {
            [Description("A token info represented by an X.509 certificate.")]
            get;
            set;
        }
    }
}
