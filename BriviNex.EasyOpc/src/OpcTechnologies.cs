using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Annotations = BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Types of technologies used by OPC specifications.
    /// </summary>
    [Annotations.Designable]
    [Flags]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("9F638ECC-D503-4B1F-860E-615F4EA765FB")]
    [Description("Types of technologies used by OPC specifications.")]
    public enum OpcTechnologies
    {
        /// <summary>
        /// No technology.
        /// </summary>
        [Description("No technology.")]
        None = 0,
        /// <summary>
        /// Unknown technology.
        /// </summary>
        [Description("Unknown technology.")]
        Unknown = 1,
        /// <summary>
        /// OPC specifications based on COM/DCOM.
        /// </summary>
        [Description("OPC specifications based on COM/DCOM.")]
        Com = 2,
        /// <summary>
        /// OPC specifications based on XML (Web Services/SOAP).
        /// </summary>
        [Description("OPC specifications based on XML (Web Services/SOAP).")]
        Xml = 4,
        /// <summary>
        /// All technologies.
        /// </summary>
        [Description("All technologies.")]
        All = Unknown | Com | Xml,
        /// <summary>
        /// OPC client-server specifications. No server this library connects to reports it.
        /// </summary>
        [Description("OPC client-server specifications.")]
        ClientServer = 8,
        /// <summary>
        /// OPC Complex Data. No server this library connects to reports it.
        /// </summary>
        [Description("OPC Complex Data.")]
        ComplexData = 16,
        /// <summary>
        /// OPC alarms. No server this library connects to reports it.
        /// </summary>
        [Description("OPC alarms.")]
        Alarms = 32,
        /// <summary>
        /// Ticks. No server this library connects to reports it.
        /// </summary>
        [Description("Ticks.")]
        Ticks = 64,
    }   
}
