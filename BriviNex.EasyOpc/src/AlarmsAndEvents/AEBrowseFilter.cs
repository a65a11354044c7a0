namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;

    /// <summary>
    /// The <c>AEBrowseFilter</c> enumeration specifies which subset of browse elements
    /// to return.
    /// </summary>
    [ComVisible(true)]
    [Guid("6B38D203-385A-4228-B046-F20CB5B5BA22")]
    [Designable]
    [CLSCompliant(true)]
    [Description("An enumeration specifying which subset of browse elements to return.")]
    public enum AEBrowseFilter
    {
        /// <summary>
        /// No filter (i.e. this is no browse).
        /// </summary>
        [Description("Return nothing.")]
        NoFilter = 0,

        /// <summary>
        /// Return areas.
        /// </summary>
        [Description("Return areas only.")]
        Areas = 1,

        /// <summary>
        /// Return sources.
        /// </summary>
        [Description("Return sources only.")]
        Sources = 2,

        /// <summary>
        /// Return both areas and sources.
        /// </summary>
        [Description("Return areas and sources.")]
        All = 3
    }
}
