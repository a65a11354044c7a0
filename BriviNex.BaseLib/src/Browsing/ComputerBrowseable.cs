using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Network;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>A computer browseable.</summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    // ReSharper disable once InconsistentNaming
    public class ComputerBrowseable : IBrowseable
    {
// ReSharper disable UnusedPrivateMember
        private enum DomainMode
        {
            /// <summary>
            /// Only this mode makes BrowseLeaves list the computers of all domains directly under a
            /// non-domain parent.
            /// </summary>
            AllComputersInOneLevel,
            /// <summary>
            /// In this mode a non-domain parent gets the domain list as branches and only the local
            /// computer as a leaf.
            /// </summary>
            DomainAndLocalInFirstLevel,
            /// <summary>
            /// The default mode: a non-domain parent gets one network node, built from an empty
            /// domain name, and the domains are listed under it.
            /// </summary>
            RemoteAndLoacInFirstLevel
        }
// ReSharper restore UnusedPrivateMember


        /// <summary>The mode.</summary>
        private readonly DomainMode _mode;


        /// <summary>Constructor.</summary>
        public ComputerBrowseable()
            : this(BriviNex.BaseLib.Network.NetworkManagementClient.SharedInstance)
        {
        }

        /// <summary>Constructor.</summary>
        /// <param name="networkManagementClient">The network management client to use when browsing.</param>
        /// <exception cref="ArgumentNullException">networkManagementClient is null reference (Nothing in Visual Basic).</exception>
        public ComputerBrowseable([NotNull] INetworkManagementClient networkManagementClient)
            : this(networkManagementClient, DomainMode.RemoteAndLoacInFirstLevel)
        {
            Contract.Requires<ArgumentNullException>(networkManagementClient != null, "networkManagementClient");
        }

        /// <summary>
        /// All public constructors end here; only the private one can pick a mode other than the
        /// default.
        /// </summary>
        private ComputerBrowseable([NotNull] INetworkManagementClient networkManagementClient, DomainMode mode)
        {
            this.NetworkManagementClient = networkManagementClient;
            this._mode = mode;
        }

        [NotNull]
        private static IEnumerable<object> ConvertToComputerBrowseNode([CanBeNull] IEnumerable<ServerInfo> serverInfos,
            bool insertLocalComputer)
        {
            // A list is returned even for null input, so callers never get null.
            var result = new List<object>();

            // The local computer always comes first, as a ComputerElement built without a name.
            if (insertLocalComputer)
                result.Add(new ComputerBrowseNode(new ComputerElement()));

            if (serverInfos != null)
                foreach (var serverInfo in serverInfos)
                {
                    Contract.Assume(serverInfo != null);

                    // Servers with no name are skipped rather than turned into nodes with a null
                    // name.
                    if (serverInfo.Name != null)
                        result.Add(new ComputerBrowseNode(new ComputerElement(serverInfo.Name)));
                }

            return result;
        }

        [NotNull]
        private static IEnumerable<object> ConvertToNetworkDomainBrowseNode([CanBeNull] IEnumerable<ServerInfo> serverInfos,
            bool insertLocalComputer)
        {
            var result = new List<object>();

            // The same local computer node is used here, so a caller asking for it gets a computer
            // leaf mixed in with the domain nodes.
            if (insertLocalComputer)
                result.Add(new ComputerBrowseNode(new ComputerElement()));

            if (serverInfos != null)
                foreach (var serverInfo in serverInfos)
                {
                    Contract.Assume(serverInfo != null);

                    // Each named server entry becomes a domain node; the list is assumed to come
                    // from a domain enumeration.
                    if (serverInfo.Name != null)
                        result.Add(new NetworkDomainBrowseNode(serverInfo.Name));
                }

            return result;
        }

        /// <summary>The network management client instance.</summary>
        [NotNull]
        public INetworkManagementClient NetworkManagementClient { get; private set; }

        /// <summary>Retrieves a list of all child branch nodes under a given parent node.</summary><param name="parentNode">Parent node to browse children for.</param>
        /// <param name="nodeFilter">Filter to apply to retrieved nodes.</param>
        /// <param name="branches">Sequence of child branch nodes under <paramref name="parentNode" />, if successful.
        /// A blank (never null) sequence that <see cref="System.Linq.Enumerable.Empty{TResult}" /> returns if unsuccessful.
        /// This parameter is passed uninitialized.</param>
        /// <param name="exceptions">Sequence of exceptions describing any errors that occurred, or an empty sequence if successful.</param>
        /// <exception cref="ArgumentNullException">nodes is null reference (Nothing in Visual Basic).</exception>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Ensures(Contract.ValueAtReturn(out branches) != null);
            Contract.Ensures(Contract.ValueAtReturn(out exceptions) != null);

            // Both outputs start empty, so any parent not matched below (for example a non-network
            // domain node) gets no branches and no errors.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            var networkDomainBrowseNode = parentNode as NetworkDomainBrowseNode;

            // Under the default mode, a non-domain parent such as the root gets exactly one
            // network node, and the domains are listed one level deeper.
            if ((networkDomainBrowseNode == null) && (this._mode == DomainMode.RemoteAndLoacInFirstLevel))
            {
                // The empty domain name is what makes this node the network node that the next
                // branch checks for with IsNetwork.
                branches = new object[] { new NetworkDomainBrowseNode("") };
            }
            else if ((this._mode != DomainMode.AllComputersInOneLevel) && (
                ((networkDomainBrowseNode == null) && (this._mode == DomainMode.DomainAndLocalInFirstLevel)) ||
                ((networkDomainBrowseNode != null) && networkDomainBrowseNode.IsNetwork)))
            {
                try
                {
                    var serverInfos = this.NetworkManagementClient.DomainEnum();
                    // ToList runs the conversion now, inside the try, so a failure is caught here
                    // and not deferred to the caller.
                    branches = ConvertToNetworkDomainBrowseNode(serverInfos, false).ToList();
                    exceptions = Enumerable.Empty<Exception>();
                }
                catch (NetworkManagementException exception)
                {
                    // On failure the branches are reset to empty and the error is passed back
                    // instead of being thrown.
                    branches = Enumerable.Empty<object>();
                    exceptions = new NetworkManagementException[] { exception };
                }
            }
        }

        /// <summary>
        /// Retrieves a list of all child leaf nodes under a given parent node (<paramref name="parentNode"/>).
        /// </summary>
        /// <param name="parentNode">Parent node to browse children for.</param>
        /// <param name="nodeFilter">Filter to apply to retrieved nodes.</param>
        /// <param name="leaves">Sequence of child leaf nodes under <paramref name="parentNode" />, if successful.
        /// A blank (never null) sequence that <see cref="System.Linq.Enumerable.Empty{TResult}" /> returns if unsuccessful.
        /// This parameter is passed uninitialized.</param>
        /// <param name="exceptions">Sequence of exceptions describing any errors that occurred, or an empty sequence if successful.</param>
        /// <exception cref="ArgumentNullException">nodes is null reference (Nothing in Visual Basic).</exception>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Ensures(Contract.ValueAtReturn(out leaves) != null);
            Contract.Ensures(Contract.ValueAtReturn(out exceptions) != null);

            var networkDomainBrowseNode = parentNode as NetworkDomainBrowseNode;
            if (networkDomainBrowseNode == null)
            {
                // Enumerating every domain is only done in the single-level mode; other modes show
                // only the local computer at the top level.
                if (this._mode == DomainMode.AllComputersInOneLevel)
                {
                    try
                    {
                        var serverInfos = this.NetworkManagementClient.ServerEnumAllDomains();
                        leaves = ConvertToComputerBrowseNode(serverInfos, true);
                        exceptions = Enumerable.Empty<Exception>();
                    }
                    catch (NetworkManagementException exception)
                    {
                        // Even when enumeration fails the local computer is still listed, so the
                        // user always has something to pick.
                        leaves = ConvertToComputerBrowseNode(null, true);
                        exceptions = new NetworkManagementException[] { exception };
                    }
                }
                else
                {
                    leaves = ConvertToComputerBrowseNode(null, true);
                    exceptions = Enumerable.Empty<Exception>();
                }
            }
            else if (!networkDomainBrowseNode.IsNetwork)
            {
                try
                {
                    // A node that is a plain domain lists the servers in that domain, without the
                    // local computer.
                    var serverInfos = this.NetworkManagementClient.ServerEnum(networkDomainBrowseNode.DomainName);
                    leaves = ConvertToComputerBrowseNode(serverInfos, false);
                    exceptions = Enumerable.Empty<Exception>();
                }
                catch (NetworkManagementException exception)
                {
                    leaves = ConvertToComputerBrowseNode(null, false);
                    exceptions = new NetworkManagementException[] { exception };
                }
            }
            else
            {
                // The network node holds only domains, so it has no leaves.
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
            }
        }

        /// <summary>
        /// Creates a new node.
        /// </summary>
        /// <param name="parentNode">Parent node under which the node will be added.</param>
        /// <param name="type">Type of the node to be created.</param>
        /// <param name="name">Name of the node to be created.</param>
        /// <param name="node">Newly created node, or null reference (Nothing in Visual Basic) if unsuccessful. This parameter is passed uninitialized.</param>
        /// <param name="exception">Exception describing error if unsuccessful, or <b>null</b> reference (<b>Nothing</b> in Visual Basic) if successful.</param>
        /// <returns>True if successful, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" />, <paramref name="type" />
        /// or <paramref name="name" /> is null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="ArgumentException">The node of type <paramref name="type" /> cannot be created by the browseable.</exception>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");
            Contract.Requires<ArgumentNullException>(name != null, "name");

            if (type == typeof(ComputerBrowseNode))
            {
                // An empty name would make the node stand for the local computer (see
                // ComputerBrowseNode.Local), so a typed-in name must be non-empty.
                if (name.IsEmpty())
                {
                    node = null;
                    exception = new BrowseException(Resource1.ComputerBrowseable_ComputerNameCannotBeEmpty);
                }
                else
                {
                    node = new ComputerBrowseNode(new ComputerElement(name));
                    exception = null;
                }
            }
            else if (type == typeof(NetworkDomainBrowseNode))
            {
                if (name.IsEmpty())
                {
                    node = null;
                    exception = new BrowseException(Resource1.ComputerBrowseable_NetworkDomainNameCannotBeEmpty);
                }
                else
                {
                    node = new NetworkDomainBrowseNode(name);
                    exception = null;
                }
            }
            else
            {
                // Any other type is a caller error and is thrown, unlike the empty-name case,
                // which is reported through the out parameter.
                throw new ArgumentException(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "Node of type '{0}' cannot be created by this computer browseable.", type), "type");
            }
        }

        /// <summary>
        /// Returns an enumerable containing all types of branches that can be created under a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Enumerable containing all types of branches that can be created under the <paramref name="parentNode" />.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            var networkDomainBrowseNode = parentNode as NetworkDomainBrowseNode;

            // Domains can be entered by name only where BrowseBranches would list domains: the
            // network node, or a non-domain parent in DomainAndLocalInFirstLevel mode.
            if (((networkDomainBrowseNode == null) && (this._mode == DomainMode.DomainAndLocalInFirstLevel)) ||
                ((networkDomainBrowseNode != null) && networkDomainBrowseNode.IsNetwork))
            {
                return new Type[] { typeof (NetworkDomainBrowseNode) };
            }
            return Enumerable.Empty<Type>();
        }

        /// <summary>Returns an enumerable containing all types of leaves that can be created under a given parent node.</summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Enumerable containing all types of leaves that can be created under the <paramref name="parentNode" />.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            var networkDomainBrowseNode = parentNode as NetworkDomainBrowseNode;
            if (networkDomainBrowseNode == null)
            {
                // Computers can be entered under any non-domain parent, including the root, in
                // every mode.
                return new Type[] { typeof(ComputerBrowseNode) };
            }
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Test whether a node has any children.
        /// </summary>
        /// <param name="parentNode">Parent node being tested.</param>
        /// <param name="parentHasChildren">Returns true if parent node has any children.</param>
        /// <param name="exceptions">Sequence of exceptions describing any errors that occurred, or an empty sequence if successful.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        public void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Always true, without asking the network, so that nodes stay expandable and
            // enumeration is put off until browsing.
            parentHasChildren = true;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Invalidate cache of node contents. Subsequent calls to cached methods should query fresh data.
        /// </summary>
        /// <param name="parentNode">Node the children cache of which is being invalidated.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        public void InvalidateCache(object parentNode)
        {
            // Nothing is cached here, so there is nothing to clear.
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
        }

        /// <summary>
        /// Determines whether a node is a branch.
        /// </summary>
        /// <param name="parentNode">Parent node. We are asking if the node is a child of this parent.</param>
        /// <param name="node">Node to test.</param>
        /// <returns>True if node is a branch; false if it is a leaf.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="node" /> is null reference (Nothing in Visual Basic).</exception>
        public bool IsBranch(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // Every domain node is a branch, including the network node.
            return node is NetworkDomainBrowseNode;
        }

        /// <summary>
        /// Determines whether a node is a leaf.
        /// </summary>
        /// <param name="parentNode">Parent node. We are asking if the node is a child of this parent.</param>
        /// <param name="node">Node to test.</param>
        /// <returns>True if node is a leaf; false if it is a branch.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="node" /> is null reference (Nothing in Visual Basic).</exception>
        public bool IsLeaf(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            return node is ComputerBrowseNode;
        }

        /// <summary>
        /// Determines if a node is selectable.
        /// </summary>
        /// <param name="parentNode">Parent node. We are asking if the node is a child of this parent.</param>
        /// <param name="node">Node to test.</param>
        /// <returns>True if node is selectable; false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="node" /> is null reference (Nothing in Visual Basic).</exception>
        public bool IsSelectable(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            return node is ComputerBrowseNode;
        }

        /// <summary>
        /// Determines if both nodes match.
        /// </summary>
        /// <param name="parentNode">Parent node both nodes are children of.</param>
        /// <param name="nodeA">First node.</param>
        /// <param name="nodeB">Second node.</param>
        /// <returns>True if both nodes match; false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="nodeA" /> and/or <paramref name="nodeB" /> is null reference (Nothing in Visual Basic).</exception>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            Contract.Requires<ArgumentNullException>(nodeA != null, "nodeA");
            Contract.Requires<ArgumentNullException>(nodeB != null, "nodeB");

            // A computer node is matched with Matches, so a wildcard in nodeA matches any computer
            // in nodeB but not the other way round.
            var computerNodeA = nodeA as ComputerBrowseNode;
            if (computerNodeA != null)
            {
                var computerNodeB = nodeB as ComputerBrowseNode;
                if (computerNodeB != null)
                {
                    return computerNodeA.Matches(computerNodeB);
                }
                return false;
            }

            var networkDomainBrowseNodeA = nodeA as NetworkDomainBrowseNode;
            var networkDomainBrowseNodeB = nodeB as NetworkDomainBrowseNode;
            if ((networkDomainBrowseNodeA != null) && (networkDomainBrowseNodeB != null))
            {
                // Domain names are compared ignoring case; the network node (empty name) matches
                // only another empty name.
                return String.Equals(networkDomainBrowseNodeA.DomainName, networkDomainBrowseNodeB.DomainName,
                    StringComparison.CurrentCultureIgnoreCase);
            }

            return false;
        }
    }
}
