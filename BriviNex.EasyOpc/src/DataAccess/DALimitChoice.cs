namespace BriviNex.EasyOpc.DataAccess
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    #endregion

    /// <summary>
    /// The Limit bit field of OPC quality.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Designable]
    [Description("The Limit bit field of OPC quality.")]
    [Guid("15B0FF4A-D144-4F57-96E8-E43384FB81AE")]
    public enum DALimitChoice
    {
        /// <summary>
        /// Not Limited. The value is free to move up or down.
        /// </summary>
        [Description("Not Limited. The value is free to move up or down.")]
        LimitOk = 0,

        /// <summary>
        /// Low Limited. The value has ‘pegged’ at some lower limit.
        /// </summary>
        [Description("Low Limited. The value has ‘pegged’ at some lower limit.")]
        LimitLow = 1,

        /// <summary>
        /// High Limited. The value has ‘pegged’ at some high limit.
        /// </summary>
        [Description("High Limited. The value has ‘pegged’ at some high limit.")]
        LimitHigh = 2,

        /// <summary>
        /// Constant. The value is a constant and cannot move.
        /// </summary>
        [Description("Constant. The value is a constant and cannot move.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Const")]
        LimitConst = 3,
    }
}
