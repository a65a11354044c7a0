using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// Cached decorator browseable.
/// </summary>
/// <remarks>
/// <para>
/// This class caches the results of <see cref="o:BriviNex.BaseLib.Browsing.IBrowseable.BrowseBranches">BrowseBranches</see>
/// and <see cref="o:BriviNex.BaseLib.Browsing.IBrowseable.BrowseLeaves">BrowseLeaves</see>.
/// It also caches <see cref="o:BriviNex.BaseLib.Browsing.IBrowseable.HasChildren">HasChildren</see> and
/// <see cref="o:BriviNex.BaseLib.Browsing.IBrowseable.IsLeaf">IsLeaf</see>.
/// </para>
/// </remarks>
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[ComVisible(false)]
public class CachedBrowseable : DelegatingBrowseable
{
    /// <summary>
    /// Key to the <see cref="_browseBranchesCache"/> and <see cref="_browseLeavesCache"/> dictionaries. See:
    /// http://stackoverflow.com/questions/931207/implementing-iequatablet-hashcode-and-equals-string-getting-warning-cs0659,
    /// or http://stackoverflow.com/questions/5329956/why-override-operator-and-equals-thoroughly for more details.
    /// </summary>
    private class BrowseNodesCacheKey
    {
        /// <summary>
        /// The filter may be null; a null filter is a distinct key from any non-null filter.
        /// </summary>
        public BrowseNodesCacheKey([NotNull] object parentNode, [CanBeNull] object nodeFilter)
        {
            ParentNode = parentNode;
            NodeFilter = nodeFilter;
        }

        public static bool operator ==([CanBeNull] BrowseNodesCacheKey left, [CanBeNull] BrowseNodesCacheKey right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] BrowseNodesCacheKey left, [CanBeNull] BrowseNodesCacheKey right)
        {
            return !Equals(left, right);
        }

        [NotNull]
        public object ParentNode
        {
            get;
            private set;
        }

