namespace BriviNex.EasyOpc
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Runtime.InteropServices.ComTypes;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    using BriviNex.BaseLib.Annotations;

    using JetBrains.Annotations;

    /// <summary>
    /// The <c>_ServerCategories</c> interface describes the inbound interface for the <see cref="ServerCategories"/> COM
    /// object in EasyOPC backend library.
    /// </summary>
    /// <threadsafety static="true" instance="true">
    /// <para>
    /// The type is safe but not necessarily thread-affine. For example, the same instance of the class can be
    /// accessed from multiple threads (either concurrently or sequentially), and the caller is responsible
    /// for protecting the members that need to be protected.
    /// </para>
    /// </threadsafety>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Contains information about which specifications the OPC server claims to support.")]
    [Guid("B4D14EDE-17C0-4FA3-9A98-C38229D1A70A")]
    [InterfaceKind(ComInterfaceKind.IDispatch3)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _ServerCategories
    {
        // Properties

        /// <summary>
        /// Gets the <see cref="OpcDataAccess10"/> property.
        /// </summary>
        bool OpcDataAccess10 { [Description("Gets information about OPC server's support of OPC Data Access 1.0 specification.")] get; set; }

        /// <summary>
        /// Gets the <see cref="OpcDataAccess20"/> property.
        /// </summary>
        bool OpcDataAccess20 { [Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")] get; set; }

        /// <summary>
        /// Gets the <see cref="OpcDataAccess30"/> property.
        /// </summary>
        bool OpcDataAccess30 { [Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")] get; set; }

        /// <summary>
        /// Gets the <see cref="OpcAlarmsAndEvents10"/> property.
        /// </summary>
        bool OpcAlarmsAndEvents10 { [Description("Gets or sets information about OPC server's support of OPC Alarms and Events 1.0 specification.")] get; set; }

        /// <summary>
        /// Gets the <see cref="OpcXmlDataAccess10"/> property.
        /// </summary>
        bool OpcXmlDataAccess10 { [Description("Gets information about OPC server's support of OPC XML Data Access 1.0 specification.")] get; set; }

        /// <summary>
        /// Gets the <see cref="Families"/> property.
        /// </summary>
        ServerFamilies Families { [Description("The server families that correspond to server categories represented by this object.")] get; }
        
        // Methods

        /// <summary>
        /// Converts the value of this instance to a display string.
        /// </summary>
        /// <returns>User-readable representation of the server categories.</returns>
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
