/*
 * Declares the COM-visible interface for hold periods. It has four integer settings, and each
 * gives the least time that a connection to an OPC item or server is kept open after a particular
 * use ends: an item detach, a server detach, a read or a write. A connection needed again within
 * that time can be reused instead of reopened, which lightens the server's load. The interface
 * also carries the System.Object members declared again for COM callers, DisplayString as the
 * default member and StandardName.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// EasyDAClientHoldPeriods COM interface.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the " +
        "connections open should they be soon needed again.")]
    [Guid("2BB466D5-E213-480F-8966-47AC99AAA5CF")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    public interface _EasyDAClientHoldPeriods
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// The new modifier hides the System.Object member, so the implementing class's public
        /// ToString fills this COM-visible slot.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        /// <summary>
        /// DISPID 0 marks DisplayString as the COM default member, returned when a client uses the
        /// object as a value.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The setter accepts null while the getter is declared non-null, with an empty string
        /// meaning no standard name.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// ItemDetach is counted from when an item is detached by UnsubscribeItem after
        /// SubscribeItem. It is a lower bound, so the connection may stay open longer.
        /// </summary>
        int ItemDetach
        {
            // Both suppressions are needed because the description text names UnsubscribeItem and
            // SubscribeItem, which the spelling rule would otherwise flag.
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UnsubscribeItem")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
            [Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection " +
                "to the OPC item will be maintained at least for the time period specified here.")]
            get;
            set;
        }

        /// <summary>
        /// ServerDetach applies to the whole server connection rather than a single item and starts
        /// when a server object is detached.
        /// </summary>
        int ServerDetach
        {
            [Description("After a server object is detached, connection to the OPC server will be maintained at least " +
                "for the time period specified here.")]
            get;
            set;
        }

        /// <summary>
        /// TopicRead starts after an item read call. It is kept apart from TopicWrite so that read
        /// and write traffic can hold connections for different times.
        /// </summary>
        int TopicRead
        {
            [Description("After an item read call, connection to an OPC item will be maintained at least for the time " +
                "period specified here.")]
            get;
            set;
        }

        /// <summary>
        /// TopicWrite is the write-side counterpart of TopicRead and starts after an item write
        /// call.
        /// </summary>
        int TopicWrite
        {
            [Description("After an item write call, connection to an OPC item will be maintained at least for the time " +
                "period specified here.")]
            get;
            set;
        }
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}
