using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>Computer browse node.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Facet("BriviNex.BaseLib.Forms.Browsing.ComputerBrowseNodeContent, BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Designable]
    [DisplayName("Computer")]
    public partial class ComputerBrowseNode
    {
        /// <summary>Special wildcard value for <see cref="MachineName"/>,
        /// representing any computer, analogous to <see cref="ComputerBrowseNode.Any"/>.</summary>
        public const string AnyComputerName = "*";

        /// <summary>The machine name.</summary>
        private string _machineName;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName">The machine name.</param>
        /// <exception cref="ArgumentNullException">machineName is null reference (Nothing in Visual Basic).</exception>
        public ComputerBrowseNode([NotNull] string machineName)
            : this(machineName, null)
        {
            // This is checked again in the MachineName setter, so either check alone rejects null.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName">The machine name.</param>
        /// <param name="computerElement">The host information element.</param>
        /// <exception cref="ArgumentNullException">machineName is null reference (Nothing in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private ComputerBrowseNode([NotNull] string machineName, [CanBeNull] ComputerElement computerElement)
        {
            // The setter rejects null, so the node never holds a null name.
            this.MachineName = machineName;
            this.ComputerElement = computerElement;
        }

        /// <summary>A computer browse node representing any computer.</summary>
        [NotNull]
        public static ComputerBrowseNode Any
        {
            // A new instance on every call, so callers can change it without affecting other
            // users.
            get { return new ComputerBrowseNode(AnyComputerName); }
        }

        /// <summary>A computer browse node representing the local computer.</summary>
        [NotNull]
        public static ComputerBrowseNode Local
        {
            // The empty name stands for the local computer; IsLocal tests for exactly this.
            get { return new ComputerBrowseNode(""); }
        }

        /// <summary>Tests whether two computer browse nodes are equal.</summary>
        /// <param name="left">Left computer browse node.</param>
        /// <param name="right">Right computer browse node.</param>
        /// <returns>True if the computer browse nodes are equal.</returns>
        public static bool operator ==([CanBeNull] ComputerBrowseNode left, [CanBeNull] ComputerBrowseNode right)
        {
            return Equals(left, right);
        }

        /// <summary>Tests whether two computer browse nodes are different.</summary>
        /// <param name="left">Left computer browse node.</param>
        /// <param name="right">Right computer browse node.</param>
        /// <returns>True if the computer browse nodes are different.</returns>
        public static bool operator !=([CanBeNull] ComputerBrowseNode left, [CanBeNull] ComputerBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>Returns a computer browse node based on standard node host browse node.</summary>
        /// <param name="hostBrowseNode">Host browse node that is used to compute the result.</param>
        /// <returns>Computer browse node that corresponds to the supplied <paramref name="hostBrowseNode" />.</returns>
        [NotNull]
        public static ComputerBrowseNode FromHostBrowseNode([CanBeNull] HostBrowseNode hostBrowseNode)
        {
            // No host means the local computer.
            if (hostBrowseNode == null)
                return new ComputerBrowseNode(ComputerBrowseNode.Local.MachineName);

            var hostElement = hostBrowseNode.HostElement;
            // Host details are preferred over the name flags when they are present.
            if (hostElement != null)
                return new ComputerBrowseNode(ComputerElement.FromHostElement(hostElement));

            if (hostBrowseNode.IsAny)
                return Any;

            if (hostBrowseNode.IsLocal)
                return ComputerBrowseNode.Local;

            // The host name is upper-cased, so names built this way compare equal under the exact,
            // case-sensitive Equals.
            return new ComputerBrowseNode(hostBrowseNode.HostName.ToUpperInvariant());
        }

        /// <summary>
        /// Additional information that can be obtained about a host.
        /// </summary>
        [Description("Contains information gathered about a computer.")]
        [DefaultValue(null)]
        [CanBeNull]
        public ComputerElement ComputerElement { get; set; }


        /// <summary>The machine name.</summary>
        [Description("The name of the computer.")]
        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        public string MachineName
        {
            get { return this._machineName; }
            set { Contract.Requires(value != null); this._machineName = value; }
        }

        /// <summary>
        /// Indicates whether the node is a wildcard node, representing any computer.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the node represents a non-specific computer.")]
        [DefaultValue(false)]
        public bool IsAny
        {
            [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
            get { return this.MachineName == AnyComputerName; }
        }

        /// <summary>Determines whether the machine name is empty.</summary>
        [Category("Classification")]
        [Description("Determines whether the machine name is empty.")]
        [DefaultValue(true)]
        public bool IsLocal
        {
            // Any empty name counts as local, including one set later through the setter.
            get { return MachineName.IsEmpty(); }
        }

        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>True if the specified object is equal to this instance, otherwise false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            Contract.Assume(obj != null);
            // An exact type check, so a subclass instance is never equal to a base instance even
            // when the fields match.
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((ComputerBrowseNode)obj);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        public override int GetHashCode()
        {
            // Uses the same fields as Equals, so nodes that are equal always give the same hash
            // code.
            return MachineName.GetHashCode()
                ^ (ComputerElement == null ? 0 : ComputerElement.GetHashCode())
                ;
        }

        /// <summary>
        /// Determines whether the specified machine name equals the true machine name carried by this node instance,
        /// taking the wildcard nodes into account.
        /// </summary>
        /// <param name="otherMachineName">Machine name to compare this instance to.</param>
        /// <returns>Returns true if the specified machine name equals the true machine name carried by this node instance.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="otherMachineName" /> is null reference (Nothing in Visual Basic).</exception>
        public bool MachineNameMatch([NotNull] string otherMachineName)
        {
            Contract.Requires<ArgumentNullException>(otherMachineName != null, "otherMachineName");

            // A wildcard matches every name, including an empty (local) one.
            if (IsAny)
                return true;

            // Matching ignores case and culture, while Equals is exact; "pc1" matches "PC1" but is
            // not equal to it.
            return MachineName.Equals(otherMachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether a node matches this node,
        /// taking the wildcard nodes into account.
        /// </summary>
        /// <param name="otherComputerBrowseNode">Node to compare this node to.</param>
        /// <returns>True if the node matches this node; false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="otherComputerBrowseNode" /> is null reference (Nothing in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual bool Matches([NotNull] ComputerBrowseNode otherComputerBrowseNode)
        {
            Contract.Requires<ArgumentNullException>(otherComputerBrowseNode != null, "otherComputerBrowseNode");

            // Only the names count; ComputerElement is ignored, unlike in Equals.
            return MachineNameMatch(otherComputerBrowseNode.MachineName);
        }

        /// <summary>
        /// Returns a <see cref="String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return MachineName;
        }

        /// <summary>Determines whether the specified browse node is equal to this instance.</summary>
        /// <param name="other">The browse node to compare this instance with.</param>
        /// <returns>True if the specified browse node is equal to this instance, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ComputerBrowseNode other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Both names and ComputerElement must be equal; ComputerElement is compared with its
            // own Equals.
            return ReferenceEquals(this, other) || (
                Equals(other.MachineName, MachineName)
                && Equals(other.ComputerElement, ComputerElement)
            );
        }
    }
}
