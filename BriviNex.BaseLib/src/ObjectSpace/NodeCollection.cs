using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// A collection of nodes in the object space.
    /// </summary>
    /// <remarks>
    /// Typical collections are a collection of child nodes of a particular branch, or
    /// a collection of root nodes in the object space.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")] [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Description("A collection of nodes (leaves and branches) in the object space.")]
    [TypeConverter(typeof(NodeCollectionConverter))]
    [Editor("BriviNex.BaseLib.Design.NodeCollectionEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class NodeCollection : ObservableKeyedCollection<KeyValuePair<string, bool>, Node>,
        ISupportInitialize
    {
        #region Public

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NodeCollection()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">The (parent) node to which the collection belongs to.</param>
        public NodeCollection([CanBeNull] Node owner)
        {
            // The parameterless constructor passes null here, so a collection may have no owner;
            // BeginInit and EndInit then do nothing.
            Owner = owner;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Constructor that is fine-tunable in terms of performance.
        /// </remarks>
        /// <param name="owner">The (parent) node to which the collection belongs to.</param>
        /// <param name="dictionaryCreationThreshold">
        /// Number of items in the collection at which the internal dictionary object is created. The allowable
        /// values are zero or any positive integer, or -1 to indicate the internal dictionary object should
        /// never be created.
        /// </param>
        public NodeCollection([CanBeNull] Node owner, int dictionaryCreationThreshold)
            : base(DefaultComparer, dictionaryCreationThreshold)
        {
            // A threshold of -1 means the lookup dictionary is never built, so keyed lookups fall
            // back to scanning the items. For example, with a threshold of 0 the dictionary is
            // created on the first insert.
            Owner = owner;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The number of branches in this node collection.
        /// </summary>
        [Description("The number of branches in this node collection.")]
        [DefaultValue(0)]
        public int BranchCount
        {
            // A rare case of Linq usage
            get { return this.Count(node => node.IsBranch); } // Recursion is not employed here, only immediate children are counted.
        }

        /// <summary>
        /// Comparer object associated with the collection.
        /// </summary>
        [NotNull]
        [Browsable(false)] [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEqualityComparer<KeyValuePair<string, bool>> Comparer
        {
            get
            {
                // The cast to the base type is needed because this class defines its own Comparer
                // property. Without it, the call would recurse into this getter instead of reading
                // the comparer the base collection was built with.
                KeyedCollection<KeyValuePair<string, bool>, Node> baseCollection = this;
                IEqualityComparer<KeyValuePair<string, bool>> comparer = baseCollection.Comparer;
                return comparer;
            }
        }

        /// <summary>
        /// The number of leaves in this node collection.
        /// </summary>
        [Description("The number of leaves in this node collection.")]
        [DefaultValue(0)]
        public int LeafCount
        {
            // A rare case of Linq usage
            get { return this.Count(node => node.IsLeaf); } // Recursion is not employed here, only immediate children are counted.
        }

        /// <summary>
        /// Owner node, to which the collection belongs.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [CanBeNull]
        public Node Owner { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Leaves are counted before branches. Each count walks only the immediate children, so
            // a collection with 3 leaves and 2 branches shows "(3 leaves, 2 branches)" regardless
            // of deeper nesting.
            return string.Format(CultureInfo.CurrentCulture, "({0} leaves, {1} branches)", LeafCount, BranchCount);
        }
        #endregion

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            // Locking the owner for the whole designer initialization keeps it from reacting to
            // each child added one at a time. BeginInit and EndInit must be called in pairs, or
            // the owner stays locked.
            if (Owner != null)
                Owner.Lock();
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            if (Owner != null)
                Owner.Unlock();
        }
        #endregion

        #region Private
        #region Properties

        /// <summary>
        /// Default comparer object associated with the collection.
        /// </summary>
        [NotNull]
        private static IEqualityComparer<KeyValuePair<string, bool>> DefaultComparer
        {
            // This is the comparer the parameterless constructors end up with. It compares both
            // the name and the branch flag of the key, so a leaf and a branch with the same name
            // can coexist in one collection.
            get { return EqualityComparer<KeyValuePair<string, bool>>.Default; }
        }
        #endregion
        #endregion

        #region Protected
        #region Overrides

        /// <summary>
        /// Gets the key for an item.
        /// </summary>
        /// <param name="item">
        /// The item to get the key for. The item cannot be null.
        /// </param>
        /// <returns>
        /// Key for the specified node.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override KeyValuePair<string, bool> GetKeyForItem([NotNull] Node item)
        {
            // In addition to the key KeyedCollection<K, V> itself defines, we add another Boolean value
            return new KeyValuePair<string, bool>(item.Name, item is Branch);
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Determines whether to serialize <see cref="Comparer"/>, which defines how value equality of nested nodes is determined.
        /// </summary>
        /// <param name="component">
        /// Component owning this property. Cannot be null.
        /// </param>
        /// <returns>
        /// <c>true</c> if the <see cref="Comparer"/> property should be persisted; 
        /// otherwise, <c>false</c>.
        /// </returns>
        protected bool ShouldSerializeComparer([NotNull] IComponent component)
        {
            // The component argument exists only for the designer's ShouldSerialize signature; the
            // decision depends on the comparer alone.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(component != null, "component != null");
            // The comparer is persisted only when it differs from the default, which keeps
            // generated designer code free of the default comparer.
            return ! Comparer.Equals(DefaultComparer);
        }
        #endregion
        #endregion
    }
}
