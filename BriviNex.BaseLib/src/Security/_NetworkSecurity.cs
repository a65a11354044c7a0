using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.CustomData;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security
{
    #region Interface _NetworkSecurity declaration

    /// <summary>
    /// Security settings based on a network credential information.
    /// </summary>
    [ComVisible(true), Guid("D970048B-393C-41B5-A5D0-A187F5B03D25"), InterfaceKind(ComInterfaceKind.PureClassicCom)]
    [Description("Security settings based on a network credential information.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    // ReSharper disable once CheckNamespace
    public interface _NetworkSecurity
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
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
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(PredefinedDispId.Value)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Determines whether a client identity specified by NetworkCredential
        /// will be used to impersonate the client.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NetworkCredential")]
        bool CustomNetworkCredential { [Description("Determines whether a client identity specified by NetworkCredential will be used to impersonate the client.")] get; set; }

        /// <summary>
        /// Determines whether the network security is (sufficiently) configured.
        /// </summary>
        bool IsConfigured { [Description("Determines whether the network security is (sufficiently) configured.")] get; }

        /// <summary>
        /// Determines whether this network security determines a current user.
        /// </summary>
        bool IsCurrentUser { [Description("Determines whether this network security determines a current user.")] get; set; }

        /// <summary>
        /// Determines whether this network security is a null security.
        /// </summary>
        bool IsNull { [Description("Determines whether this network security is a null security.")] get; }

        /// <summary>
        /// The identity of the security token.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        NetworkCredential2 NetworkCredential { [Description("The identity of the security token.")] get; set; }
    }

    #endregion
}
