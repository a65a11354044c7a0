using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Provides properties for a branch in the node space that is a front-end to a corresponding branch back-end.
    /// <list type="bullet">
    /// <item>
    /// <description>When a component of this class is disposed of, it disowns the corresponding back-end branch
    /// as a side-effect.</description>
    /// </item>
    /// </list>
    /// </summary>
    [ToolboxItem(false)]
    [TypeConverter(typeof(BranchFrontEndConverter))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class BranchFrontEnd : Branch
    {
        #region Construction and Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public BranchFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// The name of the node.
        /// Cannot be null.
        /// </param>
        public BranchFrontEnd([NotNull] string name)
            : base(name)
        {
            // Repeated so the exception names "name" for this public constructor as well.
            if (name == null)
                throw new ArgumentNullException("name");
            // Dictionaries
            _branchBackEndDictionary = new Dictionary<BranchFrontEnd, IBranchBackEnd>();
            // The dictionaries must exist before the subscription below, because any collection
            // change calls into them.
            _leafBackEndDictionary = new Dictionary<LeafFrontEnd, ILeafBackEnd>();
            // Events
            Nodes.CollectionChanged += NodesOnCollectionChanged;
        }
        #endregion

        #region Private & Protected Nondispatchable Methods & Properties
        private void AddBranchBackEnd([NotNull] BranchFrontEnd branch)
        {
            string nodeName = branch.Name;
            // A node with an empty name gets no back-end and no dictionary entry; it is mirrored
            // later, when a rename raises PropertyChanged with a non-empty name.
            if (String.IsNullOrEmpty(nodeName))
                return;
            IBranchBackEnd branchBackEndNew = BranchBackEnd.AddBranch(nodeName);
            // The setter also recreates the back-ends of the new branch's nodes.
            branch.BranchBackEnd = branchBackEndNew;
            // AddNew is keyed by front-end, so each front-end branch maps to at most one back-end
            // at a time.
            _branchBackEndDictionary.AddNew(branch, branchBackEndNew);
        }

        private void AddLeafBackEnd([NotNull] LeafFrontEnd leaf)
        {
            string nodeName = leaf.Name;
            if (String.IsNullOrEmpty(nodeName))
                return;
            ILeafBackEnd leafBackEndNew = BranchBackEnd.AddLeaf(nodeName);
            leaf.LeafBackEnd = leafBackEndNew;
            _leafBackEndDictionary.AddNew(leaf, leafBackEndNew);
        }

        private void AttachNode([NotNull] Node newNode)
        {
            newNode.PropertyChanging += NodeOnPropertyChanging;
            newNode.PropertyChanged += NodeOnPropertyChanged;
        }

        void DetachAllNodes()
        {
            // Nodes that have a back-end entry and all current nodes are detached, so a node with
            // an empty name is attached only once when the contents are added again.
            NodesInDictionaries.Concat(Nodes).ForEach(DetachNode);
        }

        private void DetachNode([NotNull] Node oldNode)
        {
            oldNode.PropertyChanging -= NodeOnPropertyChanging;
            oldNode.PropertyChanged -= NodeOnPropertyChanged;
        }

        private void NodeOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Node node = (Node) sender;
            // Together with the Changing handler, a rename removes the back-end under the old name
            // and adds it under the new one.
            if (propertyChangedEventArgs.PropertyName == "Name")
            {
                if (BranchBackEnd != null)
                {
                    // We only handle leaves and branches; other node types are ignored.
                    if (node.IsLeaf || node.IsBranch)
                    {
                        if (node.IsLeaf)
                            AddLeafBackEnd((LeafFrontEnd) node);
                        else if (node.IsBranch)
                            AddBranchBackEnd((BranchFrontEnd) node);
                    }
                }
            }
        }

        private void NodeOnPropertyChanging([NotNull] object sender,
            [NotNull] PropertyChangingEventArgs propertyChangingEventArgs)
        {
            // Runs before the name changes, so the back-end is removed by the name it was created
            // under.
            Node node = (Node) sender;
            if (propertyChangingEventArgs.PropertyName == "Name")
            {
                if (BranchBackEnd != null)
                {
                    // We only handle leaves and branches; other node types are ignored.
                    if (node.IsLeaf || node.IsBranch)
                    {
                        if (node.IsLeaf)
                            RemoveLeafBackEnd((LeafFrontEnd) node);
                        else if (node.IsBranch)
                            RemoveBranchBackEnd((BranchFrontEnd) node);
                    }
                }
            }
        }

        private void NodesOnCollectionChanged([NotNull] object sender,
            [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    IEnumerable<Node> newItems = notifyCollectionChangedEventArgs.NewItems.Cast<Node>();
                    OnNodesAdded(newItems);
                    break;
                // Reordering has no effect on the back-end mirror.
                case NotifyCollectionChangedAction.Move:
                    // Probaby does not make sense.
                    break;
                case NotifyCollectionChangedAction.Remove:
                    IEnumerable<Node> oldItems = notifyCollectionChangedEventArgs.OldItems.Cast<Node>();
                    OnNodesRemoved(oldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    IEnumerable<Node> oldItems2 = notifyCollectionChangedEventArgs.OldItems.Cast<Node>();
                    IEnumerable<Node> newItems2 = notifyCollectionChangedEventArgs.NewItems.Cast<Node>();
                    OnNodesReplaced(oldItems2, newItems2);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    OnNodesReset();
                    break;
                default:
                    break;
            }
        }

        private void OnAllNodesAdded()
        {
            List<Exception> exceptionList = null;
            // false: these nodes are already attached by this branch's own Add handling, and
            // attaching again would make each rename run twice.
            OnNodesAddedInternal(Nodes, false, ref exceptionList);
            if (exceptionList != null)
                ExceptionUtilities.CheckExceptions(exceptionList);
        }

        private void OnAllNodesRemoved()
        {
            DetachAllNodes();
            if (BranchBackEnd != null)
                RemoveAllNodeBackEnds(BranchBackEnd);
        }

        private void OnNodeAdded([NotNull] Node newNode, bool attach)
        {
            if (attach)
                AttachNode(newNode);
            if (BranchBackEnd != null)
            {
                // If this node is being added, remove it from the list of removed nodes.
                if (IsLocked)
                {
                    // A node removed and re-added during the same lock cancels out: it is dropped
                    // from the pending list and its back-end is kept.
                    if (_removedNodes.Remove(newNode))
                        return;
                }

                // We only handle leaves and branches; other node types are ignored.
                if (newNode.IsLeaf)
                {
                    // The cast assumes every node whose IsLeaf is true is a LeafFrontEnd; any
                    // other leaf type throws InvalidCastException here.
                    LeafFrontEnd leaf = (LeafFrontEnd) newNode;
                    AddLeafBackEnd(leaf);
                }
                else if (newNode.IsBranch)
                {
                    BranchFrontEnd branch = (BranchFrontEnd) newNode;
                    AddBranchBackEnd(branch);
                }
            }
        }

        private void OnNodesAdded([NotNull] IEnumerable<Node> newItems)
        {
            List<Exception> exceptionList = null;
            OnNodesAddedInternal(newItems, true, ref exceptionList);
            if (exceptionList != null)
                ExceptionUtilities.CheckExceptions(exceptionList);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnNodesAddedInternal([NotNull] IEnumerable<Node> newItems, bool attach,
            [CanBeNull] ref List<Exception> exceptionList)
        {
            // Only COMException is collected so the remaining nodes are still processed; every
            // other exception stops the loop at once.
            foreach (Node newNode in newItems)
            {
                try
                {
                    OnNodeAdded(newNode, attach);
                }
                catch (COMException exception)
                {
                    if (exceptionList == null)
                        exceptionList = new List<Exception>();
                    exceptionList.Add(exception);
                }
            }
        }

        private void OnNodeRemoved([NotNull] Node oldNode, bool detach)
        {
            if (detach)
                DetachNode(oldNode);
            if (BranchBackEnd != null)
            {
                // We don't really act on removal soon; we only remember in a list of removed nodes
                if (IsLocked)
                {
                    // While locked, removal is deferred until the last Unlock; handlers are
                    // already detached at this point.
                    _removedNodes.Add(oldNode);
                    return;
                }
                // We only handle leaves and branches; other node types are ignored.
                if (oldNode.IsLeaf)
                {
                    LeafFrontEnd oldLeaf = (LeafFrontEnd) oldNode;
                    RemoveLeafBackEnd(oldLeaf);
                }
                else if (oldNode.IsBranch)
                {
                    BranchFrontEnd oldBranch = (BranchFrontEnd) oldNode;
                    RemoveBranchBackEnd(oldBranch);
                }
            }
        }

        private void OnNodesRemoved([NotNull] IEnumerable<Node> oldItems)
        {
            List<Exception> exceptionList = null;
            OnNodesRemovedInternal(oldItems, true, ref exceptionList);
            if (exceptionList != null)
                ExceptionUtilities.CheckExceptions(exceptionList);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnNodesRemovedInternal([NotNull] IEnumerable<Node> oldItems, bool detach,
            [CanBeNull] ref List<Exception> exceptionList)
        {
            foreach (Node oldNode in oldItems)
            {
                try
                {
                    OnNodeRemoved(oldNode, detach);
                }
                catch (COMException exception)
                {
                    if (exceptionList == null)
                        exceptionList = new List<Exception>();
                    exceptionList.Add(exception);
                }
            }
        }

        private void OnNodesReplaced([NotNull] IEnumerable<Node> oldItems, [NotNull] IEnumerable<Node> newItems)
        {
            List<Exception> exceptionList = null;
            // Old items first, so a replacement with the same name frees the back-end name before
            // the new node claims it.
            OnNodesRemovedInternal(oldItems, true, ref exceptionList);
            OnNodesAddedInternal(newItems, true, ref exceptionList);
            if (exceptionList != null)
                ExceptionUtilities.CheckExceptions(exceptionList);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnNodesReset()
        {
            List<Exception> exceptionList = null;
            try
            {
                // On Reset the collection no longer reports what it held, so every node with a
                // back-end entry is detached and dropped, and then the current contents are added
                // again.
                OnAllNodesRemoved();
            }
            catch (COMException exception)
            {
                exceptionList = new List<Exception> {exception};
            }
            // The list can already hold the COMException from removal, so all errors from both
            // steps are reported together.
            OnNodesAddedInternal(Nodes, true, ref exceptionList);
            if (exceptionList != null)
                ExceptionUtilities.CheckExceptions(exceptionList);
        }

        private void RemoveAllNodeBackEnds([NotNull] IBranchBackEnd branchBackEnd)
        {
            // This path needs _removedNodes, which exists only between the first Lock and the last
            // Unlock.
            if (IsLocked)
            {
                // All "front-end" nodes are readded to the _removedNodes list. This will result in
                // the removal operation later on unlock.
                foreach (Node removedNode in NodesInDictionaries)
                    _removedNodes.Add(removedNode);
                // Entries stay in the dictionaries, so the removal done at unlock can still find
                // them and delete their back-ends.
                return;
            }
            // Nullify BranchBackEnd of all branch front-end nodes; this is important when these nodes are
            // kept referenced by other code.
            foreach (BranchFrontEnd branch in _branchBackEndDictionary.Keys)
                branch.BranchBackEnd = null;
            // Clearing before RemoveAllNodes means a failing back-end call still leaves no stale
            // mappings.
            _branchBackEndDictionary.Clear();
            // And the same with leaves.
            foreach (LeafFrontEnd leaf in _leafBackEndDictionary.Keys)
                leaf.LeafBackEnd = null;
            _leafBackEndDictionary.Clear();
            // And remove all back-end nodes; we know that this back-end is valid.
            branchBackEnd.RemoveAllNodes();
        }

        private void RemoveBranchBackEnd([NotNull] BranchFrontEnd branch)
        {
            // If the node is not found, that's OK (and ignored).
            if (!_branchBackEndDictionary.ContainsKey(branch))
                return;
            try
            {
                // We rely on the back-end removing all children nodes automatically,
                // which means that we don't really need to pass _branchBackEndDictionary to it.
                BranchBackEnd.RemoveBranch(branch.Name);
            }
            finally
            {
                // In finally, so the mapping and the child's reference are dropped even when the
                // back-end call throws.
                _branchBackEndDictionary.RemoveExisting(branch);
                branch.BranchBackEnd = null;
            }
        }

        private void RemoveLeafBackEnd([NotNull] LeafFrontEnd leaf)
        {
            // If the node is not found, that's OK (and ignored).
            if (!_leafBackEndDictionary.ContainsKey(leaf))
                return;
            try
            {
                // Same pattern as branches: back-end removal by the current name, and the local
                // mapping is always dropped.
                BranchBackEnd.RemoveLeaf(leaf.Name);
            }
            finally
            {
                _leafBackEndDictionary.RemoveExisting(leaf);
                leaf.LeafBackEnd = null;
            }
        }
        #endregion

        #region Overridable Component Methods
        /// <summary>
        /// Releases the resources used by this component.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the first Dispose disowns the back-end; later calls go straight to the base.
            if (!_disposed)
            {
                // Set BranchBackEnd to null, which will result in disowning the corresponding back-end.
                BranchBackEnd = null;
                // We think we can announce this anytime
                _disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private and Protected Fields, Properties and Methods
        private bool _disposed;

        /// <summary>
        /// Non-null only between the first Lock and the last Unlock.
        /// </summary>
        [CanBeNull] private NodeCollection _removedNodes; // When _lockCount is large then zero

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private IBranchBackEnd _branchBackEnd;

        [NotNull] private readonly Dictionary<BranchFrontEnd, IBranchBackEnd> _branchBackEndDictionary;
        [NotNull] private readonly Dictionary<LeafFrontEnd, ILeafBackEnd> _leafBackEndDictionary;

        /// <summary>
        /// The back-end node that this front-end node is associated with.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBranchBackEnd BranchBackEnd
        {
            get { return _branchBackEnd; }
            set
            {
                IBranchBackEnd oldValue = _branchBackEnd;
                _branchBackEnd = value;
                // Assigning the same back-end again does nothing; any other change resynchronizes
                // the whole subtree.
                if (_branchBackEnd != oldValue)
                    OnBranchBackEndChange(oldValue);
            }
        }

        /// <summary>
        /// Called after <see cref="BranchBackEnd"/> property has changed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual void OnBranchBackEndChange([CanBeNull] IBranchBackEnd oldValue)
        {
            List<Exception> exceptionList = null;
            if (oldValue != null)
            {
                try
                {
                    // Errors from the back-end being given up are swallowed, so they cannot block
                    // attaching the new one.
                    RemoveAllNodeBackEnds(oldValue);
                }
                catch (COMException)
                {
                }
            }
            if (BranchBackEnd != null)
            {
                try
                {
                    // The new back-end is emptied first, so afterwards it holds exactly the mirror
                    // of Nodes.
                    BranchBackEnd.RemoveAllNodes();
                }
                catch (COMException exception)
                {
                    if (exceptionList == null)
                        exceptionList = new List<Exception>();
                    exceptionList.Add(exception);
                }
                // false: these nodes are already attached, and only their back-ends are recreated.
                OnNodesAddedInternal(Nodes, false, ref exceptionList);
            }
            if (exceptionList != null)
                ExceptionUtilities.CheckExceptions(exceptionList);
        }

        /// <summary>
        /// Called when the first lock operation succeeds.
        /// </summary>
        protected override void OnFirstLock()
        {
            base.OnFirstLock();
            // A fresh list per lock period; anything left from an earlier period is discarded.
            _removedNodes = new NodeCollection();
        }

        /// <summary>
        /// Called when the final unlock operation succeeds.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void OnLastUnlock()
        {
            base.OnLastUnlock();
            try
            {
                if (BranchBackEnd != null)
                {
                    List<Exception> exceptionList = null;
                    // Each pending node goes through normal removal now that IsLocked is false, so
                    // its back-end is deleted.
                    foreach (Node removedNode in _removedNodes)
                    {
                        try
                        {
                            OnNodeRemoved(removedNode, false);
                        }
                        catch (COMException exception)
                        {
                            if (exceptionList == null)
                                exceptionList = new List<Exception>();
                            exceptionList.Add(exception);
                        }
                    }
                    if (exceptionList != null)
                        ExceptionUtilities.CheckExceptions(exceptionList);
                }
            }
            finally
            {
                // In finally, so a thrown error still ends the lock period with no pending list.
                _removedNodes = null;
            }
        }
        #endregion
        #region Private Properties
        [NotNull]
        private IEnumerable<Node> NodesInDictionaries
        {
            // Leaves come first, then branches; only nodes that currently have a back-end appear.
            get { return _leafBackEndDictionary.Keys.Cast<Node>().Concat(_branchBackEndDictionary.Keys); }
        }
        #endregion
    }
}
