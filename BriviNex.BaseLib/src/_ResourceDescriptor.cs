using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contains data defining a resource (mainly, its URL string).
    /// </summary>
    ///<seealso cref="ResourceDescriptor"/>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Contains data defining a resource (mainly, its URL string).")]
    [Guid("605FE27E-BF82-4214-96C7-A1DE7A49348C")]
    [InterfaceKind(ComInterfaceKind.CollaborationObject)]
    [ComVisible(true)]
    public interface _ResourceDescriptor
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
        [CanBeNull] // only because if this is a "filter" object, the return value is meaningless
        Type GetType();

        //
        // Properties
        // 

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull] // just to be same as "_DisplayString" property of the base class
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// An authority part of the resource URI.
        /// </summary>
        [CanBeNull]
        string Authority { [Description("An authority part of the resource URI.")] get; set; }
        
        /// <summary>
        /// Gets the concatenated Path and Query properties.
        /// </summary>
        [CanBeNull]
        string PathAndQuery { [Description("Gets the concatenated Path and Query properties.")] get; set; }

        /// <summary>
        /// Gets the Scheme and Authority properties separated by a colon (":") and double forward slash
        /// ("//") as needed.
        /// </summary>
        [CanBeNull]
        string SchemeAndAuthority { [Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")] get; set; }

        /// <summary>
        /// Gets the UserName and Password properties separated by a colon (":").
        /// </summary>
        [CanBeNull]
        string UserInfo { [Description("Gets the UserName and Password properties separated by a colon (:).")] get; set; }

        /// <summary>
        /// A URL string of the resource.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string UrlString { [Description("A URL string of the resource.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The fragment portion of the URI.
        /// </summary>
        [CanBeNull]
        string Fragment { [Description("The fragment portion of the URI.")] get; set; }

        /// <summary>
        /// The Domain Name System (DNS) host name or IP address of a server.
        /// </summary>
        [CanBeNull]
        string Host { [Description("The Domain Name System (DNS) host name or IP address of a server.")] get; set; }

        /// <summary>
        /// Determines whether the resource descriptor is null.
        /// </summary>
        bool IsNull { [Description("Determines whether the resource descriptor is null.")] get; }

        /// <summary>
        /// The password associated with the user that accesses the URI.
        /// </summary>
        [CanBeNull]
        string Password { [Description("The password associated with the user that accesses the URI.")] get; set; }

        /// <summary>
        /// The path to the resource referenced by the URI.
        /// </summary>
        [CanBeNull]
        string Path { [Description("The path to the resource referenced by the URI.")] get; set; }

        /// <summary>
        /// The port number of the URI.
        /// </summary>
        int Port { [Description("The port number of the URI.")] get; set; }

        /// <summary>
        /// A scheme name followed by a colon.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        string Prefix { [Description("A scheme name followed by a colon.")] get; }

        /// <summary>
        /// The query information included in the URI.
        /// </summary>
        [CanBeNull]
        string Query { [Description("The query information included in the URI.")] get; set; }

        /// <summary>
        /// The scheme name of the URI.
        /// </summary>
        [CanBeNull]
        string Scheme { [Description("The scheme name of the URI.")] get; set; }

        /// <summary>
        /// The user name associated with the user that accesses the URI.
        /// </summary>
        [CanBeNull]
        string UserName { [Description("The user name associated with the user that accesses the URI.")] get; set; }
    }
}
