using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Design = System.Drawing.Design;

using Annotations = BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// The server family or families. A server family is a functionality area, usually represented as set of interfaces supported by the server.
    /// </summary>
    [Annotations.Designable]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, " + BriviNex.BaseLib.AssemblyNames.BaseLibDesign,
        typeof (Design::UITypeEditor))]
    [Flags]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("3E913DF1-795C-46EE-8578-D0ABA564CE06")]
    [Description("The server family or families. A server family is a functionality area, usually represented as set of interfaces supported by the server.")]
    public enum ServerFamilies
    {
        /// <summary>
        /// No servers.
        /// </summary>
        [Description("No servers.")]
        None = 0,

        /// <summary>
        /// OPC Data Access (OPC-DA) servers. Also covers OPC XML-DA servers.
        /// </summary>
        [Description("OPC Data Access (OPC-DA) servers. Also covers OPC XML-DA servers.")]
        OpcDataAccess = 1 << 0,

        /// <summary>
        /// OPC Alarms&amp;Events (OPC-A&amp;E) servers.
        /// </summary>
        [Description("OPC Alarms&Events (OPC-A&E) servers.")]
        OpcAlarmsAndEvents = 1 << 1,

        /// <summary>
        /// OPC Data Access (OPC-DA) and OPC Alarms&amp;Events (OPC-A&amp;E) servers.
        /// </summary>
        [Description("OPC Data Access (OPC-DA) and OPC Alarms&Events (OPC-A&E) servers.")]
        All = OpcDataAccess | OpcAlarmsAndEvents,
    }
}
