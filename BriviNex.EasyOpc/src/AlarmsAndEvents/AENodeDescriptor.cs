using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source),
    /// such as its qualified name. The qualified name is the node identifier of the base class.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AENodeDescriptor))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_NodeDescriptor))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
    public class AENodeDescriptor : NodeDescriptor, _AENodeDescriptor
    {
        /// <summary>
        /// Creates a null node descriptor; also used by XmlSerializer.
        /// </summary>
        public AENodeDescriptor()
        {
        }

        /// <summary>
        /// Creates a node descriptor with a given qualified name (empty string for the root).
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name of the area or source.</param>
        public AENodeDescriptor([NotNull] string qualifiedName)
            : base(qualifiedName)
        {
            Contract.Requires<ArgumentNullException>(qualifiedName != null, nameof(qualifiedName));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeDescriptor">Instance to create a copy of.</param>
        public AENodeDescriptor([NotNull] AENodeDescriptor nodeDescriptor)
            : base(nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Contains OPC qualified name (empty string for the root, null reference if unknown).
        /// </summary>
        [Description("Contains OPC qualified name (empty string for the root, null reference if unknown).")]
        [CanBeNull]
        public string QualifiedName
        {
            get { return NodeId; }
            set { NodeId = value; }
        }

        /// <summary>
        /// Equality of the node identifier, node path and browse path.
        /// </summary>
        public static bool operator ==([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality of the node identifier, node path or browse path.
        /// </summary>
        public static bool operator !=([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Makes a node descriptor from a qualified name; a null reference gives a null reference.
        /// </summary>
        [CanBeNull]
        public static implicit operator AENodeDescriptor([CanBeNull] string qualifiedName)
        {
            return (qualifiedName == null) ? null : new AENodeDescriptor(qualifiedName);
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            return base.Equals(obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        [NotNull]
        public AENodeDescriptor Clone()
        {
            return new AENodeDescriptor(this);
        }

        /// <inheritdoc />
        protected override string GetNodeIdArgumentName()
        {
            return "QualifiedName";
        }

        #region _AENodeDescriptor

        string _AENodeDescriptor.DisplayString => ToString();

        bool _AENodeDescriptor.Match(object other) => Match((AENodeDescriptor)other);

        Type _AENodeDescriptor.GetType() => GetType();

        #endregion
    }
}
