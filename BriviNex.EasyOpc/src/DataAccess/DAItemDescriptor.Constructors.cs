using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess
{
    partial class DAItemDescriptor
    {
        /// <summary>
        /// Initializes an instance with a given item identifier.
        /// </summary>
        /// <param name="itemId">Item Id.</param>
        public DAItemDescriptor([CanBeNull] string itemId)
            : this(itemId, (BrowsePath)null)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="itemDescriptor">Item descriptor to copy.</param>
        public DAItemDescriptor([NotNull] DAItemDescriptor itemDescriptor)
            : this(itemDescriptor, itemDescriptor.RequestedDataType, itemDescriptor.AccessPath)
        {
        }

        /// <summary>
        /// Initializes an instance from a node descriptor, with the default requested data type and access path.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor to use as source of the address space-related properties.</param>
        public DAItemDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
            : this(nodeDescriptor, DefaultRequestedDataType)
        {
        }

        /// <summary>
        /// Initializes an instance from a node descriptor, with the given requested data type and access path.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor to use as source of the address space-related properties.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <param name="accessPath">OPC item Access Path.</param>
        public DAItemDescriptor([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] VarType requestedDataType, [NotNull] string accessPath)
            : base(nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(requestedDataType != null, nameof(requestedDataType));
            Contract.Requires<ArgumentNullException>(accessPath != null, nameof(accessPath));

            RequestedDataType = requestedDataType;
            AccessPath = accessPath;
        }

        /// <summary>
        /// Initializes an instance from a leaf node element, with the default requested data type and access path.
        /// </summary>
        /// <param name="nodeElement">Leaf node element, as returned by browsing.</param>
        public DAItemDescriptor([NotNull] DANodeElement nodeElement)
            : this(nodeElement, DefaultRequestedDataType)
        {
        }

        /// <summary>
        /// Initializes an instance from a leaf node element, with the given requested data type and access path.
        /// </summary>
        /// <param name="nodeElement">Leaf node element, as returned by browsing.</param>
        /// <param name="requestedDataType">Requested data type or <see cref="VarTypes.Empty"/> to use the data type provided by the OPC server.</param>
        /// <param name="accessPath">OPC item Access Path.</param>
        public DAItemDescriptor([NotNull] DANodeElement nodeElement, [NotNull] VarType requestedDataType, [NotNull] string accessPath)
            : this(nodeElement.NodePath, nodeElement.ItemId, nodeElement.BrowsePath?.Clone(), requestedDataType, accessPath)
        {
            Contract.Requires<ArgumentException>(nodeElement.IsLeaf, Resource1.DAItemDescriptor_NodeElementIsNotleaf);
        }
    }
}
