namespace BriviNex.EasyOpc
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Browsing;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    #endregion

    /// <summary>
    /// Contains information gathered about an OPC node (branch or leaf in OPC server's address space).
    /// </summary>
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
    [Serializable]
    [ComVisible(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(BrowsePath))]
    // ReSharper disable once RedundantExtendsListEntry
    public abstract class NodeElement : ISerializable, IXmlSerializable
    {
        public const BrowsePath DefaultBrowsePath = null;
        public const bool DefaultHasChildren = false;
        public const string DefaultNodeId = null;
        public const bool DefaultIsBranch = false;
        public const bool DefaultIsLeaf = false;
        public const string DefaultName = "";
        public const string DefaultNodePath = null;

        // This namespace is shared by reading and writing. Changing it makes previously written
        // XML unreadable.
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc";

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeElement"/> class.
        /// </summary>
        protected NodeElement()
            : this("", default(BrowsePath), default(string), default(string), default(bool), default(bool), default(bool))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeElement"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="browsePath">The browse path.</param>
        /// <param name="nodePath">The node path.</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="isBranch">Whether the node is a branch.</param>
        /// <param name="isLeaf">Whether the node is a leaf.</param>
        /// <param name="hasChildren">Whether the node has children.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath, [CanBeNull] string nodePath,
            [CanBeNull] string nodeId, bool isBranch, bool isLeaf, bool hasChildren)
        {
            // Name must never be null. ToString, GetHashCode and the other members rely on _name
            // being non-null.
            Contract.Requires<ArgumentNullException>(name != null, nameof(name));

            // These properties are virtual in effect, since overrides may be called from the
            // constructor, which the suppressed warning acknowledges. Subclasses must not rely on
            // their own fields being set when these setters run.
            Name = name;
            BrowsePath = browsePath;
            HasChildren = hasChildren;
            NodePath = nodePath;
            NodeId = nodeId;
            IsBranch = isBranch;
            IsLeaf = isLeaf;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeElement"/> class.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected NodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            Contract.Requires<ArgumentNullException>(info != null, nameof(info));

            // The base constructor has already set the defaults. Each key read below must exist in
            // the stream, and the key names must match GetObjectData. Name is read with a non-null
            // guarantee so the non-null invariant on _name holds after restore.
            Name = info.GetStringNotNull("Name");
            BrowsePath = info.GetObject<BrowsePath>("BrowsePath");
            NodePath = info.GetString("NodePath");
            NodeId = info.GetString("NodeId");
            IsBranch = info.GetBoolean("IsBranch");
            IsLeaf = info.GetBoolean("IsLeaf");
            HasChildren = info.GetBoolean("HasChildren");
        }

        #region Operators

        public static bool operator ==([CanBeNull] NodeElement nodeElement1, [CanBeNull] NodeElement nodeElement2)
        {
            // The reference check comes first, so two nulls are equal and an element always equals
            // itself without calling Equals.
            if (ReferenceEquals(nodeElement1, nodeElement2))
                return true;

            // Exactly one side is null here, so the elements cannot be equal. This check also
            // keeps Equals from being invoked on null.
            if (ReferenceEquals(nodeElement1, null) || ReferenceEquals(nodeElement2, null))
                return false;

            return nodeElement1.Equals(nodeElement2);
        }

        public static bool operator !=([CanBeNull] NodeElement nodeElement1, [CanBeNull] NodeElement nodeElement2)
        {
            return !(nodeElement1 == nodeElement2);
        }

        [CanBeNull]
        public static implicit operator string([CanBeNull] NodeElement nodeElement)
        {
            // A null element converts to a null string rather than throwing.
            if (nodeElement == null)
                return default(string);

            return nodeElement.ToString();
        }

        #endregion // Operators

        #region Private and Protected Methods

        [NotNull]
        protected static IEnumerable<TElement> MakePathElements<TElement>([NotNull] IEnumerable<string> browseNames)
            where TElement : NodeElement, new()
        {
            Contract.Requires<ArgumentNullException>(browseNames != null, nameof(browseNames));

            // This is an iterator, so no work happens until enumeration. The contract check above
            // also runs only then, so a null argument fails on first MoveNext rather than at the
            // call.
            var fullBrowsePath = new BrowsePath();
            foreach (var browseName in browseNames)
            {
                fullBrowsePath.AppendBrowseName(browseName);
                // Every element on the path is flagged as branch, leaf and having children at
                // once, since nothing about the real node kind is known here. The browse path is
                // cloned because fullBrowsePath keeps growing. Without the clone, every yielded
                // element would share one path that ends up as the full path. For example, names
                // "A", "B" yield paths A and A/B.
                var elem = new TElement {BrowsePath = fullBrowsePath.Clone(), HasChildren = true, IsLeaf = true, IsBranch = true, Name = browseName};
                yield return elem;
            }
        }

        #endregion // Private and Protected Methods

        #region Public Properties

        /// <summary>
        /// Gets or sets the short, user-friendly portion of the name pointing to the element.
        /// </summary>
        /// <value>
        /// The short, user-friendly portion of the name pointing to the element.
        /// </value>
        [Description("Short user friendly portion of the namespace pointing to the element.")]
        [DefaultValue("")]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The non-null rule on Name is enforced at every assignment, not only in the
                // constructor. This also covers object initializers like the one in
                // MakePathElements.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for this node.
        /// </summary>
        /// <value>
        /// The unique identifier for this node.
        /// </value>
        [Description("The unique identifier for this node.")]
        [DefaultValue(null)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [CanBeNull]
        [DataMember(EmitDefaultValue = false)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string NodeId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this element is a root of the address space (Branch, NodeId is empty, NodePath
        /// empty, BrowsePath empty).
        /// </summary>
        /// <value>
        /// <c>true</c> if this element is a root of the address space; otherwise, <c>false</c>.
        /// </value>
        [Description("Determines whether this element describes a root of the address space.")]
        [DefaultValue(false)]
        [XmlIgnore]
        [Category("Classification")]
        public bool IsRoot
        {
            get
            {
                // The root is recognised by shape, not by a flag. It must be a branch with no
                // NodeId, no NodePath, and a browse path that is either null or empty. An empty
                // NodeId counts the same as a null one.
                return IsBranch && String.IsNullOrEmpty(NodeId) &&
                       String.IsNullOrEmpty(NodePath) &&
                       (BrowsePath == null || BrowsePath.IsEmpty);
            }
        }

        /// <summary>
        /// Gets or sets the browse path for the OPC node.
        /// </summary>
        /// <value>
        /// The browse path for the OPC node.
        /// </value>
        [Description("Specifies the browse path for the OPC node.")]
        [DefaultValue(DefaultBrowsePath)]
        [ValidValue(null)]
        [ValidValues(typeof(BrowsePath))]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [CanBeNull]
        [DataMember(EmitDefaultValue = false)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public BrowsePath BrowsePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an element has children and can be used as a starting point for subsequent
        /// browse operations in the address space.
        /// </summary>
        /// <value>
        /// <c>true</c> if the element has children and can be used as a starting point for subsequent browse operations;
        /// otherwise, <c>false</c>.
        /// </value>
        [Description("The element has children and can be used for a subsequent browse.")]
        [DefaultValue(DefaultHasChildren)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Category("Classification")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool HasChildren { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this node is a branch (a "folder" the can contain other nodes).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this node is a branch; otherwise, <c>false</c>.
        /// </value>
        [Description("The node is a branch (a \"folder\" the can contain other nodes).")]
        [DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Category("Classification")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool IsBranch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the element is a leaf.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this element is a leaf; otherwise, <c>false</c>.
        /// </value>
        [Description("The element is a leaf.")]
        [DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Category("Classification")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool IsLeaf { get; set; }

        /// <summary>
        /// Gets or sets the node path for this node.
        /// </summary>
        /// <value>
        /// The node path for this node.
        /// </value>
        [Description("The node path for this node. Only used with OPC XML.")]
        [DefaultValue(DefaultNodePath)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [CanBeNull]
        [DataMember(EmitDefaultValue = false)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string NodePath { get; set; }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact runtime types must match, so two different subclasses never compare equal
            // even when every field matches. This keeps equality symmetric across the hierarchy.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var typedObj = (NodeElement) obj;
            return
                typedObj.Name == Name &&
                typedObj.BrowsePath == BrowsePath &&
                typedObj.NodePath == NodePath &&
                typedObj.NodeId == NodeId &&
                typedObj.IsBranch == IsBranch &&
                typedObj.IsLeaf == IsLeaf &&
                typedObj.HasChildren == HasChildren;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="NodeElement"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the same seven fields as Equals, so equal elements hash alike. Null
            // references contribute 0. Because IsBranch, IsLeaf and HasChildren are XORed
            // together, two true flags cancel each other out.
            return Name.GetHashCode() ^ (BrowsePath == null ? 0 : BrowsePath.GetHashCode()) ^
                   (NodePath == null ? 0 : NodePath.GetHashCode()) ^ (NodeId == null ? 0 : NodeId.GetHashCode()) ^
                   IsBranch.GetHashCode() ^ IsLeaf.GetHashCode() ^ HasChildren.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // A null NodeId maps to an empty string, so ToString never returns null. As a result,
            // the implicit string conversion returns null only for a null element.
            return NodeId ?? "";
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);

            // These keys are the contract with the deserialization constructor. Renaming one here
            // without renaming it there breaks restore.
            info.AddValue("Name", Name);
            info.AddValue("BrowsePath", BrowsePath);
            info.AddValue("NodePath", NodePath);
            info.AddValue("NodeId", NodeId);
            info.AddValue("IsBranch", IsBranch);
            info.AddValue("IsLeaf", IsLeaf);
            info.AddValue("HasChildren", HasChildren);
        }

        public XmlSchema GetSchema()
        {
            // No schema is supplied. The element layout is defined solely by ReadXml and WriteXml.
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Consumes the wrapper element's start tag. The matching end tag is consumed at the
            // end of the method, and WriteXml writes only the children, leaving the wrapper to the
            // caller.
            reader.ReadStartElement();

            // Elements are read in a fixed order: Name, then the optional BrowsePath, NodePath and
            // NodeId, then IsBranch, IsLeaf and HasChildren. This must match WriteXml exactly,
            // because each optional element is detected only by peeking at the next start tag.
            // Reordering either method breaks round-tripping.
            Name = reader.ReadElementContentAsString("Name", XmlNs) ?? "";
            // An absent optional element leaves the property at the value it already had, so a
            // fresh instance keeps its null default. Reading into an instance that was already
            // populated keeps its old BrowsePath, NodePath or NodeId.
            if (reader.IsStartElement("BrowsePath", XmlNs))
                BrowsePath = reader.Deserialize<BrowsePath>("BrowsePath", XmlNs);
            if (reader.IsStartElement("NodePath", XmlNs))
                NodePath = reader.ReadElementContentAsString("NodePath", XmlNs);
            if (reader.IsStartElement("NodeId", XmlNs))
                NodeId = reader.ReadElementContentAsString("NodeId", XmlNs);
            IsBranch = reader.ReadElementContentAsBoolean("IsBranch", XmlNs);
            IsLeaf = reader.ReadElementContentAsBoolean("IsLeaf", XmlNs);
            HasChildren = reader.ReadElementContentAsBoolean("HasChildren", XmlNs);

            reader.ReadEndElement();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Name", XmlNs, Name);
            // Null optional values are omitted rather than written as empty elements. This lets
            // ReadXml tell null apart from an empty string.
            if (BrowsePath != null)
                writer.Serialize("BrowsePath", XmlNs, BrowsePath);
            if (NodePath != null)
                writer.WriteElementString("NodePath", XmlNs, NodePath);
            if (NodeId != null)
                writer.WriteElementString("NodeId", XmlNs, NodeId);
            writer.WriteElementStringAsBoolean("IsBranch", XmlNs, IsBranch);
            writer.WriteElementStringAsBoolean("IsLeaf", XmlNs, IsLeaf);
            writer.WriteElementStringAsBoolean("HasChildren", XmlNs, HasChildren);
        }

        #endregion // Public Methods
    }
}
