using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    // --- P R E D E F I N E D   F I L E - D O   N O T   M O D I F Y ---

    /// <summary>
    /// Contains filtering conditions for OPC Alarms&amp;Events node browsing.
    /// </summary>
    [Guid("9DD27D53-A3CB-44BD-BA1E-61E8BD47BC07")]
    [InterfaceKind(ComInterfaceKind.Predefined)]
    [MembersFrom(typeof(_Parameters))]
    [ComVisible(true)]
    [Description("Contains filtering conditions for OPC Alarms&Events node browsing.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    public interface _AEBrowseParameters
    {
        // --- Object methods ---

        /// <override></override>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <override></override>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <override></override>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <override></override>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        // --- Properties ---

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        /// <remarks>
        /// <para>Setting this property attempts to apply the parameter combination registered with the standard name.</para>
        /// </remarks>
        /// <exception cref="KeyNotFoundException">During a get operation, signifies that the object does not have a standard name. During a set operation, signifies that the standard name is not registered.</exception>
        /// <exception cref="ArgumentInvalidException">An attempt is made to set a readonly standard property.</exception>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        /// <summary>
        /// Specifies which subset of browse elements to return (areas, sources, or both).
        /// </summary>
        AEBrowseFilter BrowseFilter { [Description("Specifies which subset of browse elements to return (areas, sources, or both).")] get; set; }

        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>
        [NotNull]
        string VendorFilter { [Description("A server specific filter string (empty string for no filtering).")] get; [CanBeNull] set; }
    }
}
