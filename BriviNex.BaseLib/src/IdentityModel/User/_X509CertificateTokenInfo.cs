/*
 * Declares the dual COM interface for a token info backed by an X.509 certificate, which is named
 * by a file and paired with a password. It carries the common object members, a default display
 * string, a standard name, a read-only profile and read-only state flags. FileName, Password and
 * StandardName are the only writable members, and each is marked never null on read while
 * accepting null on assignment.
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
    /// COM interface of a token info represented by an X.509 certificate.
    /// </summary>
    [Description("A token info represented by an X.509 certificate.")]
    [MembersFrom(typeof(_Parameters))]
    [Guid("ECC7A2FB-7AF9-4736-ABB1-84D6E7DAD05A")]
    #region Visual Studio IntelliSense
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    #endregion Visual Studio IntelliSense
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _X509CertificateTokenInfo
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Equals takes any object, including null; under the object contract, Equals(null) returns
        /// false rather than throwing.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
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

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string TokenProfile
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The certificate is identified only by a file name, so this interface itself carries no
        /// certificate data.
        /// </summary>
        [NotNull]
        string FileName
        {
            [Description("The name of a certificate file.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Read-only, so whether the token counts as configured is decided by the implementing
        /// class, not set by a client.
        /// </summary>
        bool IsConfigured
        {
            [Description("Determines whether the token info is (sufficiently) configured.")]
            get;
        }

        bool IsNull
        {
            [Description("Determines whether the token info is a null token info.")]
            get;
        }

        /// <summary>
        /// The password goes with the file name; like the other strings it is marked non-null on
        /// read even though null may be assigned.
        /// </summary>
        [NotNull]
        string Password
        {
            [Description("Gets or sets the password.")]
            get;
            [CanBeNull]
            set;
        }
    }
}
