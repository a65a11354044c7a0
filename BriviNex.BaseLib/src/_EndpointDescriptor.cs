using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

#if BRIVINEX_DOTNET45 || BRIVINEX_DOTNETBEYOND45
using BriviNex.BaseLib.Threading;
#endif


namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contains data defining an endpoint. (COM objects compatible.)
    /// </summary>
    [Guid("918A5091-6735-41E0-985B-9C8114B50BFF")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.Default)]
    [MembersFrom(typeof(_ResourceDescriptor))]
    [Description("Contains data defining an endpoint.")]
    public interface _EndpointDescriptor
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [CanBeNull]
        string Authority { [Description("An authority part of the resource URI.")] get; set; }

        [CanBeNull]
        string PathAndQuery { [Description("Gets the concatenated Path and Query properties.")] get; set; }

        [CanBeNull]
        string SchemeAndAuthority { [Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")] get; set; }

        [CanBeNull]
        string UserInfo { [Description("Gets the UserName and Password properties separated by a colon (:).")] get; set; }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string UrlString { [Description("A URL string of the resource.")] get; [CanBeNull] set; }

        [CanBeNull]
        string Fragment { [Description("The fragment portion of the URI.")] get; set; }

        [CanBeNull]
        string Host { [Description("The Domain Name System (DNS) host name or IP address of a server.")] get; set; }

        bool IsNull { [Description("Determines whether the resource descriptor is null.")] get; }

        [CanBeNull]
        string Password { [Description("The password associated with the user that accesses the URI.")] get; set; }

        [CanBeNull]
        string Path { [Description("The path to the resource referenced by the URI.")] get; set; }

        int Port { [Description("The port number of the URI.")] get; set; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Prefix { [Description("A scheme name followed by a colon.")] get; }

        [CanBeNull]
        string Query { [Description("The query information included in the URI.")] get; set; }

        [CanBeNull]
        string Scheme { [Description("The scheme name of the URI.")] get; set; }

        [CanBeNull]
        string UserName { [Description("The user name associated with the user that accesses the URI.")] get; set; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        NetworkSecurity NetworkSecurity { [Description("Security settings used when connecting to the endpoint.")] get; set; }
    }
}