        [CanBeNull]
        public object NodeFilter
        {
            get;
            private set;
        }

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type check keeps equality symmetric if a subclass key is ever compared with
            // this one.
            if (obj.GetType() != GetType())
                return false;
            return Equals((BrowseNodesCacheKey)obj);
        }

        public override int GetHashCode()
        {
            // The multiplier 397 mixes the parent hash before combining it with the filter's, so
            // swapping parent and filter values rarely collides; a null filter adds 0, e.g. a
            // parent hash of 2 gives 794.
            return (ParentNode.GetHashCode() * 397) ^ (NodeFilter != null ? NodeFilter.GetHashCode() : 0);
        }

        protected bool Equals([NotNull] BrowseNodesCacheKey other)
        {
            if (ReferenceEquals(this, other))
                return true;
            // Equality uses the nodes' own Equals, so two distinct node objects that compare equal
            // share a cache entry.
            return Equals(other.ParentNode, ParentNode) && Equals(other.NodeFilter, NodeFilter);
        }
    }

    /// <summary>
    /// The item stored in the <see cref="_browseBranchesCache"/> and <see cref="_browseLeavesCache"/> dictionaries.
    /// </summary>
    private class BrowseNodesCacheValue
    {
        public BrowseNodesCacheValue([NotNull] IEnumerable<object> nodes, [NotNull] IEnumerable<Exception> exceptions)
        {
            Nodes = nodes;
            Exceptions = exceptions;
        }

        [NotNull]
        public IEnumerable<object> Nodes
        {
            get;
            private set;
        }

        [NotNull]
        public IEnumerable<Exception> Exceptions
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// The item stored in the <see cref="_hasChildrenCache"/> dictionary.
    /// </summary>
    private class HasChildrenCacheValue
    {
        public HasChildrenCacheValue(bool parentHasChildren, [NotNull] IEnumerable<Exception> exceptions)
        {
            ParentHasChildren = parentHasChildren;
            Exceptions = exceptions;
        }

        public bool ParentHasChildren
        {
            get;
            private set;
        }

        [NotNull]
        public IEnumerable<Exception> Exceptions
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Cache for <see cref="BrowseBranches"/>.
    /// </summary>
    [NotNull]
    private readonly Dictionary<BrowseNodesCacheKey, BrowseNodesCacheValue> _browseBranchesCache;

    /// <summary>
    /// Cache for <see cref="BrowseLeaves"/>.
    /// </summary>
    [NotNull]
    private readonly Dictionary<BrowseNodesCacheKey, BrowseNodesCacheValue> _browseLeavesCache;

    /// <summary>
    /// Cache for <see cref="HasChildren"/>.
    /// </summary>
    [NotNull]
    private readonly Dictionary<object, HasChildrenCacheValue> _hasChildrenCache;

    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Constructs a new instance of this class with specified properties.
    /// </summary>
    /// <param name="baseBrowseable">
    /// The base browseable.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="baseBrowseable"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public CachedBrowseable([NotNull] IBrowseable baseBrowseable)
        :
        base(baseBrowseable)
    {
        Requires.NotNull(baseBrowseable);

        _browseBranchesCache = [];
        _browseLeavesCache = [];
        _hasChildrenCache = [];
    }

    /// <summary>
    /// Gets the child nodes that are "branches" that are in immediate descendant relation to a specified parent node.
    /// </summary>
    /// <param name="parentNode">
    /// The parent node.
    /// </param>
    /// <param name="nodeFilter">
    /// Node-type-specific filter.
    /// </param>
    /// <param name="branches">
    /// If the method succeeds, gets the branches.
    /// </param>
    /// <param name="exceptions">
    /// If the method succeeds, gets the exceptions that represent individual non-fatal errors that occurred.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="parentNode"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        Requires.NotNull(parentNode);

        var key = new BrowseNodesCacheKey(parentNode, nodeFilter);

        BrowseNodesCacheValue cachedResult;
        // The lock covers only the lookup and the store, not the base call, so two threads missing
        // at the same time both browse the base and the later result overwrites the earlier one.
        lock (_serialize)
        {
            if (_browseBranchesCache.TryGetValue(key, out cachedResult))
            {
                branches = cachedResult.Nodes;
                exceptions = cachedResult.Exceptions;
                return;
            }
        }
        // A failure thrown by the base browseable leaves nothing cached, so the next call retries.
        base.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
        // Cache the enumeration. It would be too complicated to write a wrapper that would appropriately cache items while the enumeration is going.
        cachedResult = new BrowseNodesCacheValue(branches.ToList(), exceptions);
        lock (_serialize)
        {
            _browseBranchesCache[key] = cachedResult;
        }
    }

    /// <summary>
    /// Gets the child nodes that are "leaves" that are in immediate descendant relation to a specified parent node.
    /// </summary>
    /// <param name="parentNode">
    /// The parent node.
    /// </param>
    /// <param name="nodeFilter">
    /// Node-type-specific filter.
    /// </param>
    /// <param name="leaves">
    /// If the method succeeds, gets the leaves.
    /// </param>
    /// <param name="exceptions">
    /// If the method succeeds, gets the exceptions that represent individual non-fatal errors that occurred.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="parentNode"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        Requires.NotNull(parentNode);

        var key = new BrowseNodesCacheKey(parentNode, nodeFilter);

        BrowseNodesCacheValue cachedResult;
        // Same locking pattern as BrowseBranches: the base call runs outside the lock, so
        // concurrent misses can call the base more than once.
        lock (_serialize)
        {
            if (_browseLeavesCache.TryGetValue(key, out cachedResult))
            {
                leaves = cachedResult.Nodes;
                exceptions = cachedResult.Exceptions;
                return;
            }
        }
        base.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
        // Cache the enumeration. It would be too complicated to write a wrapper that would appropriately cache items while the enumeration is going.
        cachedResult = new BrowseNodesCacheValue(leaves.ToList(), exceptions);
        lock (_serialize)
        {
            _browseLeavesCache[key] = cachedResult;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the specified node has child nodes.
    /// </summary>
    /// <param name="parentNode">
    /// The parent node.
    /// </param>
    /// <param name="parentHasChildren">
    /// If the method succeeds, gets a value indicating whether the specified node has child nodes.
    /// </param>
    /// <param name="exceptions">
    /// If the method succeeds, gets the exceptions that represent individual non-fatal errors that occurred.
    /// </param>
    /// <remarks>
    /// This method may not always be able to evaluate the node status. For example, some browsers may require
    /// that a dynamic connection to the target be established before it can return the correct result; in certain
    /// contexts, this could be either undesirable or prohibited. In such cases, this method can return
    /// unknown status, reported as <c>false</c>.
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="parentNode"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    public override void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
    {
        Requires.NotNull(parentNode);

        HasChildrenCacheValue cachedResult;
        lock (_serialize)
        {
            // Keyed by the parent node alone, since HasChildren takes no filter; the answer is
            // cached even when it stands for an unknown status reported as false.
            if (_hasChildrenCache.TryGetValue(parentNode, out cachedResult))
            {
                parentHasChildren = cachedResult.ParentHasChildren;
                exceptions = cachedResult.Exceptions;
                return;
            }
        }
        base.HasChildren(parentNode, out parentHasChildren, out exceptions);
        // A false answer is cached like any other, so an unknown status stays false until the
        // cache is invalidated.
        cachedResult = new HasChildrenCacheValue(parentHasChildren, exceptions);
        lock (_serialize)
        {
            _hasChildrenCache[parentNode] = cachedResult;
        }
    }

    /// <summary>
    /// Invalidates the cache that contains browsing gathered results for a specified parent node.
    /// </summary>
    /// <param name="parentNode">
    /// The parent node.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="parentNode"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    public override void InvalidateCache(object parentNode)
    {
        Requires.NotNull(parentNode);

        lock (_serialize)
        {
            // All three caches are cleared entirely, not just the entries for parentNode, because
            // a change under one node can affect cached results for others.
            _browseBranchesCache.Clear();
            _browseLeavesCache.Clear();
            _hasChildrenCache.Clear();
        }
        // We don't know for sure that the base browseable will implement all the basic methods and will support
        // caching in its entirety; this is why we also ask the base browseable for invalidation of its cache.
        base.InvalidateCache(parentNode);
    }
}
