namespace BriviNex.EasyOpc.DataAccess
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    #endregion

    /// <summary>
    /// Selects the data source for OPC reads (from device, from OPC cache, or dynamically determined).
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Selects the data source for OPC reads (from device, from OPC cache, or dynamically determined).")]
    [Designable]
    [Guid("B0E1F79B-7601-44B3-8013-9398E4151091")]
    public enum DADataSource
    {
        /// <summary>
        /// The data source (memory, OPC cache or OPC device) selection will be based on the desired value age
        /// and current status of data received from the server.
        /// </summary>
        [Description("The data source (memory, OPC cache or OPC device) selection will be based on the desired value age and current status of data received from the server.")]
        ByValueAge = 0, // 0x00000000

        /// <summary>
        /// OPC reads will be fulfilled from the cache in the OPC server.
        /// </summary>
        [Description("OPC reads will be fulfilled from the cache in the OPC server.")]
        Cache = 1, // 0x00000001

        /// <summary>
        /// OPC reads will be fulfilled from the device by the OPC server.
        /// </summary>
        [Description("OPC reads will be fulfilled from the device by the OPC server.")]
        Device = 2, // 0x00000002
    }
}
