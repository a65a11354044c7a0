namespace BriviNex.EasyOpc.DataAccess
{
    #region Using directives
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    #endregion

    /// <summary>
    /// Contains pre-defined constants of <see cref="DAAccessRight">DAAccessRight</see> internal values.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Designable]
    [Description("Contains pre-defined constants of DAAccessRight internal values.")]
    [Guid("0671A4E1-EF9C-4819-A717-5807AA9A1F18")]
    [Flags]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAAccessRight")]
    public enum DAAccessRights
    {
        /// <summary>
        /// The client cannot read or change the data item's value.
        /// </summary>
        [Description("The client cannot read or change the data item's value.")]
        None = 0,

        /// <summary>
        /// The client can read the data item's value.
        /// </summary>
        [Description("The client can read the data item's value.")]
        Readable = 0x0001, // 0x00000001

        /// <summary>
        /// The client can change the data item's value.
        /// </summary>
        [Description("The client can change the data item's value.")]
        Writable = 0x0002, // 0x00000002

        /// <summary>
        /// The client can read and change the data item's value.
        /// </summary>
        [Description("The client can read and change the data item's value.")]
        Both = 0x0003, // 0x00000003
    }
}
