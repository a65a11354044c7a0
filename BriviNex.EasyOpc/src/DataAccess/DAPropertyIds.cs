namespace BriviNex.EasyOpc.DataAccess
{
    #region using directives
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    #endregion

    /// <summary>
    /// Contains pre-defined constants of <see cref="DAPropertyId">DAPropertyId</see> internal values.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Designable]
    [Description("Contains pre-defined constants of DAPropertyId internal values.")]
    [Guid("00C2BD76-4202-4CEE-9F83-3E1D6AA16E09")]
    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_DAPropertyId")]
    public enum DAPropertyIds : long
    {
        /// <summary>
        /// Null property Id. Used when the property Id is not specified.
        /// </summary>
        [Description("Null property Id. Used when the property Id is not specified.")]
        Null = -1, // unchecked((long)0xFFFFFFFFFFFFFFFF)

        /// <summary>
        /// Reserved. No property.
        /// </summary>
        [Description("Reserved. No property.")]
        None = 0,


        /* OPCDataExchange: Table 3-4 Data Access Common Properties (Required) */

        /// <summary>
        /// Item Canonical DataType.
        /// </summary>
        [Description("Item Canonical DataType.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_DataType")]
        DataType = 1,

        /// <summary>
        /// Item Value.
        /// </summary>
        [Description("Item Value.")]
        Value = 2,

        /// <summary>
        /// Item Quality.
        /// </summary>
        [Description("Item Quality.")]
        Quality = 3,

        /// <summary>
        /// Item Timestamp.
        /// </summary>
        [Description("Item Timestamp.")]
        Timestamp = 4,

        /// <summary>
        /// Item Access Rights.
        /// </summary>
        [Description("Item Access Rights.")]
        AccessRights = 5,

        /// <summary>
        /// Server Scan Rate.
        /// </summary>
        [Description("Server Scan Rate.")]
        ScanRate = 6,

        /// <summary>
        /// Item EU Type.
        /// </summary>
        [Description("Item EU Type.")]
        EUType = 7,

        /// <summary>
        /// Item EUInfo.
        /// </summary>
        [Description("Item EUInfo.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_EUInfo")]
        EUInfo = 8,


        /* OPCDataExchange: Table 3-5 Data Access Common Properties (Optional) */

        /// <summary>
        /// EU Units.
        /// </summary>
        [Description("EU Units.")]
        EUUnits = 100,

        /// <summary>
        /// Item Description.
        /// </summary>
        [Description("Item Description.")]
        Description = 101,

        /// <summary>
        /// High EU.
        /// </summary>
        [Description("High EU.")]
        HighEU = 102,

        /// <summary>
        /// Low EU.
        /// </summary>
        [Description("Low EU.")]
        LowEU = 103,

        /// <summary>
        /// High Instrument Range.
        /// </summary>
        [Description("High Instrument Range.")]
        HighIR = 104,

        /// <summary>
        /// Low Instrument Range.
        /// </summary>
        [Description("Low Instrument Range.")]
        LowIR = 105,

        /// <summary>
        /// Contact Close Label.
        /// </summary>
        [Description("Contact Close Label.")]
        CloseLabel = 106,

        /// <summary>
        /// Contact Open Label.
        /// </summary>
        [Description("Contact Open Label.")]
        OpenLabel = 107,

        /// <summary>
        /// Item Timezone.
        /// </summary>
        [Description("Item Timezone.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_Timezone")]
        TimeZone = 108,

        /// <summary>
        /// Minimum Value.
        /// </summary>
        [Description("Minimum Value.")]
        MinimumValue = 109,

        /// <summary>
        /// Maximum Value.
        /// </summary>
        [Description("Maximum Value.")]
        MaximumValue = 110,

        /// <summary>
        /// Value Precision.
        /// </summary>
        [Description("Value Precision.")]
        ValuePrecision = 111,


        /* DataAccess 3.0: Table 5-3 Alarms Specific Properties (Optional) */

        /// <summary>
        /// Condition Status.
        /// </summary>
        [Description("Condition Status.")]
        ConditionStatus = 300,

        /// <summary>
        /// Alarm Quick Help.
        /// </summary>
        [Description("Alarm Quick Help.")]
        AlarmQuickHelp = 301,

        /// <summary>
        /// Alarm Area List.
        /// </summary>
        [Description("Alarm Area List.")]
        AlarmAreaList = 302,

        /// <summary>
        /// Primary Alarm Area.
        /// </summary>
        [Description("Primary Alarm Area.")]
        PrimaryAlarmArea = 303,

        /// <summary>
        /// Condition Logic.
        /// </summary>
        [Description("Condition Logic.")]
        ConditionLogic = 304,

        /// <summary>
        /// Limit Exceeded.
        /// </summary>
        [Description("Limit Exceeded.")]
        LimitExceeded = 305,

        /// <summary>
        /// Deadband.
        /// </summary>
        [Description("Deadband.")]
        Deadband = 306,

        /// <summary>
        /// HiHi Limit.
        /// </summary>
        [Description("HiHi Limit.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_HiHi")]
        HighHighLimit = 307,

        /// <summary>
        /// Hi Limit.
        /// </summary>
        [Description("Hi Limit.")]
        HighLimit = 308,

        /// <summary>
        /// Lo Limit.
        /// </summary>
        [Description("Lo Limit.")]
        LowLimit = 309,

        /// <summary>
        /// LoLo Limit.
        /// </summary>
        [Description("LoLo Limit.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_LoLo")]
        LowLowLimit = 310,

        /// <summary>
        /// Rate of Change Limit.
        /// </summary>
        [Description("Rate of Change Limit.")]
        ChangeRateLimit = 311,

        /// <summary>
        /// Deviation Limit.
        /// </summary>
        [Description("Deviation Limit.")]
        DeviationLimit = 312,

        /// <summary>
        /// Sound File.
        /// </summary>
        [Description("Sound File.")]
        SoundFile = 313,


        /* DataAccess 3.0: Table 5-9 Description of Indexes Properties as New Property IDs */

        /// <summary>
        /// (OPC_PROPERTY_TYPE_SYSTEM_ID).
        /// </summary>
        [Description("(OPC_PROPERTY_TYPE_SYSTEM_ID).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_TYPE_SYSTEM_ID")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        TypeSystemId = 600,

        /// <summary>
        /// (OPC_PROPERTY_DICTIONARY_ID).
        /// </summary>
        [Description("(OPC_PROPERTY_DICTIONARY_ID).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_DICTIONARY_ID")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        DictionaryId = 601,

        /// <summary>
        /// (OPC_PROPERTY_TYPE_ID).
        /// </summary>
        [Description("(OPC_PROPERTY_TYPE_ID).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_TYPE_ID")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        TypeId = 602,

        /// <summary>
        /// (OPC_PROPERTY_DICTIONARY).
        /// </summary>
        [Description("(OPC_PROPERTY_DICTIONARY).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_DICTIONARY")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        Dictionary = 603,

        /// <summary>
        /// (OPC_PROPERTY_TYPE_DESCRIPTION).
        /// </summary>
        [Description("(OPC_PROPERTY_TYPE_DESCRIPTION).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_TYPE_DESCRIPTION")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        TypeDescription = 604,

        /// <summary>
        /// (OPC_PROPERTY_TYPE_DESCRIPTION).
        /// </summary>
        [Description("(OPC_PROPERTY_TYPE_DESCRIPTION).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_TYPE_DESCRIPTION")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        ConsistencyWindow = 605,

        /// <summary>
        /// (OPC_PROPERTY_WRITE_BEHAVIOR).
        /// </summary>
        [Description("(OPC_PROPERTY_WRITE_BEHAVIOR).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_WRITE_BEHAVIOR")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        WriteBehavior = 606,

        /// <summary>
        /// (OPC_PROPERTY_UNCONVERTED_ITEM_ID).
        /// </summary>
        [Description("(OPC_PROPERTY_UNCONVERTED_ITEM_ID).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_UNCONVERTED_ITEM_ID")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        UnconvertedItemId = 607,

        /// <summary>
        /// (OPC_PROPERTY_UNFILTERED_ITEM_ID).
        /// </summary>
        [Description("(OPC_PROPERTY_UNFILTERED_ITEM_ID).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_UNFILTERED_ITEM_ID")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        UnfilteredItemId = 608,

        /// <summary>
        /// (OPC_PROPERTY_DATA_FILTER_VALUE).
        /// </summary>
        [Description("(OPC_PROPERTY_DATA_FILTER_VALUE).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPC_PROPERTY_DATA_FILTER_VALUE")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "StartsWithUppercase")]
        DataFilterValue = 609,
    }
}
