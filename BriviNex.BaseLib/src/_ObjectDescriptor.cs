using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace
// ReSharper disable once InconsistentNaming
namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contains information necessary to identify and connect to an object, such as the object's ProgID.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_ProgID", Justification = "Consistent with 'ProgID'.")]
    [Description("Contains information necessary to identify and connect to an object, such as the object's ProgID.")]
    [Guid("36A62926-929A-4FA4-9107-3E71FEC44EB1")]
    [InterfaceKind(ComInterfaceKind.CollaborationObject)]
    [MembersFrom(typeof(_EndpointDescriptor))]
    [ComVisible(true)]
    public interface _ObjectDescriptor
    {
        // We need to repeat all the [Description] attributes from the class definition to provide the descriptions to VBScript users

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull] // only because if this is a "filter" object, the return value is meaningless
        string ToString();

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">
        ///   The Object to compare with the current Object.
        /// </param>
        /// <returns>
        /// true if the specified Object is equal to the current Object; otherwise, false.
        ///
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "obj", Justification = "We need to define this method when Foo.Equals(Object) is defined.")]
        bool Equals([CanBeNull] Object obj);

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current Object.
        ///
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Type"/> instance that represents the exact runtime type of the current instance.
        ///
        /// </returns>
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType",
            Justification = "GetType is defined by .NET")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull] // only because if this is a "binding name" object, the return value is meaningless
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
        /// Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.
        /// </summary>
        [CanBeNull]
        string SchemeAndAuthority { [Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")] get; set; }
        
        /// <summary>
        /// Gets the UserName and Password properties separated by a colon (:).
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
        [InvalidValue(null, typeof(ArgumentNullException))]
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
        
        /// <summary>
        /// Security settings used when connecting to the endpoint.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Security.NetworkSecurity NetworkSecurity { [Description("Security settings used when connecting to the endpoint.")] get; set; }
        
        /// <summary>
        /// Contains the CLSID of the object.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        Guid Clsid { [Description("Contains the CLSID of the object.")] get; set; }

        /// <summary>
        /// Contains the CLSID string of the object.
        /// </summary>
        [NotNull]
        string ClsidString { [Description("Contains the CLSID string of the object.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The object's location.
        /// </summary>
        [NotNull]
        string Location { [Description("The object's location.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Name of the computer on which the object is located.
        /// </summary>
        [NotNull]
        string MachineName { [Description("Name of the machine. Determines the computer on which the object is located.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ProgID", Justification = "Consistent with 'ProgID'.")]
        string ObjectId { [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Contains ProgID of the object.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ProgID", Justification = "Consistent with 'ProgID'.")]
        string ProgId { [Description("Contains ProgID of the object.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Contains ProgID or {CLSID} of the object.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ProgID", Justification = "Consistent with 'ProgID'.")]
        string ServerClass { [Description("Contains ProgID or {CLSID} of the object.")] get; [param: CanBeNull] set; }
    }
}
