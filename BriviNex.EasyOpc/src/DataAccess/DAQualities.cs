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
    /// Contains pre-defined constants of <see cref="DAQuality">DAQuality</see> internal values.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Designable]
    [Description("Contains pre-defined constants of DAQuality internal values.")]
    [Guid("3F2386B1-D140-455F-918A-50B25D0F98CF")]
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_DAQuality")]
    public enum DAQualities
    {
        /* Non-Specific */

        /// <summary>
        /// Non-specific. Substatus for BAD Quality: The value is bad but no specific reason is known.
        /// </summary>
        [Description("Non-specific. Substatus for BAD Quality: The value is bad but no specific reason is known.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        BadNonspecific = 0, // 0x00

        /// <summary>
        /// Non-specific. Substatus for UNCERTAIN Quality: There is no specific reason why the value is uncertain.
        /// </summary>
        [Description("Non-specific. Substatus for UNCERTAIN Quality: There is no specific reason why the value is uncertain.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        UncertainNonspecific = 64, // 0x40

        /// <summary>
        /// Non-specific. Substatus for GOOD Quality: The value is good. There are no special conditions.
        /// </summary>
        [Description("Non-specific. Substatus for GOOD Quality: The value is good. There are no special conditions.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        GoodNonspecific = 192, // 0xC0

        /* Substatus for Bad Quality */

        /// <summary>
        /// Configuration Error. Substatus for BAD Quality: There is some server specific problem with the configuration.
        /// For example the item in question has been deleted from the configuration.
        /// </summary>
        [Description("Configuration Error. Substatus for BAD Quality: There is some server specific problem with the configuration. For example the item in question has been deleted from the configuration.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        ConfigError = 4, // 0x04

        /// <summary>
        /// Not Connected. Substatus for BAD Quality: The input is required to be logically connected to something
        /// but is not. This quality may reflect that no value is available at this time, for reasons like the value may have not been provided by the data source.
        /// </summary>
        [Description("Not Connected. Substatus for BAD Quality: The input is required to be logically connected to something but is not. This quality may reflect that no value is available at this time, for reasons like the value may have not been provided by the data source.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        NotConnected = 8, // 0x08


        /// <summary>
        /// Device Failure. Substatus for BAD Quality: A device failure has been detected.
        /// </summary>
        [Description("Device Failure. Substatus for BAD Quality: A device failure has been detected.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        DeviceFailure = 12, // 0x0C

        /// <summary>
        /// Sensor Failure. Substatus for BAD Quality: A sensor failure had been detected
        /// (the 'Limits' field can provide additional diagnostic information in some situations).
        /// </summary>
        [Description("Sensor Failure. Substatus for BAD Quality: A sensor failure had been detected (the ’Limits’ field can provide additional diagnostic information in some situations).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        SensorFailure = 16, // 0x10

        /// <summary>
        /// Last Known Value. Substatus for BAD Quality: Communications have failed.
        /// However, the last known value is available.
        /// Remark: The 'age' of the value may be determined from the TIMESTAMP in the OPCITEMSTATE.
        /// </summary>
        [Description("Last Known Value. Substatus for BAD Quality: Communications have failed. However, the last known value is available. Remark: The ‘age’ of the value may be determined from the TIMESTAMP in the OPCITEMSTATE.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        LastKnown = 20, // 0x14

        /// <summary>
        /// Comm Failure. Substatus for BAD Quality: Communications have failed. There is no last known value is available.
        /// </summary>
        [Description("Comm Failure. Substatus for BAD Quality: Communications have failed. There is no last known value is available.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Comm")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        CommFailure = 24, // 0x18

        /// <summary>
        /// Out of Service. Substatus for BAD Quality: The block is off scan or otherwise locked.
        /// This quality is also used when the active state of the item or the group containing the item is InActive.
        /// </summary>
        [Description("Out of Service. Substatus for BAD Quality: The block is off scan or otherwise locked. This quality is also used when the active state of the item or the group containing the item is InActive.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        OutOfService = 28, // 0x1C

        /// <summary>
        /// Waiting for Initial Data. Substatus for BAD Quality: After Items are added to a group,
        /// it may take some time for the server to actually obtain values for these items.
        /// In such cases the client might perform a read (from cache), or establish a ConnectionPoint based subscription
        /// and/or execute a Refresh on such a subscription before the values are available.
        /// This substatus is only available from OPC DA 3.0 or newer servers.
        /// </summary>
        [Description("Waiting for Initial Data. Substatus for BAD Quality: After Items are added to a group, it may take some time for the server to actually obtain values for these items. In such cases the client might perform a read (from cache), or establish a ConnectionPoint based subscription and/or execute a Refresh on such a subscription before the values are available. This substatus is only available from OPC DA 3.0 or newer servers.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ConnectionPoint")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_substatus")]
        WaitingForInitialData = 32, // 0x20


        /* Substatus for Uncertain Quality */

        /// <summary>
        /// Last Usable Value. Substatus for UNCERTAIN Quality:
        /// Whatever was writing this value has stopped doing so.
        /// The returned value should be regarded as 'stale'.
        /// Remark: This differs from a BAD value with Substatus 5 (Last Known Value).
        /// That status is associated specifically with a detectable communications error on a 'fetched' value.
        /// This error is associated with the failure of some external source to 'put' something into the value within an acceptable period of time.
        /// Remark: The 'age' of the value can be determined from the TIMESTAMP in OPCITEMSTATE.
        /// </summary>
        [Description("Last Usable Value. Substatus for UNCERTAIN Quality: Whatever was writing this value has stopped doing so. The returned value should be regarded as ‘stale’. Remark: This differs from a BAD value with Substatus 5 (Last Known Value). That status is associated specifically with a detectable communications error on a ‘fetched’ value. This error is associated with the failure of some external source to ‘put’ something into the value within an acceptable period of time. Remark: The ‘age’ of the value can be determined from the TIMESTAMP in OPCITEMSTATE.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        LastUsable = 68, // 0x44

        /// <summary>
        /// Sensor Not Accurate. Substatus for UNCERTAIN Quality:
        /// Either the value has 'pegged' at one of the sensor limits
        /// (in which case the limit field should be set to 1 or 2)
        /// or the sensor is otherwise known to be out of calibration via some form of internal diagnostics
        /// (in which case the limit field should be 0).
        /// </summary>
        [Description("Sensor Not Accurate. Substatus for UNCERTAIN Quality: Either the value has ‘pegged’ at one of the sensor limits (in which case the limit field should be set to 1 or 2) or the sensor is otherwise known to be out of calibration via some form of internal diagnostics (in which case the limit field should be 0).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        SensorCal = 80, // 0x50

        /// <summary>
        /// Engineering Units Exceeded. Substatus for UNCERTAIN Quality:
        /// The returned value is outside the limits defined for this parameter.
        /// Remark: In this case (per the Fieldbus Specification) the 'Limits' field indicates
        /// which limit has been exceeded but does NOT necessarily imply that the value cannot move farther out of range.
        /// </summary>
        [Description("Engineering Units Exceeded. Substatus for UNCERTAIN Quality: The returned value is outside the limits defined for this parameter. Remark: In this case (per the Fieldbus Specification) the ‘Limits’ field indicates which limit has been exceeded but does NOT necessarily imply that the value cannot move farther out of range.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        EguExceeded = 84, // 0x54

        /// <summary>
        /// Sub-Normal. Substatus for UNCERTAIN Quality: The value is derived from multiple sources and has less than the required number of Good sources.
        /// </summary>
        [Description("Sub-Normal. Substatus for UNCERTAIN Quality: The value is derived from multiple sources and has less than the required number of Good sources.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        Subnormal = 88, // 0x58


        /* Substatus for Good Quality */

        /// <summary>
        /// Local Override. Substatus for GOOD Quality:
        /// The value has been Overridden. Typically this is means the input has been disconnected and
        /// a manually entered value has been 'forced'.
        /// </summary>
        [Description("Local Override. Substatus for GOOD Quality: The value has been Overridden. Typically this is means the input has been disconnected and a manually entered value has been ‘forced’.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Substatus")]
        LocalOverride = 216, // 0xD8
    }
}
