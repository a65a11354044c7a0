using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Contains information necessary to identify a node in OPC address space: a node identifier,
    /// a node path (used with OPC XML only) and a browse path.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_NodeDescriptor))]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    public abstract class NodeDescriptor : _NodeDescriptor, INotifyPropertyChanged
    {
        /// <summary>
        /// The value of the <see cref="NodeId"/> property used when no other value is specified.
        /// </summary>
        public const string DefaultNodeId = null;

        /// <summary>
        /// The value of the <see cref="NodePath"/> property used when no other value is specified.
        /// </summary>
        public const string DefaultNodePath = null;

        [CanBeNull] private string _nodeId;
        [CanBeNull] private string _nodePath;
        [CanBeNull] private BrowsePath _browsePath;

        /// <summary>
        /// Creates a null node descriptor.
        /// </summary>
        protected NodeDescriptor()
        {
        }

        /// <summary>
        /// Creates a node descriptor with a given node identifier.
        /// </summary>
        protected NodeDescriptor([CanBeNull] string nodeId)
            : this(DefaultNodePath, nodeId, null)
        {
        }

        /// <summary>
        /// Creates a node descriptor with a given node path, node identifier and browse path.
        /// </summary>
        protected NodeDescriptor([CanBeNull] string nodePath, [CanBeNull] string nodeId, [CanBeNull] BrowsePath browsePath)
        {
            _nodePath = nodePath;
            _nodeId = nodeId;
            _browsePath = browsePath;
        }

        /// <summary>
        /// Copy constructor. The browse path is copied too.
        /// </summary>
        protected NodeDescriptor([NotNull] NodeDescriptor nodeDescriptor)
            : this(nodeDescriptor.NodePath, nodeDescriptor.NodeId, nodeDescriptor.BrowsePath?.Clone())
        {
        }

        /// <summary>
        /// Contains node identifier (empty string for the root, null reference if unknown).
        /// </summary>
        [Description("Contains node identifier (empty string for the root, null reference if unknown).")]
        [CanBeNull]
        public string NodeId
        {
            get { return _nodeId; }
            set
            {
                if (value == _nodeId)
                    return;
                _nodeId = value;
                OnPropertyChanged("NodeId");
            }
        }

        /// <summary>
        /// Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.
        /// </summary>
        [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
        [DefaultValue(DefaultNodePath)]
        [CanBeNull]
        public string NodePath
        {
            get { return _nodePath; }
            set
            {
                if (value == _nodePath)
                    return;
                _nodePath = value;
                OnPropertyChanged("NodePath");
            }
        }

        /// <summary>
        /// Specifies the browse path for the OPC node.
        /// </summary>
        [Description("Specifies the browse path for the OPC node.")]
        [CanBeNull]
        public BrowsePath BrowsePath
        {
            get { return _browsePath; }
            set
            {
                if (value == _browsePath)
                    return;
                _browsePath = value;
                OnPropertyChanged("BrowsePath");
            }
        }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
        /// </summary>
        [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
        public bool IsNull
        {
            get { return (NodeId == null) && (BrowsePath == null); }
        }

        /// <summary>
        /// Determines whether this object describes a root of the address space.
        /// </summary>
        [Description("Determines whether this object describes a root of the address space.")]
        public bool IsRoot
        {
            get
            {
                return (NodeId == "") && string.IsNullOrEmpty(NodePath) &&
                       ((BrowsePath == null) || BrowsePath.IsEmpty);
            }
        }

        /// <summary>
        /// The node descriptor in form of an argument string, i.e. key=value pairs.
        /// </summary>
        [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
        [NotNull]
        public string ArgumentString
        {
            get { return MakeArgumentString(false); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Determines whether the node descriptor matches another node descriptor: both give the
        /// same node identifier, or, where either has none, the same browse path.
        /// </summary>
        public bool Match([NotNull] NodeDescriptor other)
        {
            Contract.Requires<ArgumentNullException>(other != null, nameof(other));

            if ((NodeId != null) && (other.NodeId != null))
                return (NodeId == other.NodeId) && (NodePath == other.NodePath);
            return (BrowsePath != null) && (BrowsePath == other.BrowsePath);
        }

        /// <summary>
        /// Makes a string of key=value pairs, separated by commas, from the properties that are set.
        /// An informative string leaves the node path out.
        /// </summary>
        [NotNull]
        public virtual string MakeArgumentString(bool informativeOnly)
        {
            var parts = new List<string>();
            if ((NodePath != null) && !informativeOnly)
                parts.Add("NodePath=" + NodePath);
            if (NodeId != null)
                parts.Add(GetNodeIdArgumentName() + "=" + NodeId);
            if (BrowsePath != null)
                parts.Add("BrowsePath=" + BrowsePath);
            return string.Join(",", parts);
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            return MembersEqual((NodeDescriptor)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ((NodeId == null) ? 0 : NodeId.GetHashCode()) ^
                   ((NodePath == null) ? 0 : NodePath.GetHashCode()) ^
                   ((BrowsePath == null) ? 0 : BrowsePath.GetHashCode());
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return MakeArgumentString(true);
        }

        /// <summary>
        /// The name under which the node identifier appears in an argument string.
        /// </summary>
        [NotNull]
        protected abstract string GetNodeIdArgumentName();

        /// <summary>
        /// Indicates whether the members of this object equal those of another object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] NodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, nameof(nodeDescriptor));

            return (nodeDescriptor.NodeId == NodeId) && (nodeDescriptor.NodePath == NodePath) &&
                   (nodeDescriptor.BrowsePath == BrowsePath);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CanBeNull] string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region _NodeDescriptor

        string _NodeDescriptor.DisplayString => ToString();

        bool _NodeDescriptor.Match(object other) => Match((NodeDescriptor)other);

        Type _NodeDescriptor.GetType() => GetType();

        #endregion
    }
}
