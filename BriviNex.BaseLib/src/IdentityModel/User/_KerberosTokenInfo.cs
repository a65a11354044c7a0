/*
 * Declares the dual COM interface for a Kerberos token info. It exposes the same object members,
 * default display string, standard name, read-only profile and read-only state flags as the other
 * token info interfaces, plus a NetworkSecurity property that carries the identity's security
 * settings. StandardName and NetworkSecurity are the only writable members, so a COM client shapes
 * the token through those two alone.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// COM interface of a Kerberos (issued) token info.
    /// </summary>
    [Description("A Kerberos (issued) token info.")]
    [MembersFrom(typeof(_Parameters))]
    [Guid("640E8379-8450-464B-9A92-4FA29CBDEB9A")]
    #region Visual Studio IntelliSense
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    #endregion Visual Studio IntelliSense
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _KerberosTokenInfo
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Equals and GetHashCode are exposed together so COM callers can compare token infos; an
        /// implementer that overrides one must keep both consistent, since equal objects must yield
        /// equal hash codes.
        /// </summary>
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
        /// Only a getter is declared, so the profile the token reports is fixed by the implementing
        /// class rather than chosen by the client.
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
            [Description("Determines whether Kerberos token is (sufficiently) configured.")]
            get;
        }

        bool IsNull
        {
            [Description("Determines whether this Kerberos token is a null token.")]
            get;
        }

        /// <summary>
        /// The attribute pairs a null value with ArgumentNullException, and the property is marked
        /// never null, so the setter is expected to reject null instead of storing it, and readers
        /// can rely on getting an object back.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        NetworkSecurity NetworkSecurity
        {
            [Description("Security settings representing the identity of the token.")]
            get;
            set;
        }
    }
}
