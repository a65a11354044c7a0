using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DANodeElement))]
    [CLSCompliant(true)]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).")]
    public class DANodeElement : NodeElement, _DANodeElement
    {
        /// <summary>
        /// Creates an empty element.
        /// </summary>
        public DANodeElement()
        {
        }

        /// <summary>
        /// Creates an element with all its properties given.
        /// </summary>
        public DANodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath, [CanBeNull] string nodePath,
            [CanBeNull] string itemId, bool isBranch, bool isLeaf, bool hasChildren)
            : base(name, browsePath, nodePath, itemId, isBranch, isLeaf, hasChildren)
        {
        }

        /// <summary>
        /// The unique identifier for this item; stored as the node identifier.
        /// </summary>
        [Description("The unique identifier for this item.")]
        [CanBeNull]
        public string ItemId
        {
            get { return NodeId; }
            set { NodeId = value; }
        }

        /// <summary>
        /// This element is a "hint" leaf, one without an item identifier, versus being a valid item.
        /// </summary>
        [Description("This element is a “hint” leaf versus being a valid item.")]
        public bool IsHint
        {
            get { return IsLeaf && string.IsNullOrEmpty(ItemId); }
        }

        /// <summary>
        /// This element is an item, i.e. it is a leaf but not a hint.
        /// </summary>
        [Description("This element is an item, i.e. it is a leaf but not a hint.")]
        public bool IsItem
        {
            get { return IsLeaf && !IsHint; }
        }

        string _DANodeElement.DisplayString => ToString();

        Type _DANodeElement.GetType() => GetType();
    }
}
