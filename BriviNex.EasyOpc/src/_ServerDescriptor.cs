namespace BriviNex.EasyOpc
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Runtime.InteropServices.ComTypes;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Security;
    using BriviNex.BaseLib.Testing;
    using JetBrains.Annotations;

#pragma warning disable 1591

    /// <summary>
    /// The <c>_ServerDescriptor</c> interface describes the inbound interface for the <c>ServerDescriptor</c> COM
    /// object in EasyOPC backend library.
    /// </summary>
    /// <threadsafety static="true" instance="true">
    /// <para>
    /// The type is safe but not necessarily thread-affine. For example, the same instance of the class can be
    /// accessed from multiple threads (either concurrently or sequentially), and the caller is responsible
    /// for protecting the members that need to be protected.
    /// </para>
    /// </threadsafety>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
    [Guid("8F84A55F-9C3F-47B6-9949-22AE6AA66288")]
    [InterfaceKind(ComInterfaceKind.IDispatch3)]
    [MembersFrom(typeof(_ObjectDescriptor))]
    public interface _ServerDescriptor
    {
        // Properties

        /// <summary>
        /// Contains ProgID of the object.
        /// </summary>
        /// <returns>Object's ProgID.</returns>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [NotNull]
        string ProgId { [Description("Contains ProgID of the object.")] get; [CanBeNull] set; }

        /// <summary>
        /// Contains the CLSID of the object.
        /// </summary>
        /// <returns>Object's CLSID.</returns>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        System.Guid Clsid { [Description("Contains the CLSID of the object.")] get; set; }

        /// <summary>
        /// Contains the CLSID string of the object.
        /// </summary>
        /// <returns>Object's CLSID string.</returns>
        [NotNull]
        string ClsidString { [Description("Contains the CLSID string of the object.")] get; [CanBeNull] set; }

        /// <summary>
        /// Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.
        /// </summary>
        /// <returns>Object's ID.</returns>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [NotNull]
        string ObjectId { [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")] get; [CanBeNull] set; }

        /// <summary>
        /// Contains ProgID or {CLSID} of the object.
        /// </summary>
        /// <returns>Object's server class.</returns>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        string ServerClass { [Description("Contains ProgID or {CLSID} of the object.")] get; [CanBeNull] set; }

        /// <summary>
        /// Name of the machine. Determines the computer on which the object is located.
        /// </summary>
        /// <returns>Machine name.</returns>
        [NotNull]
        string MachineName { [Description("Name of the machine. Determines the computer on which the object is located.")] get; [CanBeNull] set; }

        /// <summary>
        /// The object's location.
        /// </summary>
        /// <returns>Server's location.</returns>
        [NotNull]
        string Location { [Description("The object's location.")] get; [CanBeNull] set; }

        /// <summary>
        /// Determines the OPC technology used.
        /// </summary>
        /// <returns>Server's technology.</returns>
        OpcTechnologies Technology { [Description("Determines the OPC technology used.")] get; }

        /// <summary>
        /// Security settings used when connecting to the endpoint.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        NetworkSecurity NetworkSecurity { [Description("Security settings used when connecting to the endpoint.")] get; set; }

        // Methods

        /// <summary>
        /// Converts the value of this instance to a display string.
        /// </summary>
        /// <returns>User-readable representation of the object descriptor.</returns>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"></see>.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"></see> containing a fully qualified type name.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Returns user-readable representation of the current object.
        /// </summary>
        /// <returns>A String, representing the current object.</returns>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        // == The following part is copied from _ObjectDescriptor ==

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
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [NotNull]
        string UrlString { [Description("A URL string of the resource.")] get; [CanBeNull] set; }
        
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
    }
}
