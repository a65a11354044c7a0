using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A base class for all object parts (nodes) in objects compatible with Live Mapping that can interact with
    /// DA OPC servers.
    /// </summary>
    [DAType]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAMappedNode : CommonMappedNode
    {
        /// <summary>
        /// Optional; null means this node supplies no subscription parameters.
        /// </summary>
        [MetaMember("GroupParameters")]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("An object containing subscription parameters, such as the requested update rate.")]
        public DAGroupParameters GroupParameters { get; set; }

        /// <summary>
        /// An enumeration of OPC-DA item mappings defined directly on the target object.
        /// </summary>
        [DefaultValue(null)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("An enumeration of OPC-DA item mappings defined directly on the target object.")]
        [CanBeNull]
        public IEnumerable<AbstractMapping> ItemMappings
        {
            // Computed from Mappings on each read, so it is not cached. It is null when Mappings
            // is null, and an empty sequence when there are no item mappings.
            get { return Mappings?.Where(mapping => mapping is DAItemMapping); }
        }

        /// <summary>
        /// Optional; null means this node supplies no node descriptor.
        /// </summary>
        [MetaMember("NodeDescriptor")]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The descriptor of the OPC node involved in the operation.")]
        public DANodeDescriptor NodeDescriptor { get; set; }

        /// <summary>
        /// An enumeration of OPC-DA property mappings defined directly on the target object.
        /// </summary>
        [DefaultValue(null)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("An enumeration of OPC-DA property mappings defined directly on the target object.")]
        [CanBeNull]
        public IEnumerable<AbstractMapping> PropertyMappings
        {
            // Same filtering as ItemMappings, but it keeps only DAPropertyMapping entries.
            get { return Mappings?.Where(mapping => mapping is DAPropertyMapping); }
        }

        /// <summary>
        /// Read parameters (data source, value age, etc.) to be used on this object.
        /// </summary>
        [MetaMember("ReadParameters")]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The read parameters (such as data source or value age).")]
        public DAReadParameters ReadParameters { get; set; }
    }
}
