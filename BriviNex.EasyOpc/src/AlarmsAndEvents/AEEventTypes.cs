namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;

    /// <summary>
    /// Contains pre-defined constants of <c>AEEventType</c> internal values.
    /// </summary>
    /// <remarks>
    /// Contains constants that specify the type of event registered with the event server.
    /// </remarks>
    [Flags]
    [ComVisible(true)]
    [Guid("73A388DA-C74E-455E-B3F6-1711AA8BB67B")]
    [Description("Contains pre-defined constants of AEEventType internal values.")]
    [Designable]
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEEventType")]
    [CLSCompliant(true)]
    public enum AEEventTypes : long
    {
        /// <summary>
        /// <para>No event type.</para>
        /// </summary>
        [Description("No event type.")]
        None = 0x00000000,

        /// <summary>
        /// <para>Simple event.</para>
        /// </summary>
        [Description("Simple event.")]
        Simple = 0x00000001,

        /// <summary>
        /// <para>Tracking event.</para>
        /// </summary>
        [Description("Tracking event.")]
        Tracking = 0x00000002,

        /// <summary>
        /// <para>Condition-Related event.</para>
        /// </summary>
        [Description("Condition-Related event.")]
        Condition = 0x00000004,

        /// <summary>
        /// <para>All event types.</para>
        /// </summary>
        [Description("All event types.")]
        All = Simple | Tracking | Condition,
    }
}
