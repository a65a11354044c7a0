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
    /// The QualityChoice bit field, i.e. the most significant part of the OPC quality flags.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Designable]
    [Description("The QualityChoice bit field, i.e. the most significant part of the OPC quality flags.")]
    [Guid("73377C37-A4E3-4FB4-B764-E77F1732AA58")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_QualityChoice")]
    public enum DAQualityChoice
    {
        /// <summary>
        /// Bad. Value is not useful for reasons indicated by the Substatus.
        /// </summary>
        [Description("Bad. Value is not useful for reasons indicated by the Substatus.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        Bad = 0, // 0x00000000

        /// <summary>
        /// Uncertain. The quality of the value is uncertain for reasons indicated by the Substatus.
        /// </summary>
        [Description("Uncertain. The quality of the value is uncertain for reasons indicated by the Substatus.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        Uncertain = 1, // 0x00000001

        /// <summary>
        /// Good. The Quality of the value is Good.
        /// </summary>
        [Description("Good. The Quality of the value is Good.")]
        Good = 3, // 0x00000003
    }
}
