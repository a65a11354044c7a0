using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.LiveMapping
{
    /// <summary>
    /// A base class for all nodes in objects compatible with Live Mapping that can interact with OPC servers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CommonMappedNode : MappedObject
    {
        /// <summary>
        /// Optional; null means this node names no server of its own.
        /// </summary>
        [CanBeNull]
        [MetaMember("ServerDescriptor")]
        [DefaultValue(null)]
        [Description("The OPC server involved in the operation.")]
        public ServerDescriptor ServerDescriptor { get; set; }
    }
}
