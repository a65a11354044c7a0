using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface description

    /// <summary>
    /// Contains filtering conditions for OPC Data Access node browsing.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("902584CE-E9E5-4F44-A419-3BDFEF5D6FE2")]
    [Description("Contains filtering conditions for OPC Data Access node browsing.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Parameters))]
    [InterfaceKind(ComInterfaceKind.DispatchOrVTable)] [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _DABrowseParameters
    {
        #region Infrastructure

        /// <exclude/>
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <exclude/>
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <exclude/>
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <exclude/>
        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        #endregion // Infrastructure

        #region Standard members

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default dispatch member for COM clients. It may be null.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null is accepted here, but the getter is declared never null and returns an empty
            // string when the parameter combination has no standard name.
            [CanBeNull] set;
        }

        #endregion

        /// <summary>
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </summary>
        DABrowseFilter BrowseFilter
        {
            [Description("Specifies which subset of browse elements to return (branches, leaves, or both).")]
            get;
            // Decides whether branches, leaves or both are returned. The name, vendor, data type
            // and access-right filters then narrow that subset further.
            set;
        }

        /// <summary>
        /// A wildcard string to filter the returned element names (empty string for no filtering).
        /// </summary>
        [NotNull]
        string ElementNameFilter
        {
            [Description("A wildcard string to filter the returned element names (empty string for no filtering).")]
            get;
            // An empty string disables name filtering. Null is accepted on set, while the getter
            // never returns null. Wildcard syntax is interpreted by the server.
            [CanBeNull] set;
        }

        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>
        [NotNull]
        string VendorFilter
        {
            [Description("A server specific filter string (empty string for no filtering).")]
            get;
            // The meaning of this string depends on the server. An empty string means no
            // filtering, and null may be assigned while the getter stays non-null.
            [CanBeNull] set;
        }

        /// <summary>
        /// Specifies to only return nodes of certain data type.
        /// Use <see cref="VarType.Empty"/>  for no filtering.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        VarType DataTypeFilter
        {
            [Description("Specifies to only return nodes of certain data type. Use Empty for no filtering.")]
            get;
            // VarType.Empty disables type filtering. Null raises ArgumentNullException, so the
            // property always holds some VarType.
            set;
        }

        /// <summary>
        /// Specifies to only return nodes with certain access rights. Use <see cref="DAAccessRight.None"/> for no filtering.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        DAAccessRight AccessRightsFilter
        {
            [Description("Specifies to only return nodes with certain access rights. Use None for no filtering.")]
            get;
            // DAAccessRight.None disables filtering by access rights. Null raises
            // ArgumentNullException.
            set;
        }
    }

    #endregion
}
