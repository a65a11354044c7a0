namespace BriviNex.EasyOpc
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Runtime.InteropServices.ComTypes;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;

    using JetBrains.Annotations;

    /// <summary>
    /// The <c>_ServerElement</c> interface represents the inbound interface of an <c>ServerElement</c> COM
    /// object.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("Contains information gathered about an OPC server.")]
    [Guid("2E13A404-1528-4924-9B3B-A906A10E4092")]
    [InterfaceKind(ComInterfaceKind.IDispatch3)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _ServerElement
    {
        // Properties

        /// <summary>
        /// OPC server's class identifier (CLSID).
        /// </summary>
        /// <value>Class identifier (CLSID) of the OPC server.</value>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        System.Guid Clsid { [Description("OPC server's class identifier (CLSID).")] get; set; }

        /// <summary>
        /// Contains the CLSID string of the server.
        /// </summary>
        [NotNull]
        string ClsidString { [Description("Contains the CLSID string of the server.")] get; [CanBeNull] set; }

        /// <summary>
        /// User readable name for the OPC server.
        /// </summary>
        [NotNull]
        string Description { [Description("User readable name for the OPC server.")] get; [CanBeNull] set; }

        /// <summary>
        /// The server's location.
        /// </summary>
        [NotNull]
        string Location { [Description("The server's location.")] get; [CanBeNull] set; }

        /// <summary>
        /// A string value indicating the programmatic identifier (ProgID) of the OPC server.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [NotNull]
        string ProgId { [Description("A string value indicating the programmatic identifier (ProgID) of the OPC server.")] get; [CanBeNull] set; }

        /// <summary>
        /// Information about which specifications the OPC server claims to support.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        ServerCategories ServerCategories { [Description("Information about which specifications the OPC server claims to support.")] get; set; }

        /// <summary>
        /// A string usable for identification of the OPC server when passed to other methods.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string ServerClass { [Description("A string usable for identification of the OPC server when passed to other methods.")] get; }

        /// <summary>
        /// Determines the OPC technology used.
        /// </summary>
        /// <returns>Server's technology.</returns>
        OpcTechnologies Technology { [Description("Determines the OPC technology used.")] get; set; }

        /// <summary>
        /// A URL string of the server.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [NotNull]
        string UrlString { [Description("A URL string of the server.")] get; [CanBeNull] set; }

        /// <summary>
        /// Vendor name.
        /// </summary>
        [NotNull]
        string Vendor { [Description("Vendor name.")] get; [CanBeNull] set; }

        /// <summary>
        /// Version-independent programmatic identifier of the OPC server application.
        /// </summary>
        [NotNull]
        string VersionIndependentProgId { [Description("Version-independent programmatic identifier of the OPC server application.")] get; [CanBeNull] set; }

        // Methods

        /// <summary>
        /// Converts the value of this instance to a display string.
        /// </summary>
        /// <returns>User-readable representation of the OPC server description.</returns>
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
    }
}
