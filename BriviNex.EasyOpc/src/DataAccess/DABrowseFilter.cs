namespace BriviNex.EasyOpc.DataAccess
{
    #region using directives
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    #endregion

    /// <summary>
    /// An enumeration specifying which subset of browse elements to return.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Designable]
    [Description("An enumeration specifying which subset of browse elements to return.")]
    [Guid("527462FF-E277-4C9E-8294-37AEE04F2031")]
    public enum DABrowseFilter
    {
        /// <summary>
        /// Do not return anything.
        /// </summary>
        /// <remarks>
        /// This item is seldom useful.
        /// It may be useful in some specific scenarios that need a minimum of bandwidth,
        /// like when using FastDA over a web service.
        /// </remarks>
        [Description("Do not return anything.")]
        None = 0, // 0x00000000

        /// <summary>
        /// Return branches and leaves.
        /// </summary>
        [Description("Return branches and leaves.")]
        All = 1, // 0x00000001

        /// <summary>
        /// Return branches only.
        /// </summary>
        [Description("Return branches only.")]
        Branches = 2, // 0x00000002

        /// <summary>
        /// Return leaves only.
        /// </summary>
        [Description("Return leaves only.")]
        Leaves = 3, // 0x00000003

        /// <summary>
        /// Return leaves only, flattening the address space into a non-hierarchical list.
        /// </summary>
        [Description("Return leaves only, flattening the address space into a non-hierarchical list.")]
        Flat = 4, // 0x00000004
    }
}
