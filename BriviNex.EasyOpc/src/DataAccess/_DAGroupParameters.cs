using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface description

    /// <summary>
    /// Contains subscription parameters, such as the requested update rate.
    /// </summary>
    [ComVisible(true)]
    [Guid("720E4859-3E71-492A-B372-B3DABC352D51")]
    [Description("Contains subscription parameters, such as the requested update rate.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Parameters))]
    [CLSCompliant(false)]
    [InterfaceKind(ComInterfaceKind.DispatchOrVTable)] [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _DAGroupParameters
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
            // Null is accepted on set, while the getter returns an empty string when there is no
            // standard name.
            [CanBeNull] set;
        }

        #endregion

        /// <summary>
        /// The language to be used by the server when returning values.
        /// </summary>
        int Locale
        {
            [Description("The language to be used by the server when returning values.")]
            get;
            // This is the locale identifier the server uses to format returned values, as an
            // integer rather than a culture name.
            set;
        }

        /// <summary>
        /// The requested update rate (how often should the updates be received). In milliseconds.
        /// </summary>
        int RequestedUpdateRate
        {
            [Description("The requested update rate (how often should the updates be received). In milliseconds.")]
            get;
            // The value is in milliseconds; for example, 1000 asks for at most one update per
            // second. The server may revise the rate it actually uses.
            set;
        }

        /// <summary>
        /// The percent change in an item value that will cause an update.
        /// </summary>
        float PercentDeadband
        {
            [Description("The percent change in an item value that will cause an update.")]
            get;
            // The value is a percentage of the item's range. For example, with 0–200 units and
            // 2.5, a change under 5 units triggers no update; 0 means every change counts.
            set;
        }

        /// <summary>
        /// Copies properties of this object to the given target object.
        /// </summary>
        [Description("Copies properties of this object to the given target object.")]
        void CopyTo([NotNull] object target);
    }

    #endregion
}
