/*
 * Declares the COM-visible dual interface through which COM clients use a value, timestamp and
 * quality triple. It exposes the Object members, a default display string, settable parts, and a
 * formatting of the value for display.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Interface corresponding to the <see cref="DAVtq"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Holds data value, timestamp and quality, abbreviated sometimes as VTQ.")]
    [Guid("9572F1D2-21C5-466A-8C49-462B425FF5E9")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    public interface _DAVtq
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member that late-bound COM clients get when
        /// they read the object itself.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        bool HasValue { [Description("Returns whether the Value contains valid data.")] get; }

        /// <summary>
        /// Quality is typed as the DAQuality class rather than its _DAQuality interface, and is
        /// annotated as never null.
        /// </summary>
        [NotNull]
        DAQuality Quality { [Description("Gets or sets the quality.")] get; set; }

        DateTime Timestamp { [Description("Gets or sets the timestamp. In UTC.")] get; set; }

        DateTime TimestampLocal { [Description("Gets or sets the timestamp. In local time.")] get; set; }

        [CanBeNull]
        object Value { [Description("Gets or sets the data value.")] get; set; }

        /// <summary>
        /// DisplayValue is annotated as never null, unlike Value, so clients can show it without
        /// checking for null.
        /// </summary>
        [Description("Formats the data value for display.")]
        [NotNull]
        string DisplayValue();
    }
}
