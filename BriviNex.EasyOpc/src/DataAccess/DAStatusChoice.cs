using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Enumeration description

    /// <summary>
    /// Status is a combination of
    /// <see href="easyopc_data_access_type_qualitychoice.html">Quality</see> and
    /// <see href="easyopc_data_access_type_substatus.html">Substatus</see>. Which Substatus values
    /// can be used depend on Quality.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("A9388FAB-303E-4A80-AF81-CD0068909655")]
    [Designable]
    [Description("Status is a combination of QualityChoice and Substatus. Which Substatus values can be used depend on QualityChoice.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualityChoice")]
    public enum DAStatusChoice
    {
        /// <summary>
        /// Non-specific. <b>Substatus for BAD Quality:</b> The value is bad but no specific reason is known.
        /// </summary>
        [Description("Non-specific. Substatus for BAD Quality: The value is bad but no specific reason is known.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.30.2.9
        BadNonspecific = 0x00,

        /// <summary>
        /// Non-specific. <b>Substatus for UNCERTAIN Quality:</b> There is no specific reason
        /// why the value is uncertain.
        /// </summary>
        [Description("Non-specific. Substatus for UNCERTAIN Quality: There is no specific reason why the value is uncertain.")]
        // DAStd.30.2.9
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        UncertainNonspecific = 0x10,

        /// <summary>
        /// Non-specific.  <b>Substatus for GOOD Quality:</b> The value is good. There are no special conditions.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Non-specific. Substatus for GOOD Quality: The value is good. There are no special conditions.")]
        // DAStd.30.2.9
        GoodNonspecific = 0x30,

        /// <summary>
        /// Configuration Error. <b>Substatus for BAD Quality:</b> There is some server specific problem with the configuration. For example
        /// the item in question has been deleted from the configuration.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Configuration Error. Substatus for BAD Quality: There is some server specific problem with the configuration. For example the item in question has been deleted from the configuration.")]
        ConfigError = 0x01,

        /// <summary>
        /// Not Connected. <b>Substatus for BAD Quality:</b> The input is required to be logically connected to something but is not.
        /// This quality may reflect that no value is available at this time, for reasons like the value may have not been provided by the data source.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Not Connected. Substatus for BAD Quality: The input is required to be logically connected to something but is not. This quality may reflect that no value is available at this time, for reasons like the value may have not been provided by the data source.")]
        // DAStd.030.2.9
        NotConnected = 0x02,

        /// <summary>
        /// Device Failure. <b>Substatus for BAD Quality:</b> A device failure has been detected.
        /// </summary>
        [Description("Device Failure. Substatus for BAD Quality: A device failure has been detected.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.030.2.9
        DeviceFailure = 0x03,

        /// <summary>
        /// Sensor Failure. <b>Substatus for BAD Quality:</b> A sensor failure had been detected (the ’Limits’ field can provide additional
        /// diagnostic information in some situations).
        /// </summary>
        [Description("Sensor Failure. Substatus for BAD Quality: A sensor failure had been detected (the ’Limits’ field can provide additional diagnostic information in some situations).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.030.2.9
        SensorFailure = 0x04,

        /// <summary>
        /// Last Known Value. <b>Substatus for BAD Quality:</b> Communications have failed. However, the last known value is available.
        /// <b>Remark:</b> The ‘age’ of the value may be determined from the TIMESTAMP
        /// in the OPCITEMSTATE.
        /// </summary>
        [Description("Last Known Value. Substatus for BAD Quality: Communications have failed. However, the last known value is available. Remark: The ‘age’ of the value may be determined from the TIMESTAMP in the OPCITEMSTATE.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.030.2.9
        LastKnown = 0x05,

        /// <summary>
        /// Comm Failure. <b>Substatus for BAD Quality:</b> Communications have failed. There is no last known value is available.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Comm Failure. Substatus for BAD Quality: Communications have failed. There is no last known value is available.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Comm")]
        // DAStd.030.2.9
        CommFailure = 0x06,

        /// <summary>
        /// Out of Service. <b>Substatus for BAD Quality:</b> The block is off scan or otherwise locked. This quality is also used when the active state of the item or the
        ///  group containing the item is InActive.
        /// </summary>
        [Description("Out of Service. Substatus for BAD Quality: The block is off scan or otherwise locked. This quality is also used when the active state of the item or the group containing the item is InActive.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.030.2.9
        OutOfService = 0x07,

        /// <summary>
        /// Waiting for Initial Data. <b>Substatus for BAD Quality:</b> After Items are added to a group, it may take some time for the
        /// server to actually obtain values for these items. In such cases the client might perform a read (from cache),
        /// or establish a ConnectionPoint based subscription and/or execute a Refresh on such a subscription before the
        /// values are available. <em>This substatus is only available from OPC DA 3.0 or newer servers.</em>
        /// </summary>
        [Description("Waiting for Initial Data. Substatus for BAD Quality: After Items are added to a group, it may take some time for the server to actually obtain values for these items. In such cases the client might perform a read (from cache), or establish a ConnectionPoint based subscription and/or execute a Refresh on such a subscription before the values are available. This substatus is only available from OPC DA 3.0 or newer servers.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ConnectionPoint")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_substatus")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.030.2.9
        WaitingForInitialData = 0x08,

        /// <summary>
        /// Last Usable Value. <b>Substatus for UNCERTAIN Quality:</b> Whatever was writing this value has stopped doing so. The returned value should be
        /// regarded as ‘stale’. <b>Remark:</b> This differs from a BAD value with Substatus 5 (Last Known Value).
        /// That status is associated specifically with a detectable communications error on a ‘fetched’
        /// value. This error is associated with the failure of some external source to ‘put’ something
        /// into the value within an acceptable period of time.
        /// <b>Remark:</b> The ‘age’ of the value can be determined from the TIMESTAMP in OPCITEMSTATE.
        /// </summary>
        [Description("Last Usable Value. Substatus for UNCERTAIN Quality: Whatever was writing this value has stopped doing so. The returned value should be regarded as ‘stale’. Remark: This differs from a BAD value with Substatus 5 (Last Known Value). That status is associated specifically with a detectable communications error on a ‘fetched’ value. This error is associated with the failure of some external source to ‘put’ something into the value within an acceptable period of time. Remark: The ‘age’ of the value can be determined from the TIMESTAMP in OPCITEMSTATE.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        // DAStd.030.2.9
        LastUsable = 0x11,

        /// <summary>
        /// Sensor Not Accurate. <b>Substatus for UNCERTAIN Quality:</b> Either the value has ‘pegged’ at one of the sensor limits (in which case the
        /// limit field should be set to 1 or 2) or the sensor is otherwise known to be out of calibration via
        /// some form of internal diagnostics (in which case the limit field should be 0).
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Sensor Not Accurate. Substatus for UNCERTAIN Quality: Either the value has ‘pegged’ at one of the sensor limits (in which case the limit field should be set to 1 or 2) or the sensor is otherwise known to be out of calibration via some form of internal diagnostics (in which case the limit field should be 0).")]
        // DAStd.030.2.9
        SensorCal = 0x14,

        /// <summary>
        /// Engineering Units Exceeded. <b>Substatus for UNCERTAIN Quality:</b> The returned value is outside the limits defined for this parameter.
        /// <b>Remark:</b> In this case (per the Fieldbus Specification) the ‘Limits’ field indicates which
        /// limit has been exceeded but does NOT necessarily imply that the value cannot move farther out
        /// of range.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Engineering Units Exceeded. Substatus for UNCERTAIN Quality: The returned value is outside the limits defined for this parameter. Remark: In this case (per the Fieldbus Specification) the ‘Limits’ field indicates which limit has been exceeded but does NOT necessarily imply that the value cannot move farther out of range.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        // DAStd.030.2.9
        EguExceeded = 0x15,

        /// <summary>
        /// Sub-Normal. <b>Substatus for UNCERTAIN Quality:</b> The value is derived from multiple sources and has less than the required number of Good sources.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Sub-Normal. Substatus for UNCERTAIN Quality: The value is derived from multiple sources and has less than the required number of Good sources.")]
        // DAStd.030.2.9
        Subnormal = 0x16,

        /// <summary>
        /// Local Override. <b>Substatus for GOOD Quality:</b> The value has been Overridden.
        /// Typically this is means the input has been disconnected and a manually entered value has
        /// been ‘forced’.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
        [Description("Local Override. Substatus for GOOD Quality: The value has been Overridden. Typically this is means the input has been disconnected and a manually entered value has been ‘forced’.")]
        // DAStd.030.2.9
        LocalOverride = 0x36
    }

    #endregion
}
